/*
 * One fortune-list row filled by the JSON deserializer; all six fields, coins included, are
 * strings.
 */
using System.Security.Cryptography;
using UnityEngine;

namespace SelviNia
{
	public class RowFortuneHundred {
		public RowFortuneHundred()
		{
		}

		public string aaid { get; set; }


		public string appid { get; set; }


		public string profilePicId { get; set; }


		public string displayName { get; set; }

		public string country { get; set; }

		public string coins { get; set; }

	}

}
