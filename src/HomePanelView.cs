/*
 * Holds a single static flag with no instance needed; it starts false.
 */
using UnityEngine;

public class HomePanelView : MonoBehaviour {
    public static bool isReliveClicked;
}
