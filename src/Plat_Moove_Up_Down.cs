using UnityEngine;

public class Plat_Moove_Up_Down : MonoBehaviour
{
    private float sens; 
    public float positionymax ; 
    public float positionymin ;

    // Start is called before the first frame update
    void Start()
    {
        sens = 1; 
    }

    // Update is called once per frame
    void Update()
    {
        // Moves along local y at 1 unit/s, while the bounds test world y.
        this.transform.Translate(0, sens * Time.deltaTime * 1 ,0);

        if (this.transform.position.y > positionymax)
        {
            sens = -1;
        }
        if (this.transform.position.y < positionymin)
        {
            sens = 1;
        }
    }

}
