/*
 * Category record keyed by member and app ids; every field, including unlockedvalue and lastsaved,
 * is a plain string.
 */
using System;
namespace SelviNia
{
		public class MemberCategory
		{
				public MemberCategory ()
				{
				}

				public String id { get; set;}
				public String aaid { get; set;}
				public String appid { get; set;}
				public String category { get; set;}
				public String unlockedvalue { get; set;}
				public String lastsaved { get; set;}
		}
}
