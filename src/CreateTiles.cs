using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Picks a random phrase of Category.category from Resources and lays out one hidden tile per
/// letter, word by word, with a blank text just in front of each. spawnedBlock and spawnedText
/// share their indices, in phrase order.
/// </summary>
public class CreateTiles : MonoBehaviour {

	public static string word_to_solve = string.Empty;
	public static List<string> word_con = new List<string>();
	public static List<string> word_vol = new List<string>();
	public static int wordLength;
	public static List<GameObject> spawnedBlock = new List<GameObject>();
	public static List<GameObject> spawnedText = new List<GameObject>();

	public float tileSpacing = 0.9f;
	public float rowSpacing = 1.1f;
	public int tilesPerRow = 12;

	// Built in Awake so every Start of the round already sees the puzzle.
	void Awake () {
		ResetVariable();
		TextAsset phrases = Resources.Load("Phrases/" + Category.category, typeof(TextAsset)) as TextAsset;
		string[] lines = phrases.text.Split('\n');
		Spawn(lines[Random.Range(0, lines.Length)].Trim());
	}

	void Spawn (string phrase) {
		ResetVariable();
		string[] words = phrase.ToUpper().Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
		int row = 0, column = 0;
		foreach (string word in words) {
			int letters = 0;
			foreach (char c in word) {
				if (char.IsLetter(c)) letters++;
			}
			if (column > 0 && column + letters > tilesPerRow) {
				row++;
				column = 0;
			}
			foreach (char c in word) {
				if (!char.IsLetter(c)) continue;
				AddTile(c, new Vector3((column - tilesPerRow / 2f) * tileSpacing, -row * rowSpacing, 0f));
				column++;
			}
			column++;
		}
	}

	void AddTile (char letter, Vector3 position) {
		string lower = letter.ToString().ToLower();
		word_to_solve += letter;
		wordLength++;
		if ("aeiou".Contains(lower)) {
			if (!word_vol.Contains(lower)) word_vol.Add(lower);
		} else if (!word_con.Contains(lower)) {
			word_con.Add(lower);
		}

		GameObject tile = new GameObject(letter.ToString());
		tile.tag = lower + "_tile";
		tile.transform.parent = transform;
		tile.transform.localPosition = position;
		tile.transform.rotation = new Quaternion(0, 1, 0, 0);
		tile.AddComponent<SpriteRenderer>();
		spawnedBlock.Add(tile);

		GameObject blank = new GameObject("Blank");
		blank.transform.parent = transform;
		blank.transform.localPosition = position + new Vector3(0f, 0f, -0.1f);
		blank.AddComponent<TextMesh>().text = string.Empty;
		spawnedText.Add(blank);
	}

	public static void ResetVariable () {
		word_to_solve = string.Empty;
		word_con = new List<string>();
		word_vol = new List<string>();
		wordLength = 0;
		spawnedBlock = new List<GameObject>();
		spawnedText = new List<GameObject>();
	}
}
