/*
 * Resets the shared static state before each test, then drives Engine one 1/60-second frame at a
 * time. Every input helper runs one frame afterwards, so its effects are visible to the next
 * assertion.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's scenes as the player does: frames at 60 a second, taps, clicks and the
// Android side's messages.
public abstract class Play
{
    protected Play()
    {
        // PlayerPrefs, the Android call log and the quit flag are static and outlive a test, so
        // each new test instance clears them. Running tests in parallel is disabled for the same
        // reason.
        Scenes.Register();
        PlayerPrefs.DeleteAll();
        AndroidActivity.Calls.Clear();
        AndroidActivity.PaymentSucceeds = false;
        Engine.QuitCalled = false;
    }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.RunFrame(1 / 60f);
    }

    protected static string Scene()
    {
        return SceneManager.GetActiveScene().name;
    }

    protected static List<float> Wait(float seconds, Func<float> watch = null)
    {
        List<float> seen = new List<float>();
        // The rounding turns 0.5 seconds into 30 frames even when seconds times 60 falls just
        // below a whole number.
        for (int i = (int)Math.Round(seconds * 60); i > 0; i--)
        {
            Engine.RunFrame(1 / 60f);
            // One sample is recorded per frame, or 0 when nothing is watched.
            seen.Add(watch == null ? 0 : watch());
        }
        return seen;
    }

    protected static void Tap()
    {
        Engine.PressMouseButton(0);
        Wait(1 / 60f);
    }

    protected static void Click(string name)
    {
        GameObject.Find(name).GetComponent<Button>().onClick.Invoke();
        Wait(1 / 60f);
    }

    protected static void Send(string method)
    {
        GameObject.Find("Service").SendMessage(method);
        Wait(1 / 60f);
    }

    protected static Service Service()
    {
        return GameObject.Find("Service").GetComponent<Service>();
    }

    protected static int Coins()
    {
        return PlayerPrefs.GetInt("Coin");
    }

    protected static int[] Records()
    {
        return PlayerPrefsExtend.GetIntArray("TheRecordNumber", 0, 10);
    }
}
