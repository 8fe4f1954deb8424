/*
 * Holds a country and a location string, both starting out null.
 */
using System;
namespace SelviNia
{
		public class Location
		{
				public Location ()
				{
				}

				public String country { get; set;}
				public String loc { get; set;}
		}
}
