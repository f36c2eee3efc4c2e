/*
 * Copies the shared static apple count into the referenced text.
 */
using UnityEngine;
using UnityEngine.UI;

public class GeneralFunction : MonoBehaviour {
    public Text appleText;

    public void UpdateApple()
    {
        appleText.text = GlobalValue.Apple.ToString();
    }
}
