/*
 * Tests that each get a fresh Host, disposed after the test, and check game behaviour through
 * loaded scenes. They cover the device call-status callback, the third avatar's gender, the
 * computer difficulties over seeded three-player rounds, and the Malay main-menu title.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The four mended slips, each through the scenes the start builds.
public class SlipTests : IDisposable
{
    readonly Host host = new Host();
    public void Dispose() { host.Dispose(); }

    [Fact]
    public void ThePhonesCallbackReachesTheBridge()
    {
        string log;
        try { log = Host.Logged(() => Device.CallStatus(2)); }
        finally { Device.CallStatus(0); }
        Assert.Contains("call status: 2", log);
        Assert.DoesNotContain("has no receiver", log);
    }

    // Seeded rounds of three players: what each round gave.
    static List<T> Rounds<T>(Func<T> read)
    {
        Host.ToRound();
        var seen = new List<T>();
        for (int seed = 0; seed < 12; seed++)
        {
            nameselect.numberPlayers = 3;
            // Seeding before each load makes all twelve rounds repeatable.
            UnityEngine.Random.InitState(seed);
            Back.Reset();
            Application.LoadLevel("wheeloffortune");
            Host.RunFrames(3);
            seen.Add(read());
        }
        return seen;
    }

    [Fact]
    public void TheThirdComputerCanBeFemale()
    {
        // The first letter of the sprite name is read as the gender mark, M or F.
        var genders = Rounds(() => GameObject.Find("Avatar3").GetComponent<SpriteRenderer>().sprite.name[0]);
        Assert.Equal(new HashSet<char> { 'M', 'F' }, new HashSet<char>(genders));
    }

    [Fact]
    public void BothComputerDifficultiesAppear()
    {
        // The two difficulties become one code: for example, 1 and 0 give 2. The expected set of
        // four codes means every pairing of 0 and 1 appeared.
        var difficulties = Rounds(() => AI.AIDifficulty[1] * 2 + AI.AIDifficulty[2]);
        Assert.Equal(new HashSet<int> { 0, 1, 2, 3 }, new HashSet<int>(difficulties));
    }

    // The start's MALAY=1: the scenes are built with ChooseLanguage.Language_BM set.
    [Fact]
    public void MalayTextTakesTheMalayPosition()
    {
        GameObject title = GameObject.Find("Title");
        Assert.Equal("Spin the wheel, solve the puzzle", title.GetComponent<Text>().text);
        Assert.Equal(120f, title.GetComponent<RectTransform>().anchoredPosition.y);

        Scenes.malay = true;
        try
        {
            Application.LoadLevel("mainmenu");
            Host.RunFrames(2);
        }
        finally { Scenes.malay = false; }
        title = GameObject.Find("Title");
        Assert.Equal("Putar roda, selesaikan teka-teki", title.GetComponent<Text>().text);
        Assert.Equal(100f, title.GetComponent<RectTransform>().anchoredPosition.y);
    }
}
