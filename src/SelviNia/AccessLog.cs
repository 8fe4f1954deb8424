/*
 * String-only holder for one access entry: member id, last login, app, device and platform values.
 */
using System.Security.Cryptography;
using UnityEngine;

namespace SelviNia
{
	public class AccessLog {
		public AccessLog()
		{
			
		}
		public string aaid{ get; set;}
		public string lastlogin{ get; set;}
		public string appid{ get; set;}
		public string deviceid{ get; set;}
		public string platform{ get; set;}

	}

}
