// The device's part during play: typed lines become frames, key presses, button clicks and the
// physics events that the scene's colliders would send.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Play
{
	public const float frameTime = 1 / 60f;

	static readonly string[] panels = { "AdPanel", "GameOverCanvas", "SaveMePanel", "ShopPanel", "RateUsPopup", "LevelUnlockedText" };

	public static void Command (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		GameController gc = GameController.instance;
		switch (words.FirstOrDefault ()) {
		case "tap":
			Host.Press ("space");
			break;
		case "wait":
			// The last of the frames is stepped below, as after every line.
			for (int frames = (int)Math.Round (float.Parse (words [1], CultureInfo.InvariantCulture) / frameTime); frames > 1; frames--)
				Host.Frame (frameTime);
			break;
		case "click":
			Button button = GameObject.Find (words [1])?.GetComponent<Button> ();
			if (button == null)
				Console.WriteLine ("No active button " + words [1]);
			button?.onClick.Invoke ();
			break;
		case "coin" when gc != null:
			gc.pointGain ();
			break;
		case "hit" when gc != null:
			gc.pillerHit (Queue (gc) [0]);
			break;
		case "pass" when gc != null:
			gc.swapObstacles (Queue (gc) [0]);
			break;
		case "video":
			Advertisement.nextResult = Enum.Parse<ShowResult> (words [1], true);
			break;
		default:
			Console.WriteLine ("Lines: tap, wait SECONDS, click NAME, coin, hit, pass, video finished|skipped|failed, quit");
			return;
		}
		Host.Frame (frameTime);
	}

	/// <summary>The obstacles on screen, in the order the player meets them.</summary>
	static List<GameObject> Queue (GameController gc) => gc.currentLevel == "Player6" ? gc.bossObstaclesList : gc.obstaclesList;

	public static string State ()
	{
		string state = "scene=" + SceneManager.GetActiveScene ().name;
		GameController gc = GameController.instance;
		if (gc != null)
			state += $" level={gc.currentLevel} score={gc.mainScoreLabel.GetComponent<Text> ().text} gameOver={gc.gameOver} player={gc.player.transform.position}";
		return state + $" panels=[{string.Join (",", panels.Where (p => GameObject.Find (p) != null))}] coins={PlayerPrefs.GetInt ("TotalCoins")}";
	}
}
