/*
 * Each test plays one round of the wheel game against a known phrase, checking scores, gold,
 * messages, turns and tiles. Start copies Resources so that the category holds just this phrase,
 * goes in through the menus with the given gold, and lets two seconds of game time pass for the
 * round to open. From there the tests click letters and buttons, land the wheel on a named segment
 * with Host.Land, or set the game scripts' static state and call them directly. Results are read
 * back from displayed texts, static fields, PlayerPrefs and tile rotations.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 10 to 20: a round in scene wheeloffortune, reached through the menus as the start does,
// with a known phrase. "EAT OUT" has one consonant, which the round reveals at its start.
public class RoundTests : IDisposable
{
    /// <summary>
    /// A new Host for each test, so the scene, prefs file, seeded Random and any copied Resources
    /// folder start fresh and are removed afterwards.
    /// </summary>
    readonly Host host = new Host();
    public void Dispose() { host.Dispose(); }

    static void Start(string phrase, float gold, int category = 0)
    {
        // The phrase file is written before ToRound, so the round reads the copy when it loads.
        Host.Phrase(CategoryManager.categoryNames[category], phrase);
        Host.ToRound(category, gold);
        Host.RunSeconds(2f);
    }

    /// <summary>
    /// Displayed scores carry thousands separators: "1,234" parses to 1234.
    /// </summary>
    static int Score(int seat) { return int.Parse(Player.allPlayersScore[seat].text, NumberStyles.AllowThousands); }
    static string Message { get { return Host.Text("Message"); } }
    static bool Shown(string name) { return GameObject.Find(name) != null; }
    /// <summary>
    /// A hidden tile is turned half a turn about y. Quaternion.Euler(0, 180, 0) gives (0, 1, 0, 0),
    /// so y is exactly 1. A tile mid-turn counts as not hidden, and a letter with no tiles counts
    /// as hidden.
    /// </summary>
    static bool Hidden(char letter) { return CreateTiles.spawnedBlock.Where(t => t.name == letter.ToString()).All(t => t.transform.rotation.y == 1); }

    /// <summary>
    /// EngineHost.Click returns false when the button is missing or not clickable; the frame after
    /// lets the click take effect.
    /// </summary>
    static void Click(string name)
    {
        Assert.True(EngineHost.Click(name), name + " is not clickable");
        EngineHost.Frame();
    }

    [Fact]
    public void TheRoundIsSetUpForItsCategory()
    {
        // Starting with used as null checks that the round does not fail with no earlier round's
        // letters.
        ShowAlphabets.used = null; // as in the program's first round
        Assert.DoesNotContain("Exception", Host.Logged(() => Start("EAT OUT", 1234, 3)));
        // Category 3 maps to wheel skin Wheel2, category index 2 and a win score of 15000.
        Assert.Equal("Wheel2", GameObject.Find("WheelSkin").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(2, GameManager.Instance().category.CategoryIndex);
        Assert.Equal(15000, Category.winScore);
        // "EAT OUT" has six letters without the space. Its only consonant, T, is shown from the
        // start, while E stays hidden.
        Assert.Equal(6, CreateTiles.wordLength);
        Assert.Equal("Ann", Host.Text("Player1Name"));
        string avatar = GameObject.Find("Avatar2").GetComponent<SpriteRenderer>().sprite.name;
        // The opponent's name is drawn from the Name List file named by the first letter of its
        // avatar sprite's name.
        string names = System.IO.File.ReadAllText(System.IO.Path.Combine(Resources.root, "Name List", avatar[0] + ".txt"));
        Assert.Contains(Host.Text("Player2Name"), names.Split('\n'));
        Assert.False(Shown("Player 3"));
        Assert.False(Hidden('T'));
        Assert.True(Hidden('E'));
        // The 1234 gold starts as the first seat's score, shown as "1,234".
        Assert.Equal("1,234", Host.Text("Score1"));
    }

    // With this seed the wheel stops near the edge between part14 ($700) and part15 ($650): the
    // segment nearest the pointer is the one read.
    [Fact]
    public void ASpinTurnsSlowsStopsAndIsReadOnce()
    {
        Start("EAT OUT", 0);
        // The seed is set after Start, so the spin's strength depends on it alone.
        UnityEngine.Random.InitState(19);
        Click("Spin");
        Rigidbody2D wheel = GameObject.Find("Main Wheel").GetComponent<Rigidbody2D>();
        Assert.True(wheel.angularVelocity > 0);
        // While the wheel turns, Spin cannot be clicked again.
        Assert.False(SetClickable.isEnable("Spin"));
        Host.Until(() => Pointer.hasRead, "the segment read");
        Assert.True(wheel.angularVelocity < 0.5f);
        Vector3 pointer = GameObject.Find("Pointer").transform.position;
        Transform segments = wheel.transform;
        // The segment nearest the pointer in world space must be the one the message and prize
        // name.
        Assert.Equal("part15", Enumerable.Range(0, segments.childCount).Select(segments.GetChild).OrderBy(t => Vector3.Distance(t.position, pointer)).First().name);
        Assert.Equal("Congratulations! You spun $650! Pick a consonant.", Message);
        Assert.Equal(650, GameUI.currentPrize);
        Assert.True(SetClickable.isEnable("b"));
        // T is already used, so it stays disabled among the consonants.
        Assert.False(SetClickable.isEnable("t"));
        Host.RunSeconds(2f);
        // Two more seconds have run off the turn timer. A second read would have restarted it near
        // timeGiven.
        Assert.True(Timer.timeLeft < Timer.timeGiven - 1.5f, "read again: the turn timer restarted");
    }

    [Fact]
    public void AConsonantPaysThePrizePerTileAndAMissPassesTheTurn()
    {
        Start("TOOT LOL", 0);
        // T is used at the start, so the first free consonant is L. "TOOT LOL" has two L tiles, so
        // part03's 900 pays 1800 to the score and the saved gold.
        string other = CreateTiles.word_con.First(c => !ShowAlphabets.used.Contains(c));
        int tiles = CreateTiles.word_to_solve.Count(c => c.ToString() == other.ToUpper());
        Host.Land("part03");
        Click(other);
        Assert.Equal(900 * tiles, Score(0));
        Assert.Equal(900f * tiles, PlayerPrefs.GetFloat("gold"));
        // The tiles turn over about a second after the pick.
        Host.RunSeconds(1.1f);
        Assert.False(Hidden(other.ToUpper()[0]));

        Host.Land("part03");
        // Z is not in the phrase: the main bar says so and the turn goes to seat 1.
        Click("z");
        Assert.Equal("There is no Z", Host.Text("MessageMainBar"));
        Assert.Equal(1, Player.currentPlayer);
    }

    [Fact]
    public void ABoughtVowelCosts250AndIsRevealed()
    {
        Start("EAT OUT", 1000);
        // After BuyVowel every vowel can be clicked, even I, which is not in the phrase.
        Click("BuyVowel");
        Assert.True(SetClickable.isEnable("i"));
        Click("e");
        // 1000 − 250 = 750, both on screen and in the saved gold; E is then disabled.
        Assert.Equal(750, Score(0));
        Assert.Equal(750f, PlayerPrefs.GetFloat("gold"));
        Host.RunSeconds(1.1f);
        Assert.False(Hidden('E'));
        Assert.False(SetClickable.isEnable("e"));
    }

    [Fact]
    public void SolvingRightWinsAndSavesTheGold()
    {
        Start("EAT OUT", 100);
        Click("Solve");
        // The revealed T is filled in between the typed letters, so four vowels complete EATOUT.
        foreach (string letter in new[] { "e", "a", "o", "u" }) Click(letter);
        Click("Enter");
        Assert.Equal("Ann wins!", Message);
        Assert.True(Shown("WinPanel"));
        // The win adds 5000 to the 100 gold held.
        Assert.Equal(5100f, PlayerPrefs.GetFloat("gold"));
    }

    [Fact]
    public void SolvingWrongSaysSoAndPassesTheTurn()
    {
        Start("EAT OUT", 100);
        Click("Solve");
        foreach (string letter in new[] { "e", "a", "o", "i" }) Click(letter);
        Click("Enter");
        Assert.Equal("Incorrect answer", Host.Text("MessageMainBar"));
        Assert.Equal(1, Player.currentPlayer);
        // After a wrong answer the typed letters are cleared from the tiles.
        Assert.Equal("", CreateTiles.spawnedText[0].GetComponent<TextMesh>().text);
    }

    // Typing skips revealed tiles inside and at the end of the phrase; Backspace steps back over them.
    [Fact]
    public void SolveEntryAndBackspaceKeepTheAnswerInStepWithTheTiles()
    {
        Start("EAT OUT", 100);
        Click("Solve");
        foreach (string letter in new[] { "e", "a", "o" }) Click(letter);
        // Typing past a revealed tile copies it in upper case: e, a, o gives "eaTo", and tile 3
        // shows O.
        Assert.Equal("eaTo", Solve.solve_enter);
        Assert.Equal("O", CreateTiles.spawnedText[3].GetComponent<TextMesh>().text);
        Click("u");
        // The trailing T is added as soon as U is typed, which fills the answer and enables Enter.
        Assert.Equal("eaTouT", Solve.solve_enter);
        Assert.True(SetClickable.isEnable("Enter"));
        Click("Backspace");
        // Backspace removes the revealed letters it steps over along with the typed one: "eaTouT"
        // becomes "eaTo", then "ea", and the O tile is emptied.
        Assert.Equal("eaTo", Solve.solve_enter);
        Click("Backspace");
        Assert.Equal("ea", Solve.solve_enter);
        Assert.Equal("", CreateTiles.spawnedText[3].GetComponent<TextMesh>().text);
        Click("o");
        Click("u");
        Assert.Equal("EATOUT", Solve.solve_enter.ToUpper());
    }

    [Fact]
    public void AJackpotAddsItsScoreToASolve()
    {
        Start("EAT OUT", 0);
        GameManager.Instance().jackpot = true;
        // Solving with the jackpot set gives a score of two 5000 amounts, from 0 gold.
        Solve.SolveIt("EATOUT");
        Assert.Equal(5000 + 5000, Score(0));
    }

    // Revealing the last letter after a jackpot (here O, bought for 250) pays its prize per tile
    // for the pick and once more with the win.
    [Fact]
    public void AJackpotPaysItsPrizeAgainWhenTheLastLetterIsRevealed()
    {
        Start("TOOT", 250);
        // part24 is the jackpot segment. The 250 gold pays exactly for the vowel, so the score
        // holds only payouts: two O tiles at 5000, the win's 5000, and the two tiles' 5000 again.
        Host.Land("part24");
        Click("BuyVowel");
        Click("o");
        Assert.Equal(2 * 5000 + 5000 + 2 * 5000, Score(0));
    }

    // With this seed the computer spins a prize, picks the last consonant, buys a vowel as none is
    // left, and solves.
    [Fact]
    public void TheComputerSpinsPicksBuysAVowelAndSolves()
    {
        Start("TOOT LOL", 0);
        Assert.Equal(new[] { "t" }, ShowAlphabets.used.Cast<string>());
        // Seat 1's difficulty and the seed are set before the miss hands it the turn, so its
        // choices repeat.
        AI.AIDifficulty[1] = 0;
        UnityEngine.Random.InitState(1);
        Host.Land("part03");
        Click("z");
        Host.Until(() => Shown("LosePanel"), "the computer's turn ending");
        // The used letters record the computer's moves in order after the human's Z: consonant L,
        // then vowel O, after which it solves and the human loses with 0.
        Assert.Equal(new[] { "t", "z", "l", "o" }, ShowAlphabets.used.Cast<string>());
        Assert.Equal(Host.Text("Player2Name") + " wins!", Message);
        Assert.Equal(0, Score(0));
    }

    [Fact]
    public void TheComputerBuysAVowelOrSolvesWhenNoConsonantIsLeft()
    {
        Start("EAT OUT", 0);
        // No consonant is left in "EAT OUT". With 1000 the computer buys a vowel for 250, leaving
        // 750.
        Player.allPlayersScore[1].text = "1,000";
        Player.currentPlayer = 1;
        AI.AISpinCheck();
        Assert.Equal(750, Score(1));
        Assert.Equal(1, ShowAlphabets.vowel_counter);

        // With 100, less than a vowel's price, it solves instead and gains 5000 on top of the 100.
        Player.allPlayersScore[1].text = "100";
        AI.AISpinCheck();
        Assert.True(Shown("LosePanel"));
        Assert.Equal("EATOUT", CreateTiles.word_to_solve);
        Assert.Equal(100 + 5000, Score(1));
    }

    [Fact]
    public void TheComputerSpinsWhileConsonantsAreLeftAndSolvesEarlyWhenMostIsShown()
    {
        Start("TOOT LOL", 0);
        Player.currentPlayer = 1;
        AI.player1turn = false;
        // L is still hidden, so the computer spins.
        AI.AISpinCheck();
        Assert.True(Pointer.spinning && AI.AISpin);

        Player.allPlayersScore[1].text = "0";
        // With every letter counted as shown, the next consonant pick solves instead.
        ShowAlphabets.currentSolved = CreateTiles.wordLength;
        AI.AIPlay("pickcon");
        Assert.Equal("Mia wins!".Replace("Mia", Host.Text("Player2Name")), Message);
    }

    [Fact]
    public void TheComputerPicksAnUnusedConsonant()
    {
        Start("TOOT LOL", 0);
        Player.currentPlayer = 1;
        AI.AIDifficulty[1] = 1;
        int used = ShowAlphabets.used.Count;
        AI.AIPlay("pickcon");
        // Each pick appends exactly one letter to used, and at difficulty 1 it is not a vowel.
        Assert.Equal(used + 1, ShowAlphabets.used.Count);
        string picked = (string)ShowAlphabets.used[used];
        Assert.DoesNotContain(picked, new[] { "a", "e", "i", "o", "u" });
    }

    [Fact]
    public void WhenTimeRunsOutTheTurnIsLost()
    {
        Start("TOOT LOL", 0);
        // Setting the timer near zero and enabled lets a few frames run it out.
        Timer.timeLeft = 0.05f;
        Timer.timerEnabled = true;
        Host.RunFrames(4);
        Assert.Equal("Ann lost a turn! " + Host.Text("Player2Name") + "'s turn", Message);
        Assert.Equal(1, Player.currentPlayer);
    }

    // Once declined, the next seat's turn is timed again: a human's runs out, a computer's spin is not cut short.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void BankruptOpensTheShieldDialogWhoseDeclineLeavesNoGold(bool singlePlayer)
    {
        // Set before Start so the round is built for this mode.
        AI.singlePlayer = singlePlayer;
        Start("TOOT LOL", 5000);
        Host.Land("part12a");
        Assert.True(Shown("BuyShieldDialog"));
        // While the shield dialog is open, a whole turn's time passes without the turn moving on.
        Host.RunSeconds(Timer.timeGiven + 1);
        Assert.Equal(0, Player.currentPlayer);
        Host.Call("GameManager", "DeclineShield");
        Assert.False(Shown("BuyShieldDialog"));
        // Declining takes all 5000 gold and passes the turn.
        Assert.Equal(0f, PlayerPrefs.GetFloat("gold"));
        Assert.Equal(1, Player.currentPlayer);
        if (singlePlayer)
        {
            // With one player the next seat is the computer: it is already spinning and its turn
            // is not timed.
            Assert.True(Pointer.spinning && !Timer.timerEnabled, "the computer's spin is timed");
            return;
        }
        // The second human seat's turn is timed again and runs out, back to Ann.
        Host.RunSeconds(Timer.timeGiven + 1);
        Assert.Equal(Host.Text("Player2Name") + " lost a turn! Ann's turn", Message);
    }

    [Fact]
    public void AShieldIsUsedAndTheGoldKept()
    {
        Start("TOOT LOL", 5000);
        PlayerPrefs.SetInt("shield", 1);
        // With a saved shield, the bankrupt segment uses it without asking and the 5000 gold
        // stays.
        Host.Land("part12b");
        Assert.False(Shown("BuyShieldDialog"));
        Assert.Equal(0, PlayerPrefs.GetInt("shield"));
        Assert.Equal(5000f, PlayerPrefs.GetFloat("gold"));
        Assert.Equal("5,000", Host.Text("Score1"));
    }

    [Fact]
    public void LeavingWithTheShieldDialogOpenLeavesNoGold()
    {
        Start("EAT OUT", 5000);
        Host.Land("part12c");
        int shown = GoogleMobileAds.Api.Ad.shown;
        // Leaving the round with the dialog open costs the gold, as declining does, and shows one
        // interstitial.
        Host.Call("Back", "GoToScene", "CategoryScene");
        Assert.Equal("CategoryScene", Host.Scene);
        Assert.Equal(0f, PlayerPrefs.GetFloat("gold"));
        Assert.Equal(shown + 1, GoogleMobileAds.Api.Ad.shown);
    }

    // Segment codes that are not prizes: lose money and turn, jackpot, bonus shield, free play.
    [Fact]
    public void LosingMoneyNeverGoesBelowZero()
    {
        Start("TOOT LOL", 300);
        // Losing money from 300 gold stops at 0 and costs the turn.
        Host.Land("part16");
        Assert.Equal(0f, GameUI.gold);
        Assert.Equal("0", Host.Text("Score1"));
        Assert.StartsWith("Ann lost a turn!", Message);
        Assert.Equal(1, Player.currentPlayer);
    }

    [Fact]
    public void TheJackpotRevealsAllButOneLetterAndSetsItsPrize()
    {
        Start("TOOT LOL", 0);
        Host.Land("part24");
        Assert.True(Shown("JackpotEffect"));
        Assert.True(GameManager.Instance().jackpot);
        Assert.Equal(Category.jackpotScore, GameUI.currentPrize);
        // Exactly one letter of the phrase's consonants and vowels is left unused.
        Assert.Equal(1, CreateTiles.word_con.Concat(CreateTiles.word_vol).Count(l => !ShowAlphabets.used.Contains(l)));
    }

    [Fact]
    public void TheBonusShieldAddsAShieldWithTheNextRightConsonant()
    {
        // Category 3, whose wheel has a bonus-shield segment at part07.
        Start("TOOT LOL", 0, 3);
        Host.Land("part07");
        Assert.Equal("Congratulations! You spinned Bonus Shield! Pick a consonant.", Message);
        Click(CreateTiles.word_con.First(c => !ShowAlphabets.used.Contains(c)));
        Assert.Equal(1, PlayerPrefs.GetInt("shield"));
        Assert.False(GameManager.Instance().bonusShield);
    }

    [Fact]
    public void FreePlayPays500PerTileAndAMissKeepsTheTurn()
    {
        Start("TOOT LOL", 0);
        Pointer pointer = GameObject.Find("Pointer").GetComponent<Pointer>();
        // Score code 3 is read as a free play.
        Pointer.score = 3;
        pointer.HasReadAndAfterTurn();
        Assert.Equal("Congratulations! You got a free play!", Message);
        Click("z");
        Assert.Equal(0, Player.currentPlayer);
        // On a free play a miss keeps the turn.
        Assert.Equal("Spin again", Message);
        Pointer.score = 3;
        pointer.HasReadAndAfterTurn();
        Click("o");
        // O appears three times in "TOOT LOL", so the free play pays 3 × 500.
        Assert.Equal(500 * 3, Score(0));
    }

    [Fact]
    public void TheRoundEndsOnceAndANextQuestionStartsANewPhrase()
    {
        Start("EAT OUT", 1500);
        Player.currentPlayer = 1;
        Solve.SolveIt("EATOUT");
        // A letter pressed after the round has ended changes nothing: the lose panel stays and no
        // win panel opens.
        ShowAlphabets.AlphabetPress("e");
        Assert.True(Shown("LosePanel"));
        Assert.False(Shown("WinPanel"));
        // Losing takes 1000 from 1500.
        Assert.Equal(500f, PlayerPrefs.GetFloat("gold"));
        int shown = GoogleMobileAds.Api.Ad.shown;
        Host.Call("Back", "NextQuestion");
        Host.Until(() => Host.Scene == "wheeloffortune" && CreateTiles.wordLength > 0, "a new round");
        Assert.Equal(shown + 1, GoogleMobileAds.Api.Ad.shown);
        // The copied Resources hold only this phrase, so the next question brings "EAT OUT" back,
        // hidden again.
        Assert.Equal("EATOUT", CreateTiles.word_to_solve);
        Assert.False(Shown("LosePanel"));
        Assert.True(Hidden('E'));

        Player.currentPlayer = 1;
        Solve.SolveIt("EATOUT");
        // A second loss from 500 would reach −500, but the gold stops at 0.
        Assert.Equal(0f, PlayerPrefs.GetFloat("gold"));
    }

    [Fact]
    public void OptionPanelsToggleAndRestoreTheButtons()
    {
        Start("EAT OUT", 0);
        Assert.True(SetClickable.isEnable("Spin"));
        Assert.False(SetClickable.isEnable("Enter"));
        // An open panel disables Spin. Opening the leaderboard replaces the settings panel.
        Host.Call("OptionPanel", "OpenSettingPanel");
        Assert.True(Shown("SettingPanel"));
        Assert.False(SetClickable.isEnable("Spin"));
        Host.Call("OptionPanel", "OpenLeaderBoardPanel");
        Assert.False(Shown("SettingPanel"));
        Assert.True(Shown("LeaderboardPanel"));
        // Opening the same panel again closes it and restores the buttons as they were: Spin on,
        // Enter off.
        Host.Call("OptionPanel", "OpenLeaderBoardPanel");
        Assert.False(Shown("LeaderboardPanel"));
        Assert.True(SetClickable.isEnable("Spin"));
        Assert.False(SetClickable.isEnable("Enter"));
        Host.Call("OptionPanel", "OpenIAPPanel");
        Assert.True(Shown("IAPPanel"));
    }

    [Fact]
    public void MessageBarsFollowTheMessageAndShowAShortOneFor2Point5Seconds()
    {
        Start("EAT OUT", 0);
        Host.Land("part03");
        Click("z");
        EngineHost.Frame();
        Assert.Equal(Message, Host.Text("MessageBar"));
        // A short message stands in the categories bar for 2.5 s, after which the category name,
        // City, returns.
        Assert.Equal("There is no Z", Host.Text("CategoriesBar"));
        Host.RunSeconds(2.6f);
        Assert.Equal("City", Host.Text("CategoriesBar"));

        // A new round must show the category name, not a message left from the round before.
        CategoriesText.SwitchText(true); // a message, then the round is left within 2.5 s
        Host.Call("Back", "GoToScene", "CategoryScene");
        Host.Call("Navigation", "Clicked", 0);
        Host.Until(() => Host.Scene == "wheeloffortune", "next round");
        Assert.Equal("City", Host.Text("CategoriesBar"));
    }
}
