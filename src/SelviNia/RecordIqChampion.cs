/*
 * Wrapper matching a JSON body whose record array holds champion rows.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SelviNia
{
	public class RecordIqChampion {
		public RecordIqChampion()
		{
		}

		public List<RowIqChampion> record{ get; set;}
	}

}
