// The host's part of the six scenes the scripts load: each builds the objects that its scripts
// find by name or hold as fields, wired as the scene would wire them. The scene files themselves
// are not here; art is a blank placeholder.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builders for the six scene names, each a method with no result, handed to EngineHost by
/// Register. Program calls Register before loading "mainmenu", so every name must be registered
/// before its first load.
/// </summary>
public static class Scenes
{
    // The game's server, for the connection checks (the SDK reads SelviNia.Config).
    public static string serverUrl = "http://127.0.0.1:8085/";
    // The editor's language flag on the scene's ChooseLanguage (the start sets it from MALAY=1).
    public static bool malay;

    public static void Register()
    {
        EngineHost.RegisterScene("mainmenu", MainMenu);
        EngineHost.RegisterScene("AvatarScene", AvatarScene);
        EngineHost.RegisterScene("PlayMenu", PlayMenu);
        EngineHost.RegisterScene("CategoryScene", CategoryScene);
        // Common returns the camera, so a lambda drops that result to give it the same no-result
        // shape as the other builders; the loading scene gets only the shared objects.
        EngineHost.RegisterScene("LoadingScene", () => Common());
        EngineHost.RegisterScene("wheeloffortune", WheelOfFortune);
    }

    /// <summary>
    /// Parents before setting the active flag, so Obj("NoNetworkPanel", panel, false) gives an
    /// inactive child. Because types comes after the optional arguments, callers that pass
    /// component types must also spell out parent and active, as UIText does.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, params Type[] types)
    {
        GameObject g = new GameObject(name, types);
        if (parent != null) g.transform.SetParent(parent.transform);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// A fresh object holding one component, returned so the caller can wire that component's
    /// fields.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    // A clickable sprite: what SetClickable turns on and off.
    static T Button<T>(string name, GameObject parent, Vector3 position) where T : Component
    {
        GameObject g = Obj(name, parent);
        // Sets the world position after parenting, so a button's place does not depend on its
        // parent's position.
        g.transform.position = position;
        g.AddComponent<SpriteRenderer>();
        // The collider gives a click something to hit, which Unity needs for OnMouseDown handlers
        // such as GameUI's.
        g.AddComponent<CircleCollider2D>().radius = 0.3f;
        return g.AddComponent<T>();
    }

    static Text UIText(string name, GameObject parent, string text = "")
    {
        // RectTransform is given at creation, so the object has one before Text is added; the
        // anchoredPosition set on the title relies on it.
        Text t = Obj(name, parent, true, typeof(RectTransform)).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// A sprite with no image; only its name tells one from another.
    /// </summary>
    static Sprite Art(string name) { return new Sprite { name = name }; }

    /// <summary>
    /// Every scene gets these: the camera tagged MainCamera, which is the tag Camera.main looks
    /// for, a Back object, and a black Fader image with SceneFadeInOut.
    /// </summary>
    static GameObject Common()
    {
        GameObject camera = Obj("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioListener>();
        Add<Back>("Back");
        GameObject fader = Obj("Fader");
        fader.AddComponent<Image>().color = Color.black;
        fader.AddComponent<SceneFadeInOut>();
        return camera;
    }

    static void MainMenu()
    {
        Common();
        Add<Load>("Load");
        // Program's signup and login pass SelviNia.DrabeRa.Instance as parent, and of the six
        // scenes only this one adds a DrabeRa.
        Add<SelviNia.DrabeRa>("DrabeRa");
        // The push service and the call-status bridge live under the kept Music object.
        GameObject music = Obj("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<Music>();
        Add<PushNot>("PushNot", music);
        CallStateBridge bridge = Add<CallStateBridge>("CallStateBridge", music);
        // Both flags are set to true by one chained assignment.
        bridge.needPauseGame = bridge.needPauseAudio = true;
        // CategoryManager.Start and GameManager.Start look up "AdmobManager" by name, but only
        // this scene builds it, so those scenes find it only if it remains from here.
        Obj("AdmobManager").AddComponent<Singleton>().gameObject.AddComponent<GoogleMobileAdsManager>();
        Add<FbSetup>("FbSetup");

        GameObject inventory = Obj("Inventory");
        inventory.AddComponent<InternetChecker>().url = serverUrl;
        inventory.AddComponent<Inventory>();
        Active networkPanel = Add<Active>("NetworkPanel", inventory);
        // The no-network panel starts inactive as a child of NetworkPanel.
        networkPanel.NoNetworkPanel = Obj("NoNetworkPanel", networkPanel.gameObject, false);
        UIText("NoNetworkText", networkPanel.NoNetworkPanel, "No internet connection");

        GameObject network = Obj("Network");
        network.AddComponent<InternetChecker>().url = serverUrl;
        network.AddComponent<NetworkManager>();

        foreach (string name in new[] { "PlayAsGuestButton", "PassPlay", "Increase", "Decrease", "Exit" })
        {
            GameObject button = Obj(name);
            // Each of the five menu buttons starts non-interactable.
            button.AddComponent<UnityEngine.UI.Button>().interactable = false;
            button.AddComponent<ButtonInteract>();
            button.AddComponent<AudioSource>();
            button.AddComponent<ButtonAudio>();
            button.AddComponent<mainmenu>();
        }
        Obj("NoOfPlayers").AddComponent<SpriteRenderer>().sprite = Art("2 Players");

        // Sets the language flag from MALAY=1 before the title's LanguageSetting is added.
        Add<ChooseLanguage>("ChooseLanguage").Language_BM = malay;
        Text title = UIText("Title", null, "Spin the wheel, solve the puzzle");
        title.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 120);
        LanguageSetting language = title.gameObject.AddComponent<LanguageSetting>();
        language.Malay_1 = "Putar roda, selesaikan teka-teki";
        language.malay_posX = 0;
        // The Malay title sits at y 100 rather than the English 120 set above.
        language.malay_posY = 100;
    }

    static void AvatarScene()
    {
        Common();
        AvatarNavigation avatars = Add<AvatarNavigation>("AvatarNavigation");
        avatars.nameText = Add<InputField>("NameInput");
        GameObject gallery = Obj("Avatars");
        for (int i = 0; i < 3; i++)
        {
            // The "00" format names the images M00 to M02 and F00 to F02.
            avatars.MaleImageList.Add(Obj("M" + i.ToString("00"), gallery, true, typeof(RectTransform)));
            avatars.FemaleImageList.Add(Obj("F" + i.ToString("00"), gallery, true, typeof(RectTransform)));
        }
        // Runs only after both lists are full, giving each image a sprite named after its object.
        foreach (GameObject image in avatars.MaleImageList.Concat(avatars.FemaleImageList))
            image.AddComponent<Image>().sprite = Art(image.name);
    }

    // The daily bonus panel has no script of its own here; its play button leaves for the categories.
    static void PlayMenu()
    {
        Common();
        // The play button uses a Back component.
        Add<Back>("PlayButton");
        UIText("Gold", null).gameObject.AddComponent<Score>();
    }

    static void CategoryScene()
    {
        Common();
        CategoryManager manager = Add<CategoryManager>("CategoryManager");
        // Both pop-ups start inactive; their texts are built inside them, so the fields are set
        // while the pop-ups are hidden.
        manager.unlockPopUp = Obj("UnlockPopUp", null, false);
        manager.pointToUnlock = UIText("PointToUnlock", manager.unlockPopUp);
        manager.buyCoinsPopUp = Obj("BuyCoinsPopUp", null, false);
        manager.pointToUnlock2 = UIText("PointToUnlock2", manager.buyCoinsPopUp);

        Navigation navigation = Add<Navigation>("Navigation");
        // One item per name, 15 in all, in categoryNames order, so item i lines up with
        // levelCategory[i] and unlockCost[i], which ConfirmUnlock reads through Navigation.index.
        foreach (string name in CategoryManager.categoryNames)
            navigation.itemsList.Add(Obj(name, navigation.gameObject));

        UIText("Gold", null).gameObject.AddComponent<Score>();
        UIText("ShieldCount", null).gameObject.AddComponent<Shield>();
        Add<LoginManager>("LoginManager");
        ScreenManager screen = Add<ScreenManager>("ScreenManager");
        screen.winLoseIndication = Obj("WinLoseIndication").transform;
        GameObject popUp = Add<PopUp>("RewardPopUp").gameObject;
        // The reward pop-up starts at scale zero, and PopUp is given a target of full size over
        // 0.5 seconds.
        popUp.transform.localScale = Vector3.zero;
        popUp.GetComponent<PopUp>().scaleTo = Vector3.one;
        popUp.GetComponent<PopUp>().scaleToTime = 0.5f;
    }

    /// <summary>
    /// 26 segments, one every 2π/26 ≈ 13.85 degrees clockwise from the top; the names ending in 12
    /// take three slots, at indices 11, 17 and 22.
    /// </summary>
    static readonly string[] Segments = {
        "part01", "part02", "part03", "part04", "part05", "part06", "part07", "part08", "part09",
        "part10", "part11", "part12a", "part13", "part14", "part15", "part16", "part17", "part12b",
        "part18", "part19", "part20", "part21", "part12c", "part22", "part23", "part24" };

    static void WheelOfFortune()
    {
        Common();
        GameObject choice = Obj("Choice");
        GameObject keyPad = Obj("KeyPad");
        choice.transform.position = new Vector3(-1.2f, -3.4f, -1f);
        keyPad.transform.position = new Vector3(-1.2f, -7f, -1f);
        Add<MoveBox>("MoveBox");
        Obj("SpinButtonEffect");
        TextMesh message = Add<TextMesh>("Message");

        Category category = Add<Category>("Category");
        category.mainWheel = Add<SpriteRenderer>("WheelSkin");
        category.wheelAnchor = Add<SpriteRenderer>("WheelAnchor");
        category.wheelPointerBar = Add<SpriteRenderer>("WheelPointerBar");
        category.wheelPointer = Add<SpriteRenderer>("WheelPointer");
        // Five skins for each of the four wheel parts, each list in the same order.
        for (int i = 1; i <= 5; i++)
        {
            category.wheelList.Add(Art("Wheel" + i));
            category.wheelAnchorList.Add(Art("Anchor" + i));
            category.wheelPointerBarList.Add(Art("PointerBar" + i));
            category.wheelPointerList.Add(Art("Pointer" + i));
        }

        // The buttons come before the Pointer: its Start reads ShowAlphabets.used, which the
        // letters' Start makes.
        Button<GameUI>("Spin", choice, new Vector3(-3, -3.4f, -1));
        Button<SBox>("Solve", choice, new Vector3(-1.5f, -3.4f, -1));
        Button<BuyVowel>("BuyVowel", choice, new Vector3(0, -3.4f, -1));
        Button<Solve>("Enter", keyPad, new Vector3(3, -7, -1)).gameObject.AddComponent<AudioSource>();
        Button<Backspace>("Backspace", keyPad, new Vector3(4, -7, -1));
        // Two rows of 13: 'a' sits at (-8, -7) and 'n' at (-8, -8).
        for (char c = 'a'; c <= 'z'; c++)
            Button<ShowAlphabets>(c.ToString(), keyPad, new Vector3(-8 + (c - 'a') % 13, -7 - (c - 'a') / 13, -1));

        // The wheel: segments on a circle round the Main Wheel, the pointer at the top. The two
        // radii add up to a hair over half the gap between neighbouring segments (3 sin(pi/26) =
        // 0.3619), so one segment touches the pointer wherever the wheel stops, two only within
        // a hair of their midpoint.
        GameObject wheelObject = Obj("Wheel");
        // The segments circle the Main Wheel at radius 3 around (0, 10), so segment 0, at angle 0,
        // sits at local (0, 3), world (0, 13): right on the pointer when the wheel is unturned.
        wheelObject.transform.position = new Vector3(0, 10, 0);
        Wheel wheel = wheelObject.AddComponent<Wheel>();
        Animator animator = wheelObject.AddComponent<Animator>();
        GameObject mainWheel = Obj("Main Wheel", wheelObject);
        mainWheel.transform.localPosition = Vector3.zero;
        mainWheel.AddComponent<SpriteRenderer>();
        // Drag slows the spin that GameUI.Spin starts at 400 to 900 degrees per second;
        // FreezeWheel reads this body through GetComponent, so both must stay on the same object.
        mainWheel.AddComponent<Rigidbody2D>().angularDrag = 0.8f;
        mainWheel.AddComponent<FreezeWheel>();
        for (int i = 0; i < Segments.Length; i++)
        {
            double angle = 2 * Math.PI * i / Segments.Length;
            GameObject segment = Obj(Segments[i], mainWheel);
            segment.transform.localPosition = new Vector3((float)(3 * Math.Sin(angle)), (float)(3 * Math.Cos(angle)), 0);
            segment.AddComponent<CircleCollider2D>().radius = 0.2625f;
            segment.AddComponent<AudioSource>();
        }
        GameObject pointerObject = Obj("Pointer");
        pointerObject.transform.position = new Vector3(0, 13, 0);
        CircleCollider2D pointerCollider = pointerObject.AddComponent<CircleCollider2D>();
        // A trigger, so it senses segments without pushing the wheel.
        pointerCollider.isTrigger = true;
        pointerCollider.radius = 0.1f;
        pointerObject.AddComponent<AudioSource>();
        Pointer pointer = pointerObject.AddComponent<Pointer>();
        pointer.category = category;
        pointer.wheel = wheel;
        pointer.wheelAnimator = animator;
        pointer.GameMaster = message;
        // Pointer and Wheel hold each other, and the wheel's Animator goes both to the pointer
        // and, below, to the AI.
        wheel.pointer = pointer;
        wheel.jackpotEffect = Obj("JackpotEffect", null, false);

        // Seats: names, scores, avatars and score boxes; the turn marker carries Player.
        TextMesh[] scores = new TextMesh[3];
        for (int i = 1; i <= 3; i++)
        {
            GameObject seat = Obj("Player " + i);
            Add<TextMesh>("Player" + i + "Name", seat);
            scores[i - 1] = Add<TextMesh>("Score" + i, seat);
            // Seat i's score sits at index i - 1 and starts at "0".
            scores[i - 1].text = "0";
            Add<SpriteRenderer>("Avatar" + i, seat);
            Add<SpriteRenderer>("Scorebox" + i, seat);
        }
        pointer.scores = scores;
        Add<Player>("TurnMarker");

        Timer timer = Add<Timer>("Timer");
        timer.timerImage = timer.gameObject.AddComponent<Image>();
        // CreateTiles reads the static Category.category in its Awake, as does the category label
        // below, so it must be set before this scene is built.
        Obj("Tiles", null, true).AddComponent<CreateTiles>().transform.position = new Vector3(0, 2, 0);
        AI ai = Add<AI>("AI");
        ai.wheelAnim = animator;

        // The message bars: the round's message, and the category name that a short message replaces.
        TextMesh categoryName = Add<TextMesh>("CategoryName");
        categoryName.text = Category.category;
        Text mainBar = UIText("MessageMainBar", null);
        CategoriesText categoriesText = UIText("CategoriesBar", null).gameObject.AddComponent<CategoriesText>();
        categoriesText.categoryMessage = categoryName;
        categoriesText.normalMessage = mainBar;
        UIText("MessageBar", null).gameObject.AddComponent<MessageBar>().messageBar = message;

        GameManager manager = Add<GameManager>("GameManager");
        manager.category = category;
        manager.pointer = pointer;
        manager.guessCorrectSound = new AudioClip { name = "correct" };
        manager.guessWrongSound = new AudioClip { name = "wrong" };
        // All three start hidden: EnablePanel("BuyShield") shows the dialog, and SetWin or SetLose
        // shows its panel once per round.
        manager.buyShieldDialog = Obj("BuyShieldDialog", null, false);
        manager.winPanel = Obj("WinPanel", null, false);
        manager.losePanel = Obj("LosePanel", null, false);
        UIText("BuyShieldText", manager.buyShieldDialog, "Bankrupt! Buy a shield to keep your gold?");
        UIText("LoseText", manager.losePanel, "You lose!");
        ShareCopyButton share = Add<ShareCopyButton>("ShareCopyButton", manager.winPanel);
        share.txt = UIText("WinText", manager.winPanel, "I solved a puzzle on the wheel!");
        share.txtInput = Add<InputField>("ShareInput", manager.winPanel);

        OptionPanel options = Add<OptionPanel>("OptionPanel");
        options.settingPanel = Obj("SettingPanel", null, false);
        options.iapPanel = Obj("IAPPanel", null, false);
        options.leaderboardPanel = Obj("LeaderboardPanel", null, false);
        GameObject musicButton = Obj("MusicButton", options.settingPanel);
        Obj("MusicIcon", musicButton).AddComponent<Image>();
        Obj("VolumeIcon", musicButton).AddComponent<Image>();
        RankManager rank = Add<RankManager>("RankManager", options.leaderboardPanel);
        string[] names = { "Ada", "Bob", "Cy" };
        for (int i = 0; i < 3; i++)
        {
            rank.rankPlayerName.Add(UIText("RankName" + i, rank.gameObject, names[i]));
            // Three sample rows scoring 30000, 20000 and 10000.
            rank.rankPlayerScore.Add(UIText("RankScore" + i, rank.gameObject, (30000 - i * 10000).ToString()));
        }

        TextMesh shieldCount = Add<TextMesh>("ShieldCount");
        // This shield label is a TextMesh tagged "score"; the category scene's is a UI Text.
        shieldCount.tag = "score";
        shieldCount.gameObject.AddComponent<Shield>();
        Add<LoginManager>("LoginManager");
    }
}
