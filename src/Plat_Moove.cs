/*
 * Moves the platform along its local x at 3 units per second, reversing when world x passes
 * positionxmax or positionxmin. It parents any colliding object to itself so riders move with it
 * until contact ends.
 */
using UnityEngine;

public class Plat_Moove : MonoBehaviour
{
    private float sens; 
    public float positionxmax ; 
    public float positionxmin ;

    // Start is called before the first frame update
    void Start()
    {
        sens = 1; 
    }

    // Update is called once per frame
    void Update()
    {
        this.transform.Translate(sens * Time.deltaTime * 3, 0, 0);

        if (this.transform.position.x > positionxmax)
        {
            sens = -1;
        }
        if (this.transform.position.x < positionxmin)
        {
            sens = 1;
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        collision.gameObject.transform.SetParent(this.transform);
    }
    
    void OnCollisionExit(Collision collision)
    {
        collision.gameObject.transform.parent = null;
    }

}
