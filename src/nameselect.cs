/*
 * Static player names and player count shared between scenes, written by the menus and by Load.
 */
using UnityEngine;
using UnityEngine.UI;

public class nameselect : MonoBehaviour {
	public static string player1_name = string.Empty;
	public static string player2_name = string.Empty;
	public static string player3_name = string.Empty;
    public static int numberPlayers;
}
