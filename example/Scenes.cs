// The editor's part: builds the Bootstrap and Main scenes as their scene files would, setting every
// public field of the scripts and wiring the buttons' OnClick lists. The art is blank placeholders.
using System.Collections.Generic;
using JumpIt;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code, giving the scripts the fields a scene file would set;
/// object names matter, because Play.State, the typed click lines and the tests all look objects up
/// by name.
/// </summary>
public static class Scenes
{
	/// <summary>The address of the ad server's list, for the bootstrap ad.</summary>
	public static string adListAddress = string.Empty;

	public static void Register ()
	{
		Host.RegisterScene ("Bootstrap", BuildBootstrap);
		Host.RegisterScene ("Main", BuildMain);
	}

	/// <summary>
	/// The outer panel starts active but its AdPanel child does not, so GameObject.Find ("AdPanel")
	/// succeeds only once the ad script shows it; the two buttons get no listener here, yet
	/// clicking them in BootstrapTests opens a page or Main, so StartupBootstrapAd wires them.
	/// </summary>
	static void BuildBootstrap ()
	{
		var ad = Make ("BootstrapAd").AddComponent<StartupBootstrapAd> ();
		ad.bootstrappingAdPanel = Make ("BootstrappingAdPanel");
		ad.bootstrappingAdPanelChild = Make ("AdPanel", ad.bootstrappingAdPanel, false);
		ad.mainAdImage = Make ("MainAdImage", ad.bootstrappingAdPanelChild).AddComponent<Image> ();
		ad.mainAdButton = MakeButton ("AdButton", ad.bootstrappingAdPanelChild, null);
		ad.adXButton = MakeButton ("CloseAd", ad.bootstrappingAdPanelChild, null);
		ad.AndroidFileLocation = ad.iOSFileLocation = adListAddress;
		ad.ourWebFetchCallDelay = 0;
	}

	static void BuildMain ()
	{
		var gc = Make ("GameController").AddComponent<GameController> ();
		gc.gameObject.AddComponent<AudioSource> ();
		gc.ns = gc.gameObject.AddComponent<NativeShare> ();
		gc.level1LeaderboardId = "level1";
		gc.level2LeaderboardId = "level2";
		gc.level3LeaderboardId = "level3";
		gc.level4LeaderboardId = "level4";
		gc.level5LeaderboardId = "level5";
		gc.level6LeaderboardId = "level6";
		// The tests count on these numbers: a jump force of 5 gives a vertical speed of 5 −
		// 9.81/60 ≈ 4.84 one frame after a tap, four coins pass the save-me limit of 3, five coins
		// unlock the next player, and an AdCounter of 3 shows an interstitial from the third load
		// of Main.
		gc.jumpForce = 5;
		gc.scoreLimitForSaveMe = 3;
		gc.pointstoopennextLevel = 5;
		gc.AdCounter = 3;
		gc.deathSound = new AudioClip { name = "Death" };
		gc.tapSound = new AudioClip { name = "Tap" };

		gc.player = Make ("Player");
		gc.player.transform.position = new Vector3 (0, 5, 0);
		// Kinematic, so gravity leaves the player at height 5 until the controller changes that.
		gc.player.AddComponent<Rigidbody> ().isKinematic = true;
		gc.player.AddComponent<AudioSource> ();
		gc.mainCamera = Make ("Main Camera").AddComponent<Camera> ();
		gc.mainCamera.transform.position = new Vector3 (2.625f, 5, -10);

		var canvas = Make ("Canvas");
		// The false flags start these panels hidden; GameObject.Find sees active objects only, so
		// Play.State lists a panel only after the controller shows it.
		gc.mainScoreLabel = Make ("MainScoreLabel", canvas, false);
		gc.mainScoreLabel.AddComponent<Text> ();
		gc.tapToStartText = Make ("TapToStartText", canvas);
		gc.tapToStartText.AddComponent<Text> ().text = "Tap To Start";
		gc.getReadyText = Make ("GetReadyText", canvas);
		gc.totalCoinsLabel = Make ("TotalCoinsLabel", canvas, false);
		gc.levelUnlockedText = Make ("LevelUnlockedText", canvas, false);
		MakeButton ("Shop", canvas, gc.showShopPenal);

		gc.gameOverCanvas = Make ("GameOverCanvas", null, false);
		gc.scoreInMenu = Make ("ScoreInMenu", gc.gameOverCanvas).AddComponent<Text> ();
		gc.highScoreInMenu = Make ("HighScoreInMenu", gc.gameOverCanvas).AddComponent<Text> ();
		gc.shopPlayerImage = Make ("ShopPlayerImage", gc.gameOverCanvas).AddComponent<Image> ();
		MakeButton ("Leaderboard", gc.gameOverCanvas, gc.showLeaderboard);
		MakeButton ("Share", gc.gameOverCanvas, gc.shareGame);
		MakeButton ("Restart", gc.gameOverCanvas, gc.restartGame);

		gc.saveMePenal = Make ("SaveMePanel", canvas, false);
		MakeButton ("WatchVideo", gc.saveMePenal, gc.ShowRewardedAd);
		MakeButton ("NoThanks", gc.saveMePenal, gc.EndTheGame);

		gc.shopPenal = Make ("ShopPanel", canvas, false);
		MakeButton ("CloseShop", gc.shopPenal, gc.hideShopPenal);

		var colours = new[] { new Color (1, 0, 0), new Color (0, 1, 0), new Color (0, 0, 1), new Color (1, 1, 0), new Color (1, 0, 1), new Color (0, 1, 1) };
		gc.playersArray = new GameObject[6];
		gc.shopPlayerButtons = new GameObject[6];
		gc.shopLockedSprites = new Sprite[6];
		gc.playerSpriteForGameOverMenu = new Sprite[6];
		// Index i gives Player(i+1) for the model under the player, both sprites and a shop button
		// that "click PlayerN" finds; the sprites carry that name so a check can tell an unlocked
		// button from its starting Locked sprite.
		for (int i = 0; i < 6; i++) {
			string playerName = "Player" + (i + 1);
			gc.playersArray [i] = Make (playerName, gc.player);
			gc.playersArray [i].AddComponent<MeshRenderer> ().material = new Material { color = colours [i] };
			gc.shopLockedSprites [i] = Blank (playerName);
			gc.playerSpriteForGameOverMenu [i] = Blank (playerName);
			// Declared before the lambda so the handler can pass the button it belongs to; the
			// lambda reads the variable at click time, after it has been assigned.
			Button button = null;
			button = MakeButton (playerName, gc.shopPenal, () => gc.LevelSelectButtonClicked (button));
			button.gameObject.AddComponent<Image> ().sprite = Blank ("Locked");
			gc.shopPlayerButtons [i] = button.gameObject;
		}

		// Each list holds five prefabs; at load the controller puts clones in their place, which
		// GameTests sees as names ending in (Clone).
		gc.obstaclesList = Obstacles ("Obstacle");
		gc.bossObstaclesList = Obstacles ("BossObstacle");
		gc.deathPartical = Particle ("DeathParticle");
		gc.tapPartical = Particle ("TapParticle");
		gc.deathparticalBoss = Particle ("DeathParticleBoss");
		gc.tapParticalBoss = Particle ("TapParticleBoss");
		gc.coinPartical = Particle ("CoinParticle");

		var rateUs = gc.gameObject.AddComponent<RateUsManager> ();
		rateUs.gc = gc;
		rateUs.popupCanvasGroup = Make ("RateUsPopup", canvas).AddComponent<CanvasGroup> ();
		// No listeners are added here; clicking Never still closes the popup in GameTests, so
		// RateUsManager wires its own buttons.
		rateUs.btnYes = MakeButton ("Yes", rateUs.popupCanvasGroup.gameObject, null);
		rateUs.btnLater = MakeButton ("Later", rateUs.popupCanvasGroup.gameObject, null);
		rateUs.btnNever = MakeButton ("Never", rateUs.popupCanvasGroup.gameObject, null);
	}

	static GameObject Make (string name, GameObject parent = null, bool active = true)
	{
		var gameObject = new GameObject (name);
		gameObject.transform.parent = parent?.transform;
		gameObject.SetActive (active);
		return gameObject;
	}

	static Button MakeButton (string name, GameObject parent, UnityAction onClick)
	{
		var button = Make (name, parent).AddComponent<Button> ();
		if (onClick != null)
			button.onClick.AddListener (onClick);
		return button;
	}

	static Sprite Blank (string name)
	{
		var sprite = Sprite.Create (new Texture2D (1, 1), new Rect (0, 0, 1, 1), new Vector2 (0.5f, 0.5f));
		sprite.name = name;
		return sprite;
	}

	/// <summary>Five pillar prefabs, each with its SpawnPoint at local x 1.</summary>
	static List<GameObject> Obstacles (string name)
	{
		var prefabs = new List<GameObject> ();
		for (int i = 0; i < 5; i++) {
			var obstacle = Make (name);
			// GameTests places each pillar 2.5 past the previous one's SpawnPoint, so with
			// SpawnPoint at x 1 a pillar at x 5 is followed by one at x 8.5.
			Make ("SpawnPoint", obstacle).transform.localPosition = new Vector3 (1, 0, 0);
			Make ("Coin", obstacle);
			Make ("BottomCylinder", obstacle).AddComponent<Animator> ();
			Make ("TopCylinder", obstacle).AddComponent<Animator> ();
			prefabs.Add (Host.Prefab (obstacle));
		}
		return prefabs;
	}

	static GameObject Particle (string name)
	{
		var particle = Make (name);
		particle.AddComponent<ParticleSystem> ();
		particle.AddComponent<Renderer> ();
		// With this script a spawned particle is still found at 1.9 seconds and gone at 2.1.
		particle.AddComponent<DestroyMeAfter2Seconds> ();
		return Host.Prefab (particle);
	}
}
