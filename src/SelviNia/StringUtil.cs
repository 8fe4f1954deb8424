using System;

namespace SelviNia
{
	public class StringUtil
	{
		/// <summary>
		/// Appends add to original with the separator between them; an empty original gives add alone.
		/// </summary>
		public static string appendString(string original, string add, string separator)
		{
			if(original == null || original.Length == 0)
				return add;
			return original + separator + add;
		}
	}
}
