/*
 * Counts up from zero and writes each new score into the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreHandler : MonoBehaviour {
    public Text scoreText;
    private int score;

    public void increaseScore()
    {
        score++;
        scoreText.text = score.ToString();
    }
}
