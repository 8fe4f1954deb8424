/*
 * Checks the typed guess against the answer when the solve button is clicked. ShowAlphabets builds
 * solve_enter letter by letter, and SolveIt uppercases it and compares it with
 * CreateTiles.word_to_solve. A match pays the win score, plus the jackpot score when on, and ends
 * the round as a win for player 0 or a loss otherwise. A miss passes the turn, restarts the timer
 * and blanks the typed letters.
 */
using UnityEngine;

public class Solve : MonoBehaviour {
	public static string solve_enter 	= string.Empty;
	private static TextMesh message;								// GAMEOBJECT MESSAGE'S TEXTMESH
	// Use this for initialization
	void Start () {
		message = GameObject.Find("Message").GetComponent<TextMesh>();
		SetClickable.Disable("Enter");
	}
	// CHECK IF RAYCAST THIS OBJECT
	
	void OnMouseDown()
	{
		SolveIt(solve_enter.ToUpper());
	}
	
	// SOLVE CLICKED
	
	public static void	SolveIt(string solvedvalue){
		// VOWEL AND CONSONANT
		string[] vowels = ShowAlphabets.vowels;
		string[] consonants = ShowAlphabets.consonants;
		
		Timer.Instance().ResetImage();
		MoveBox.currentBox = 0;
		
		Debug.Log("SolvedAns" + solvedvalue);
		Debug.Log("WordToSolve" + CreateTiles.word_to_solve);
		if (solvedvalue.ToUpper() == CreateTiles.word_to_solve) {
			Timer.timerEnabled = false;
			message.text = Player.allPlayersName[Player.currentPlayer].text + " wins!";
					
			SetClickable.Disable("Spin");
			SetClickable.Disable("BuyVowel");
			int goldCurrency;

			if(GameManager.Instance().jackpot)
			{
				// Score text carries thousands separators from the n0 format, so "1,250" parses to
				// 1250.
				goldCurrency = int.Parse(Player.allPlayersScore[Player.currentPlayer].text, System.Globalization.NumberStyles.AllowThousands) + Category.winScore  + Category.jackpotScore;
			}
			else
			{
				goldCurrency = int.Parse(Player.allPlayersScore[Player.currentPlayer].text, System.Globalization.NumberStyles.AllowThousands) + Category.winScore;
			}

			Player.allPlayersScore[Player.currentPlayer].text = goldCurrency.ToString("n0");

			if (Player.currentPlayer == 0)
			{
				GameManager.Instance().SetWin();
			}
			else
			{
				GameManager.Instance().SetLose();
			}

			if (Player.currentPlayer == 0)
			{
				// Only player 0's total is saved to the gold preference.
				PlayerPrefs.SetFloat("gold", goldCurrency);
				if(GameManager.Instance().bonusShield)
				{
					Inventory.Instance().AddShield(1);
				}

				Debug.Log("IS this Player " + Player.currentPlayer);
			}
					
			foreach (string vowel in vowels){
				SetClickable.Disable(vowel);
			}

			SetClickable.Disable("Solve");
		}
		
		// ON WRONG SOLVED ENTERED	
		else{
			SBox.solving = false;
			Timer.Instance().ResetImage();
			Timer.timeLeft = Timer.timeGiven;
			Timer.timerEnabled = true;
			
			// GET NEXT PERSON
			Player.currentPlayer++;
			// Wraps the turn: with 3 players, index 2 goes to 3 and then resets to 0.
			if (Player.currentPlayer > Player.noOfPlayers - 1) 
			{
				Player.currentPlayer = 0;
			}
			
			// CHANGE TURN MESSAGE
			message.text = Player.allPlayersName[Player.currentPlayer].text + "'s turn";
			
			// MORE INFO
			ShowAlphabets.normalMessageText.text = "Incorrect answer";
			
			// SWITCH ROTATE TO CATEGORIES
			CategoriesText.SwitchText(true);
			
			if (AI.singlePlayer)
			{
				AI.NextTurn();
			}
				
			GameObject enter = GameObject.Find("Enter");
			enter.GetComponent<AudioSource>().Play();
					
			// DISABLE ALL USED
			foreach (string s in vowels){
				SetClickable.Disable(s);
			}
			foreach (string s in consonants){
				SetClickable.Disable(s);
			}
					
			// ERASE ALREADY CREATED TEXTS
			for (int i = 0; i < ShowAlphabets.solve_counter; i++){
				CreateTiles.spawnedText[i].GetComponent<TextMesh>().text = string.Empty;
			}
		}
		// Resets the entry cursor so the next attempt scans tiles from the start.
		ShowAlphabets.solve_index = 0;
		GameManager.Instance().bonusShield = false;
		
	}
	
	public static void ResetVariable()
	{
		solve_enter 	= string.Empty;
	}
}
