/*
 * Pairs a country with a location string, both settable and initially null.
 */
using System;


namespace SelviNia
{
	public class IPLocation
	{
		public IPLocation ()
		{
		}


			
		public String country { get; set;}
		public String loc { get; set;}
	}
}
