/*
 * Drives several scenes through the Play helpers and checks their visible results. Most tests
 * cover the Block stacking game: LoadBlock fills the score and pile fields, and WaitWithin steps
 * frames until the moving block is close to the pile's top before tapping. Others check back-key
 * handling, video rewards per scene, the HopIn coin animation and the Naoli tile flip.
 */
using System;
using System.Linq;
using HopIn;
using SgLib;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The score and pile fields are set only by LoadBlock, so only the Block tests may read them.
/// </summary>
public class GameTests : Play
{
    PlacedBlockScore score;
    PileContainer pile;

    void LoadBlock()
    {
        Load("Block");
        score = GameObject.Find("Game").GetComponent<PlacedBlockScore>();
        pile = score.pileContainer;
    }

    float Offset()
    {
        // Both positions have y zeroed, so only the horizontal x/z gap between the moving block
        // and the pile's top counts.
        Vector3 last = pile.lastBlockMesh.transform.position, current = pile.currentBlockMesh.transform.position;
        last.y = current.y = 0;
        return Vector3.Distance(last, current);
    }

    // Waits until the moving block is within offset of the pile's top, as the player does.
    void WaitWithin(float offset)
    {
        // The 600-frame cap stops after ten simulated seconds, so a block that never comes near
        // ends the loop and the later assertions fail instead of the test hanging.
        for (int i = 0; i < 600 && Offset() > offset; i++)
        {
            Wait(1 / 60f);
        }
    }

    void TapWithin(float offset)
    {
        WaitWithin(offset);
        Tap();
    }

    [Fact]
    public void PerfectDropSnapsOneLayerUpScoresAndSpawnsTheNextBlockOnTheOtherAxis()
    {
        LoadBlock();
        MeshRenderer block = pile.currentBlockMesh;
        // A drop within 0.05 counts as perfect, so the block snaps exactly onto the pile at height
        // 0.5.
        TapWithin(0.05f);
        Assert.Equal(new Vector3(0, 0.5f, 0), block.transform.position);
        Assert.Equal("1", score.gameManager.scoreHandler.scoreText.text);
        Assert.True(AudioController.instance.dropSound.isPlaying);
        Assert.Equal(0.8f, AudioController.instance.dropSound.pitch);
        Assert.Same(block, pile.lastBlockMesh);
        Assert.Equal(Block.Direction.right, pile.currentBlockAI.direction);
        // The next block starts one layer higher, at y 1, five units back on z, and the check
        // after half a second shows it moving towards +z.
        Assert.Equal(new Vector3(0, 1, -5), pile.currentBlockMesh.transform.position);
        Wait(0.5f);
        Assert.Equal(new Vector3(0, 0.5f, 0), block.transform.position);
        Assert.True(pile.currentBlockMesh.transform.position.z > -5);
    }

    [Fact]
    public void MissDropsTheBlockZoomsOutAndEndsTheRound()
    {
        LoadBlock();
        TapWithin(0.05f);
        Block block = pile.currentBlockAI;
        // This tap comes one frame after the new block spawns at z -5, far from the pile, so it
        // misses.
        Tap();
        Assert.True(GameObject.Find("MainMenuGui") != null);
        Assert.Equal(1, score.placedBlocks);
        float y = block.transform.position.y;
        Wait(0.5f);
        Assert.True(block.transform.position.y < y);
        Wait(5);
        // Five seconds later the zoom-out should have settled at 5.1, compared to two decimal
        // places.
        Assert.Equal(5.1f, score.camera.orthographicSize, 2);
        Assert.DoesNotContain(block.gameObject, Engine.SceneObjects);
        // A tap after the round ends must not place another block.
        Tap();
        Assert.Equal(1, score.placedBlocks);
    }

    [Fact]
    public void PartialDropTrimsTheBlockToTheOverlapDropsTheOverhangAndResetsTheStreak()
    {
        LoadBlock();
        TapWithin(0.05f);
        // The loop stops on the first frame with a gap of at most 1, so the drop is partial rather
        // than perfect.
        WaitWithin(1);
        float offset = Offset();
        MeshRenderer kept = pile.currentBlockMesh;
        Tap();
        Assert.True(AudioController.instance.wrongDropSound.isPlaying);
        Assert.Equal(0, score.perfectPlacement);
        // The block is 4 deep on z. With an offset of 0.9, the kept part is 3.1 deep and centred
        // at -0.45, and the overhang is 0.9 deep and centred at -2.45.
        Assert.Equal(4 - offset, kept.transform.localScale.z, 3);
        Assert.Equal(-offset / 2, kept.transform.position.z, 3);
        // The overhang is the only other Block object at the kept part's height.
        Transform falling = Engine.SceneObjects.Single(go => go.GetComponent<Block>() != null && go != kept.gameObject
            && go.transform.position.y == kept.transform.position.y).transform;
        Assert.Equal(offset, falling.localScale.z, 3);
        Assert.Equal(-2 - offset / 2, falling.position.z, 3);
        Wait(0.2f);
        Assert.True(falling.position.y < kept.transform.position.y);
        Assert.Equal(kept.transform.position.z, pile.currentBlockMesh.transform.position.z);
        TapWithin(0.05f);
        // After the partial drop the perfect streak starts over, so the pitch is back at its base
        // of 0.8.
        Assert.Equal(0.8f, AudioController.instance.dropSound.pitch);
    }

    [Fact]
    public void PerfectStreakRaisesThePitchGrowsBlocksFromTheThirdAndSpawnsEffects()
    {
        LoadBlock();
        // Each perfect drop in a row raises the pitch by 0.1 from 0.8, and it stays at 1.2 from
        // the fifth drop on.
        float[] pitches = { 0.8f, 0.9f, 1.0f, 1.1f, 1.2f, 1.2f };
        int effects = 0;
        for (int i = 0; i < 6; i++)
        {
            MeshRenderer block = pile.currentBlockMesh;
            float width = block.transform.localScale.x;
            TapWithin(0.05f);
            Assert.Equal(pitches[i], AudioController.instance.dropSound.pitch, 4);
            Assert.Equal(i >= 2, block.transform.localScale.x > width);
            Wait(0.8f);
            // Drop i adds min(i+1, 5) effect clones, and earlier ones stay in the scene, so the
            // running totals are 1, 3, 6, 10, 15 and 20.
            effects += Math.Min(i + 1, 5);
            Assert.Equal(effects, Engine.SceneObjects.Count(go => go.name == "PerfectPlacementEffect(Clone)"));
        }
    }

    [Fact]
    public void CameraRisesFromTheThirdPlacedBlock()
    {
        LoadBlock();
        float height = score.cameraTransform.position.y;
        for (int i = 0; i < 3; i++)
        {
            TapWithin(0.05f);
            Wait(3);
            // The first two drops leave the camera where it was, and the third raises it by 0.5,
            // one layer.
            Assert.Equal(i < 2 ? height : height + 0.5f, score.cameraTransform.position.y, 2);
        }
    }

    [Fact]
    public void BackKeyLeavesGamesOnlyFromTheirMenus()
    {
        Load("StickHero");
        Send("GameExit");
        Assert.Equal("MainMenu", Scene());
        Load("Snake");
        Send("GameExit");
        Assert.Equal("MainMenu", Scene());
        Load("Block");
        Send("GameExit");
        // While a round is running, the back key keeps the Block scene.
        Assert.Equal("Block", Scene());
        Tap();
        Send("GameExit");
        Assert.Equal("MainMenu", Scene());
    }

    [Fact]
    public void VideoButtonGivesAcornsAndHides()
    {
        Load("HopIn");
        Click("VideoRewardBtn");
        // The reward arrives without any Android answer: 100 acorns are saved and shown, and the
        // button is hidden, so Find no longer returns it.
        Assert.Contains("show_Inter_Video_Ad(9)", AndroidActivity.Calls);
        Assert.Equal(100, PlayerPrefs.GetInt("acorns"));
        Assert.Equal("100", GameObject.Find("QMenuManager").GetComponent<QMenuManager>().acornText.text);
        Assert.Null(GameObject.Find("VideoRewardBtn"));
    }

    [Fact]
    public void WatchedVideosRewardTheirScenesAndAnUnwatchedOneNothing()
    {
        Load("Snake");
        PlayerMovment player = GameObject.Find("PlayerManager").GetComponent<PlayerMovment>();
        global::Service.order_num1 = 1;
        // With order_num1 set to 1, a "false" video callback must grant nothing.
        Service().GetVideoCallback("false");
        Assert.Equal(0, Coins());
        // Each number passed to CallVideo gets the reward that the loaded scene gives for it, as
        // the assertions after each call show.
        Service().CallVideo(1);
        Assert.Equal(500, Coins());
        Assert.Equal("500", player.coinText.text);
        player.relifePanel.SetActive(true);
        Service().CallVideo(5);
        Assert.Equal(-1, player.relifeTimer);
        Assert.False(player.relifePanel.activeSelf);

        Load("Knife");
        GamePlayManager knife = GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>();
        knife.continuePanel.SetActive(true);
        Service().CallVideo(3);
        Assert.False(knife.continuePanel.activeSelf);

        Load("Chidouren");
        GlobalValue.Apple = 0;
        Service().CallVideo(7);
        Assert.Equal("50", GameObject.Find("GeneralFunction").GetComponent<GeneralFunction>().appleText.text);

        Load("StickHero");
        HomePanelView.isReliveClicked = false;
        Service service = Service();
        service.CallVideo(4);
        Assert.True(HomePanelView.isReliveClicked);
        Assert.Equal("StickHero", Scene());
        // The StickHero reward reloads the scene, so Find returns a new Service instance.
        Assert.NotSame(service, Service());
    }

    [Fact]
    public void CoinBouncesAndSpinsThenFliesUpAndIsParkedUnderCoinManager()
    {
        Load("HopIn");
        Transform coin = GameObject.Find("Coin").transform;
        // Over 59 frames the coin must peak at 1.5 and end at 1, with a nonzero spin angle.
        var heights = Wait(59 / 60f, () => coin.position.y);
        Assert.Equal(1.5f, heights.Max(), 2);
        Assert.Equal(1f, heights.Last(), 2);
        Assert.NotEqual(0, coin.eulerAngles.y);

        // The collider is turned off here so the check at the end proves that GoUp turns it back
        // on.
        coin.GetComponent<MeshCollider>().enabled = false;
        coin.gameObject.SendMessage("GoUp");
        heights = Wait(1, () => coin.position.y);
        // The coin rises to about 11, then it is deactivated, reset to the origin and parented
        // under CoinManager.
        Assert.Equal(11, heights.Max(), 1);
        Assert.False(coin.gameObject.activeSelf);
        Assert.Equal(Vector3.zero, coin.position);
        Assert.Same(CoinManager.Instance.transform, coin.parent);
        Assert.True(coin.GetComponent<MeshCollider>().enabled);
    }

    [Fact]
    public void TileShowsTheDefaultThenTheOpenedSpriteWithAPulseAndTheDefaultAgain()
    {
        Load("Naoli");
        Image tile = GameObject.Find("Tile1").GetComponent<Image>();
        Assert.Equal("default", tile.sprite.name);
        Assert.Equal(NGameManager.Instance.defaultSpriteColor, tile.color);
        Click("Tile1");
        Assert.Equal("opened", tile.sprite.name);
        Assert.Equal(NGameManager.Instance.openedSpriteColor, tile.color);
        // After the click, the tile's scale dips to 0.5 and is back at 1 by 0.9 seconds. The
        // sprite turns back to default only after another 0.2 seconds.
        var scales = Wait(0.9f, () => tile.transform.localScale.x);
        Assert.Equal(0.5f, scales.Min(), 2);
        Assert.Equal(1, scales.Last());
        Assert.Equal("opened", tile.sprite.name);
        Wait(0.2f);
        Assert.Equal("default", tile.sprite.name);
        Assert.Equal(NGameManager.Instance.defaultSpriteColor, tile.color);
        Wait(0.3f);
        Assert.Equal(Vector3.one, tile.transform.localScale);
    }
}
