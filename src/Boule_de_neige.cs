/*
 * When a Player-tagged object collides, spawns three bouleNeige copies at pivot, pivot2 and pivot3
 * in turn, each after a random pause, then destroys all three seven seconds after the last
 * appears. Every collision starts its own coroutine, so repeated hits overlap.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boule_de_neige : MonoBehaviour
{
    public GameObject bouleNeige;
    public Transform pivot;
    public Transform pivot2;
    public Transform pivot3;


    void Update()
    {

    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            StartCoroutine(DropBalls());

        }
    }

    private IEnumerator DropBalls()
    {
        // The float overload of Random.Range gives a pause between 0.1 and 1 second.
        yield return new WaitForSeconds(Random.Range(0.1f, 1));

        GameObject ball1 = Instantiate(bouleNeige, pivot.transform.position, transform.rotation);

        yield return new WaitForSeconds(Random.Range(0.1f, 1));

        GameObject ball2 = Instantiate(bouleNeige, pivot2.transform.position, transform.rotation);

        yield return new WaitForSeconds(Random.Range(0.1f, 1));

        GameObject ball3 = Instantiate(bouleNeige, pivot3.transform.position, transform.rotation);

        yield return new WaitForSeconds(7);

        Destroy(ball1);
        Destroy(ball2);
        Destroy(ball3);
    }
}
