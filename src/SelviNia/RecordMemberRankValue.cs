/*
 * Wrapper for the record array returned by the rank procedure call.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SelviNia
{
	public class RecordMemberRankValue {
		public RecordMemberRankValue()
		{
		}

		public List<MemberRankValue> record{ get; set;}
	}

}
