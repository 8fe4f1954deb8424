using System;

namespace SelviNia
{
		public class AppTopScore
		{
				public AppTopScore ()
				{
				}

				public String aaid { get; set;}
				public String appid { get; set;}
				public String displayName { get; set;}
				public String score { get; set;}
		}
}
