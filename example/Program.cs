/*
 * Registers the scene builders, loads MainMenu, runs one frame and prints a status line, then
 * reads one command per line until standard input ends or Application.Quit sets Engine.QuitCalled.
 * Each recognised command queues input or acts on a named object, runs exactly one frame (wait
 * runs several), then prints the status. An empty or unknown command prints the usage, and a
 * failing one prints its exception message; neither prints a status line. Status picks a summary
 * by the active scene's name and reads fields of the objects that Scenes builds.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Does the host's part that Unity plays: builds the scenes, runs frames at 60 a second and
// delivers the player's input, read as commands from standard input.
const float FrameTime = 1 / 60f;

Scenes.Register();
SceneManager.LoadScene("MainMenu");
// Awake and Start of the menu's scripts first run in this frame, so the first status line sees the
// menu already set up.
Engine.RunFrame(FrameTime);
Console.WriteLine(Status());

string line;
while (!Engine.QuitCalled && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // Words are split on spaces with empty ones dropped, so "click  Regou  Btn" yields the name
    // "Regou Btn" with a single space.
    string rest = string.Join(" ", words.Skip(1));
    try
    {
        switch (words.Length == 0 ? "" : words[0])
        {
            case "wait":
                // Seconds become frames at 60 a second: "wait 0.5" gives 30 frames, while "wait
                // 0.005" gives 0.3, which rounds to zero frames; a negative value runs none.
                for (int i = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) * 60); i > 0; i--)
                {
                    Engine.RunFrame(FrameTime);
                }
                break;
            case "tap":
                // The press is only queued; Input.NextFrame makes it visible to GetMouseButtonDown
                // during the frame that follows, and the frame after that clears it.
                Engine.PressMouseButton(0);
                Engine.RunFrame(FrameTime);
                break;
            case "key":
                Engine.PressKey(Enum.Parse<KeyCode>(rest));
                Engine.RunFrame(FrameTime);
                break;
            case "click":
                // The button's listeners are invoked directly, so the press does not pass through
                // Input.
                Active(rest).GetComponent<Button>().onClick.Invoke();
                Engine.RunFrame(FrameTime);
                break;
            case "send":
                // The last word is the method, and the words between it and the command form the
                // object name: "send Game Over Restart" sends Restart to "Game Over".
                Active(string.Join(" ", words.Skip(1).SkipLast(1))).SendMessage(words.Last());
                Engine.RunFrame(FrameTime);
                break;
            case "load":
                SceneManager.LoadScene(rest);
                Engine.RunFrame(FrameTime);
                break;
            default:
                Console.WriteLine("commands: wait S, tap, key NAME, click NAME, send NAME METHOD, load NAME");
                // continue skips the status line, as the catch below does.
                continue;
        }
    }
    catch (Exception e)
    {
        Console.WriteLine(e.Message);
        continue;
    }
    Console.WriteLine(Status());
}
// The loop also ends when input runs out, so this message appears only after a call to Quit.
if (Engine.QuitCalled)
{
    Console.WriteLine("Application.Quit called: the game ends");
}

static GameObject Active(string name)
{
    // Turns a failed lookup into an ArgumentException, whose message the command loop prints.
    return GameObject.Find(name) ?? throw new ArgumentException("no active GameObject named " + name);
}

static GameObject Named(string name)
{
    // Unlike Active, this searches every object in Engine's list, whether active or not; First
    // throws when no object has the name.
    return Engine.SceneObjects.First(go => go.name == name);
}

static string Showing(params string[] names)
{
    // Keeps the given order and drops duplicates; the result is empty when Find returns none of
    // the names.
    return string.Join(", ", names.Distinct().Where(name => GameObject.Find(name) != null));
}

static string Status()
{
    string scene = SceneManager.GetActiveScene().name;
    switch (scene)
    {
        case "MainMenu":
            return string.Format("MainMenu: coins {0}; showing {1}", Named("CoinShowText").GetComponent<Text>().text,
                Showing("MenuPanel", "Shop", "Lock", "Information", "RegouBtn", "OtherBtn", "BlockBtn", "StickHeroBtn",
                    "SnakeBtn", "KnifeBtn", "QiuBtn", "NaoLiBtn", "BackBtn"));
        case "Block":
            PlacedBlockScore score = Named("Game").GetComponent<PlacedBlockScore>();
            PileContainer pile = score.pileContainer;
            // The round counts as over once Find sees MainMenuGui, which Scenes creates inactive
            // and Game5Manager.gameOver activates.
            return string.Format(CultureInfo.InvariantCulture,
                "Block: score {0}, perfect streak {1}, placed {2}; moving block at {3} size {4}; top block at {5} size {6}; "
                + "camera height {7:F2} size {8:F2}; drop pitch {9:F1}; round over: {10}",
                score.gameManager.scoreHandler.scoreText.text, score.perfectPlacement, score.placedBlocks,
                pile.currentBlockMesh.transform.position, pile.currentBlockMesh.transform.localScale,
                pile.lastBlockMesh.transform.position, pile.lastBlockMesh.transform.localScale,
                score.cameraTransform.position.y, score.camera.orthographicSize, AudioController.instance.dropSound.pitch,
                GameObject.Find("MainMenuGui") != null ? "yes" : "no");
        case "HopIn":
            Transform coin = Named("Coin").transform;
            // The acorn count reads 0 until something saves the "acorns" key.
            return string.Format(CultureInfo.InvariantCulture, "HopIn: acorns {0}; coin at {1} turned {2:F0}, {3} under {4}; showing {5}",
                PlayerPrefs.GetInt("acorns"), coin.position, coin.eulerAngles.y, coin.gameObject.activeSelf ? "shown" : "hidden",
                coin.parent == null ? "the scene" : coin.parent.gameObject.name, Showing("VideoRewardBtn"));
        case "Naoli":
            return "Naoli: " + string.Join("; ", new[] { "Tile1", "Tile2" }.Select(name =>
            {
                Image image = Named(name).GetComponent<Image>();
                return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} scale {3:F2}", name,
                    image.sprite == null ? "none" : image.sprite.name, image.color, image.transform.localScale.x);
            }));
        default:
            // Any other scene lists each object in Engine's list that Find returns, once per
            // distinct name.
            return scene + ": showing " + Showing(Engine.SceneObjects.Select(go => go.name).ToArray());
    }
}
