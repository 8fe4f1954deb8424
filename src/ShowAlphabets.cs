/*
 * Runs letter picking and solve entry for the word puzzle. Round state is kept in static fields
 * shared with Solve, CreateTiles, Player and the AI. A click on a letter either types it into the
 * solve answer (SolveEntry) or guesses it (AlphabetPress). A guess flips the matching tiles,
 * removes their blank text slots, pays or charges gold through ProcessGold, passes the turn on a
 * miss, updates the buttons and may start the AI's next spin. Revealing every tile counts as a
 * win.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

public class ShowAlphabets : MonoBehaviour 
{
	/// <summary>
	/// Tiles matching the latest guessed letter; ProcessGold multiplies prizes by its length.
	/// </summary>
	public static GameObject[] tiles;

	private static TextMesh message;

	public static string[] vowels;
	public static string[] consonants;

	/// <summary>
	/// Letter names already picked, checked to tell when all five vowels are gone.
	/// </summary>
	public static System.Collections.ArrayList used;

	/// <summary>
	/// When true, correct picks pay 500 per tile, and a miss clears this flag instead of passing
	/// the turn.
	/// </summary>
	public static bool freeplay 				= false;
	public static bool hasPickAlphs 			= false;
	public static bool LengthConsonant  		= false;
	/// <summary>
	/// Tile cursor for solve entry, moved past revealed tiles as letters are typed.
	/// </summary>
	public static int solve_index 				= 0;
	public static int vowel_counter				= 0;
	public static int cons_counter 				= 0;
	/// <summary>
	/// Counts the text slots filled during solve entry; when it reaches spawnedText.Count, Enter
	/// becomes clickable.
	/// </summary>
	public static int solve_counter 			= 0;
	public static int used_counter				= 0;
	/// <summary>
	/// Total tiles revealed by guesses; when it equals CreateTiles.wordLength, the word is
	/// complete.
	/// </summary>
	public static int currentSolved 			= 0;
	/// <summary>
	/// Scratch list for SolveEntry, cleared after each use.
	/// </summary>
	public static List<GameObject> nextSolvedAlphabet = new List<GameObject>();
	/// <summary>
	/// Every letter typed during solve entry, in order.
	/// </summary>
	public static List<char> enterAnswer = new List<char>();
	private static GameObject spinButtonEffect;

	/// <summary>
	/// Holds the lowercase letters RemoveAlphabet keeps, across calls, until ResetVariable empties
	/// it.
	/// </summary>
	private static string tempTextEnter 		= string.Empty;
	private static string finalText 			= string.Empty;
	public static int stringCounter 		    = 0;
	
	public static Wheel wheel;
	public static Text normalMessageText;


	/// <summary>
	/// Resets only the counters, cursors, text buffers and nextSolvedAlphabet; used, enterAnswer,
	/// tiles and LengthConsonant keep their values.
	/// </summary>
	public static void ResetVariable()
	{
		freeplay 				= false;
		hasPickAlphs 			= false;
		solve_index				= 0;
		vowel_counter			= 0;
		cons_counter			= 0;
		solve_counter 			= 0;
		used_counter			= 0;
		currentSolved 			= 0;
		tempTextEnter 			= string.Empty;
		finalText 				= string.Empty;
		stringCounter 		    = 0;
		nextSolvedAlphabet.Clear();
	}

	void Start () 
	{

		// Each letter tile's Start looks these up by name and overwrites the same statics, so
		// these objects must be active when letter tiles start.
		spinButtonEffect = GameObject.Find("SpinButtonEffect");

		message = GameObject.Find("Message").GetComponent<TextMesh>();
		normalMessageText = GameObject.Find("MessageMainBar").GetComponent<Text>();

		wheel = GameObject.Find("Wheel").GetComponent<Wheel>();

		// The letter arrays are rebuilt by every tile's Start, and used is replaced as well, which
		// drops any earlier picks.
		vowels = new string[]{"a","e","i","o","u"};
		consonants = new string[]{"b","c","d","f","g","h","j","k","l","m","n","p","q","r","s","t","v","w","x","y","z"};
		used = new System.Collections.ArrayList();

		// BUILDS VOWELS
		foreach (string vowel in vowels){
			// A vowel tile disables only itself, while every tile disables all 21 consonants, so
			// consonants start unclickable.
			if (gameObject.name == vowel) {
				SetClickable.Disable(gameObject.name);	
			}
		}
		
		// BUILDS CONSONANTS
		foreach (string cons in consonants){
			SetClickable.Disable(cons);
		}
	}

	// CHECK IF CLICKED ON ALPHABET


	void OnMouseDown()
	{
		// In solving mode a click types the letter. Otherwise it is a guess, so the timer restarts
		// and the box cursor goes back to 0.
		spinButtonEffect.SetActive(true);
		// Darkens the letter while pressed; OnMouseUp restores white.
		gameObject.GetComponent<SpriteRenderer>().color = new Color(0.6f, 0.6f, 0.6f, 1);
		if(SBox.solving)
			SolveEntry(name);
		else
		{
			Timer.timeLeft = Timer.timeGiven;
			Timer.timerEnabled = true;
			MoveBox.currentBox = 0;
			AlphabetPress(name);
		}
	}

	void OnMouseUp()
	{
		gameObject.GetComponent<SpriteRenderer>().color = Color.white;
	}
	
	static IEnumerator wait() 
	{
		yield return new WaitForSeconds(3);
	}

	public static void SolveEntry(string name)
	{
		// Once every text slot is filled, further letters are ignored.
		if(solve_counter >= CreateTiles.spawnedText.Count)
			return;

		// char.Parse accepts only a single character, so letter objects must be named by one
		// letter.
		enterAnswer.Add((char.Parse(name)));

		Debug.Log("SpawnedBlock" + CreateTiles.spawnedBlock.Count);
		Debug.Log("Length" + CreateTiles.spawnedText.Count);

		if (solve_counter < CreateTiles.spawnedText.Count) 
		{
			Debug.Log("I "+ solve_index);

			// Moves solve_index past revealed tiles up to the next hidden one, but never past the last text
			// index.
			while(CreateTiles.spawnedBlock[solve_index].transform.rotation.y != 1)
			{
				// Revealed letters passed over are added to solve_enter from the first character
				// of the tile's name, so the typed answer keeps them in word order.
				Solve.solve_enter = Solve.solve_enter + CreateTiles.spawnedBlock[solve_index].name[0];
				
				if(solve_index == CreateTiles.spawnedText.Count - 1) break;
				
				solve_index++;
			}

			int nextCounter = solve_index + 1;
			Debug.Log("Next Counter " + nextCounter);

			// Collects the revealed tiles that follow this blank, scanning back from the end until
			// a hidden tile. Example: 6 tiles, solve_index = 2, tiles 3 to 5 revealed gives differentCounter
			// 3 and 3 collected, so this blank is treated as the last and solve_counter jumps to
			// the end.
			for(int m = CreateTiles.spawnedBlock.Count - 1; m >= nextCounter; m--)
			{
				if(CreateTiles.spawnedBlock[m].transform.rotation.y != 1.0)
				{
					nextSolvedAlphabet.Add(CreateTiles.spawnedBlock[m]);
				}
				else if(CreateTiles.spawnedBlock[m].transform.rotation.y == 1.0)
					break;
			}

			// Number of tiles after this blank. When all of them were collected as revealed, no
			// blank remains after this one.
			int differentCounter = (CreateTiles.spawnedBlock.Count - nextCounter);
			Debug.Log("Different Counter " + differentCounter);
			Debug.Log("NextSolved " + nextSolvedAlphabet.Count);

			// Tells Backspace how many revealed letters follow this entry.
			Backspace.removeLetterCount = nextSolvedAlphabet.Count;

			for(int j = solve_counter - 1 ; j >= 0 && j < solve_counter ; ){
				if(!CreateTiles.spawnedText[j].GetComponent<TextMesh>().text.Equals(string.Empty))
				{
					Debug.Log("Solve Enter" + CreateTiles.spawnedText[j].GetComponent<TextMesh>().text);
					j = j + 1;
				}
			}

			Solve.solve_enter = Solve.solve_enter + name;
			// solve_counter is aligned to the tile cursor before the letter is written in
			// uppercase, and then both move past it.
			solve_counter = solve_index;
			CreateTiles.spawnedText[solve_counter].GetComponent<TextMesh>().text = name.ToUpper();
			solve_counter++;
			solve_index++;

			if(differentCounter == nextSolvedAlphabet.Count)
			{
				solve_counter = CreateTiles.spawnedText.Count;
			}

			nextSolvedAlphabet.Clear();
		}

		// With every slot filled, Enter becomes clickable. Revealed tiles after the last blank are
		// appended so that solve_enter covers the whole word.
		if (solve_counter == CreateTiles.spawnedText.Count) 
		{
			SetClickable.Enable("Enter");
			
			//THIS FIX THE BUG WHICH IS SOLVE PRESSED FIRST REMAINING TEXT NOT DISPLAY
			
			while( solve_index < CreateTiles.spawnedBlock.Count)
			{
				if(CreateTiles.spawnedBlock[solve_index].transform.rotation.y != 1)
				{
					Solve.solve_enter = Solve.solve_enter + CreateTiles.spawnedBlock[solve_index].name[0];
					solve_index = solve_index + 1;
				}
				else
					break;
			}
		}
		Debug.Log("Solve Counter " + solve_counter);
		Debug.Log("Total Enter" + Solve.solve_enter);
	}
	
	
	//REMOVE ALLPHABET WHICH ALREAD PRESSED

	public static void RemoveAlphabet(string textEnter)
	{
		// Keeps only the lowercase characters of textEnter and appends them to tempTextEnter,
		// which then replaces solve_enter. Example: with tempTextEnter empty, "aBc" gives "ac".
		stringCounter = 0;

		while(stringCounter < textEnter.Length)
		{
			Debug.Log("Temp Text Enter " + tempTextEnter);
			char inText = textEnter[stringCounter];

			MonoBehaviour.print(inText.ToString());

			if(Char.IsLower(inText))
			{
				tempTextEnter += inText;
			}

			stringCounter++;
		}
		Solve.solve_enter = tempTextEnter;
		Debug.Log("AfterSolveEnterTemp"+Solve.solve_enter);
	}

	/// <summary>
	/// Recomputes the current player's score from its displayed text. BuyVowel deducts 250. A
	/// correct pick adds the wheel prize per revealed tile, or 500 per tile in free play. Solved
	/// adds Category.winScore, plus the prize per tile when the jackpot is on. Example: score
	/// 1,000, prize 300 and two tiles give 1,600.
	/// </summary>
	static void ProcessGold(string type)
	{
		int goldCurrency = 0;
		switch (type) {
		case "BuyVowel":
			Debug.Log("BuyVowel");
			// The score text uses thousands separators, so it is parsed with AllowThousands:
			// "1,250" reads as 1250.
			goldCurrency = int.Parse(Player.allPlayersScore[Player.currentPlayer].text, System.Globalization.NumberStyles.AllowThousands) - 250;
		break;
		case "NotFreePlayCorrect": // Tambah score lepas pick alphabet betul
			goldCurrency = int.Parse(Player.allPlayersScore[Player.currentPlayer].text, System.Globalization.NumberStyles.AllowThousands) + GameUI.currentPrize * tiles.Length;
			// Player 0 also gets one shield when GameManager's bonusShield is true.
			if(Player.currentPlayer == 0 && GameManager.Instance().bonusShield)
			{
				Inventory.Instance().AddShield(1);
			}
			break;
		case "FreePlayCorrect":
			goldCurrency = int.Parse(Player.allPlayersScore[Player.currentPlayer].text, System.Globalization.NumberStyles.AllowThousands) + 500 * tiles.Length;
			break;
		case "Solved":
			if(GameManager.Instance().jackpot)
			{
				goldCurrency = int.Parse(Player.allPlayersScore[Player.currentPlayer].text, System.Globalization.NumberStyles.AllowThousands) + Category.winScore + GameUI.currentPrize * tiles.Length;
			}
			else
			{
				goldCurrency = int.Parse(Player.allPlayersScore[Player.currentPlayer].text, System.Globalization.NumberStyles.AllowThousands) + Category.winScore;
			}

			if(Player.currentPlayer == 0 && GameManager.Instance().bonusShield)
			{
				Inventory.Instance().AddShield(1);
			}
				break;
		}
		// Written back with thousands separators; only player 0's total is copied into
		// GameUI.gold.
		Player.allPlayersScore[Player.currentPlayer].text = goldCurrency.ToString("n0");
		if(Player.currentPlayer == 0)
		{
			GameUI.gold  = goldCurrency;
		}
	} 
	
	/// <summary>
	/// Guesses a letter. The letter is disabled and recorded first, then its tiles are found by the
	/// tag "&lt;letter&gt;_tile".
	/// </summary>
	public static void AlphabetPress(string name)
	{
		SetClickable.Disable(name);
		used.Add(name);
		used_counter++;
		
		Timer.Instance().ResetImage();
		
		string tag = name+ "_tile";
		tiles = GameObject.FindGameObjectsWithTag(tag);
		// currentSolved counts tiles, not letters: guessing "l" in a word with two l's adds 2.
		currentSolved = currentSolved + tiles.Length;
		
		if(tiles.Length > 0)
		{
			// The vowel and consonant counters go up only for letters that appear in the word.
			if (name == "a" || name == "e" || name == "i" || name == "o" || name == "u") {
				vowel_counter++;
			} else {
				cons_counter++;
			}
		}
		
		foreach (GameObject tile in tiles) {
			// With iTween, RotateBy y 0.5 is a half turn, flipping the tile.
			iTween.RotateBy(tile, iTween.Hash("y", 0.5, "easeType", "easeInOutQuad", "delay", 0.0));
			// Removes the blank text slot at the tile's position, so spawnedText keeps only the
			// slots of hidden tiles. The break matters because RemoveAt shifts the later indices.
			for (int a = 0; a < CreateTiles.spawnedText.Count; a++) {
				if (CreateTiles.spawnedText [a].transform.position == tile.transform.position) {
					Destroy (CreateTiles.spawnedText [a]);
					CreateTiles.spawnedText.RemoveAt (a);
					break;
				}
			}
		}
		
		// ENABLE SOLVE
		SetClickable.Enable("Solve");
		

		// Buy Vowel stays available while the player has at least 250 and any vowel is still
		// unpicked.
		if (int.Parse(Player.allPlayersScore[Player.currentPlayer].text, System.Globalization.NumberStyles.AllowThousands) >= 250) {
			if(!used.Contains ("a") || !used.Contains ("e") || !used.Contains ("i") || !used.Contains ("o") || !used.Contains ("u")) {
				//ENABLE BUY VOWEL		
				SetClickable.Enable("BuyVowel");
			}
			else
			{
				SetClickable.Disable("BuyVowel");
			}
		} else {
			//DISABLE BUY VOWEL
			SetClickable.Disable("BuyVowel");
		}
			
		//VOWEL COUNTER
		if (name == "a" || name == "e" 	|| name == "i" || name == "o" || name == "u") 
		{
			// A bought vowel offers another purchase only if the player can afford one and vowels
			// remain unrevealed; otherwise all vowels are disabled.
			if((int.Parse(Player.allPlayersScore[Player.currentPlayer].text, System.Globalization.NumberStyles.AllowThousands) >= 250) && vowel_counter < CreateTiles.word_vol.Count)
			{
				message.text = "CORRECT! Buy a vowel, solve or spin again";
			}
			
			else
			{
				message.text = "CORRECT! Solve or spin again";
				
				foreach (string v in vowels){
					
					SetClickable.Disable(v);
					
				}
				
				// DISABLE BUY VOWEL
				SetClickable.Disable("BuyVowel");
				
			}
			
			// The 250 cost is charged only outside free play.
			if (!freeplay)
			{
					ProcessGold("BuyVowel");
			}

			// DISABLE ALL USED
			foreach (string r in used){
				SetClickable.Disable(r);
			}
		}
		
		//PROCESS CORRECT ANSWER:
		if(tiles.Length > 0){
			
			// A correct vowel also passes through here after being charged above, so it earns the
			// per-tile prize as well.
			if (!freeplay){
				if (Player.currentPlayer == 0)
				{
					AudioSource.PlayClipAtPoint(GameManager.Instance().guessCorrectSound, new Vector3(0, 0, 0));
				}

				ProcessGold("NotFreePlayCorrect");
			}
			else{
				ProcessGold("FreePlayCorrect");
			}
			
			// ENABLE SOLVE
			SetClickable.Enable("Solve");
			
			
			// ENABLE BUY VOWEL	
			if (int.Parse (Player.allPlayersScore [Player.currentPlayer].text, System.Globalization.NumberStyles.AllowThousands) >= 250) {
				if(!used.Contains ("a") || !used.Contains ("e") || !used.Contains ("i") || !used.Contains ("o") || !used.Contains ("u")) {
					SetClickable.Enable("BuyVowel");
					message.text = "CORRECT! Buy a vowel, solve or spin again";
					
					foreach (string v in vowels){
						SetClickable.Enable(v);
					}
					
					// On the AI's turn, difficulty 0 spins again while consonants and hidden tiles
					// remain. Otherwise the AI picks a vowel if it has 250 and vowels remain.
					if (AI.singlePlayer && !AI.player1turn)
					{
						wait ();
						if(AI.AIDifficulty[Player.currentPlayer] == 0 && cons_counter < CreateTiles.word_con.Count && currentSolved != CreateTiles.wordLength)
						{
							wheel.CheckAnimState();
							AI.AISpin = true;
							GameUI.Spin();
						}
						else if(int.Parse (Player.allPlayersScore [Player.currentPlayer].text, System.Globalization.NumberStyles.AllowThousands) >= 250 && vowel_counter < CreateTiles.word_vol.Count)
						{
							AI.AIPlay("pickvow");
						}
					}	
					
				}
				else
				{
					message.text = "CORRECT! Solve or spin again";
					SetClickable.Disable("BuyVowel");
					
					if (AI.singlePlayer && !AI.player1turn)
					{
						// Without vowels to buy, the AI spins again only while consonants and
						// hidden tiles remain.
						if(cons_counter < CreateTiles.word_con.Count && currentSolved != CreateTiles.wordLength)
						{
							wait ();

							wheel.CheckAnimState();
							AI.AISpin = true;
							GameUI.Spin();
						}
					}	
				}

				// DISABLE ALL USED
				foreach (string r in used){
					SetClickable.Disable(r);
				}
			}
			else
			{
				message.text = "CORRECT! Solve or spin again";
				SetClickable.Disable("BuyVowel");

				if (AI.singlePlayer && !AI.player1turn)
				{
					if(cons_counter < CreateTiles.word_con.Count && currentSolved != CreateTiles.wordLength)
					{
						wait ();

						wheel.CheckAnimState();
						AI.AISpin = true;
						GameUI.Spin();
					}
				}	

				// DISABLE ALL USED
				foreach (string r in used){
					SetClickable.Disable(r);
				}
			}
		}
			
			
		//PROCESS WRONG ANSWER	
		else
		{	

			if(!freeplay){
				if (Player.currentPlayer == 0){
					AudioSource.PlayClipAtPoint(GameManager.Instance().guessWrongSound, new Vector3(0, 0, 0));
				}
				
				// A miss outside free play passes the turn, wrapping to player 0 after the last;
				// with 2 players, index 1 goes to 0.
				Player.currentPlayer++;

            if (Player.currentPlayer > Player.noOfPlayers - 1) 
				{
					Player.currentPlayer = 0;
				}

				message.text = Player.allPlayersName[Player.currentPlayer].text + "'s turn";
				normalMessageText.text = "There is no " + name.ToUpper() ;
				// Switches the display back to the categories text.
				CategoriesText.SwitchText(true);

				
				if(AI.singlePlayer)
				{
					AI.NextTurn();
				}
				
				// DISABLE BUY VOWEL
				SetClickable.Disable("BuyVowel");
				
				
				// DISABLE VOWEL
				foreach (string v in vowels){
					
					SetClickable.Disable(v);
					
				}
				
			}
			else{
				message.text = "Spin again";
				normalMessageText.text = "There is no " + name.ToUpper() ;
				CategoriesText.SwitchText(true);

				// A miss in free play uses up the free pick without passing the turn.
				freeplay = false;

				if (AI.singlePlayer && !AI.player1turn)
				{
					if(cons_counter < CreateTiles.word_con.Count && currentSolved != CreateTiles.wordLength)
					{
						wait ();

						wheel.CheckAnimState();
						AI.AISpin = true;
						GameUI.Spin();
					}
				}	

			}
		}
		
		// CHECK FOR NEXT SPIN
		if(AI.singlePlayer == false || AI.player1turn == true){
			// Spin is re-enabled for a human only while consonants and hidden tiles remain.
			// Otherwise Buy Vowel is offered if the player can afford it and vowels remain.
			SetClickable.Disable("Spin");
			
			// SET FOR SPIN	WITH CONSONANTS		
			if(cons_counter < CreateTiles.word_con.Count & currentSolved != CreateTiles.wordLength){
				SetClickable.Enable("Spin");
			}	
			
			// NO MORE CONSONANTS POSSIBLE TO SPIN
			else{
				
				//DISABLE AND ENABLE IF NEED VOWELS					
				if (int.Parse (Player.allPlayersScore [Player.currentPlayer].text, System.Globalization.NumberStyles.AllowThousands) >= 250) {
					if(!used.Contains ("a") || !used.Contains ("e") || !used.Contains ("i") || !used.Contains ("o") || !used.Contains ("u")) {
						SetClickable.Enable("BuyVowel");
					}
				}
			}
		}
		
		// DISABLE ALL CONSONANTS
		foreach (string v in consonants){
			// All consonants are disabled after every guess, whether it was right or wrong.
			SetClickable.Disable(v);
		}
		
		//WIN CONDITION
		if(currentSolved == CreateTiles.wordLength)
		{
			// Revealing every tile ends the round. The current player is paid through Solved, and
			// the result is a win for player 0 and a loss for anyone else.
			Timer.timerEnabled = false;
			message.text = Player.allPlayersName[Player.currentPlayer].text + " wins!";

			ProcessGold("Solved");

			if (Player.currentPlayer == 0)
			{
				GameManager.Instance().SetWin();
			}
			else
			{
				GameManager.Instance().SetLose();
			}
			SetClickable.Disable("Spin");
			SetClickable.Disable("Solve");
			SetClickable.Disable("BuyVowel");
			
			foreach (string v in vowels){
				SetClickable.Disable(v);
			}
			
			if (Player.currentPlayer == 0)
			{
				GameManager.Instance().SetWin();
			}
			else
			{
				GameManager.Instance().SetLose();
			}
		}
		
		// The wheel prize covers one pick and is zeroed after every guess, once a win has paid it.
		GameUI.currentPrize = 0;

		// The shield bonus likewise applies to one guess only.
		GameManager.Instance().bonusShield = false;

		GameUI.SaveGoldData();
	}

	/// <summary>
	/// Collects the distinct letters of tiles whose rotation y is 1, keeps one of them hidden at
	/// random and reveals the rest. If only one distinct letter is hidden, nothing is revealed and
	/// the wheel prize is set to 5000 instead. Example: hidden a, b and c gives one kept at random
	/// and two revealed.
	/// </summary>
	public static void RemainingLetterFromWords()
	{
		List<string> remainingLetters = new List<string> ();

		for(int i=0; i < CreateTiles.spawnedBlock.Count; i++)
		{

			Debug.Log("Spawn Block name "+CreateTiles.spawnedBlock[i].name+" "+CreateTiles.spawnedBlock[i].transform.rotation);
			if(CreateTiles.spawnedBlock[i].transform.rotation.y == 1)
			{
				if(remainingLetters.Count == 0)
				{
					// Tile names start with their letter, lowercased here to match the letter
					// object names.
					remainingLetters.Add(CreateTiles.spawnedBlock[i].name[0].ToString().ToLower());
				}
				else
				{
					for(int j=0; j < remainingLetters.Count; j++)
					{
						if(!remainingLetters.Contains(CreateTiles.spawnedBlock[i].name[0].ToString().ToLower()))
						{
							remainingLetters.Add(CreateTiles.spawnedBlock[i].name[0].ToString().ToLower());
						}
					}
				}
			}
		}

		Debug.Log("Remain Letter " + remainingLetters.Count);
		if(remainingLetters.Count == 1)
		{
			GameUI.currentPrize = 5000;
			return;
		}
		
		// With integer bounds, Random.Range excludes the maximum, so the index runs from 0 to
		// Count - 1.
		int randomRemain = UnityEngine.Random.Range(0, remainingLetters.Count);
		remainingLetters.RemoveAt(randomRemain);

		for(int i = 0 ; i < remainingLetters.Count; i++)
		{
			RandomShowAlphabetAtStart(remainingLetters[i]);
		}
	}

	/// <summary>
	/// Reveals a letter the way AlphabetPress does, but with no scoring, turn change, messages or
	/// AI. It still adds the tiles to currentSolved and marks the letter as used.
	/// </summary>
	public static void RandomShowAlphabetAtStart(string name)
	{
		SetClickable.Disable(name);
		used.Add(name);
		used_counter++;

		string tag = name+ "_tile";
		tiles = GameObject.FindGameObjectsWithTag(tag);

		Debug.Log("Tiles " + tiles.Length);

		currentSolved = currentSolved + tiles.Length;
		
		if(tiles.Length > 0)
		{
			if (name == "a" || name == "e" || name == "i" || name == "o" || name == "u") {
				vowel_counter++;
			} else {
				cons_counter++;
			}
		}

		foreach (GameObject tile in tiles) {
			iTween.RotateBy(tile, iTween.Hash("y", 0.5, "easeType", "easeInOutQuad", "delay", 0.0));
			for (int a = 0; a < CreateTiles.spawnedText.Count; a++) {
				if (CreateTiles.spawnedText [a].transform.position == tile.transform.position) {
					Destroy (CreateTiles.spawnedText [a]);
					CreateTiles.spawnedText.RemoveAt (a);
					break;
				}
			}
		}

		SetClickable.Enable("Solve");
	}
}
