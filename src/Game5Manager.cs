/*
 * Ends a round by activating the main-menu GUI object it references.
 */
using UnityEngine;

public class Game5Manager : MonoBehaviour {
    public ScoreHandler scoreHandler;
    public GameObject mainMenuGui;

    public void gameOver()
    {
        mainMenuGui.SetActive(true);
    }
}
