/*
 * Reads where the spun wheel stops and resolves the outcome of the current turn. Update clears
 * spinning once the wheel's angular velocity falls below 0.5. OnTriggerStay2D then maps the
 * segment under the pointer to the static score, which is either a cash amount scaled by
 * category.CategoryIndex or a small code, and calls wheel.MoveWheelBack. AfterTurn, reached
 * through HasReadAndAfterTurn or a timer expiry in Update, resets the timer and tiles and acts on
 * score: 1 bankrupt, 2 lose money and turn, 3 free play, 4 jackpot, 5 lose turn, 6 bonus shield,
 * anything else a cash prize. Turn order, scores and button states are statics shared with Player,
 * ShowAlphabets, SetClickable and AI.
 */
using UnityEngine;
using System.Collections;

public class Pointer : MonoBehaviour
{
    public static bool firstSpin = true;
    public static bool spinning = true;
    public static int score;
    /// <summary>
    /// Once HasReadAndAfterTurn sets hasRead, further segment reads are blocked until ResetVariable
    /// clears it; hasPlayed limits a special segment's sound to one play and is cleared each time
    /// the wheel comes to rest.
    /// </summary>
    public static bool hasRead = false, hasPlayed = false, showAlphs = false;
    public GameObject[] scoreboards;
	public Category category;
    private GameObject MainWheel;
    public TextMesh[] scores;
    public TextMesh GameMaster;
    private static GameObject spinButtonEffect;
    public Wheel wheel;
    public Animator wheelAnimator;
    private int wheelAnimState;

    /// <summary>
    /// minusScore first holds the amount a lose-money segment takes; AfterTurn case 2 then
    /// overwrites it with the seat's new total for display.
    /// </summary>
    private float minusScore;
    private string[] conso;
    private bool solveBtnCtrl = false;

    // Use this for initialization
    void Start()
    {
        MainWheel = GameObject.Find("Main Wheel");
        spinButtonEffect = GameObject.Find("SpinButtonEffect");
        wheelAnimState = Animator.StringToHash("Base.New State");

        // The seat-0 label is written in n0 format before CheckIfCanBuyVowel parses it back, so
        // this assignment has to come first.
        scores[0].text = GameUI.gold.ToString("n0");
        CheckIfCanBuyVowel();
    }

    public static void ResetVariable()
    {
        hasRead = false;
        firstSpin = true;
        spinning = true;
        hasPlayed = false;
        showAlphs = false;
        score = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // The 0.5 threshold ends a spin just before the wheel is fully still; Main Wheel needs a
        // Rigidbody2D for this check to run.
        if (spinning == true && MainWheel.GetComponent<Rigidbody2D>().angularVelocity < 0.5)
        {
            spinning = false;
            hasPlayed = false;
        }

        // Turning timerEnabled off first makes this branch fire once per expiry; AfterTurn
        // switches it back on with a full timeGiven. An expiry counts as a lost turn (code 5) and
        // resets the solve and box state.
        if (Timer.timeLeft == 0 && Timer.timerEnabled)
        {
            Timer.timerEnabled = false;

            score = 5;
                        MoveBox.currentBox = 0;

            Player.currentProcess = false;
            ShowAlphabets.solve_counter = 0;
            ShowAlphabets.solve_index = 0;

            AfterTurn();
        }

    }

    void OnCollisionEnter2D(Collision2D other)
    {
        // The tick sound plays on every collision except during the first spin.
        if (!firstSpin)
        {
            gameObject.GetComponent<AudioSource>().Play();
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {

        // OnTriggerStay2D fires on every physics step of overlap, so after a stop this branch
        // repeats until HasReadAndAfterTurn sets hasRead; the hasPlayed checks stop the sounds
        // from repeating meanwhile.
        if (spinning == false && hasRead == false && firstSpin == false)
        {

            switch (other.gameObject.name)
            {
                case "part01":
				// Cash segments multiply by CategoryIndex; for example, index 2 on part01 gives
				// 1500. With an index of 1 or more, every cash value is at least 100, so none
				// collides with the codes 1–6.
				score = 750 * category.CategoryIndex;
                    break;
                case "part02":
				score = 500 * category.CategoryIndex;
                    break;
                case "part03":
				score = 900 * category.CategoryIndex;
                    break;
                case "part04":
				score = 700 * category.CategoryIndex;
                    break;
                case "part05":
				score = 600 * category.CategoryIndex;
                    break;
                case "part06":
				score = 800 * category.CategoryIndex;
                    break;
                case "part07":
				// part07 is worth 250 only in category 1; in any other category it becomes code 6,
				// the bonus shield.
				if(category.CategoryIndex == 1) {
					score = 250*category.CategoryIndex;
				}
				else {
					score = 6;
				}
                    break;
                case "part08":
				// Lose-money segments keep the penalty in minusScore and set code 2; part08,
				// part16 and part23 take 200, 800 and 650 times the index.
				minusScore = 200 * category.CategoryIndex;
                        score = 2;
                        if(!hasPlayed){ other.gameObject.GetComponent<AudioSource>().Play();hasPlayed = true;}
                    break;
                case "part09":
				score = 750 * category.CategoryIndex;
                    break;
                case "part10":
				score = 500 * category.CategoryIndex;
                    break;
                case "part11":
				score = 600 * category.CategoryIndex;
                    break;
                case "part12a":
                case "part12b":
                case "part12c":
                        score = 1; if (!hasPlayed) { other.gameObject.GetComponent<AudioSource>().Play(); hasPlayed = true; }
                        

                    break;

                case "part13":
				score = 800 * category.CategoryIndex;
                    break;
                case "part14":
				score = 700 * category.CategoryIndex;
                    break;
                case "part15":
				score = 650 * category.CategoryIndex;
                    break;
                case "part16":
				minusScore = 800 * category.CategoryIndex;
                    score = 2;
                        if (!hasPlayed) { other.gameObject.GetComponent<AudioSource>().Play(); hasPlayed = true; }
                    break;
                case "part17":
				score = 900 * category.CategoryIndex;
                    break;
                case "part18":
				score = 850 * category.CategoryIndex;
                    break;
                case "part19":
				score = 500 * category.CategoryIndex;
                    break;
                case "part20":
				score = 100 * category.CategoryIndex;
                    break;
                case "part21":
				score = 650 * category.CategoryIndex;
                    break;
                case "part22":
				score = 2500 * category.CategoryIndex;
                    break;
                case "part23":
				minusScore = 650 * category.CategoryIndex;
                        score = 2;
                        if(!hasPlayed){ other.gameObject.GetComponent<AudioSource>().Play();hasPlayed = true;}
                    break;
               case "part24":
                        score = 4;
                        // part24 sets code 4 and calls wheel.TriggerJackpot straight away; the
                        // jackpot prize itself is set in AfterTurn case 4.
                        wheel.TriggerJackpot();
                        if (!hasPlayed) { other.gameObject.GetComponent<AudioSource>().Play(); hasPlayed = true; }
                        break;
                default:
				score = 100 * category.CategoryIndex;
                    break;
            }

            MainWheel.GetComponent<FreezeWheel>().SetFreezeWheel(false);
            wheel.MoveWheelBack();

        }

    }

    public void HasReadAndAfterTurn()
    {
        hasRead = true;
        AfterTurn();
    }

    private void CheckIfCanBuyVowel()
    {
        // Only seat 0 is checked; for other seats the BuyVowel button is left as it is.
        if (Player.currentPlayer == 0)
        {
            Debug.Log("VOWEL COUNTER " + ShowAlphabets.vowel_counter + " " + CreateTiles.word_vol.Count);
            // The label is parsed with thousands separators allowed because it is written with n0,
            // so "1,250" reads as 1250. At 250 or more, BuyVowel is enabled only while some vowel
            // is unused; with all five used it is left unchanged rather than disabled.
            if ((int.Parse(scores[0].text, System.Globalization.NumberStyles.AllowThousands)) >= 250)
            {
                if (!ShowAlphabets.used.Contains("a") || !ShowAlphabets.used.Contains("e") ||
                !ShowAlphabets.used.Contains("i") || !ShowAlphabets.used.Contains("o") || !ShowAlphabets.used.Contains("u"))
                {
                
                    SetClickable.Enable("BuyVowel");
                }
            }
            else
            {
                SetClickable.Disable("BuyVowel");
            }
        }
    }


    void AfterTurn()
    {
        ArrayList disableList = ShowAlphabets.used;
        string[] consList = ShowAlphabets.consonants;
        string[] vowList = ShowAlphabets.vowels;

        // Every outcome starts here with a full timer, solve mode off and all tile texts cleared.
        Timer.timeLeft = Timer.timeGiven;
        Timer.timerEnabled = true;
        SBox.solving = false;
        Timer.Instance().ResetImage();

        for (int i = 0; i < CreateTiles.spawnedText.Count; i++)
        {
            CreateTiles.spawnedText[i].GetComponent<TextMesh>().text = "";
        }
        ValidateAnimState();

        switch (score)
        {
            case 1:
                // Bankrupt iterates conso, so it is filled before any branch that can reach it.
                conso = consList;
                // Bankrupt for the human waits on the shield panel or GameManager; solveBtnCtrl
                // keeps Solve disabled until Bankrupt clears it.
                if (Player.currentPlayer == 0 && PlayerPrefs.GetInt("shield") <= 0 )
                {
                    GameManager.Instance().EnablePanel("BuyShield");     ////BUY SHIELD
                    solveBtnCtrl = true;
                }
                else if (Player.currentPlayer == 0 && PlayerPrefs.GetInt("shield") > 0)
                {
                    GameManager.Instance().Bankrupt();
                    solveBtnCtrl = true;
                }
                else { Bankrupt(); }

                break;

            case 2:

                spinButtonEffect.SetActive(true);

                if (Player.currentPlayer == 0)
                {
                    // For seat 0 the penalty comes off the persistent gold, floored at 0, and
                    // minusScore is reused to hold the new total for the label.
                    GameUI.gold -= minusScore;
                    if (GameUI.gold <= 0) GameUI.gold = 0;
                    minusScore = GameUI.gold;
                }
                else
                {
                    // Other seats keep their score only in the label: "1,500" with an 800 penalty
                    // shows 700, and with a 2,000 penalty shows 0.
                    minusScore = int.Parse(Player.allPlayersScore[Player.currentPlayer].text, System.Globalization.NumberStyles.AllowThousands) - minusScore;
                    if (minusScore <= 0) minusScore = 0;
                }
                scores[Player.currentPlayer].text = minusScore.ToString("n0");

                Player.previousPlayer = Player.currentPlayer;
                Player.currentPlayer++;
                // The seat index wraps to 0 after the last seat; with two players, seat 1 passes
                // to seat 0.
                if (Player.currentPlayer > Player.noOfPlayers - 1) Player.currentPlayer = 0;


                CheckIfCanBuyVowel();
                GameMaster.text = Player.allPlayersName[Player.previousPlayer].text + " lost a turn! " + Player.allPlayersName[Player.currentPlayer].text + "'s turn";
                if (AI.singlePlayer)
                    AI.NextTurn();
                foreach (string disable in consList)
                {
                    SetClickable.Disable(disable);
                }

		
		
                // Spin is re-enabled only when not in single-player or when AI.player1turn is set,
                // and only while cons_counter is below the word's consonant count and
                // currentSolved has not reached wordLength.
                if (!AI.singlePlayer || AI.player1turn)
                {
                    if (ShowAlphabets.cons_counter < CreateTiles.word_con.Count && ShowAlphabets.currentSolved != CreateTiles.wordLength)		
					{
                        SetClickable.Enable("Spin");
	        		}

                }

                break;

            case 3:
                // Free play enables every letter, vowels included; after the switch, the
                // vowel-disabling step is skipped for score 3, while used letters are still
                // disabled.
                ShowAlphabets.freeplay = true;

                GameMaster.text = "Congratulations! You got a free play!";
                
                if (AI.singlePlayer && !AI.player1turn)
                    AI.AIPlay("pickcon");
                else
                {
                    MoveBox.currentBox = 1;
                    if (ShowAlphabets.cons_counter < CreateTiles.word_con.Count && ShowAlphabets.currentSolved != CreateTiles.wordLength)		
						{
                        SetClickable.Enable("Spin");						
						}

                }


                foreach (string enableCons in consList)
                {
                    SetClickable.Enable(enableCons);
                }

                foreach (string enableVow in vowList)
                {
                    SetClickable.Enable(enableVow);
                }

                break;

            case 4:

                Debug.Log("After turn Jackpot");
                // A jackpot makes the prize Category.jackpotScore; on an AI turn the AI goes
                // straight to a solve attempt instead of picking a consonant.
                GameUI.currentPrize = Category.jackpotScore;
                GameManager.Instance().jackpot = true;
                ShowAlphabets.RemainingLetterFromWords();

                if (AI.singlePlayer && !AI.player1turn)
                {
                    Debug.Log("AI pickcon");
                    AI.AIPlay("directSolve");
                }
                else
                {
                    CheckIfCanBuyVowel();
                }

                break;


                case 5:

                // Code 5 passes the turn with no money lost; a timer expiry in Update uses it.
                spinButtonEffect.SetActive(true);

                Player.previousPlayer = Player.currentPlayer;
                Player.currentPlayer++;
                if (Player.currentPlayer > Player.noOfPlayers - 1) Player.currentPlayer = 0;

                GameMaster.text = Player.allPlayersName[Player.previousPlayer].text + " lost a turn! " + Player.allPlayersName[Player.currentPlayer].text + "'s turn";
                if (AI.singlePlayer)
                    AI.NextTurn();

                foreach (string disable in consList)
                {
                    SetClickable.Disable(disable);
                }

                if (!AI.singlePlayer || AI.player1turn)
                {

					if (ShowAlphabets.cons_counter < CreateTiles.word_con.Count && ShowAlphabets.currentSolved != CreateTiles.wordLength)		
					{
                        SetClickable.Enable("Spin");						
					}
                }
                break;

            case 6:

                // The bonus shield sets the GameManager flag and a zero prize, then lets the
                // player pick a consonant as with a cash result.
                GameManager.Instance().bonusShield = true;

                GameMaster.text = "Congratulations! You spinned Bonus Shield! Pick a consonant.";
                GameUI.currentPrize = 0;
                foreach (string enableCons in consList)
                {
                    SetClickable.Enable(enableCons);
                }

                if (AI.singlePlayer && !AI.player1turn)
                    AI.AIPlay("pickcon");
                else
                    MoveBox.currentBox = 1;

                CheckIfCanBuyVowel();
                break;


            default:
                GameMaster.text = "Congratulations! You spun $" + score + "! Pick a consonant.";
                // A cash result becomes currentPrize; on an AI turn the AI picks a consonant,
                // otherwise MoveBox.currentBox becomes 1.
                GameUI.currentPrize = score;
                foreach (string enableCons in consList)
                {
                    SetClickable.Enable(enableCons);
                }

                if (AI.singlePlayer && !AI.player1turn)
                    AI.AIPlay("pickcon");
                else
                    MoveBox.currentBox = 1;

                CheckIfCanBuyVowel();
                Debug.Log("After Turn Current Player " + Player.currentPlayer);
                break;
        }

        GameUI.SaveGoldData();

        // This runs after every case, so letters already used stay disabled even after free play
        // has enabled all of them.
        foreach (string disable in disableList)
        {
            SetClickable.Disable(disable);
        }

		if (score != 3) { //if previous spin not free play 
            foreach (string disable in vowList)
            {
                SetClickable.Disable(disable);
            }
   
        }

       
        // Solve is enabled for seat 0 after every outcome except a bankrupt handed to the shield
        // panel or GameManager.
        if (Player.currentPlayer == 0 && !solveBtnCtrl)
        {
             SetClickable.Enable("Solve");
        }


    }

    /// <summary>
    /// If the wheel animator is still in its MoveBack state when the outcome is handled, the Move
    /// bool is turned off.
    /// </summary>
    void ValidateAnimState()
    {
        if (wheelAnimator.GetCurrentAnimatorStateInfo(0).IsName("MoveBack"))
        {
            wheelAnimator.SetBool("Move",false);
            Debug.Log("Still in State 2");
        }
    }

    /// <summary>
    /// Seat 0 with no shield loses all gold and uses a shield if one is held; goldLeft stays 0 for
    /// other seats, so their label is zeroed.
    /// </summary>
    public void Bankrupt()
    {

        spinButtonEffect.SetActive(true);
        int goldLeft = 0;
        Debug.Log("Bankrupt Function");

        if (Player.currentPlayer == 0 && PlayerPrefs.GetInt("shield")  <= 0)
        {
            GameUI.gold = 0;
        }
        else if (Player.currentPlayer == 0 && PlayerPrefs.GetInt("shield") > 0)
        {
            // goldLeft copies gold, truncated to a whole number, so the label below still shows
            // the kept amount.
            goldLeft = (int)GameUI.gold;
            Inventory.Instance().MinusShield();
        }

      
        scores[Player.currentPlayer].text = goldLeft.ToString("n0");

        // Unlike the lose-turn cases, previousPlayer is left unchanged here.
        Player.currentPlayer++;
       
        if (Player.currentPlayer > Player.noOfPlayers - 1) Player.currentPlayer = 0;
        GameMaster.text = "Bankrupt! " + Player.allPlayersName[Player.currentPlayer].text + "'s turn";
        CheckIfCanBuyVowel();
        if (AI.singlePlayer)
            AI.NextTurn();
        foreach (string disable in conso)
        {
            SetClickable.Disable(disable);
        }

        if (!AI.singlePlayer || AI.player1turn)
        {
            if (ShowAlphabets.cons_counter < CreateTiles.word_con.Count && ShowAlphabets.currentSolved != CreateTiles.wordLength)		
			{
	            SetClickable.Enable("Spin");	
			}
        }

        // Clearing solveBtnCtrl lets the next AfterTurn enable Solve again, and SaveGoldData
        // stores the zeroed or kept gold.
        solveBtnCtrl = false;
        GameUI.SaveGoldData();

    }

}
