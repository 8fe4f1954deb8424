/*
 * Undoes the last typed letter of a solve attempt. It blanks the last filled tile, trims
 * Solve.solve_enter, steps back over blank tiles, and points ShowAlphabets' counters at the tile
 * after the last filled one.
 */
using UnityEngine;

public class Backspace : MonoBehaviour {
	int charCounter;
	public static int removeLetterCount;
	private static string collectString = null;

	void Start () {
		SetClickable.Disable("Backspace");
	}

	void OnMouseDown()
	{
		if(ShowAlphabets.solve_counter>0)
		{
			// Finds the last non-empty tile from the end; if every tile is empty, charCounter
			// keeps its earlier value.
			for(int i=CreateTiles.spawnedText.Count-1;i>=0;i--)
			{
				if(!CreateTiles.spawnedText[i].GetComponent<TextMesh>().text.Equals(string.Empty))
				{
					charCounter=i;
					break;
				}
			}
			CreateTiles.spawnedText[charCounter].GetComponent<TextMesh>().text=string.Empty;

			if(removeLetterCount>0 && ShowAlphabets.solve_counter==CreateTiles.spawnedText.Count)
			{
				Debug.Log ("Run this");
				// When all tiles are filled and removeLetterCount is set, that many extra
				// characters go too; for example, length 10 with a count of 2 keeps 7.
				Solve.solve_enter=Solve.solve_enter.Substring(0,Solve.solve_enter.Length-1-removeLetterCount);
				removeLetterCount=0;
			}
			else
			{
				Solve.solve_enter=Solve.solve_enter.Substring(0,Solve.solve_enter.Length-1);
			}

			if(charCounter>=0)
				charCounter--;

			Debug.Log ("Solve Before "+Solve.solve_enter);

			// Each blank tile passed while stepping back also drops one character from
			// solve_enter.
			while(charCounter>-1 && CreateTiles.spawnedText[charCounter].GetComponent<TextMesh>().text.Equals(string.Empty))
			{
				Solve.solve_enter=Solve.solve_enter.Substring(0,Solve.solve_enter.Length-1);
				charCounter--;
			}

			ShowAlphabets.solve_counter=charCounter+1;
			ShowAlphabets.solve_index=charCounter+1;
			Debug.Log ("SolveCounter "+ShowAlphabets.solve_counter);

			foreach(var text in CreateTiles.spawnedText)
			{
				Debug.Log ("Spawn Text "+text.GetComponent<TextMesh>().text);
			}
		}
		Debug.Log ("Solve Enter "+Solve.solve_enter);
	}

	public static void ResetVariable()
	{
		collectString=string.Empty;
	}
}
