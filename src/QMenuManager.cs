/*
 * Writes the saved acorns count, or zero when none is saved, into the acorn text, and hides the
 * video reward button when its callback runs.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HopIn
{
    public class QMenuManager : MonoBehaviour
    {
        public Text acornText;
        public GameObject videoRewardBtn;

        public void UpdatextAcornQty()
        {
            acornText.text = PlayerPrefs.GetInt("acorns").ToString();
        }

        public void CallBackOnVideoIsRewardBtnClick()
        {
            videoRewardBtn.SetActive(false);
        }
    }
}
