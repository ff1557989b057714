/*
 * Keeps the current State in a static singleton and, each frame, activates only the GUI object
 * that matches it; other classes change it through SetState. Awake hides every panel so none shows
 * before the first Update. OnClickPlay also sets StateGame.initialTime, which the game timer
 * counts from.
 */
using UnityEngine;

public enum State
{
    MENU,
    GAME,
    WIN,
    LOSE
}

public class StateMachine : MonoBehaviour
{
    public GameObject guiMenu;
    public GameObject guiGame;
    public GameObject guiWin;
    public GameObject guiLose;

    public static StateMachine instance = null;
    public State state = State.MENU;

    void Awake()
    {
        // A second instance logs an error but still replaces instance.
        if (instance != null)
        {
            Debug.LogError("Double singleton!");
        }

        instance = this;
        guiMenu.SetActive(false);
        guiGame.SetActive(false);
        guiWin.SetActive(false);
        guiLose.SetActive(false);
    }

    void Start()
    {
        state = State.MENU;
    }

    void Update()
    {
        guiMenu.SetActive(state == State.MENU);
        guiGame.SetActive(state == State.GAME);
        guiWin.SetActive(state == State.WIN);
        guiLose.SetActive(state == State.LOSE);
    }

    public void SetState(State newState)
    {
        state = newState;
    }

    public void OnClickQuit()
    {
        Application.Quit();
    }

    public void OnClickPlay()
    {
        SetState(State.GAME);
        StateGame.initialTime = Time.time;
        Debug.Log(StateGame.temps);
    }

}
