/*
 * Registers one builder per scene name with Engine; Engine.LoadScene clears the old objects and
 * then runs the matching builder. Each builder creates GameObjects, adds the game's components and
 * assigns their public fields directly, so the scripts find the names and links they look up.
 * Awake and Start of these components run only in the next Engine.RunFrame. Most scenes get a
 * GameObject named Service, which the Android bridge finds by name when it answers a call.
 */
using HopIn;
using SgLib;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects, with the names and links that the game's scripts look for, as
/// Unity would load them from the scene files.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// This must run before the first SceneManager.LoadScene, or that scene loads empty.
    /// Registering a name twice keeps the later builder.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("MainMenu", MainMenu);
        Engine.RegisterScene("Block", Block);
        Engine.RegisterScene("HopIn", HopIn);
        Engine.RegisterScene("Naoli", Naoli);
        Engine.RegisterScene("Knife", () =>
        {
            AddService();
            GameObject manager = new GameObject("GamePlayManager");
            manager.AddComponent<GamePlayManager>().continuePanel = Child(manager, "ContinuePanel", false);
        });
        Engine.RegisterScene("StickHero", () =>
        {
            AddService();
            Child(Child(Child(new GameObject("UI Root"), "Camera"), "Anchor"), "Panel - Home");
        });
        Engine.RegisterScene("Snake", () =>
        {
            AddService();
            Child(new GameObject("Canvas"), "MainMenu");
            GameObject manager = new GameObject("PlayerManager");
            PlayerMovment player = manager.AddComponent<PlayerMovment>();
            player.coinText = Child(manager, "CoinText").AddComponent<Text>();
            player.relifePanel = Child(manager, "RelifePanel", false);
        });
        Engine.RegisterScene("Chidouren", () =>
        {
            AddService();
            GameObject general = new GameObject("GeneralFunction");
            general.AddComponent<GeneralFunction>().appleText = Child(general, "AppleText").AddComponent<Text>();
        });
        // Qiuqiu gets nothing but the Service object.
        Engine.RegisterScene("Qiuqiu", () => AddService());
    }

    /// <summary>
    /// The child is parented through its transform, so it shows only while its parents are active
    /// too; passing active false makes it start hidden.
    /// </summary>
    public static GameObject Child(GameObject parent, string name, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// A null onClick leaves the button without listeners, as CdkeyBtn and CoinAddBtn are built.
    /// </summary>
    static GameObject Button(GameObject parent, string name, UnityAction onClick, bool active = true)
    {
        GameObject go = Child(parent, name, active);
        Button button = go.AddComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return go;
    }

    static Service AddService()
    {
        return new GameObject("Service").AddComponent<Service>();
    }

    static AudioController AddAudio()
    {
        GameObject go = new GameObject("AudioController");
        AudioController audio = go.AddComponent<AudioController>();
        audio.dropSound = go.AddComponent<AudioSource>();
        audio.wrongDropSound = go.AddComponent<AudioSource>();
        audio.bgm = go.AddComponent<AudioSource>();
        return audio;
    }

    static void MainMenu()
    {
        Service service = AddService();
        // The menu controller sits on the Service GameObject itself, so both share the object that
        // the Android answers are sent to.
        MainMenuController menu = service.gameObject.AddComponent<MainMenuController>();
        menu.service = service;
        AddAudio();

        GameObject canvas = new GameObject("Canvas");
        GameObject background = Child(canvas, "MainMenuBackground");
        menu.ShopPanel = Child(background, "Shop");
        Button(menu.ShopPanel, "ExitShop", menu.ExitShop);
        GameObject panel = menu.MenuPanel = Child(background, "MenuPanel");
        // The same button object goes into both the menu's field and the service's field.
        menu.RegouBtn = service.ReGou = Button(panel, "RegouBtn", menu.OnChiReGouBtnClick);
        menu.OtherBtn = Button(panel, "OtherBtn", menu.OnOtherBtnClick);
        Button(panel, "BlockBtn", menu.OnBlockBtnClick);
        // These game buttons start inactive, so Status lists them only after something activates
        // them.
        menu.StickHeroBtn = Button(panel, "StickHeroBtn", menu.OnStickHeroBtnClick, false);
        menu.SnakeBtn = Button(panel, "SnakeBtn", menu.OnSnakeBtnClick, false);
        menu.KnifeBtn = Button(panel, "KnifeBtn", menu.OnKnifeBtnClick, false);
        menu.QiuBtn = Button(panel, "QiuBtn", menu.OnQiuBtnClick, false);
        menu.NaoLiBtn = Button(panel, "NaoLiBtn", menu.OnNaoLiBtnClick, false);
        menu.BackBtn = Button(panel, "BackBtn", menu.OnBackBtnClick, false);
        menu.CdkeyBtn = Button(panel, "CdkeyBtn", null).GetComponent<Button>();
        menu.CoinAddBtn = Button(panel, "CoinAddBtn", null).GetComponent<Button>();
        menu.CoinShowText = Child(panel, "CoinShowText").AddComponent<Text>();
        menu.Lock = Child(panel, "Lock", false);
        // Information hangs directly under the canvas, not under the menu background.
        Child(canvas, "Information", false);

        GameObject shop = new GameObject("MainMenuShop");
        Button(Child(shop, "Commodity1"), "Buy1", () => service.CallPay(1, 1));
        // Engine.Prefab takes the shop out of the scene list, so Find and Status do not see it; it
        // survives only through the MainMenuShop field.
        menu.MainMenuShop = Engine.Prefab(shop);
    }

    static void Block()
    {
        GameObject cameraObject = new GameObject("Main Camera");
        // The camera starts at height 4, the value that Status prints as camera height before any
        // change.
        cameraObject.transform.position = new Vector3(0, 4, -10);
        Camera camera = cameraObject.AddComponent<Camera>();
        AddAudio();
        AddService();

        GameObject gui = new GameObject("GUI");
        GameObject game = new GameObject("Game");
        Game5Manager manager = game.AddComponent<Game5Manager>();
        manager.mainMenuGui = Child(gui, "MainMenuGui", false);
        manager.scoreHandler = game.AddComponent<ScoreHandler>();
        manager.scoreHandler.scoreText = Child(gui, "Score").AddComponent<Text>();
        // The text starts at "0", matching ScoreHandler's private score, which also starts at
        // zero.
        manager.scoreHandler.scoreText.text = "0";
        PileContainer pile = game.AddComponent<PileContainer>();
        // The offset equals the blocks' height of 0.5, so SpawnBlockFromCurrent puts each new
        // block one layer up: a block dropped at y 0.5 gives the next one at y 1.0.
        pile.yOffset = 0.5f;
        ColorsHandler colors = game.AddComponent<ColorsHandler>();
        colors.pileContainer = pile;
        colors.startColor = new Color(0.2f, 0.6f, 1);
        colors.endColor = new Color(1, 0.4f, 0.6f);

        PlacedBlockScore score = game.AddComponent<PlacedBlockScore>();
        score.gameManager = manager;
        score.pileContainer = pile;
        score.camera = camera;
        score.cameraTransform = cameraObject.transform;
        PlayerController player = game.AddComponent<PlayerController>();
        player.pileContainer = pile;
        player.placedBlockScore = score;
        player.colorsHandler = colors;
        player.gameManager = manager;

        // The base block sits at the origin. The moving one starts one moveRange (5) to the left
        // and one layer up, and with the default direction left, Block.Update moves its x from -5
        // to 5 and back.
        pile.lastBlockAI = AddBlock(Vector3.zero);
        pile.lastBlockMesh = pile.lastBlockAI.GetComponent<MeshRenderer>();
        pile.currentBlockAI = AddBlock(new Vector3(-5, 0.5f, 0));
        pile.currentBlockMesh = pile.currentBlockAI.GetComponent<MeshRenderer>();
        // Only the moving block gets enableMovement; its Start records the start position on the
        // first frame.
        pile.currentBlockAI.enableMovement = true;
    }

    static Block AddBlock(Vector3 position)
    {
        GameObject go = new GameObject("Block");
        go.transform.position = position;
        // Each block is 4 by 0.5 by 4; MeshRenderer.bounds reports this scale as the size.
        go.transform.localScale = new Vector3(4, 0.5f, 4);
        go.AddComponent<MeshRenderer>();
        return go.AddComponent<Block>();
    }

    static void HopIn()
    {
        Service service = AddService();
        GameObject menu = new GameObject("QMenuManager");
        service.HopInQMenuManager = menu.AddComponent<QMenuManager>();
        service.HopInQMenuManager.acornText = Child(menu, "AcornText").AddComponent<Text>();
        // Clicking calls service.CallVideo(9); the button is also handed to QMenuManager, whose
        // callback hides it.
        service.HopInQMenuManager.videoRewardBtn = Button(menu, "VideoRewardBtn", () => service.CallVideo(9));
        new GameObject("CoinManager").AddComponent<CoinManager>();
        GameObject coin = new GameObject("Coin");
        // The coin has no parent, so Status reports it as being under "the scene".
        coin.transform.position = new Vector3(2, 1, 0);
        coin.AddComponent<MeshCollider>();
        coin.AddComponent<CoinController>();
    }

    static void Naoli()
    {
        AddService();
        NGameManager manager = new GameObject("NGameManager").AddComponent<NGameManager>();
        // The sprites are given names only so that Status can print which one a tile shows.
        manager.defaultSprite = new Sprite { name = "default" };
        manager.openedSprite = new Sprite { name = "opened" };
        manager.defaultSpriteColor = Color.white;
        manager.openedSpriteColor = new Color(1, 0.8f, 0.2f);
        manager.changePicAfter = 1;
        foreach (string name in new[] { "Tile1", "Tile2" })
        {
            GameObject tile = new GameObject(name);
            tile.AddComponent<Image>();
            ChangePic pic = tile.AddComponent<ChangePic>();
            // pic is declared inside the loop, so each tile's listener sets canChange on its own
            // ChangePic and not on the last one.
            tile.AddComponent<Button>().onClick.AddListener(() => pic.canChange = true);
        }
    }
}
