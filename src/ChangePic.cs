/*
 * Switches a UI Image between an "opened" and a default sprite and color, both read from
 * NGameManager. Setting canChange from outside makes Update show the opened look with a
 * shrink-and-return pulse. A delayed coroutine then restores the default look with a second pulse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChangePic : MonoBehaviour {
    Image pic;

    public bool canChange;
    public bool isHit;

    // Use this for initialization
    void Awake()
    {
        pic = this.gameObject.GetComponent<Image>();
        // The default look goes through the same coroutine used for reverting, here with no delay
        // and no pulse.
        StartCoroutine(SetDefaultSprite(false, 0));
    }

    // Update is called once per frame
    void Update()
    {
        if (canChange)
        {
            pic.sprite = NGameManager.Instance.openedSprite;
            pic.color = NGameManager.Instance.openedSpriteColor;
            StartCoroutine(CRScaleAnim());
            StartCoroutine(SetDefaultSprite(true, NGameManager.Instance.changePicAfter));
            // Clearing the flag makes each request fire once; if it stayed set, every frame would
            // start new coroutines.
            canChange = false;
        }
    }

    IEnumerator SetDefaultSprite(bool scaleEffect, float delay = 0)
    {
        yield return new WaitForSeconds(delay);

        pic.sprite = NGameManager.Instance.defaultSprite;
        pic.color = NGameManager.Instance.defaultSpriteColor;
        if (scaleEffect)
        {
            StartCoroutine(CRScaleAnim());
        }

        yield return null;
    }

    IEnumerator CRScaleAnim()
    {
        float time = 0.1f;
        float t = 0;
        while (t < time)
        {
            t += Time.deltaTime;
            float factor = t / time;
            // The first 0.1 s shrinks the image from full size to half size, and factor reaches 1
            // once t passes 0.1.
            transform.localScale = Vector3.Lerp(Vector3.one, new Vector3(0.5f, 0.5f, 0.5f), factor);
            yield return null;
        }

        time = 0.1f;
        t = 0;
        while (t < time)
        {
            t += Time.deltaTime;
            float factor = t / time;
            // This phase lerps from the current scale rather than from half size, so the return to
            // full size eases in.
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one, factor);
            yield return null;
        }
    }
}
