/*
 * Lose-screen menu button: goes to MENU, restores five lives and checkpoint 0, and reloads scene1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StateLose : MonoBehaviour
{
    public void OnClickButtonMenu()
    {
        StateMachine.instance.SetState(State.MENU);
        GameController.vies = 5;
        GameController.currentCheckPoint = 0;
        SceneManager.LoadScene("scene1");
    }
}
