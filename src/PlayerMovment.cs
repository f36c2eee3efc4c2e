/*
 * Shows the saved Coin count, or zero when none is saved, in its text, and hides the relife panel
 * on continue.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerMovment : MonoBehaviour {
    public Text coinText;
    public GameObject relifePanel;
    public float relifeTimer;

    public void _UpdateCoin()
    {
        coinText.text = PlayerPrefs.GetInt("Coin", 0).ToString();
    }

    public void _Continue()
    {
        relifePanel.SetActive(false);
    }
}
