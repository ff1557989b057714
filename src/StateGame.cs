/*
 * Runs the in-game HUD. It starts the attached music once and each frame shows the lives and the
 * whole seconds since initialTime, which OnClickPlay sets. At zero lives it switches to LOSE and
 * resets the checkpoint index.
 */
using UnityEngine;
using UnityEngine.UI;

public class StateGame : MonoBehaviour
{
    public static float initialTime = -1.0f;

    public static int temps;
    private bool m_musicStarted;

    public Text textTemps;
    public Text textVies;

    public static bool flagTime = false;

    void Update()
    {

        if (!m_musicStarted)
        {
            GetComponent<AudioSource>().Play();
            m_musicStarted = true;
        }

        temps = (int)(Time.time - initialTime);

        textVies.text = "Vies : " + GameController.vies;
        textTemps.text = "Temps : " + temps + " s";

        if (GameController.vies == 0)
        {
            StateMachine.instance.SetState(State.LOSE);
            GameController.currentCheckPoint = 0;
        }
    }
}
