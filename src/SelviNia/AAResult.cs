using System.Collections.Generic;
using UnityEngine;


namespace SelviNia
{
	/* 
	Success: Status:"Success", plus other data
	Failed: Status:"Failed", Error:"Msg of Faillure"
	*/
	public class AAResult{
		/// <summary>
		/// Holds one call's outcome. "Status" is always set; "Error" or the payload key sits beside
		/// it.
		/// </summary>
		public Dictionary<string, object> value = new Dictionary<string, object>();
	}

}
