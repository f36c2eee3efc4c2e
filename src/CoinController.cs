/*
 * Animates a coin with an endless bob, rising 0.5 units and falling back each second, plus a spin
 * of 2 degrees per frame around Y. GoUp sets stop, which ends the bob loop, and launches the coin
 * 10 units upward. It then deactivates the coin and parks it at the origin under CoinManager. When
 * the coin is enabled again, OnEnable clears stop and restarts both loops, because deactivation
 * ends the coroutines running on it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SgLib;

public class CoinController : MonoBehaviour
{

    bool stop;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(Bounce());
        StartCoroutine(Rotate());
    }

    void OnEnable()
    {
        // On a first enable stop is false, so only Start launches the loops and they are not
        // started twice.
        if (stop)
        {
            stop = false;
            Start();
        }
    }

    public void GoUp()
    {
        stop = true;
        StartCoroutine(Up());
    }

    IEnumerator Rotate()
    {
        while (true)
        {
            transform.Rotate(Vector3.up * 2);
            yield return null;
        }
    }

    IEnumerator Bounce()
    {
        while (true)
        {
            float bounceTime = 1;
            // The base height is read again on each cycle, so the bob follows wherever the coin
            // currently is.
            float startY = transform.position.y;
            float endY = startY + 0.5f;
            float t = 0;
            while (t < bounceTime / 2)
            {
                // This is checked every frame so GoUp can end the bob in mid-motion. Rotate has no
                // such check and keeps spinning during the rise.
                if (stop)
                {
                    yield break;
                }

                t += Time.deltaTime;
                float fraction = t / (bounceTime / 2);
                float newY = Mathf.Lerp(startY, endY, fraction);
                Vector3 newPos = transform.position;
                newPos.y = newY;
                transform.position = newPos;
                yield return null;
            }
            float r = 0;

            while (r < bounceTime / 2)
            {
                if (stop)
                {
                    yield break;
                }

                r += Time.deltaTime;
                float fraction = r / (bounceTime / 2);
                float newY = Mathf.Lerp(endY, startY, fraction);
                Vector3 newPos = transform.position;
                newPos.y = newY;
                transform.position = newPos;
                yield return null;
            }
        }
    }

    IEnumerator Up()
    {
        float time = 1;
        float startY = transform.position.y;
        float endY = startY + 10f;
        float t = 0;
        while (t < time / 2)
        {
            t += Time.deltaTime;
            // Dividing by time / 2 gives 10 units of travel in 0.5 s.
            float fraction = t / (time / 2);
            float newY = Mathf.Lerp(startY, endY, fraction);
            Vector3 newPos = transform.position;
            newPos.y = newY;
            transform.position = newPos;
            yield return null;
        }
        // Deactivating ends every coroutine still running on the coin, Rotate included, and the
        // restart then depends on OnEnable.
        this.gameObject.SetActive(false);
        GetComponent<MeshCollider>().enabled = true;
        transform.position = Vector3.zero;
        transform.parent = CoinManager.Instance.transform;
    }
}
