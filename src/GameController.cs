using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using GoogleMobileAds.Api;

using UnityEngine.Advertisements;

using Facebook.Unity;

public class GameController : MonoBehaviour {

	public static GameController instance=null;

	public string level1LeaderboardId=string.Empty;
	public string level2LeaderboardId=string.Empty;
	public string level3LeaderboardId=string.Empty;
	public string level4LeaderboardId=string.Empty;
	public string level5LeaderboardId=string.Empty;
	public string level6LeaderboardId=string.Empty;

	public NativeShare ns;

	public bool canTap=true;

	public int AdCounter;

	float obstacleYMin=-3f;
	float obstacleYMax=3f;
	float distanceFromCurrentObstacleInLevel1=2.5f;
    float distanceFromCurrentObstacleInLevel2=0.5f;

    string direction = "up";

    float level2ObstacleYDifference=1.5f;

    public int scoreLimitForSaveMe;

    GameObject collidedPiller;
	bool savedAlready;

	private InterstitialAd interstitial;

	public GameObject deathPartical;
	public GameObject tapPartical;
	public GameObject deathparticalBoss;
	public GameObject tapParticalBoss;
	public GameObject coinPartical;

	public Camera mainCamera;

	public List<GameObject> obstaclesList;
	public List<GameObject> bossObstaclesList;

	public GameObject saveMePenal;

	public int pointstoopennextLevel;

	public string currentLevel;

	GameObject currentObstacle;

	public GameObject player;
	public GameObject[] playersArray;

	public GameObject[] shopPlayerButtons;
	public Sprite[] shopLockedSprites;
	public Sprite[] playerSpriteForGameOverMenu;
	public Image shopPlayerImage;

	public GameObject gameOverCanvas;
	public GameObject tapToStartText;
	public GameObject getReadyText;
	public GameObject mainScoreLabel;

	int score;

	public GameObject shopPenal;
	public Text scoreInMenu;
	public Text highScoreInMenu;
	public GameObject totalCoinsLabel;
	public GameObject levelUnlockedText;

	public float playerAngleToRotate;
	public float jumpForce;

	Rigidbody playerRB;
	AudioSource audioPlayer;

	public AudioClip deathSound;
	public AudioClip tapSound;

	bool isGameStarted;

	float yMin=-1f;
	float yMax=22f;

	int unlocked=2;

	public bool gameOver=true;

	private void Awake()
	{
		if (!FB.IsInitialized) {
			FB.Init(InitCallback, OnHideUnity);
		} else {
			FB.ActivateApp();
		}

		UnityEngine.Social.localUser.Authenticate (success => {
			if (success) {
				Debug.Log ("You've successfully logged in");
			} else {
				Debug.Log ("Login failed for some reason");
			}
		});

		// A second controller destroys itself, but only after the Facebook and Social calls above
		// have already run.
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
		}
	}

	private void InitCallback ()
	{
		if (FB.IsInitialized) {
			// Signal an app activation App Event
			FB.ActivateApp();
		} else {
			Debug.Log("Failed to Initialize the Facebook SDK");
		}
	}

	/// <summary>
	/// The game is paused while the Facebook SDK covers the game and resumed when it returns.
	/// </summary>
	private void OnHideUnity (bool isGameShown)
	{
		if (!isGameShown) {
			// Pause the game - we will need to hide
			Time.timeScale = 0;
		} else {
			// Resume the game - we're getting focus again
			Time.timeScale = 1;
		}
	}

	/// <summary>
	/// Coins are read, changed and written back to PlayerPrefs immediately, so the total survives a
	/// crash. removeCoins does not check the balance, so it can go below zero.
	/// </summary>
	void addCoins(int amount){
		int currentCoins = getCoins();
		currentCoins = currentCoins + amount;
		PlayerPrefs.SetInt ("TotalCoins", currentCoins);
		PlayerPrefs.Save ();
	}

	int getCoins(){
		return PlayerPrefs.GetInt ("TotalCoins");
	}

	void removeCoins(int amount){
		int coins = getCoins ();
		coins = coins - amount;
		PlayerPrefs.SetInt ("TotalCoins", coins);
		PlayerPrefs.Save ();
	}

	public void showShopPenal(){
		shopPenal.SetActive (true);
	}

	public void hideShopPenal(){
        highScoreInMenu.text = string.Empty+getHighScore(currentLevel);
		shopPenal.SetActive (false);
	}


	/// <summary>
	/// The key is per level, for example "HighScoreForPlayer3". An unsaved level reads as 0.
	/// </summary>
	int getHighScore(string levelName){
		string highScoreString = "HighScoreFor"+levelName;
        print("High Score String is : "+highScoreString);
		return PlayerPrefs.GetInt (highScoreString);
	}

	void setHighScore(int amount, string levelName){
		string highScoreString = "HighScoreFor"+levelName;
		PlayerPrefs.SetInt (highScoreString, amount);
	}

	// Use this for initialization
	void Start ()
	{		

		Application.targetFrameRate = 60;

		mainScoreLabel.GetComponent<Text> ().text=string.Empty+score;

		audioPlayer=gameObject.GetComponent<AudioSource>();
		playerRB = player.GetComponent<Rigidbody>();

		Shop.setupPlayersShopForTheFirstTime ();

		// This must run before createObstaclesAtTheStart, because it sets currentLevel, which
		// chooses the obstacle layout.
		activateCurrentPlayer ();

		getPlayersLockStatus ();
		
		createObstaclesAtTheStart ();


		// Interstitials load only on every AdCounter-th scene load, counting this one, and the
		// stored counter then resets to 0. If the inspector value AdCounter is 0 or 1, an ad loads
		// on every load.
		int adCounter = PlayerPrefs.GetInt ("AdCounter");
		adCounter++;
		print ("Ad counter : " + adCounter);
		PlayerPrefs.SetInt ("AdCounter", adCounter);

		if (adCounter >= AdCounter) {
			RequestInterstitial ();
			PlayerPrefs.SetInt ("AdCounter", 0);
		}
	}

	/// <summary>
	/// Only entries equal to 2 count as unlocked. For those, a button is matched by name and given
	/// the sprite at the same index, so shopPlayerButtons and shopLockedSprites must line up index
	/// for index.
	/// </summary>
	void getPlayersLockStatus(){
		Dictionary<string,int> players = Shop.getAllPlayers ();

		foreach (KeyValuePair<string,int> entry in players) {
			print ("Player Name :  " + entry.Key + " Lock Status :  " + entry.Value);
			if (entry.Value == unlocked) {
				print ("UNLOCKED PLAYER FOUND");
				for (int i = 0; i < shopPlayerButtons.Length; i++) {
					GameObject button = shopPlayerButtons [i];
					if (button.name == entry.Key) {
						print ("-------- button  unlocked " + button.name);
						button.GetComponent<Image> ().sprite = shopLockedSprites [i];
					}
				}
			}
		}
	}

	void activateCurrentPlayer(){
		if (checkIFArrayListIsNotEmpty (playersArray)) {
			for (int i = 0; i < playersArray.Length; i++) {

				// Only the child named after the saved player stays active. currentLevel takes
				// that name, so obstacle layout, particles and the high-score key all follow the
				// selected player.
				string name = Shop.getCurrentPlayer ();

				if (playersArray [i].name == name) {

					//disable all players
					for(int y=0;y<player.transform.childCount;y++){
						GameObject playerLevel = player.transform.GetChild (y).gameObject;
						playerLevel.SetActive (false);
					}

					//get current game player object
					GameObject currentPlayer=player.transform.FindChild(playersArray [i].name).gameObject;

					//set the image to the game over panel
					shopPlayerImage.sprite = playerSpriteForGameOverMenu[i];
					currentLevel = playersArray [i].name;

					//enable the current selected player
					currentPlayer.SetActive (true);
				}

			}
		}
	}

	bool checkIFArrayListIsNotEmpty(GameObject[] arrayList){
		if (arrayList.Length > 0) {
			return true;
		} else {
			return false;
		}
	}
	public void createObstaclesAtTheStart(){
		//handle single obstacle instantioation here for all levels
		switch(currentLevel)
		{
		case "Player1":
			print ("LEVEL 1");
			level1GamePlay ();
			break;
		case "Player2":
			print ("LEVEL 2");
			level2GamePlay ();
			break;
		case "Player3":
			print ("LEVEL 3");
			level3GamePlay ();
			break;
		case "Player4":
			print ("LEVEL 4");
			level4GamePlay ();
			break;
		case "Player5":
			print ("LEVEL 5");
			level5GamePlay ();
			break;
		case "Player6":
			print ("LEVEL 6");
			level6GamePlay ();
			break;
		default:
			level1GamePlay ();
			break;
		}
	}


	/// <summary>
	/// Each prefab slot is replaced in place by its spawned instance, so after this call the list
	/// holds live scene objects that swap code can move. The first instance sits at x=5, y=0. Each
	/// later instance sits 2.5 past the previous one's SpawnPoint, at a random height between -3
	/// and 3.
	/// </summary>
	void level1GamePlay(){
		for (int i = 0; i < obstaclesList.Count; i++) {
			if (i == 0) {
				currentObstacle = (GameObject)Instantiate (obstaclesList [i], new Vector3 (5, 0, 0), Quaternion.identity);
				obstaclesList [i] = currentObstacle;
			} else {
				float currentObstacleXPos = currentObstacle.transform.FindChild ("SpawnPoint").transform.position.x;
				currentObstacle = (GameObject)Instantiate (obstaclesList [i], new Vector3 (currentObstacleXPos + distanceFromCurrentObstacleInLevel1, Random.Range (obstacleYMin, obstacleYMax), 0), Quaternion.identity);
				obstaclesList [i] = currentObstacle;
			}
		}
	}

	void level2GamePlay(){
		for (int i = 0; i < obstaclesList.Count; i++) {
			if (i == 0) {
				currentObstacle = (GameObject)Instantiate (obstaclesList [i], new Vector3 (5, 0, 0), Quaternion.identity);
				obstaclesList [i] = currentObstacle;
			} else {
				float currentObstacleXPos = currentObstacle.transform.FindChild ("SpawnPoint").transform.position.x;
				currentObstacle = (GameObject)Instantiate (obstaclesList [i], new Vector3 (currentObstacleXPos + distanceFromCurrentObstacleInLevel1, Random.Range (obstacleYMin, obstacleYMax), 0), Quaternion.identity);
				obstaclesList [i] = currentObstacle;
			}
		}
	}
		
	/// <summary>
	/// The spacing is 0.5 past the previous SpawnPoint instead of 2.5, and the height steps by
	/// level2ObstacleYDifference from the previous obstacle instead of being drawn fresh. This
	/// gives a continuous path.
	/// </summary>
	void level4GamePlay(){
		for (int i = 0; i < obstaclesList.Count; i++) {
			if (i == 0) {
				currentObstacle = (GameObject)Instantiate (obstaclesList [i], new Vector3 (5, 0, 0), Quaternion.identity);
				obstaclesList [i] = currentObstacle;
			} else {
			
                float currentObstacleXPos = currentObstacle.transform.FindChild("SpawnPoint").transform.position.x;
                float currentObstacleYPos = currentObstacle.transform.position.y;

                //in case the obstacle is above the line 
                if (currentObstacleYPos > obstacleYMax){
                    currentObstacle = (GameObject)Instantiate(obstaclesList[i], new Vector3(currentObstacleXPos + distanceFromCurrentObstacleInLevel2, currentObstacleYPos-level2ObstacleYDifference, 0), Quaternion.identity);
                }

                //in case the obstacle is below the line
                else if (currentObstacleYPos < obstacleYMin){
                    currentObstacle = (GameObject)Instantiate(obstaclesList[i], new Vector3(currentObstacleXPos + distanceFromCurrentObstacleInLevel2, currentObstacleYPos + level2ObstacleYDifference, 0), Quaternion.identity);
                }
                else{
                    int direction = Random.Range(1,3);
                    //change obstacle up
                    if (direction == 1) {
                        currentObstacle = (GameObject)Instantiate(obstaclesList[i], new Vector3(currentObstacleXPos + distanceFromCurrentObstacleInLevel2, currentObstacleYPos + level2ObstacleYDifference, 0), Quaternion.identity);
                    }
                    //change obstacle down
                    else {
                        currentObstacle = (GameObject)Instantiate(obstaclesList[i], new Vector3(currentObstacleXPos + distanceFromCurrentObstacleInLevel2, currentObstacleYPos - level2ObstacleYDifference, 0), Quaternion.identity);
                    }
                }
                obstaclesList[i] = currentObstacle;
					
			}
		}
	}

    /// <summary>
    /// The first obstacle picks the initial climb direction at random. Every later obstacle follows
    /// that direction until it crosses the band edge, then reverses.
    /// </summary>
    void level3GamePlay(){
        for (int i = 0; i < obstaclesList.Count; i++) {
			if (i == 0) {

                int direction = Random.Range(1,3);
                //change obstacle up
                if (direction == 1) {
                    this.direction = "up";
                }
                //change obstacle down
                else {
                    this.direction = "down";
                }

                currentObstacle = (GameObject)Instantiate(obstaclesList[i], new Vector3(5, 0, 0), Quaternion.identity);

                obstaclesList[i] = currentObstacle;
			} else {

                float currentObstacleXPos = currentObstacle.transform.FindChild("SpawnPoint").transform.position.x;
                float currentObstacleYPos = currentObstacle.transform.position.y;

                //in case the obstacle is above the line 
                if (currentObstacleYPos > obstacleYMax){
                    currentObstacle = (GameObject)Instantiate(obstaclesList[i], new Vector3(currentObstacleXPos + distanceFromCurrentObstacleInLevel2, currentObstacleYPos-level2ObstacleYDifference, 0), Quaternion.identity);
                    this.direction = "down";
                }

                //in case the obstacle is below the line
                else if (currentObstacleYPos < obstacleYMin){
                    currentObstacle = (GameObject)Instantiate(obstaclesList[i], new Vector3(currentObstacleXPos + distanceFromCurrentObstacleInLevel2, currentObstacleYPos + level2ObstacleYDifference, 0), Quaternion.identity);
                    this.direction = "up";
                }
                else{
                    //change obstacle up
                    if (this.direction == "up") {
                        currentObstacle = (GameObject)Instantiate(obstaclesList[i], new Vector3(currentObstacleXPos + distanceFromCurrentObstacleInLevel2, currentObstacleYPos + level2ObstacleYDifference, 0), Quaternion.identity);
                    }
                    //change obstacle down
                    else {
                        currentObstacle = (GameObject)Instantiate(obstaclesList[i], new Vector3(currentObstacleXPos + distanceFromCurrentObstacleInLevel2, currentObstacleYPos - level2ObstacleYDifference, 0), Quaternion.identity);
                    }
                }
                obstaclesList[i] = currentObstacle;

			}
		}
    }

    /// <summary>
    /// Same placement as level 4, but every obstacle starts with its cylinders animating toward
    /// each other.
    /// </summary>
    void level5GamePlay(){
        for (int i = 0; i < obstaclesList.Count; i++) {
			if (i == 0) {
				currentObstacle = (GameObject)Instantiate (obstaclesList [i], new Vector3 (5, 0, 0), Quaternion.identity);
                currentObstacle.transform.FindChild("BottomCylinder").transform.GetComponent<Animator>().SetBool("MoveUp",true);
                currentObstacle.transform.FindChild("TopCylinder").transform.GetComponent<Animator>().SetBool("MoveDown",true);
				obstaclesList [i] = currentObstacle;
			} else {

                float currentObstacleXPos = currentObstacle.transform.FindChild("SpawnPoint").transform.position.x;
                float currentObstacleYPos = currentObstacle.transform.position.y;

                //in case the obstacle is above the line 
                if (currentObstacleYPos > obstacleYMax){
                    currentObstacle = (GameObject)Instantiate(obstaclesList[i], new Vector3(currentObstacleXPos + distanceFromCurrentObstacleInLevel2, currentObstacleYPos-level2ObstacleYDifference, 0), Quaternion.identity);
                }

                //in case the obstacle is below the line
                else if (currentObstacleYPos < obstacleYMin){
                    currentObstacle = (GameObject)Instantiate(obstaclesList[i], new Vector3(currentObstacleXPos + distanceFromCurrentObstacleInLevel2, currentObstacleYPos + level2ObstacleYDifference, 0), Quaternion.identity);
                }
                else{
                    int direction = Random.Range(1,3);
                    //change obstacle up
                    if (direction == 1) {
                        currentObstacle = (GameObject)Instantiate(obstaclesList[i], new Vector3(currentObstacleXPos + distanceFromCurrentObstacleInLevel2, currentObstacleYPos + level2ObstacleYDifference, 0), Quaternion.identity);
                    }
                    //change obstacle down
                    else {
                        currentObstacle = (GameObject)Instantiate(obstaclesList[i], new Vector3(currentObstacleXPos + distanceFromCurrentObstacleInLevel2, currentObstacleYPos - level2ObstacleYDifference, 0), Quaternion.identity);
                    }
                }
                currentObstacle.transform.FindChild("BottomCylinder").transform.GetComponent<Animator>().SetBool("MoveUp",true);
                currentObstacle.transform.FindChild("TopCylinder").transform.GetComponent<Animator>().SetBool("MoveDown",true);
                obstaclesList[i] = currentObstacle;

			}
		}
    }

    /// <summary>
    /// The loop runs to obstaclesList.Count but indexes bossObstaclesList, so bossObstaclesList
    /// must hold at least as many prefabs as obstaclesList. Every slot, the first included, is
    /// replaced in bossObstaclesList by its spawned instance.
    /// </summary>
    void level6GamePlay(){
        for (int i = 0; i < obstaclesList.Count; i++) {
			if (i == 0) {
                currentObstacle = (GameObject)Instantiate(bossObstaclesList[i], new Vector3(5, 0, 0), Quaternion.identity);
				bossObstaclesList [i] = currentObstacle;
			} else {

				float currentObstacleXPos = currentObstacle.transform.FindChild ("SpawnPoint").transform.position.x;
				float currentObstacleYPos = currentObstacle.transform.position.y;

				//in case the obstacle is above the line 
				if (currentObstacleYPos > obstacleYMax) {
					currentObstacle = (GameObject)Instantiate (bossObstaclesList [i], new Vector3 (currentObstacleXPos + distanceFromCurrentObstacleInLevel2, currentObstacleYPos - level2ObstacleYDifference, 0), Quaternion.identity);
				}
				//in case the obstacle is below the line
				else if (currentObstacleYPos < obstacleYMin) {
					currentObstacle = (GameObject)Instantiate (bossObstaclesList [i], new Vector3 (currentObstacleXPos + distanceFromCurrentObstacleInLevel2, currentObstacleYPos + level2ObstacleYDifference, 0), Quaternion.identity);
				} else {
					int direction = Random.Range (1, 3);
					//change obstacle up
					if (direction == 1) {
						currentObstacle = (GameObject)Instantiate (bossObstaclesList [i], new Vector3 (currentObstacleXPos + distanceFromCurrentObstacleInLevel2, currentObstacleYPos + level2ObstacleYDifference, 0), Quaternion.identity);
					}
					//change obstacle down
					else {
						currentObstacle = (GameObject)Instantiate (bossObstaclesList [i], new Vector3 (currentObstacleXPos + distanceFromCurrentObstacleInLevel2, currentObstacleYPos - level2ObstacleYDifference, 0), Quaternion.identity);
					}
				}
				bossObstaclesList[i] = currentObstacle;
			}
		}
    }



	/// <summary>
	/// Obstacles are recycled rather than destroyed: the caller passes the obstacle that has left
	/// the screen, and the level's swap moves it to the far end of the queue. Levels 1 to 5 keep
	/// the queue in obstaclesList and level 6 keeps it in bossObstaclesList, so a swap must update
	/// the same list that the matching levelNGamePlay filled.
	/// </summary>
	public void swapObstacles(GameObject objectToMoveBackToTheQueue){

		switch(currentLevel)
		{
		case "Player1":
			print ("LEVEL 1");
			level1Swap (objectToMoveBackToTheQueue);
			break;
		case "Player2":
			print ("LEVEL 2");
			level2Swap (objectToMoveBackToTheQueue);
			break;
		case "Player3":
			print ("LEVEL 3");
			level3Swap (objectToMoveBackToTheQueue);
			break;
		case "Player4":
			print ("LEVEL 4");
			level4Swap (objectToMoveBackToTheQueue);
			break;
		case "Player5":
			print ("LEVEL 5");
			level5Swap (objectToMoveBackToTheQueue);
			break;
		case "Player6":
			print ("LEVEL 6");
			level6Swap (objectToMoveBackToTheQueue);
			break;
		default:
			level1Swap (objectToMoveBackToTheQueue);
			break;
		}
	}

	/// <summary>
	/// The recycled obstacle is placed after the SpawnPoint of the current last entry, and only
	/// then is it appended and the first entry dropped. Reading the last entry after the Add would
	/// measure from the object being moved. The list length stays constant, so the queue never
	/// grows or shrinks during play.
	/// </summary>
	void level1Swap(GameObject objectToMoveBackToTheQueue){
		//find the next obstacle positon based on the last obstacle in the queue
		float obstacleXPos = obstaclesList [obstaclesList.Count - 1].transform.FindChild ("SpawnPoint").transform.position.x;
		//set the position of the object to move back to the queue
		objectToMoveBackToTheQueue.transform.position = new Vector3 (obstacleXPos + distanceFromCurrentObstacleInLevel1, Random.Range (obstacleYMin, obstacleYMax), 0);
		//add the missing obstacle to the obstacle list
		obstaclesList.Add (objectToMoveBackToTheQueue);
		// remove the first gameobject from the list since its moved back to the queue
		obstaclesList.RemoveAt (0);
	}

	/// <summary>
	/// Positions follow the level 1 spacing; only the cylinder animation state is randomised per
	/// recycle.
	/// </summary>
	void level2Swap(GameObject objectToMoveBackToTheQueue){
		//find the next obstacle positon based on the last obstacle in the queue
		float obstacleXPos = obstaclesList [obstaclesList.Count - 1].transform.FindChild ("SpawnPoint").transform.position.x;
		//set the position of the object to move back to the queue
		objectToMoveBackToTheQueue.transform.position = new Vector3 (obstacleXPos + distanceFromCurrentObstacleInLevel1, Random.Range (obstacleYMin, obstacleYMax), 0);


		int direction = Random.Range(1,3);

		//change obstacle up
		if (direction == 1) {
			objectToMoveBackToTheQueue.transform.FindChild ("BottomCylinder").transform.GetComponent<Animator> ().SetBool ("MoveUp", true);
			objectToMoveBackToTheQueue.transform.FindChild ("TopCylinder").transform.GetComponent<Animator> ().SetBool ("MoveDown", true);
		}
		//change obstacle down
		else {
			objectToMoveBackToTheQueue.transform.FindChild ("BottomCylinder").transform.GetComponent<Animator> ().SetBool ("MoveUp", false);
			objectToMoveBackToTheQueue.transform.FindChild ("TopCylinder").transform.GetComponent<Animator> ().SetBool ("MoveDown", false);
		}

		//add the missing obstacle to the obstacle list
		obstaclesList.Add (objectToMoveBackToTheQueue);
		// remove the first gameobject from the list since its moved back to the queue
		obstaclesList.RemoveAt (0);
	}

	/// <summary>
	/// Each new obstacle steps 1.5 up or down from the last one. When the last obstacle is above 3,
	/// the step is forced down; when it is below -3, it is forced up. Inside the band the step is a
	/// coin flip, so heights wander but stay within about one step of the band, roughly -4.5 to
	/// 4.5.
	/// </summary>
	void level4Swap(GameObject objectToMoveBackToTheQueue){
		//find the next obstacle positon based on the last obstacle in the queue
		float obstacleXPos = obstaclesList [obstaclesList.Count - 1].transform.FindChild ("SpawnPoint").transform.position.x;

		//decide to go up or down
		float currentObstacleYPos = obstaclesList [obstaclesList.Count - 1].transform.position.y;

		//in case the obstacle is above the line 
		if (currentObstacleYPos > obstacleYMax) {
			//set the position of the gameobject to go down
			objectToMoveBackToTheQueue.transform.position = new Vector3 (obstacleXPos + distanceFromCurrentObstacleInLevel2, currentObstacleYPos - level2ObstacleYDifference, 0);
		}
		//in case the obstacle is below the line
		else if (currentObstacleYPos < obstacleYMin) {
			//set the position of the gameobject to go up
			objectToMoveBackToTheQueue.transform.position = new Vector3 (obstacleXPos + distanceFromCurrentObstacleInLevel2, currentObstacleYPos + level2ObstacleYDifference, 0);
		} else {
			int direction = Random.Range (1, 3);
			//set the position of the object to move back to the queue
			//change obstacle up
			if (direction == 1) {
				objectToMoveBackToTheQueue.transform.position = new Vector3 (obstacleXPos + distanceFromCurrentObstacleInLevel2, currentObstacleYPos + level2ObstacleYDifference, 0);
			}
			//change obstacle down
			else {
				objectToMoveBackToTheQueue.transform.position = new Vector3 (obstacleXPos + distanceFromCurrentObstacleInLevel2, currentObstacleYPos - level2ObstacleYDifference, 0);
			}
		}


		//add the missing obstacle to the obstacle list
		obstaclesList.Add (objectToMoveBackToTheQueue);
		// remove the first gameobject from the list since its moved back to the queue
		obstaclesList.RemoveAt (0);
	}

    /// <summary>
    /// Unlike levels 4 and 5, this level keeps climbing or falling in the stored direction and
    /// flips it only when the last obstacle leaves the band between obstacleYMin and obstacleYMax.
    /// The result is a zigzag rather than a random walk. The direction field is shared with
    /// level3GamePlay, so the run continues from where setup left it.
    /// </summary>
    void level3Swap(GameObject objectToMoveBackToTheQueue){
        //find the next obstacle positon based on the last obstacle in the queue
        float obstacleXPos = obstaclesList [obstaclesList.Count - 1].transform.FindChild ("SpawnPoint").transform.position.x;

        //decide to go up or down
        float currentObstacleYPos = obstaclesList [obstaclesList.Count - 1].transform.position.y;

        //in case the obstacle is above the line 
        if (currentObstacleYPos > obstacleYMax) {
            //set the position of the gameobject to go down
            objectToMoveBackToTheQueue.transform.position = new Vector3 (obstacleXPos + distanceFromCurrentObstacleInLevel2, currentObstacleYPos - level2ObstacleYDifference, 0);
            //change direction
            this.direction = "down";
        }
        //in case the obstacle is below the line
        else if (currentObstacleYPos < obstacleYMin) {
            //set the position of the gameobject to go up
            objectToMoveBackToTheQueue.transform.position = new Vector3 (obstacleXPos + distanceFromCurrentObstacleInLevel2, currentObstacleYPos + level2ObstacleYDifference, 0);
            //change direction
            this.direction = "up";
        } else {
            //set the position of the object to move back to the queue
            //change obstacle up
            if (this.direction == "up") {
                objectToMoveBackToTheQueue.transform.position = new Vector3 (obstacleXPos + distanceFromCurrentObstacleInLevel2, currentObstacleYPos + level2ObstacleYDifference, 0);
            }
            //change obstacle down
            else {
                objectToMoveBackToTheQueue.transform.position = new Vector3 (obstacleXPos + distanceFromCurrentObstacleInLevel2, currentObstacleYPos - level2ObstacleYDifference, 0);
            }
        }


        //add the missing obstacle to the obstacle list
        obstaclesList.Add (objectToMoveBackToTheQueue);
        // remove the first gameobject from the list since its moved back to the queue
        obstaclesList.RemoveAt (0);

    }

    void level5Swap(GameObject objectToMoveBackToTheQueue){
        //find the next obstacle positon based on the last obstacle in the queue
        float obstacleXPos = obstaclesList [obstaclesList.Count - 1].transform.FindChild ("SpawnPoint").transform.position.x;

        //decide to go up or down
        float currentObstacleYPos = obstaclesList [obstaclesList.Count - 1].transform.position.y;

        //in case the obstacle is above the line 
        if (currentObstacleYPos > obstacleYMax) {
            //set the position of the gameobject to go down
            objectToMoveBackToTheQueue.transform.position = new Vector3 (obstacleXPos + distanceFromCurrentObstacleInLevel2, currentObstacleYPos - level2ObstacleYDifference, 0);
        }
        //in case the obstacle is below the line
        else if (currentObstacleYPos < obstacleYMin) {
            //set the position of the gameobject to go up
            objectToMoveBackToTheQueue.transform.position = new Vector3 (obstacleXPos + distanceFromCurrentObstacleInLevel2, currentObstacleYPos + level2ObstacleYDifference, 0);
        } else {
            int direction = Random.Range (1, 3);
            //set the position of the object to move back to the queue
            //change obstacle up
            if (direction == 1) {
                objectToMoveBackToTheQueue.transform.position = new Vector3 (obstacleXPos + distanceFromCurrentObstacleInLevel2, currentObstacleYPos + level2ObstacleYDifference, 0);
            }
            //change obstacle down
            else {
                objectToMoveBackToTheQueue.transform.position = new Vector3 (obstacleXPos + distanceFromCurrentObstacleInLevel2, currentObstacleYPos - level2ObstacleYDifference, 0);
            }
        }


        //add the missing obstacle to the obstacle list
        obstaclesList.Add (objectToMoveBackToTheQueue);
        // remove the first gameobject from the list since its moved back to the queue
        obstaclesList.RemoveAt (0);
    }

    /// <summary>
    /// The queue for this level is bossObstaclesList, not obstaclesList. Random.Range(1, 3) on ints
    /// returns 1 or 2, so each branch has even odds, and the animation coin flip is independent of
    /// the position coin flip below.
    /// </summary>
    void level6Swap(GameObject objectToMoveBackToTheQueue){

        int direction = Random.Range (1, 3);

        //change obstacle up
        if (direction == 1) {
            objectToMoveBackToTheQueue.transform.FindChild ("BottomCylinder").transform.GetComponent<Animator> ().SetBool ("MoveUp", true);
            objectToMoveBackToTheQueue.transform.FindChild ("TopCylinder").transform.GetComponent<Animator> ().SetBool ("MoveDown", true);
        }
        //change obstacle down
        else {
            objectToMoveBackToTheQueue.transform.FindChild ("BottomCylinder").transform.GetComponent<Animator> ().SetBool ("MoveUp", false);
            objectToMoveBackToTheQueue.transform.FindChild ("TopCylinder").transform.GetComponent<Animator> ().SetBool ("MoveDown", false);
        }

        //find the next obstacle positon based on the last obstacle in the queue
        float obstacleXPos = bossObstaclesList [bossObstaclesList.Count - 1].transform.FindChild ("SpawnPoint").transform.position.x;

        //decide to go up or down
        float currentObstacleYPos = bossObstaclesList [bossObstaclesList.Count - 1].transform.position.y;

        //in case the obstacle is above the line 
        if (currentObstacleYPos > obstacleYMax) {
            //set the position of the gameobject to go down
            objectToMoveBackToTheQueue.transform.position = new Vector3 (obstacleXPos + distanceFromCurrentObstacleInLevel2, currentObstacleYPos - level2ObstacleYDifference, 0);
        }
        //in case the obstacle is below the line
        else if (currentObstacleYPos < obstacleYMin) {
            //set the position of the gameobject to go up
            objectToMoveBackToTheQueue.transform.position = new Vector3 (obstacleXPos + distanceFromCurrentObstacleInLevel2, currentObstacleYPos + level2ObstacleYDifference, 0);
        } else {
            int directionInt = Random.Range (1, 3);
            //set the position of the object to move back to the queue
            //change obstacle up
            if (directionInt == 1) {
                objectToMoveBackToTheQueue.transform.position = new Vector3 (obstacleXPos + distanceFromCurrentObstacleInLevel2, currentObstacleYPos + level2ObstacleYDifference, 0);
            }
            //change obstacle down
            else {
                objectToMoveBackToTheQueue.transform.position = new Vector3 (obstacleXPos + distanceFromCurrentObstacleInLevel2, currentObstacleYPos - level2ObstacleYDifference, 0);
            }
        }


        //add the missing obstacle to the obstacle list
        bossObstaclesList.Add (objectToMoveBackToTheQueue);
        // remove the first gameobject from the list since its moved back to the queue
        bossObstaclesList.RemoveAt (0);
    }



	// Update is called once per frame
	void Update ()
	{
		//player taps the screen to start movement for the first time
		if (isGameStarted == false && gameOver == true && canTap) {
			if (Input.GetKeyUp ("space") || Input.GetMouseButtonDown (0)) {
				gameOver = false;
				mainScoreLabel.SetActive (true);
				isGameStarted = true;
				tapToStartText.SetActive (false);
				getReadyText.SetActive (false);
				playerRB.isKinematic = false;
				playSound (tapSound);
				// The horizontal speed is jumpForce / 2.5. For example, a jumpForce of 5 gives a
				// velocity of (2, 5, 0).
				playerRB.velocity = new Vector3 (jumpForce / 2.5f, jumpForce, 0);
				showTapPatical ();
			}
		}

		if (isGameStarted == true && gameOver == false && canTap) {
			if (Input.GetKeyUp ("space") || Input.GetMouseButtonDown (0)) {
				playerRB.velocity = Vector3.zero;
				playSound (tapSound);
				playerRB.velocity = new Vector3 (jumpForce / 2.5f, jumpForce, 0);
				showTapPatical ();
			}
		}

		//check game is over based on the player goes above or down the screen
		if (player.transform.position.y < yMin || player.transform.position.y > yMax) {
			//call game over if game was not over
			if (!gameOver) {
				// No pillar was hit, so a continue respawns at the first pillar ahead.
				collidedPiller = (currentLevel == "Player6" ? bossObstaclesList : obstaclesList).Find (o => o.transform.position.x > player.transform.position.x);
				gameOverFirstCall ();
			}
		}

		//do gameover things 
		if (gameOver == true && player!= null) {
			playerRB.velocity = Vector3.zero;
			playerRB.isKinematic = true;
		}

		//unlock another level when player reaches the score requirment
		if (score == pointstoopennextLevel && !gameOver) {
			for (int i = 0; i < playersArray.Length; i++) {
				if (playersArray [i].name == currentLevel) {
					if (playersArray [i].name != "Player6") {
						if (Shop.isPlayerLocked (playersArray [i + 1].name)) {
							//unlock the next player
							Shop.unlockAPlayer(playersArray [i + 1].name);
							//show animation on screen that a level unlocked
							levelUnlockedAnimation();
							getPlayersLockStatus ();
						}
					}
				}
			}
		}
	}

	void levelUnlockedAnimation(){
		print ("LEVEL UNLOCKED ANIMATION");
		totalCoinsLabel.SetActive (true);
		levelUnlockedText.SetActive (true);
	}

	public void showTapPatical(){
		tapPartical.GetComponent<ParticleSystem>().startColor=player.transform.FindChild(currentLevel).transform.GetComponent<MeshRenderer>().material.color;
		Instantiate(tapPartical,player.transform.position,Quaternion.identity);
	}

	void LateUpdate(){
		//move the camera
		if (!gameOver) {
			// The camera tracks only x, at a fixed offset of 2.625, so vertical flight never moves
			// the view.
			mainCamera.transform.position = new Vector3 (player.transform.position.x + 2.625f, mainCamera.transform.position.y, mainCamera.transform.position.z);
		} else {
			mainCamera.transform.position = mainCamera.transform.position;
		}
	}

	//call this function whenever the game over state is called the first time
	public void pillerHit(GameObject currentPiller){
		collidedPiller = currentPiller;
		gameOverFirstCall ();
	}

	public void gameOverFirstCall(){
		gameOver = true;
        canTap = false;
		reportScoreToLeaderboard ();
		gameOverMoveCamera ();
	}



	/// <summary>
	/// For an unrecognised level the leaderboard id stays empty and is still reported.
	/// </summary>
	public void reportScoreToLeaderboard()
	{
		string leaderboardId = string.Empty;
		switch(currentLevel)
		{
		case "Player1":
			leaderboardId = level1LeaderboardId;
			break;
		case "Player2":
			leaderboardId = level2LeaderboardId;
			break;
		case "Player3":
			leaderboardId = level3LeaderboardId;
			break;
		case "Player4":
			leaderboardId = level4LeaderboardId;
			break;
		case "Player5":
			leaderboardId = level5LeaderboardId;
			break;
		case "Player6":
			leaderboardId = level6LeaderboardId;
			break;
		default:
			
			break;
		}
		Leaderboard.reportScore(score, leaderboardId);
	}



	public void gameOverMoveCamera(){
		//disable player body
		player.SetActive(false);
		//play death partical and sound afer the camera reaches the point
		deathPartical.GetComponent<ParticleSystem>().GetComponent<Renderer>().material=player.transform.FindChild(currentLevel).transform.GetComponent<MeshRenderer>().material;
		Instantiate(deathPartical,player.transform.position,Quaternion.identity);
		playSound (deathSound);
        highScoreInMenu.text = string.Empty+getHighScore(currentLevel);
        scoreInMenu.text = string.Empty+score;

        // A continue is offered only once per round, after passing scoreLimitForSaveMe, and only
        // if a rewarded video is ready. Otherwise the game over menu appears after 1 second.
        if (score > scoreLimitForSaveMe && !savedAlready) {
				if (Advertisement.IsReady ("rewardedVideo")) {
					Invoke("showSaveMePenal",1);
				} else {
					Invoke("showGameOverMenu",1);
				}
		} else {
			Invoke("showGameOverMenu",1);
		}
	}

	public void showGameOverMenu(){
		if (interstitial != null && interstitial.IsLoaded()) {
			interstitial.Show ();
		}
		saveMePenal.SetActive (false);

		//disable main score canvas
		mainScoreLabel.SetActive(false);

		//enable game over canvas
		gameOverCanvas.SetActive(true);
	}

	void playSound(AudioClip clipToPlay){
		audioPlayer.clip = clipToPlay;
		audioPlayer.Play ();
	}

	public void restartGame(){
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}

	/// <summary>
	/// The high score is saved without PlayerPrefs.Save; the Save in addCoins just below also
	/// flushes it.
	/// </summary>
	public void pointGain(){
		player.GetComponent<AudioSource> ().Play ();
		score = score + 1;
		if (score > getHighScore(currentLevel)) {
            setHighScore (score,currentLevel);
		}
		mainScoreLabel.GetComponent<Text> ().text=string.Empty+score;

		//add coins to PlayerPrefs
		addCoins(1);
	}


	//Shop Functions Here

	public void LevelSelectButtonClicked(Button clickedButton){

        // The unlocked state is read from the button's sprite name, not from Shop. Only buttons
        // whose sprite was swapped by getPlayersLockStatus pass this check.
        print ("Clicked Button Name : " + clickedButton.GetComponent<Image> ().sprite.name);
        string name = clickedButton.GetComponent<Image> ().sprite.name;
        if (name == "Player1" || name == "Player2" || name == "Player3"
            || name == "Player4" || name == "Player5" || name == "Player6") {
			//unlock this level if not already unlocked
			Shop.unlockAPlayer (clickedButton.name);
			//set this player as current player
			Shop.setCurrentPlayer (clickedButton.name);
			currentLevel = clickedButton.name;
			activateCurrentPlayer ();

			hideShopPenal ();
		} else {
			print ("PLAYER IS LOCKED ");
		}

	}


	//ADS HERE

	private void RequestInterstitial()
	{
		string adUnitId = "ca-app-pub-0000000000000000/0000000000";

		// Initialize an InterstitialAd.
		this.interstitial = new InterstitialAd(adUnitId);

		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();
		// Load the interstitial with the request.
		this.interstitial.LoadAd(request);
	}


	public void showLeaderboard(){

		Leaderboard.showLeaderboard ();
	}

	public void shareGame(){
		string appLink = "App Store : https://apps.example/app/tap-tap-flap ----  Android : https://play.example/store/apps/details?id=com.example.taptapflap";
		ns.ShareScreenshotWithText ("Check out this Free Game! -> "+appLink);
	}

	void showSaveMePenal(){
		saveMePenal.SetActive (true);
	}

	/// <summary>
	/// savedAlready blocks a second continue. The player respawns at the Coin of the pillar it hit
	/// (or, after leaving the screen, of the first pillar ahead), and that coin is hidden so it
	/// cannot be collected again.
	/// </summary>
	void resumeTheGame(){
		isGameStarted=false;
		savedAlready = true;
		print ("resume called");
		saveMePenal.SetActive (false);
		player.SetActive (true);
		playerRB.isKinematic = true;
		playerRB.velocity = Vector3.zero;
		player.transform.position = collidedPiller.transform.FindChild ("Coin").transform.position;
		collidedPiller.transform.FindChild ("Coin").transform.gameObject.SetActive (false);

		//enable tap anywhere scree to start text
		tapToStartText.SetActive (true);
		tapToStartText.GetComponent<Text>().text="Tap To Resume";
        // canTap stays false for 2 seconds, so a tap meant to close the ad cannot restart the
        // flight at once.
        Invoke ("tapEnable",2);
	}

	public void tapEnable(){
        canTap = true;
	}

	public void EndTheGame(){
		savedAlready = true;
		saveMePenal.SetActive (false);
		gameOverMoveCamera ();
	}

	public void ShowRewardedAd()
	{
		if (Advertisement.IsReady ("rewardedVideo")) {
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show ("rewardedVideo", options);
		}
	}
	/// <summary>
	/// Only a finished video grants the continue. A skipped or failed video ends the round as if
	/// the continue had been refused.
	/// </summary>
	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			resumeTheGame ();
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			EndTheGame ();
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			EndTheGame ();
			break;
		}
	}
}
