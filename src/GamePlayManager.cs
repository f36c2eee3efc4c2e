/*
 * Continuing play only hides the referenced continue panel.
 */
using UnityEngine;

public class GamePlayManager : MonoBehaviour {
    public GameObject continuePanel;

    public void ContinuePlay()
    {
        continuePanel.SetActive(false);
    }
}
