/*
 * Shows the final time once at Start. A Player collision switches to WIN and restores five lives.
 * The score button returns to MENU, resets the checkpoint index and reloads scene1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StateWin : MonoBehaviour
{
    public Text textTemps;
    void Start()
    {
        textTemps.text = "Ton temps est de : " + StateGame.temps + " s";
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            
            StateMachine.instance.SetState(State.WIN);
            GameController.vies = 5;
        }

    }

    public void OnClickButtonScore()
    {
        StateMachine.instance.SetState(State.MENU);
        GameController.currentCheckPoint = 0;
        SceneManager.LoadScene("scene1");
    }
}
