/*
 * Spins the object about its local up axis at vitesse degrees per second.
 */
using UnityEngine;

public class Tourniquet : MonoBehaviour
{
    public float vitesse = 80;

    void Start()
    {
    }

    void Update()
    {

        transform.Rotate(Vector3.up, Time.deltaTime * vitesse);

    }
}
