/*
 * Maps the static category name to one of five tiers. Categorize sets the wheel, anchor, pointer
 * bar and pointer sprites to the tier's entry in each list. It also sets the static win, lose and
 * jackpot scores and the tier index exposed by CategoryIndex. Each tier covers three names, and a
 * name matching none leaves the sprites, scores and index unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

public class Category : MonoBehaviour {
		
		public static string category = string.Empty;
		public static int winScore;
		public static int loseScore;
		public static int jackpotScore;
		
		public SpriteRenderer mainWheel;
		public SpriteRenderer wheelAnchor;
		public SpriteRenderer wheelPointerBar;
		public SpriteRenderer wheelPointer;
		
		/// <summary>
		/// Each list needs at least five sprites, indexed 0 to 4 by tier.
		/// </summary>
		public List<Sprite> wheelList = new List<Sprite> ();
		public List<Sprite> wheelAnchorList = new List<Sprite> ();
		public List<Sprite> wheelPointerBarList = new List<Sprite> ();
		public List<Sprite> wheelPointerList = new List<Sprite> ();

		/// <summary>
		/// Tier 1 to 5, or 0 until a name matches; AI.AIPlay switches on it through CategoryIndex.
		/// </summary>
		private int _categoryIndex;
		

		public void Categorize ()
		{
				// Matching is exact and case-sensitive, so "city" matches no tier; scores rise
				// with the tier, from a win of 5000 in tier 1 to 100000 in tier 5.
				if (category.Equals ("City") || category.Equals ("Slang") || category.Equals ("Royals")) {
						mainWheel.sprite = wheelList [0];
						wheelAnchor.sprite = wheelAnchorList [0];
						wheelPointerBar.sprite = wheelPointerBarList [0];
						wheelPointer.sprite = wheelPointerList [0];
						winScore = 5000;
						loseScore = 1000;
						jackpotScore = 5000;
						_categoryIndex = 1;
				} else if (category.Equals ("Food") || category.Equals ("Magazine") || category.Equals ("Football Club")) {
						mainWheel.sprite = wheelList [1];
						wheelAnchor.sprite = wheelAnchorList [1];
						wheelPointerBar.sprite = wheelPointerBarList [1];
						wheelPointer.sprite = wheelPointerList [1];
						winScore = 15000;
						loseScore = 3000;
						jackpotScore = 10000;
						_categoryIndex = 2;
				} else if (category.Equals ("Movies") || category.Equals ("Celebrity") || category.Equals ("Cultural Icon")) {
						mainWheel.sprite = wheelList [2];
						wheelAnchor.sprite = wheelAnchorList [2];
						wheelPointerBar.sprite = wheelPointerBarList [2];
						wheelPointer.sprite = wheelPointerList [2];
						winScore = 25000;
						loseScore = 5000;
						jackpotScore = 15000;
						_categoryIndex = 3;
				} else if (category.Equals ("Brands") || category.Equals ("Castle") || category.Equals ("Tourist Attraction")) {
						mainWheel.sprite = wheelList [3];
						wheelAnchor.sprite = wheelAnchorList [3];
						wheelPointerBar.sprite = wheelPointerBarList [3];
						wheelPointer.sprite = wheelPointerList [3];
						winScore = 50000;
						loseScore = 10000;
						jackpotScore = 20000;
						_categoryIndex = 4;
				} else if (category.Equals ("Museum & Gallery") || category.Equals ("Beaches") || category.Equals ("MEPs")) {
						mainWheel.sprite = wheelList [4];
						wheelAnchor.sprite = wheelAnchorList [4];
						wheelPointerBar.sprite = wheelPointerBarList [4];
						wheelPointer.sprite = wheelPointerList [4];
						winScore = 100000;
						loseScore = 30000;
						jackpotScore = 25000;
						_categoryIndex = 5;
				}
		}

		public int CategoryIndex {
				get { return _categoryIndex; }
		}
}
