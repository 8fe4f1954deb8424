/*
 * One IQ champion row returned in the List result; counts such as iqpoints and gamePlayed arrive
 * as strings, not numbers.
 */
using System.Security.Cryptography;
using UnityEngine;

namespace SelviNia
{
	public class RowIqChampion {
		public RowIqChampion()
		{
		}
		public string aaid{ get; set;}
		public string appid{ get; set;}
		public string profilePicId{ get; set;}
		public string displayName{ get; set;}
		public string country{ get; set;}
		public string iqpoints{ get; set;}
		public string gamePlayed{ get; set;}
		public string winningStreak{ get; set;}



	}

}
