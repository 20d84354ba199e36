using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Runtime.InteropServices;
using UnityEngine.SceneManagement;
using System.Net;
using System.IO;
using System.Collections.Generic;
using Facebook.Unity;

/// <summary>
/// One bundled ad: title, image and the store page to open on tap.
/// </summary>
[System.Serializable]
public class OurLocalGameAdAssets
{
	public string appTitle;
	public Sprite appImageSprite;
	public string appStorePage;
}

public class StartupBootstrapAd : MonoBehaviour 
{ 
	//Enable this if you want to disable the  bootstrapper
	private bool disableBootstrapper = false;

	//Enable this if you want to use ONLY the BOOTSTRAPPER LOCAL ASSETS instead of our run time shit that uses a webserver
	private bool useLocalAssetsOnly = false;
	//////////////////////////////////////////

	//LOCAL ASSETS EXCLUSIVE CODE //////////
	[Space(10)]
	public OurLocalGameAdAssets[] localBootStrapAds;
	private bool adIsReady = false;
	private bool adIsBeingShown = false;
	private bool webError = false;
	/////////////////////////////////////////

	//Use this variable to delay how quickly the web request will start, when the scene is first loaded and this component is activated
	[Space(10)]
	public float ourWebFetchCallDelay;

	//References to some stuff being used in the UI
	public GameObject bootstrappingAdPanel;
	public GameObject bootstrappingAdPanelChild;
	public Image mainAdImage;

	//Several variables for keeping some counts of stuff as we run the webfetch calls
	private int numberOfRetrievedAds;
	private int numOfAppsToShow;

	//References to the ad buttons
	public Button mainAdButton; 
	public Button adXButton;

	//More ints to keep track of stuff, array indexes etc
	private int currentAdIndex;
	private int storeUrlDictIndex;
	private int imageUrlDictIndex;
	private int dictIndexForURLs; //Something I need when initialising app store buttons 

	//A few strings that get tinkered with, when investigating the list of ads from the web server
	private string currentURLString;
	private string tempLine;

	//Lists that will contain the locations of all the graphics and their URLS. In addition, there is a dictionary that passes the app
	//store URLS (e.g where the user is to be sent, when they click on the ad)
	private List<string> storeAppMarketAddresses = new List<string>();
	private List<Texture2D> storeAppTextures = new List<Texture2D>();

	private List<Sprite> storeAppSprites = new List<Sprite>();

	//Dictionaries that will store two things: a) A URLs that contains a text list of sprite adresses to be downloaded, and the other containing all app store sprites
	private Dictionary<int, string> storeURLs; //ie HTML TEXT TO INVESTIGATE
	private Dictionary<int, string> storeAppImageURLs; //ie Links to jpegs

	//Some bools to start things up
	private bool textDataLoaded = false; 

	//2 locations for data sources 
	public string AndroidFileLocation;
	public string iOSFileLocation;

	//Time to Start
	public void OnEnable()
	{
		// This bypass skips the ad and restores normal time before loading the main scene.
		if(disableBootstrapper)
		{
			Debug.Log ("not using bootstrapper...");
			Time.timeScale = 1.0f;
			bootstrappingAdPanel.SetActive (false);
			DestroyComponent ();
			SceneManager.LoadScene ("Main");
			return;
		}
		else
		{
			storeURLs = new Dictionary<int, string>();
			storeAppImageURLs = new Dictionary<int, string>();

			mainAdButton.onClick.AddListener (GoToStorePage);
			adXButton.onClick.AddListener (CloseAd);

			StartBootStrapAd ();
		}
	}

    public void Start()
    {
        if(!FB.IsInitialized)
        {
            FB.Init(InitCallback);
        }
        else
        {
            FB.ActivateApp();
        }

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void InitCallback()
    {
        if(FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    public void StartBootStrapAd() 
	{ 
		if(!useLocalAssetsOnly)
		{
			StartCoroutine (StartAdFetchProcess (ourWebFetchCallDelay));
		}
		else
		{
			// In local mode dictIndexForURLs ends up equal to the number of local ads, and
			// ShowRandomLocalAssets picks within that range.
			for(int i = 0; i < localBootStrapAds.Length; i++) //This is just so we can run the dictIndexForURLs, which is something I need when setting up the ad buttons
			{
				dictIndexForURLs += 1;
			}
				
			ShowRandomLocalAssets();
		}
	}

	public void ShowRandomLocalAssets()
	{
		// With no local ads the game is not paused and goes straight to the main scene.
		if(dictIndexForURLs != 0)
		{
			// Time is frozen while the ad is up; every path that leaves the ad sets timeScale back
			// to 1 before loading Main.
			Time.timeScale = 0f;

			// Range with int arguments excludes the upper bound, so the index stays inside the
			// array.
			currentAdIndex = UnityEngine.Random.Range (0, dictIndexForURLs);
			mainAdImage.sprite = localBootStrapAds [currentAdIndex].appImageSprite;

			adIsReady = true;
		}
		else
		{
			Time.timeScale = 1.0f;
			DestroyComponent ();
			SceneManager.LoadScene ("Main");
		}
	}


	public void DestroyComponent()
	{
		Destroy (bootstrappingAdPanel);
	}
		
	public void Update()
	{
		// The panel child is shown once, on the first frame after an ad is ready.
		if(adIsReady && !adIsBeingShown)
		{
			bootstrappingAdPanelChild.SetActive (true);
			adIsBeingShown = true;
		}
	}

	#region WEB STUFF

	//COROUTINES
	public IEnumerator StartAdFetchProcess(float waitTime)
	{ 
		yield return new WaitForSeconds (waitTime);
		yield return StartCoroutine (GetGraphicAndStoreURLs (Application.platform == RuntimePlatform.IPhonePlayer ? iOSFileLocation : AndroidFileLocation));

		// Each listed page holds the link to the ad's image on its first line and the ad's store
		// page on its second. A list or page that can't be read, or a list of no ads, sets
		// webError, so ShowRandomGameAd goes on to the main scene.
		webError = !textDataLoaded || storeURLs.Count == 0;
		for (int i = 0; i < storeURLs.Count && !webError; i++)
		{
			try
			{
				using (var wc = new WebClientTimeoutControl())
				using (var reader = new StringReader (wc.DownloadString (storeURLs [i])))
				{
					storeAppImageURLs.Add (i, reader.ReadLine ());
					storeAppMarketAddresses.Add (reader.ReadLine ());
					numOfAppsToShow++;
				}
			}
			catch (WebException webEx)
			{
				webError = true;
				Debug.Log ("Web exception: " + webEx.ToString());
			}
		}

		yield return StartCoroutine (GetSprites ());
		ShowRandomGameAd ();
	}

	public IEnumerator GetGraphicAndStoreURLs(string url) //Returns the links to all the sprites and app store symbols
	{ 
		string fileContents = null;

		using (var wc = new WebClientTimeoutControl())
		{
			try
			{
				// DownloadString blocks until the download ends or the 3000 ms timeout passes,
				// even though this runs in a coroutine.
				fileContents = wc.DownloadString (url);
			}
			catch (WebException webEx) 
			{ 				
				// On a web error fileContents stays null, so nothing is parsed and no ad is set up
				// from the web.
				Debug.Log ("Web exception: " + webEx.ToString());
			}
		}

		if (fileContents != null)
		{
			using (var reader = new StringReader(fileContents))
			{
				string[] data;

				while((currentURLString = reader.ReadLine()) != null)
				{
					// Only the text before the first '=' is kept; a line without '=' is kept
					// whole.
					data = currentURLString.Split('='); //data[0] is complete address, data[1] is file suffix. The dictionary wants a straight int, meaning the need to change 01 to 1 etc

					// Keys come from a running counter, so lines are stored in file order starting
					// at 0.
					storeURLs.Add (storeUrlDictIndex, data [0]);
					storeUrlDictIndex++;
				}

				yield return new WaitForSeconds (0);
				reader.Close();
				textDataLoaded = true;
			}
		}

		yield return null;
	} 

	public IEnumerator GetSprites()
	{
		for(int i = 0; i < numOfAppsToShow; i++)
		{
			try //so if no web access, it doesn't crash
			{
				using (var wc = new WebClientTimeoutControl())
				{
					// Each image is saved as "<index>_texture.jpg" in persistent data and then
					// read back from that file.
					wc.DownloadFile (storeAppImageURLs[i], Application.persistentDataPath + Path.DirectorySeparatorChar + i + "_texture.jpg"); //BAM - get the tex 2D from the specified file
					storeAppTextures.Add(LoadJPG (Application.persistentDataPath + Path.DirectorySeparatorChar + i + "_texture.jpg"));

					// The pivot at (0.5, 0.5) centres the sprite; its rect covers the whole
					// downloaded texture.
					Sprite newSprite = Sprite.Create (storeAppTextures [i], new Rect (0, 0, storeAppTextures [i].width, storeAppTextures [i].height), new Vector2 (0.5f, 0.5f));
					storeAppSprites.Add (newSprite);
				}
			}
			catch (System.Net.WebException e)
			{
				webError = true;
				Debug.Log (e.ToString ());  
				// A failed download jumps to the main scene and ends the loop.
				SceneManager.LoadScene ("Main");
				break;
			}
		}
		yield return null;
	}

	public static Texture2D LoadJPG(string filePath) 
	{
	    Texture2D tex = null;

	    // Returns null when the file is missing.
	    if (File.Exists(filePath)) 
		{
	        byte[] fileData = File.ReadAllBytes(filePath);
	        // LoadImage resizes the texture to the image, so the starting 2x2 size doesn't matter.
	        tex = new Texture2D(2, 2); // create an empty, new one to receive the Jpg. The size doesn't have to be the same, but we don't have to resize it after loadImage.
	        tex.LoadImage(fileData); 
	    }
	    return tex;
	}
	#endregion

	public void GoToStorePage()
	{
		if(!useLocalAssetsOnly)
		{
			Time.timeScale = 1;
			// Uses currentAdIndex from the last random pick, so it points at the store page for
			// the ad shown.
			Application.OpenURL (storeAppMarketAddresses[currentAdIndex]);
			bootstrappingAdPanel.SetActive (false);
			DestroyComponent ();
			SceneManager.LoadScene ("Main");
		}
		else
		{
			Time.timeScale = 1.0f;
			Application.OpenURL (localBootStrapAds[currentAdIndex].appStorePage);
			bootstrappingAdPanel.SetActive (false);
			DestroyComponent ();
			SceneManager.LoadScene ("Main");
		}
	}

	public void CloseAd()
	{
		Time.timeScale = 1.0f;
		bootstrappingAdPanel.SetActive (false);
		DestroyComponent ();
		SceneManager.LoadScene ("Main");
	}
		
	public void ShowRandomGameAd()
	{
		if(!webError)
		{
			Time.timeScale = 0f;

			// The pick is limited to numOfAppsToShow, which has to match the number of sprites
			// loaded.
			currentAdIndex = UnityEngine.Random.Range (0, numOfAppsToShow);
			mainAdImage.sprite = storeAppSprites [currentAdIndex];
			adIsReady = true;
		}
		else
		{
			adIsReady = false;
			Time.timeScale = 1.0f;
			bootstrappingAdPanel.SetActive (false);
			DestroyComponent ();
			SceneManager.LoadScene ("Main");
		}
	}
}

//A bit of a hack to give the webclient a timedown.
public class WebClientTimeoutControl : WebClient
{
	/// <summary>
	/// In milliseconds, so each request gives up after 3 seconds.
	/// </summary>
	public int timeOutTime = 3000; 

	protected override WebRequest GetWebRequest(Uri address)
	{
		WebRequest w = base.GetWebRequest (address);

		// Applied to every request this client makes.
		w.Timeout = timeOutTime; 
		return w;
	}
}
