using UnityEngine;

public class CheckPoint : MonoBehaviour
{
    private bool m_checkPointActivated;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter(Collider other)
    {

        // The flag is never reset, so the sound plays only on the player's first entry.
        if (other.gameObject.tag == "Player" && !m_checkPointActivated)
        {
            GetComponent<AudioSource>().Play();
            m_checkPointActivated = true;
        }

    }

}
