using System.Collections.Generic;
using System.IO;
using System.Linq;
using SelviNia;
using UnityEngine;
using Xunit;

// Rules of the game's own classes, on objects made here without a scene.
public class GameRulesTests
{
    public GameRulesTests()
    {
        EngineHost.Reset();
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "wheel-rules-" + System.Guid.NewGuid() + ".prefs");
        Category.category = "City";
    }

    [Fact]
    public void APhraseBecomesOneHiddenTileAndOneBlankPerLetter()
    {
        string root = Resources.root;
        Resources.root = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(Path.Combine(Resources.root, "Phrases"));
        File.WriteAllText(Path.Combine(Resources.root, "Phrases", "City.txt"), "tee  time!");
        try { new GameObject("Tiles").AddComponent<CreateTiles>(); }
        finally { Resources.root = root; }
        Assert.Equal("TEETIME", CreateTiles.word_to_solve);
        Assert.Equal(new[] { "t", "m" }, CreateTiles.word_con);
        Assert.Equal(new[] { "e", "i" }, CreateTiles.word_vol);
        Assert.Equal(7, CreateTiles.wordLength);
        Assert.Equal(7, CreateTiles.spawnedText.Count);
        Assert.Equal("TEETIME", string.Concat(CreateTiles.spawnedBlock.Select(b => b.name)));
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("t_tile").Length);
        for (int i = 0; i < 7; i++)
        {
            Assert.Equal(1f, CreateTiles.spawnedBlock[i].transform.rotation.y);
            Assert.NotEqual(CreateTiles.spawnedBlock[i].transform.position, CreateTiles.spawnedText[i].transform.position);
            Assert.Equal("", CreateTiles.spawnedText[i].GetComponent<TextMesh>().text);
        }
        Assert.True(CreateTiles.spawnedBlock[3].transform.position.x > CreateTiles.spawnedBlock[2].transform.position.x + 1f);
    }

    [Fact]
    public void UnlockedCategoriesAndThoseTheServerLacks()
    {
        PlayerPrefs.SetInt("4Unlock", 1);
        PlayerPrefs.SetInt("7Unlock", 1);
        PlayerPrefs.SetInt("9Unlock", 0);
        Assert.Equal(new[] { "0Unlock", "4Unlock", "7Unlock" }, CategoryManager.GetUnlockedCategory().Keys);
        Assert.All(CategoryManager.GetUnlockedCategory().Values, v => Assert.Equal("1", v));
        var server = new List<MemberCategory> { new MemberCategory { category = "4Unlock", unlockedvalue = "1" } };
        Assert.Equal(new[] { "0Unlock", "7Unlock" }, CategoryManager.GetRemainingUnlockedCategory(server).Keys);
    }

    [Fact]
    public void ALostRoundCostsLoseScoreOnceAndNeverBelowZero()
    {
        GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.losePanel = new GameObject("LosePanel");
        manager.losePanel.SetActive(false);
        Category.loseScore = 1000;
        GameUI.gold = 1500;
        manager.SetLose();
        manager.SetLose();
        Assert.Equal(500f, PlayerPrefs.GetFloat("gold"));
        Assert.True(manager.losePanel.activeSelf);

        GameManager next = new GameObject("GameManager").AddComponent<GameManager>();
        next.losePanel = manager.losePanel;
        next.SetLose();
        Assert.Equal(0f, PlayerPrefs.GetFloat("gold"));
    }
}
