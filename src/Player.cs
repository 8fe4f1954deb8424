/*
 * Holds the shared per-seat state of a round of two or three players and keeps the scoreboard in
 * step with whose turn it is. Start reads the player count and names from nameselect and looks up
 * the name, score, avatar and scorebox objects for seats 0–2. It stores the name and score objects
 * in public static arrays that Pointer reads, and fills empty opponent names with a random name
 * and matching avatar. Every frame, Update moves this object to the active seat's position and
 * lights only that seat's scorebox, driven by the static currentPlayer that the turn logic
 * advances.
 */
using UnityEngine;

public class Player : MonoBehaviour {

    /// <summary>
    /// currentPlayer is a seat index; Update recognises only 0, 1 and 2 and leaves the display
    /// unchanged for any other value.
    /// </summary>
    public static int noOfPlayers = 2;
	public static int currentPlayer = 0;
    public static int previousPlayer = 0;
    public static bool currentProcess = false;

    public static TextMesh[] allPlayersName;
    public static TextMesh[] allPlayersScore;
    private static SpriteRenderer[] allPlayersAvatar;
    private static SpriteRenderer[] allPlayersScorebox;
	private Sprite LitScorebox,UnlitScorebox;

    public static void ResetVariable()
    {
        currentPlayer = 0;
        previousPlayer = 0;
        currentProcess = false;
    }

    // Use this for initialization
    void Start()
    {
        //		uses nameselect to set number of person playing that round

        noOfPlayers = nameselect.numberPlayers;
        currentPlayer = 0;
        currentProcess = false;

        TextMesh playerOneName = (GameObject.Find("Player1Name").GetComponent<TextMesh>());
        TextMesh playerTwoName = (GameObject.Find("Player2Name").GetComponent<TextMesh>());
        TextMesh playerThreeName = (GameObject.Find("Player3Name").GetComponent<TextMesh>());
        // Each array gets three entries even in a two-player round, so index 2 is valid in every
        // array.
        allPlayersName = new TextMesh[] { playerOneName, playerTwoName, playerThreeName };

        TextMesh player1Score = (GameObject.Find("Score1").GetComponent<TextMesh>());
        TextMesh player2Score = (GameObject.Find("Score2").GetComponent<TextMesh>());
        TextMesh player3Score = (GameObject.Find("Score3").GetComponent<TextMesh>());
        allPlayersScore = new TextMesh[] { player1Score, player2Score, player3Score };

        SpriteRenderer player1Avatar = (GameObject.Find("Avatar1").GetComponent<SpriteRenderer>());
        SpriteRenderer player2Avatar = (GameObject.Find("Avatar2").GetComponent<SpriteRenderer>());
        SpriteRenderer player3Avatar = (GameObject.Find("Avatar3").GetComponent<SpriteRenderer>());
        allPlayersAvatar = new SpriteRenderer[] { player1Avatar, player2Avatar, player3Avatar };

        SpriteRenderer player1Box = (GameObject.Find("Scorebox1").GetComponent<SpriteRenderer>());
        SpriteRenderer player2Box = (GameObject.Find("Scorebox2").GetComponent<SpriteRenderer>());
        SpriteRenderer player3Box = (GameObject.Find("Scorebox3").GetComponent<SpriteRenderer>());
        allPlayersScorebox = new SpriteRenderer[] { player1Box, player2Box, player3Box };

        allPlayersName[0].text = nameselect.player1_name;
		// Seat 0 uses the avatar chosen in AvatarNavigation; seats 1 and 2 keep their scene sprite
		// when a name was entered, and get a random one only when the name is empty.
		allPlayersAvatar [0].sprite = Resources.Load ("Avatars/" + AvatarNavigation.selectedAvatar, typeof(Sprite)) as Sprite;

        if(nameselect.player2_name == string.Empty)
        {
            // The same gender value picks both the name list and the avatar prefix, so the name
            // and the picture agree.
            int gender = Random.Range(0, 2);
            allPlayersName[1].text = GenerateName(gender);
            allPlayersAvatar[1].sprite = GenerateAvatar(gender);
        }
        else
        {
            allPlayersName[1].text = nameselect.player2_name;
        }

        if (noOfPlayers == 3)
        {
            if (nameselect.player3_name == string.Empty)
            {
                // Random.Range with int bounds excludes the upper bound, so (0, 2) gives 0 or 1.
                int gender = Random.Range(0, 2);
                allPlayersName[2].text = GenerateName(gender);
                allPlayersAvatar[2].sprite = GenerateAvatar(gender);
            }
            else
            {
                allPlayersName[2].text = nameselect.player3_name;
            }
        }

        if (noOfPlayers == 2)
            GameObject.Find("Player 3").SetActive(false);

		LitScorebox = Resources.Load ("1", typeof(Sprite)) as Sprite;
		UnlitScorebox = Resources.Load ("0", typeof(Sprite)) as Sprite;
        

    }

    // Update is called once per frame
    void Update()
    {
        switch (currentPlayer)
        {
            case 0:
                gameObject.transform.position = new Vector3(-5.23f, 4.19f, 0f);
				allPlayersScorebox[0].sprite = LitScorebox;
				allPlayersScorebox[1].sprite = UnlitScorebox;
				allPlayersScorebox[2].sprite = UnlitScorebox;
                break;
            case 1:
				gameObject.transform.position = new Vector3(-1.267f, 4.2f, 0f);
				allPlayersScorebox[0].sprite = UnlitScorebox;
				allPlayersScorebox[1].sprite = LitScorebox;
				allPlayersScorebox[2].sprite = UnlitScorebox;
                break;
            case 2:
				gameObject.transform.position = new Vector3(1.3f, 4.2f, 0f);
				allPlayersScorebox[0].sprite = UnlitScorebox;
				allPlayersScorebox[1].sprite = UnlitScorebox;
				allPlayersScorebox[2].sprite = LitScorebox;
                break;
        }

    }


    private string GenerateName(int gender)
    {
        TextAsset load;

        if (gender == 0) //use male list
            load = Resources.Load("Name List/M", typeof(TextAsset)) as TextAsset;
        else
            load = Resources.Load("Name List/F", typeof(TextAsset)) as TextAsset;

        // The file holds one name per line; Trim strips a trailing carriage return left by Windows
        // line endings, along with surrounding spaces.
        string[] names = load.text.Split('\n');

        return names[Random.Range(0, names.Length)].Trim();
    }

    private Sprite GenerateAvatar(int gender)
    {

        string type = (gender == 0) ? "M" : "F";
        int max = (gender == 0) ? 3 : 3;

        // Random.Range(0, 3) yields 0–2 and ToString("00") pads it, so gender 1 with a roll of 2
        // loads Avatars/F02.
        return Resources.Load("Avatars/" + type + Random.Range(0, max).ToString("00"),typeof(Sprite)) as Sprite;
    }
}
