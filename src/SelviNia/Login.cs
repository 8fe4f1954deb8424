/*
 * Carries an email, a password and an integer duration, all settable.
 */
using System;

namespace SelviNia
{
		public class Login
		{
				public Login ()
				{
				}

				public String email { get; set;}
				public String password { get; set;}
				public int duration { get; set;}
		}
}
