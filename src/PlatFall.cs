/*
 * After a Player-tagged collision, waits delay seconds, then makes the rigidbody non-kinematic so
 * physics drops the platform. Tp waits delay2 seconds more, makes it kinematic again and restores
 * the pose recorded in Start.
 */
using System.Collections;
using UnityEngine;

public class PlatFall : MonoBehaviour
{
    public float delay = 1.5f;
    public float delay2 = 2.0f;

    public Vector3 startPos;
    public Vector3 startRot;
    private Rigidbody rb;

    void Start()
    {
        rb = this.gameObject.GetComponent<Rigidbody>();

        // This pose is what Tp puts back, so it must be read before any fall.
        startPos = this.transform.position;
        startRot = this.transform.eulerAngles;
    }

    void Update()
    {
       
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            StartCoroutine(Fall());
            
        }
    }

    private IEnumerator Fall()
    {
        yield return new WaitForSeconds(delay);
        rb.isKinematic = false;
        StartCoroutine(Tp());
    }
    private IEnumerator Tp()
    {
        yield return new WaitForSeconds(delay2);
        rb.isKinematic = true;
        this.transform.position = startPos;
        this.transform.rotation = Quaternion.Euler(startRot);
    }
}
