using System;

namespace SelviNia
{
		/// <summary>
		/// A row of an app's top scores, listed by RecordAppTopScore; nothing reads its fields.
		/// </summary>
		public class AppTopScore
		{
				public AppTopScore ()
				{
				}
		}
}
