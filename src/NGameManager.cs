/*
 * Holds sprites, colours and a delay for tiles; from Awake on, the static Instance refers to the
 * most recently woken instance.
 */
using UnityEngine;

public class NGameManager : MonoBehaviour {
    public static NGameManager Instance;

    public Sprite defaultSprite;
    public Sprite openedSprite;
    public Color defaultSpriteColor;
    public Color openedSpriteColor;
    public float changePicAfter;

    void Awake()
    {
        Instance = this;
    }
}
