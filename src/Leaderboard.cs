using UnityEngine;

/// <summary>
/// The platform's leaderboards (Game Center or Play Games), reached through UnityEngine.Social.
/// </summary>
public static class Leaderboard {

	public static void reportScore(int score, string leaderboardId){
		Social.ReportScore (score, leaderboardId, success => {
			if (success) {
				Debug.Log ("Score " + score + " reported to " + leaderboardId);
			} else {
				Debug.Log ("Failed to report score " + score + " to " + leaderboardId);
			}
		});
	}

	public static void showLeaderboard(){
		Social.ShowLeaderboardUI ();
	}
}
