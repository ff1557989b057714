/*
 * Tracks lives and the respawn checkpoint for the object it sits on. Touching a Sol-tagged object
 * plays the death clip, moves the object to checkPoints[currentCheckPoint] and takes one life.
 * Entering a trigger named CheckPoint0 to CheckPoint5 sets that index, and coin-tagged triggers
 * are destroyed. Lives and index are static so the state classes can read and reset them.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
    public AudioClip sonMort;
    AudioSource m_maSourceAudio;

    public static Vector3 startPos;

    public static int vies = 5;

    public Transform[] checkPoints;
    public static int currentCheckPoint;

    // Start is called before the first frame update
    void Start()
    {
        m_maSourceAudio = GetComponent<AudioSource>();
        // Assigning the clip once here lets every later Play use it.
        m_maSourceAudio.clip = sonMort;
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Sol")
        {
            m_maSourceAudio.Play();
            // currentCheckPoint must stay below checkPoints.Length; the names up to CheckPoint5
            // need six entries.
            transform.position = checkPoints[currentCheckPoint].transform.position;
            Debug.Log("Touche le sol");
            vies = vies - 1;
        }
    }

    void OnTriggerEnter(Collider collider)
    {

        if (collider.gameObject.tag == "coin")
        {
            Destroy(collider.gameObject);
        }
        Debug.Log("Je touche " + collider.gameObject.name);
        switch (collider.gameObject.name)
        {
            case "CheckPoint0":
                currentCheckPoint = 0;
                break;

            case "CheckPoint1":
                currentCheckPoint = 1;
                break;

            case "CheckPoint2":
                currentCheckPoint = 2;
                break;

            case "CheckPoint3":
                currentCheckPoint = 3;
                break;
            case "CheckPoint4":
                currentCheckPoint = 4;
                break;

            case "CheckPoint5":
                currentCheckPoint = 5;
                break;

            default:
                break;
        }
    }
}
