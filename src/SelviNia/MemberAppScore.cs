/*
 * Score record for one member and app; score, scoreType and lastsaved are all kept as strings.
 */
using System;
namespace SelviNia
{
		public class MemberAppScore
		{
				public MemberAppScore ()
				{
				}

				public String id { get; set;}
				public String aaid { get; set;}
				public String appid { get; set;}
				public String score { get; set;}
				public String scoreType { get; set;}
				public String lastsaved { get; set;}
		}
}
