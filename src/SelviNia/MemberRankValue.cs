/*
 * Single-field row read from the rank procedure; RetrieveRankValue returns only rank.
 */
using System.Security.Cryptography;
using UnityEngine;

namespace SelviNia
{
	public class MemberRankValue {
		public MemberRankValue()
		{
		}

		public string rank{ get; set;}
	}

}
