/*
 * Swings the object about x by amplitude·sin(speed·time) degrees.
 */
using UnityEngine;

public class Pendule : MonoBehaviour
{
    public float speed = 25.0f ;
    public float amplitude = 5.0f;

    void Start()
    {
        
    }

    void Update()
    {
        transform.rotation = Quaternion.Euler(amplitude * Mathf.Sin(speed*Time.time),0,0);
   }        
}
