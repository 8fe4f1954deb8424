/*
 * Runs the computer opponent's turns in a wheel-of-fortune style word game, using static turn
 * flags that other classes read and write. NextTurn moves the flags between the human player and
 * seat 2. When the computer takes over, it calls AISpinCheck, which chooses to spin, to buy a
 * vowel through AIPlay, or to solve. AIPlay may solve early in category 1, depending on how much
 * of the puzzle is revealed. Otherwise it presses a letter from PickConsonant or PickVowel, after
 * RemoveSame strips the letters already in ShowAlphabets.used. Start also reveals one random
 * non-vowel letter of the puzzle shortly after the scene begins.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public class AI : MonoBehaviour {

	public static bool singlePlayer=false;
	public static bool player1turn=true;
	public static bool computer2turn=false;
	public static bool computer3turn=false;
	public static bool AISpin=false;
	public static bool LengthConsonant=false;
	/// <summary>
	/// Three groups of seven consonants, joined in Consonant. The non-easy bot flattens all 21 into
	/// one list before its random pick, so each consonant has an equal chance regardless of its
	/// group.
	/// </summary>
	private static string[] HConsonant = new string[] {"t","n","s","h","r","d","l"};
	private static string[] MConsonant = new string[] {"c","m","w","f","g","y","p"};
	private static string[] LConsonant = new string[] {"b","v","k","j","x","q","z"};
	
	private static string[][] Consonant = { HConsonant, MConsonant, LConsonant };
	
	private static string[] Vowel = new string[] {"a","e","i","o","u"};
	
	/// <summary>
	/// Difficulty per seat, read in PickConsonant as AIDifficulty[Player.currentPlayer]. Start
	/// fills only indexes 1 and 2, so index 0 keeps the default of 0.
	/// </summary>
	public static int[] AIDifficulty;
	
	public GameUI gameUI;
	public Animator wheelAnim;
	IEnumerator Start () {
		AIDifficulty=new int[3];
		// Random.Range with int arguments excludes the upper bound, so Range(0,2) returns 0 or 1.
		AIDifficulty[1]=Random.Range(0,2);
		AIDifficulty[2]=Random.Range(0,2);
		Debug.Log ("singlePlayer"+singlePlayer);
		Debug.Log ("player1turn"+player1turn);
		Debug.Log ("computer2turn"+computer2turn);
		Debug.Log ("computer3turn"+computer3turn);
		Debug.Log ("AIspin"+AISpin);
		// The reveal happens 0.7 seconds after Start begins, and the chosen letter is lowercased
		// before it goes to ShowAlphabets.
		yield return new WaitForSeconds(0.7f);
		ShowAlphabets.RandomShowAlphabetAtStart(RandomLetterFromWords(CreateTiles.word_to_solve).ToLower());
	}

	/// <summary>
	/// Rerolls a random index until the character is not an uppercase A, E, I, O or U. The check is
	/// case-sensitive, so lowercase vowels are not rejected, and spaces or other non-vowel
	/// characters can be returned.
	/// </summary>
	string RandomLetterFromWords(string words)
	{
		int random = Random.Range(0,words.Length);
		while(words[random].ToString()=="A" || 
		      words[random].ToString()=="E" ||
		      words[random].ToString()=="I" ||
		      words[random].ToString()=="O" ||
		      words[random].ToString()=="U" )
			random = Random.Range(0,words.Length);
		
		return words[random].ToString();
	}
	
	/// <summary>
	/// Puts the human player back in turn with the computer idle; Back.Reset calls this between
	/// rounds.
	/// </summary>
	public static void  ResetVariable()
	{
		player1turn=true;
		computer2turn=false;
		computer3turn=false;
		AISpin=false;
		Debug.Log ("resettinng variables");
	}
	
	/// <summary>
	/// Outside free play, the end of the player's turn hands control to seat 2 and starts its spin
	/// check at once, and the end of seat 2's turn hands control back. If neither flag is set, it
	/// only logs an error. In free play, the flag is cleared and the computer spins at once without
	/// touching the turn flags.
	/// </summary>
	public static void NextTurn()
	{
		if(!ShowAlphabets.freeplay)
		{
			if(player1turn)
			{
				player1turn=false;
				computer2turn = true;
				computer3turn=false;
				AISpin=true;
				AI.AISpinCheck();
			}
			else if(computer2turn)
			{
				player1turn=true;
				computer2turn=false;
				computer3turn=false;
			}
			
			else
			{
				Debug.LogError("Wrong turn");
			}
			
		}
		else
		{
			ShowAlphabets.freeplay = false;
			AISpin=true;
			AISpinCheck();
		}
	}
	
	public static void AISpinCheck()
	{
		// Spins while unrevealed consonants remain and the puzzle is unsolved; for example, 3
		// found of 4 consonants gives 3 < 4, so it spins.
		if(ShowAlphabets.cons_counter<CreateTiles.word_con.Count && ShowAlphabets.currentSolved!=CreateTiles.wordLength)
		{
			AISpin=true;
			GameUI.Spin();
		}
		else if(int.Parse(Player.allPlayersScore[Player.currentPlayer].text, System.Globalization.NumberStyles.AllowThousands)>=250 && ShowAlphabets.vowel_counter<CreateTiles.word_vol.Count  && ShowAlphabets.currentSolved!=CreateTiles.wordLength)
		{
			// Reached when no consonants are left. The score text is parsed with thousands
			// separators, so "1,250" reads as 1250 and passes the 250 check needed to buy a vowel.
			AIPlay("pickvow");
		} 
		else
		{
			// Solves when nothing is left to pick, or when the score is under 250.
			Solve.SolveIt(CreateTiles.word_to_solve);
		}
	}
	
	public static void AIPlay(string command)
	{
		// The float cast keeps the division from truncating to 0; for example, 6 of 8 solved gives
		// 75.
		float percent = ((float)ShowAlphabets.currentSolved/CreateTiles.wordLength)*100;
		Debug.Log ("Current Solved "+ShowAlphabets.currentSolved);
		Debug.Log ("Words Length"+CreateTiles.wordLength);
		Debug.Log ("Percent Solved "+percent);
		bool hasSolved=false;
		switch (GameManager.Instance().category.CategoryIndex)
		{
			case 1://city
			// Only category 1 allows an early solve, against a random threshold from 70 to 89. At
			// 75 percent, thresholds 70 to 74 win, so it solves about a quarter of the time.
			if(percent>UnityEngine.Random.Range(70,90)){
					Debug.Log ("The AI solved this................................");
					Solve.SolveIt(CreateTiles.word_to_solve);
					hasSolved = true;
				}
					break;
			case 2://food
				
				break;
			case 3://movies
				
				break;
			case 4://brands
				
				break;
			case 5://museums
				
				break;
		}
		// Without an early solve, the command chooses the action, and an unrecognised command does
		// nothing.
		if(!hasSolved){
			switch (command) {
			case "pickcon":
				ShowAlphabets.AlphabetPress (PickConsonant());
				break;
	
			case "pickvow":
				ShowAlphabets.AlphabetPress (PickVowel());
				break;
				
			case "directSolve":
					Solve.SolveIt(CreateTiles.word_to_solve);
					break;
			}
		}
	}
	
	public static bool CheckConsonants()
	{
		if(ShowAlphabets.cons_counter<CreateTiles.word_con.Count)
		{
			return true;
		}
		
		else
		{
			return false;
		}
	}
	
	private static string PickConsonant()
	{
		// A difficulty of 0 draws from ShowAlphabets.consonants; any other value draws from all 21
		// letters in Consonant.
		var tempArray = new System.Collections.ArrayList();
		//if is easy bot
		if(AIDifficulty[Player.currentPlayer]==0)
		{
			//Random Check if word contains unused consonants
			foreach(var item in ShowAlphabets.consonants)
			{
				tempArray.Add(item);
			}
		}
		else
		{
			foreach(string[] array in Consonant)
			{
				foreach(string item in array)
				{
					tempArray.Add(item);
				}
			}
		}
		
		
		//minus the used array from unused array
		tempArray = RemoveSame(tempArray,ShowAlphabets.used); 
		//pick random
		if(tempArray.Count > 0)
		{

			// Random.Range excludes Count, so every index is valid; an empty list yields an empty
			// string instead.
			return tempArray[Random.Range(0,tempArray.Count)].ToString();
		}
		else
		{
			return string.Empty;
		}
	}

	private static string PickVowel()
	{

		// Vowel picks ignore difficulty and draw from the five vowels minus the used ones.
		var tempArray = new System.Collections.ArrayList();
		foreach(var item in Vowel)
		{
			tempArray.Add(item);
		}
		//minus the used array from unused array
		tempArray = RemoveSame(tempArray,ShowAlphabets.used); 
		//pick random
		return tempArray[Random.Range(0,tempArray.Count)].ToString();
	}
	/// <summary>
	/// Walks list1 backwards, so removals do not shift entries still to be visited, and removes
	/// each value that string-equals an entry of list2. It edits list1 in place and returns that
	/// same list.
	/// </summary>
	private static System.Collections.ArrayList RemoveSame(System.Collections.ArrayList list1, System.Collections.ArrayList list2)
	{
		for (int i = list1.Count -1; i  >= 0; i --)
		{
			string curritem = list1[i].ToString();
			foreach (var item in list2)
			{
				if (curritem.Equals(item)) 
				{
					list1.Remove(item);
				}
			}
		}
		return list1;
	}
}
