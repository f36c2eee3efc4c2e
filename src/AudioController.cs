/*
 * Holds three audio sources; from Awake on, the static instance field refers to the instance that
 * woke most recently.
 */
using UnityEngine;

public class AudioController : MonoBehaviour {
    public static AudioController instance;

    public AudioSource dropSound;
    public AudioSource wrongDropSound;
    public AudioSource bgm;

    void Awake()
    {
        instance = this;
    }

    public void PlayBgm()
    {
        bgm.Play();
    }
}
