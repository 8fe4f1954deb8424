/*
 * Drives the game's shop, gold and shield labels, leaderboard, ads, sharing, call handling, kept
 * objects and screen effects through a Host created for each test and disposed after it. Tests
 * call scene objects' methods by name and advance frames or seconds until the expected state
 * appears, failing with a named reason otherwise. Purchases are completed or cancelled through
 * Unibiller's test hooks. Results are read back from PlayerPrefs, UI texts and counters on the SDK
 * classes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 21 to 28: the shop, the displays and the services, from the start's scenes.
public class ServiceTests : IDisposable
{
    /// <summary>
    /// Each product id is this prefix plus a product name such as "shield" or "goldtier1".
    /// </summary>
    const string Id = "com.drabera.amazingwheeluk.";
    readonly Host host = new Host();
    public void Dispose() { host.Dispose(); }

    /// <summary>
    /// The shop is fetched through Inventory.Instance() on each use, rather than kept in a field,
    /// so it always reflects the current host.
    /// </summary>
    static Inventory Shop { get { return Inventory.Instance(); } }

    [Fact]
    public void APurchaseIsCheckedOnlineAndAnsweredUnpaid()
    {
        // The indicator shows while the purchase is checked, and clears once billing answers and
        // the pending action is emptied. No shield is granted and the network panel stays hidden.
        Shop.SetAction("shield");
        Host.Call("Inventory", "InitPurchase", Id + "shield");
        Assert.True(Handheld.indicatorShown);
        Host.Until(() => Shop.action == "", "billing's answer");
        Assert.False(Handheld.indicatorShown);
        Assert.Equal(0, PlayerPrefs.GetInt("shield"));
        Assert.Null(GameObject.Find("NoNetworkPanel"));
    }

    [Fact]
    public void OfflineAPurchaseShowsTheNetworkPanelAndTheNextOnlineOneReachesBilling()
    {
        InternetChecker checker = GameObject.Find("Inventory").GetComponent<InternetChecker>();
        string online = checker.url;
        // Nothing answers on port 9 of the loopback address, so the online check fails, the
        // network panel appears and the pending action is dropped.
        checker.url = "http://127.0.0.1:9/";
        Shop.SetAction("shield");
        Host.Call("Inventory", "InitPurchase", Id + "goldtier1");
        Host.Until(() => GameObject.Find("NoNetworkPanel") != null, "network panel");
        Assert.Equal("", Shop.action);

        // With the checker's address restored, the next purchase reaches billing again.
        checker.url = online;
        Shop.SetAction("shield");
        Host.Call("Inventory", "InitPurchase", Id + "shield");
        Host.Until(() => Shop.action == "", "billing's answer");
    }

    // Bought during a round: the gold joins seat 0's, and the next prize saves both.
    [Fact]
    public void EachProductAddsItsGoldShieldsOrLevels()
    {
        Host.Phrase("City", "TOOT LOL");
        Host.ToRound(0, 3000);
        Host.RunSeconds(2f);
        Unibiller.CompletePurchaseForTest(Id + "goldtier1");
        // goldtier1 adds 10000 to the round's 3000, both in PlayerPrefs and on seat 0's score
        // label.
        Assert.Equal(13000f, PlayerPrefs.GetFloat("gold"));
        Assert.Equal("13,000", Host.Text("Score1"));
        // The letter is an unused one from word_con, and the tiles count is how often it appears
        // in the phrase. Landing on part03 and picking it adds 900 per tile, for example 1800 for
        // two tiles.
        string other = CreateTiles.word_con.First(c => !ShowAlphabets.used.Contains(c));
        int tiles = CreateTiles.word_to_solve.Count(c => c.ToString() == other.ToUpper());
        Host.Land("part03");
        Assert.True(EngineHost.Click(other));
        Assert.Equal(13000f + 900 * tiles, PlayerPrefs.GetFloat("gold"));

        Unibiller.CompletePurchaseForTest(Id + "shield");
        Unibiller.CompletePurchaseForTest(Id + "shieldx5");
        // One shield plus five from shieldx5 make 6.
        Assert.Equal(6, PlayerPrefs.GetInt("shield"));
        Unibiller.CompletePurchaseForTest(Id + "package");
        // The package adds 10 shields and 1,000,000 gold, and unlocks categories 0 to 14.
        Assert.Equal(16, PlayerPrefs.GetInt("shield"));
        Assert.Equal(1013000f + 900 * tiles, PlayerPrefs.GetFloat("gold"));
        Assert.All(Enumerable.Range(0, 15), i => Assert.Equal(1, PlayerPrefs.GetInt(i + "Unlock")));
    }

    [Fact]
    public void APendingShieldActionIsSettledByAPurchaseAndClearedByAFailureOrCancel()
    {
        Host.Phrase("City", "TOOT LOL");
        Host.ToRound(0, 3000);
        // Landing on part12a opens the shield-buying dialog.
        Host.Land("part12a");
        Assert.NotNull(GameObject.Find("BuyShieldDialog"));
        Shop.SetAction("shield");
        // Initiating the purchase directly, and cancelling it, each leave the pending action
        // empty.
        Unibiller.initiatePurchase(Id + "shield");
        Assert.Equal("", Shop.action);
        Shop.SetAction("shield");
        Unibiller.CancelPurchaseForTest(Id + "shield");
        Assert.Equal("", Shop.action);

        Shop.SetAction("shield");
        // Completing the purchase with the action pending closes the dialog and passes the turn to
        // player 1. It leaves the saved shield count at 0 and the gold unchanged at 3000.
        Unibiller.CompletePurchaseForTest(Id + "shield");
        Assert.Equal("", Shop.action);
        Assert.Null(GameObject.Find("BuyShieldDialog"));
        Assert.Equal(0, PlayerPrefs.GetInt("shield"));
        Assert.Equal(3000f, PlayerPrefs.GetFloat("gold"));
        Assert.Equal(1, Player.currentPlayer);
    }

    [Fact]
    public void ShieldsNeverGoBelowZeroAndRestoreRestoresNothing()
    {
        // Taking a shield at zero leaves zero, and two minus one leaves one.
        Shop.MinusShield();
        Assert.Equal(0, PlayerPrefs.GetInt("shield"));
        Shop.AddShield(2);
        Shop.MinusShield();
        Assert.Equal(1, PlayerPrefs.GetInt("shield"));
        // Restoring only logs its message. The shield count is unchanged.
        Assert.Contains("Transactions restored.", Host.Logged(() => Host.Call("Inventory", "RestorePurchase")));
        Assert.Equal(1, PlayerPrefs.GetInt("shield"));
    }

    [Fact]
    public void GoldAndShieldLabelsFollowTheSavedValues()
    {
        // The saved gold appears with thousands separators on the category scene and is also sent
        // as the leaderboard score.
        Host.Returning(1234567);
        PlayerPrefs.SetInt("shield", 3);
        Load.Instance().CheckLoadScene("CheckScene");
        Host.Until(() => Host.Scene == "CategoryScene", "category scene");
        Assert.Equal("1,234,567", Host.Text("Gold"));
        Assert.Equal(1234567, SA_Singleton<GooglePlayManager>.instance.scores["YOUR_LEADERBOARD_ID"]);
        Assert.Equal("3", Host.Text("ShieldCount"));
        Shop.AddShield(2);
        Assert.Equal("5", Host.Text("ShieldCount"));
        Unibiller.CompletePurchaseForTest(Id + "goldtier1");
        // goldtier1 adds 10000, and the label updates at once: 1,234,567 becomes 1,244,567.
        Assert.Equal("1,244,567", Host.Text("Gold"));
    }

    [Fact]
    public void TheLeaderboardRanksThePlayersGold()
    {
        // Reads the three visible rows as "name score" pairs.
        string[] Board() { return Enumerable.Range(0, 3).Select(i => Host.Text("RankName" + i) + " " + Host.Text("RankScore" + i)).ToArray(); }
        Host.ToRound(0, 25000);
        Host.Call("OptionPanel", "OpenLeaderBoardPanel");
        // The player's 25000 ranks second among the fixed 30000, 20000 and 10000 entries.
        Assert.Equal(new[] { "Ada 30000", "Ann 25000", "Bob 20000" }, Board());

        // Saving gold of 5 drops the player below the three shown rows in the next round.
        PlayerPrefs.SetFloat("gold", 5);
        Host.Call("Back", "NextQuestion");
        Host.Until(() => Host.Scene == "wheeloffortune", "next round");
        Host.Call("OptionPanel", "OpenLeaderBoardPanel");
        Assert.Equal(new[] { "Ada 30000", "Bob 20000", "Cy 10000" }, Board());
    }

    [Fact]
    public void TheBannerShowsAtStartAndEachInterstitialIsShown()
    {
        // The ad counter is static, so each step is measured against its value at the start of the
        // test. The main menu banner, the round start and the return to the category scene each
        // add one.
        int shown = GoogleMobileAds.Api.Ad.shown;
        Host.Reset();
        EngineHost.LoadScene("mainmenu");
        EngineHost.Frame();
        Assert.Equal(shown + 1, GoogleMobileAds.Api.Ad.shown);
        Host.ToRound();
        Assert.Equal(shown + 2, GoogleMobileAds.Api.Ad.shown);
        Host.Call("Back", "GoToScene", "CategoryScene");
        Assert.Equal(shown + 3, GoogleMobileAds.Api.Ad.shown);
    }

    [Fact]
    public void TheCopiedOrEditedWinningTextIsWhatIsShared()
    {
        Host.Phrase("City", "EAT OUT");
        Host.ToRound();
        Solve.SolveIt("EATOUT");
        // Copying fills the share input with the winning text, and Share posts whatever the input
        // holds, including text edited after completeEdit.
        Host.Call("ShareCopyButton", "copyText");
        Assert.Equal("I solved a puzzle on the wheel!", Host.Text("ShareInput"));
        Host.Call("FbSetup", "Share");
        Assert.Equal("I solved a puzzle on the wheel!", SPFacebook.instance.posts.Last());
        GameObject.Find("ShareInput").GetComponent<InputField>().text = "Solved it!";
        Host.Call("ShareCopyButton", "completeEdit");
        Host.Call("FbSetup", "Share");
        Assert.Equal("Solved it!", SPFacebook.instance.posts.Last());
    }

    [Fact]
    public void PushStartsAtLaunch()
    {
        Assert.Equal("YOUR_GAMETHRIVE_APP_ID", GameThrive.appId);
    }

    [Fact]
    public void ACallPausesTheGameAndTheAudioAsTheFlagsSay()
    {
        CallStateBridge bridge = GameObject.Find("CallStateBridge").GetComponent<CallStateBridge>();
        try
        {
            // Call status 1 pauses time and audio, and 0 resumes both, each applied on the next
            // frame.
            Device.CallStatus(1);
            EngineHost.Frame();
            Assert.Equal(0f, Time.timeScale);
            Assert.True(AudioListener.pause);
            Device.CallStatus(0);
            EngineHost.Frame();
            Assert.Equal(1f, Time.timeScale);
            Assert.False(AudioListener.pause);

            // With needPauseGame off, a call pauses audio but time keeps running.
            bridge.needPauseGame = false;
            Device.CallStatus(1);
            EngineHost.Frame();
            Assert.Equal(1f, Time.timeScale);
            Assert.True(AudioListener.pause);
            bridge.needPauseGame = true;
            bridge.needPauseAudio = false;
            Device.CallStatus(0);
            EngineHost.Frame();
            Device.CallStatus(1);
            EngineHost.Frame();
            Assert.Equal(0f, Time.timeScale);
            Assert.True(AudioListener.pause);
        }
        finally { Device.CallStatus(0); }
    }

    [Fact]
    public void KeptObjectsStayOneEachAndMusicMutesWhilePaused()
    {
        string[] kept = { "Load", "Inventory", "DrabeRa", "Music", "AdmobManager", "FbSetup" };
        // Loading two more scenes must not duplicate any kept object. Exactly one of each name
        // remains, and Music.Instance is the one in the scene.
        Application.LoadLevel("CategoryScene");
        Host.RunFrames(2);
        Application.LoadLevel("mainmenu");
        Host.RunFrames(2);
        foreach (string name in kept)
            Assert.Single(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == name);
        Assert.Same(Music.Instance, GameObject.Find("Music").GetComponent<Music>());

        // Pausing the application disables the main camera's audio listener, and resuming enables
        // it again.
        EngineHost.Pause(true);
        Assert.False(Camera.main.GetComponent<AudioListener>().enabled);
        EngineHost.Pause(false);
        Assert.True(Camera.main.GetComponent<AudioListener>().enabled);
    }

    [Fact]
    public void ScreenEffectsFadeScalePlayAndFitTheScreen()
    {
        Image fader = GameObject.Find("Fader").GetComponent<Image>();
        UnityEngine.UI.Button guest = GameObject.Find("PlayAsGuestButton").GetComponent<UnityEngine.UI.Button>();
        // The guest button turns interactable only after 0.6 seconds, and the fader is gone after
        // 3 seconds.
        Assert.False(guest.interactable);
        Host.RunSeconds(0.6f);
        Assert.True(guest.interactable);
        Host.Call("Exit", "PlaySound");
        Assert.True(GameObject.Find("Exit").GetComponent<AudioSource>().isPlaying);
        Host.RunSeconds(3f);
        Assert.False(fader.enabled);
        SceneFadeInOut fade = fader.GetComponent<SceneFadeInOut>();
        // EndScene is called every frame until the scene changes. The loop stops after 400 frames
        // so a stuck fade cannot hang the test.
        for (int i = 0; i < 400 && Host.Scene == "mainmenu"; i++) { fade.EndScene("AvatarScene"); EngineHost.Frame(); }
        Assert.Equal("AvatarScene", Host.Scene);

        Application.LoadLevel("CategoryScene");
        Host.RunFrames(2);
        // On the category scene, the win or lose indicator sits at y 12.
        Assert.Equal(12f, GameObject.Find("WinLoseIndication").transform.position.y);
        GameObject popUp = GameObject.Find("RewardPopUp");
        Host.RunSeconds(0.6f);
        Assert.Equal(Vector3.one, popUp.transform.localScale);
        // With scaleBack set to zero, scaling back hides the pop-up within 0.1 seconds.
        popUp.GetComponent<PopUp>().scaleBack = Vector3.zero;
        Host.Call("RewardPopUp", "ScaleBackToOri", "complete");
        Host.RunSeconds(0.1f);
        Assert.False(popUp.activeSelf);
    }
}
