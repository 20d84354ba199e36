using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shop's players, Player1 to Player6, one for each level. Each lock status is kept in
/// PlayerPrefs under "LockStatusFor" and the player's name (1 locked, 2 unlocked), the selected
/// player under "CurrentPlayer", and every change is saved at once.
/// </summary>
public static class Shop {

	static string[] players = { "Player1", "Player2", "Player3", "Player4", "Player5", "Player6" };

	const int locked = 1;
	const int unlocked = 2;

	/// <summary>
	/// Only when nothing is saved yet: Player1 is unlocked and selected, the others are locked.
	/// </summary>
	public static void setupPlayersShopForTheFirstTime(){
		if (getCurrentPlayer () != string.Empty) {
			return;
		}
		foreach (string playerName in players) {
			PlayerPrefs.SetInt ("LockStatusFor" + playerName, locked);
		}
		PlayerPrefs.SetInt ("LockStatusFor" + players [0], unlocked);
		setCurrentPlayer (players [0]);
	}

	public static Dictionary<string,int> getAllPlayers(){
		Dictionary<string,int> allPlayers = new Dictionary<string,int> ();
		foreach (string playerName in players) {
			allPlayers.Add (playerName, PlayerPrefs.GetInt ("LockStatusFor" + playerName));
		}
		return allPlayers;
	}

	public static string getCurrentPlayer(){
		return PlayerPrefs.GetString ("CurrentPlayer");
	}

	public static void setCurrentPlayer(string playerName){
		PlayerPrefs.SetString ("CurrentPlayer", playerName);
		PlayerPrefs.Save ();
	}

	public static bool isPlayerLocked(string playerName){
		return PlayerPrefs.GetInt ("LockStatusFor" + playerName) != unlocked;
	}

	public static void unlockAPlayer(string playerName){
		PlayerPrefs.SetInt ("LockStatusFor" + playerName, unlocked);
		PlayerPrefs.Save ();
	}
}
