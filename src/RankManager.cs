/*
 * Merges the local player into a fixed leaderboard of text labels. The existing entries and a
 * RankPlayer built from the saved name and gold are sorted highest first, and the lowest entry is
 * dropped so the count matches the labels before the result is written back.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class RankManager : MonoBehaviour
{

    public List<Text> rankPlayerName = new List<Text>();
    public List<Text> rankPlayerScore = new List<Text>();

    private List<RankPlayer> rankPlayer = new List<RankPlayer>();

    // Use this for initialization
	void Start ()
    {
        for (int i = 0; i < rankPlayerName.Count; i++)
            rankPlayer.Add(new RankPlayer(rankPlayerName[i].text, int.Parse(rankPlayerScore[i].text)));

        rankPlayer.Add(new RankPlayer(PlayerPrefs.GetString("name", string.Empty), (int)PlayerPrefs.GetFloat("gold")));

        rankPlayer.Sort();

        // For example, labels 500, 300 and 100 with gold 400 sort to 500, 400, 300, 100, and 100
        // is removed.
        rankPlayer.RemoveAt(rankPlayer.Count - 1);

        for (int i = 0; i < rankPlayer.Count; i++)
        {
            rankPlayerName[i].text = rankPlayer[i].name;
            rankPlayerScore[i].text = rankPlayer[i].score.ToString();
        }
    }
}

public class RankPlayer : System.IComparable<RankPlayer>
{
    public string name;
    public int score;

    public RankPlayer(string newName, int newScore)
    {
        name = newName;
        score = newScore;
    }


    public int CompareTo(RankPlayer other)
    {
        if (other == null)
            return -1;

        // A positive result when other scores higher makes List.Sort order entries descending.
        return other.score - this.score;
    }
}
