/*
 * Member record deserialized from /member lookups and sent whole as the body of PUT and POST
 * requests; every field is a string.
 */
using System;

namespace SelviNia
{
		public class Member
		{
				public Member ()
				{
				}

				public String aaid { get; set; }

				public String email { get; set; }

				public String pwd { get; set; }

				public String deviceid { get; set; }

				public String chkdigit { get; set; }

				/// <summary>
				/// Comma-separated app ids; login appends the current one when missing.
				/// </summary>
				public String appid { get; set; }

				public String year { get; set;}

				public String displayName { get; set;}

				public String isGuest { get; set;}

				public String location { get; set;}

				public String ip { get; set; }

				public String country { get; set;}

				public String membersource { get; set;}

				public String profilePicId { get; set; }
		}
}
