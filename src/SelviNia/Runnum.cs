/*
 * A named counter row: an id string with an integer count.
 */
using System;

namespace SelviNia
{
		public class Runnum
		{
				public Runnum ()
				{
				}

				public String id { get; set;}
				public int count { get; set;}
		}
}
