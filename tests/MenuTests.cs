using System;
using System.Linq;
using SelviNia;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 1 to 9: the menus, from the main menu as the start builds it.
public class MenuTests : IDisposable
{
    readonly Host host = new Host();
    public void Dispose() { host.Dispose(); }

    [Fact]
    public void GuestPlaySavesTheAAidAndOpensTheAvatarScene()
    {
        // onGuestClicked shows the activity indicator at once. The connection check answers from
        // another thread, so Until keeps running frames, about one a millisecond, until the
        // indicator is stopped.
        Host.Call("Network", "onGuestClicked");
        Assert.True(Handheld.indicatorShown);
        Host.Until(() => !Handheld.indicatorShown, "connection checked");
        Host.Call("PlayAsGuestButton", "Click");
        Host.Until(() => Host.Scene == "AvatarScene", "avatar scene");
        Assert.Equal(ServiceInit.member.aaid, PlayerPrefs.GetString("AAID"));
        Assert.True(DrabeRa.Instance.isGuestLogin());
    }

    [Fact]
    public void CheckSceneRoutesByAvatarAndDailyBonus()
    {
        // Only an avatar is saved. DailyBonusSpinned and sysTime are missing, so the check routes
        // to the play menu.
        PlayerPrefs.SetString("playerAvatar", "F02");
        Load.Instance().CheckLoadScene("CheckScene");
        Host.Until(() => Host.Scene == "PlayMenu", "play menu without today's bonus");
        // Returning saves avatar M01, a name, the current time as sysTime and DailyBonusSpinned 1.
        // The check then skips the play menu, and the saved avatar replaces the F02 chosen before.
        Host.Returning();
        Load.Instance().CheckLoadScene("CheckScene");
        Host.Until(() => Host.Scene == "CategoryScene", "categories after today's bonus");
        Assert.Equal("M01", AvatarNavigation.selectedAvatar);
        // With sysTime two days old, DailyBonusSpinned is still 1, yet the route goes back to the
        // play menu. So the saved time decides whether the bonus counts.
        PlayerPrefs.SetString("sysTime", DateTime.Now.AddDays(-2).ToString());
        Load.Instance().CheckLoadScene("CheckScene");
        Host.Until(() => Host.Scene == "PlayMenu", "play menu a day later");
    }

    // PassPlay starts a game of human seats, as many as chosen.
    [Fact]
    public void MainMenuButtonsKeepTwoToThreePlayersAndExitQuits()
    {
        // The sprite on NoOfPlayers is named after the player count, so its name follows every
        // click.
        SpriteRenderer count = GameObject.Find("NoOfPlayers").GetComponent<SpriteRenderer>();
        // Two clicks each way: the count ends at 3 after the increases and at 2 after the
        // decreases.
        Host.Call("Increase", "Click");
        Host.Call("Increase", "Click");
        Assert.Equal(3, mainmenu.totalPlayers);
        Assert.Equal("3 Players", count.sprite.name);
        Host.Call("Decrease", "Click");
        Host.Call("Decrease", "Click");
        Assert.Equal(2, mainmenu.totalPlayers);
        Assert.Equal("2 Players", count.sprite.name);

        // One increase makes three seats. Player3Name in the round shows that the choice reaches
        // the game.
        Host.Call("Increase", "Click");
        Host.Returning();
        Host.Call("PassPlay", "Click");
        Host.Until(() => Host.Scene == "CategoryScene", "category scene");
        Host.Call("Navigation", "Clicked", 0);
        Host.Until(() => Host.Scene == "wheeloffortune", "round");
        Assert.NotNull(GameObject.Find("Player3Name"));
        // part16 loses the turn, so after two seconds the second human seat has the turn, the
        // wheel is still, and Spin can be clicked again.
        Host.Land("part16");
        Host.RunSeconds(2f);
        Assert.Equal(1, Player.currentPlayer);
        Assert.Equal(0f, GameObject.Find("Main Wheel").GetComponent<Rigidbody2D>().angularVelocity);
        Assert.True(SetClickable.isEnable("Spin"));

        // LoadLevel only requests the scene. The frame lets it load before Exit is looked up among
        // the active objects.
        Application.LoadLevel("mainmenu");
        EngineHost.Frame();
        Host.Call("Exit", "Click");
        Assert.True(EngineHost.quitRequested);
    }

    [Fact]
    public void AvatarAndNameAreSavedAndShownAgain()
    {
        Application.LoadLevel("AvatarScene");
        Host.RunFrames(2);
        AvatarNavigation avatars = GameObject.Find("AvatarNavigation").GetComponent<AvatarNavigation>();
        // Previous from the first female avatar wraps round to the last of three, index 2. Two
        // Next clicks go 2 → 0 → 1, so Next wraps as well.
        Host.Call("AvatarNavigation", "ShowFemaleImage");
        Host.Call("AvatarNavigation", "Previous");
        Assert.True(avatars.FemaleImageList[2].activeSelf);
        Host.Call("AvatarNavigation", "Next");
        Host.Call("AvatarNavigation", "Next");
        Assert.Equal(new[] { false, true, false }, avatars.FemaleImageList.Select(i => i.activeSelf));
        // The name is typed straight into the field, as a player's typing would leave it.
        GameObject.Find("NameInput").GetComponent<InputField>().text = "Zoe";
        Host.Call("AvatarNavigation", "LoadCategoryScene");
        Host.Until(() => Host.Scene == "PlayMenu", "play menu");
        // List index 1 is saved as F01, so avatar names count from 00.
        Assert.Equal("F01", PlayerPrefs.GetString("playerAvatar"));
        Assert.Equal("Zoe", PlayerPrefs.GetString("name"));

        Application.LoadLevel("AvatarScene");
        Host.RunFrames(2);
        // Reopening the scene shows the saved name and the saved avatar. GameObject.Find sees only
        // active objects, so M00 is hidden.
        Assert.Equal("Zoe", Host.Text("NameInput"));
        Assert.NotNull(GameObject.Find("F01"));
        Assert.Null(GameObject.Find("M00"));
    }

    [Fact]
    public void FacebookLoginRoutesOn()
    {
        Host.Call("FbSetup", "Login");
        Host.Until(() => Host.Scene == "AvatarScene", "avatar scene");
        Assert.True(SPFacebook.instance.IsLoggedIn);
    }

    [Fact]
    public void EscapeWalksBackAndQuittingAsksToRate()
    {
        Application.LoadLevel("AvatarScene");
        Host.RunFrames(2);
        // Two frames after Escape, the avatar scene has gone back to the main menu.
        EngineHost.Key(KeyCode.Escape);
        Host.RunFrames(2);
        Assert.Equal("mainmenu", Host.Scene);

        Host.ToRound();
        EngineHost.Key(KeyCode.Escape);
        Host.RunFrames(2);
        Assert.Equal("CategoryScene", Host.Scene);
        // Each of these Back calls changes the scene within the single frame that Call runs.
        Host.Call("Back", "GoToAvatarFromCategory");
        Assert.Equal("AvatarScene", Host.Scene);
        Host.Call("Back", "GoToHomeFromMenu");

        // On the main menu Escape does not quit at once but opens the rate dialog.
        EngineHost.Key(KeyCode.Escape);
        EngineHost.Frame();
        Assert.True(AndroidRateUsPopUp.IsOpen);
        // A RATED answer leaves the game running. The DECLINED answer given after the scene change
        // still quits it.
        AndroidRateUsPopUp.Answer(AndroidDialogResult.RATED);
        Assert.False(EngineHost.quitRequested);
        Host.Call("Back", "GoToScene", "CategoryScene");
        AndroidRateUsPopUp.Answer(AndroidDialogResult.DECLINED);
        Assert.True(EngineHost.quitRequested);
    }

    [Fact]
    public void RemindQuits()
    {
        Host.Call("Back", "Quit");
        // REMIND quits as well, so of the answers tried here, RATED is the only one that keeps the
        // game running.
        AndroidRateUsPopUp.Answer(AndroidDialogResult.REMIND);
        Assert.True(EngineHost.quitRequested);
    }

    [Fact]
    public void LogOutClearsTheAAidAndLeavesARoundWithAnInterstitial()
    {
        // A non-empty AAID first, so that clearing it to "" can be seen.
        PlayerPrefs.SetString("AAID", "1234");
        Host.ToRound();
        int shown = GoogleMobileAds.Api.Ad.shown;
        // Logging out from a round lands on the main menu within one frame, shows one
        // interstitial, and resets the round's word length to 0.
        Host.Call("LoginManager", "LogOut");
        Assert.Equal("mainmenu", Host.Scene);
        Assert.Equal("", PlayerPrefs.GetString("AAID"));
        Assert.Equal(shown + 1, GoogleMobileAds.Api.Ad.shown);
        Assert.Equal(0, CreateTiles.wordLength);
    }

    [Fact]
    public void CategoriesOpenUnlockOrAskForCoins()
    {
        Host.Returning(12000);
        Load.Instance().CheckLoadScene("CheckScene");
        Host.Until(() => Host.Scene == "CategoryScene", "category scene");
        int shown = GoogleMobileAds.Api.Ad.shown;

        // Category 5 costs more than the 12000 gold held, so the buy-coins popup opens with its
        // price.
        Host.Call("Navigation", "Clicked", 5);
        Assert.True(GameObject.Find("BuyCoinsPopUp") != null);
        Assert.Equal("This level require 40000 coins to unlock", Host.Text("PointToUnlock2"));
        Host.Call("Navigation", "Clicked", 2);
        Assert.Equal("10000", Host.Text("PointToUnlock"));
        // 12000 − 10000 leaves 2000, shown with a thousands separator as "2,000". The unlock is
        // saved and one interstitial is shown.
        Host.Call("CategoryManager", "ConfirmUnlock");
        Assert.Null(GameObject.Find("UnlockPopUp"));
        Assert.Equal(2000f, PlayerPrefs.GetFloat("gold"));
        Assert.Equal("2,000", Host.Text("Gold"));
        Assert.Equal(1, PlayerPrefs.GetInt("2Unlock"));
        Assert.Equal(shown + 1, GoogleMobileAds.Api.Ad.shown);

        // Once unlocked, the same click opens a round of category 2, named Royals.
        Host.Call("Navigation", "Clicked", 2);
        Host.Until(() => Host.Scene == "wheeloffortune", "round");
        Assert.Equal("Royals", Category.category);
        Assert.True(CreateTiles.wordLength > 0);
    }

    // A member signed up with the start's command; a later start with fresh PlayerPrefs logs in.
    [Fact]
    public void CategoriesSyncWithTheServerForMembers()
    {
        Host.Returning(50000);
        PlayerPrefs.SetInt("3Unlock", 1);
        // Host.Command runs the start's signup command and returns its printed line once the
        // server has answered.
        Assert.StartsWith("signup: Status=Success AAid=", Host.Command("signup ann@example.com pw"));
        string aaid = ServiceInit.member.aaid;
        // The server fills its tables from other threads, so every read takes the lock. Rows are
        // kept only for this member's aaid and sorted by category.
        Func<string[]> stored = () => { lock (host.server.tables) return host.server.Table("member_category").Where(r => (string)r["aaid"] == aaid).Select(r => (string)r["category"]).OrderBy(c => c).ToArray(); };

        Load.Instance().CheckLoadScene("CheckScene");
        Host.Until(() => stored().Length == 2, "unlocked categories submitted");
        // Category 0 is submitted as unlocked, although the test never saved 0Unlock.
        Assert.Equal(new[] { "0Unlock", "3Unlock" }, stored());

        // A row added only on the server, and a 9Unlock saved only on the device: reloading the
        // scene must both pull the first and push the second.
        lock (host.server.tables)
            host.server.Table("member_category").Add(new Newtonsoft.Json.Linq.JObject { ["aaid"] = aaid, ["appid"] = "com.drabera.theamazingwheeluk", ["category"] = "7Unlock", ["unlockedvalue"] = "1" });
        PlayerPrefs.SetInt("9Unlock", 1);
        Application.LoadLevel("CategoryScene");
        Host.Until(() => stored().Length == 4, "local unlock submitted");
        Assert.Equal(1, PlayerPrefs.GetInt("7Unlock"));
        Assert.Equal(1, CategoryManager.Instance().levelCategory[7].unlocked);
        Assert.Contains("9Unlock", stored());

        ServiceInit.member = null;
        // With the member and every pref gone, the unlocks can only come back from the server
        // after login.
        PlayerPrefs.DeleteAll();
        Host.Returning();
        // A wrong password fails with the server's message. The right one gives the same aaid as
        // the signup.
        Assert.Equal("login: Status=Failed Error=Incorrect login information", Host.Command("login ann@example.com guess"));
        Assert.Equal("login: Status=Success AAid=" + aaid + " displayName=ann profilePicId=", Host.Command("login ann@example.com pw"));
        Application.LoadLevel("CategoryScene");
        Host.Until(() => PlayerPrefs.GetInt("9Unlock") == 1, "unlocks retrieved");
        // The prefs end with exactly categories 0, 3, 7 and 9 unlocked among 0 to 14.
        Assert.Equal(new[] { 0, 3, 7, 9 }, Enumerable.Range(0, 15).Where(i => PlayerPrefs.GetInt(i + "Unlock") == 1));
    }
}
