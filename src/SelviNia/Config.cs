using System;

namespace SelviNia
{
	/// <summary>
	/// Where the SDK finds the game's server and which account opens its sessions. These are
	/// settings: the host sets them before the first call.
	/// </summary>
	public class Config
	{
		public static string DF_REST_URL = "http://127.0.0.1:8085/rest";
		public static string APP_SERVICE_NAME = "db";
		public static string APP_ID = "wheelgame";

		public static string SESSION_EMAIL = "game@localhost";
		public static string SESSION_PASSWORD = "game-session";

		// Passphrase of the stored member passwords.
		public static string ENCRYPTION_KEY = "drabera-member";
	}
}
