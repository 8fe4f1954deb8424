/*
 * Holds one process-wide flag that language-dependent components read to choose English text.
 */
using UnityEngine;

public class Global{
	public static bool _EN;
}
