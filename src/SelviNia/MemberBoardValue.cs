/*
 * Per-member score row that RetrieveBoardValue fills from the aa_am_score response; every field,
 * counts included, is kept as a string, so callers parse numbers themselves.
 */
using System.Security.Cryptography;
using UnityEngine;

namespace SelviNia
{
	public class MemberBoardValue {
		public MemberBoardValue()
		{
			
		}
		public string aaid{ get; set;}
		public string appid{ get; set;}
		public string profilePicId{ get; set;}
		public string displayName{ get; set;}
		public string country{ get; set;}
		public string coins{ get; set;}
		public string iqpoints{ get; set;}
		public string gamePlayed{ get; set;}
		public string winningStreak{ get; set;}
		public string shield{ get; set;}

	}

}
