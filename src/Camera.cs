using UnityEngine;

public class Camera : MonoBehaviour
{
    public GameObject Perso;
    private Vector3 direction = new Vector3(0.4f, 0.3f, 0);

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Fixed offset of direction * 15 = (6, 4.5, 0) from the player; the camera's rotation is
        // never changed.
        transform.position = Perso.transform.position + direction * 15;
    }
}
