/*
 * Wrapper the deserializer fills from the record array of score responses.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SelviNia
{
	public class RecordMemberBoardValue {
		public RecordMemberBoardValue()
		{
		}

		public List<MemberBoardValue> record{ get; set;}
	}

}
