using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one process-wide world, so tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts with empty PlayerPrefs, in a data folder of the test run's own, and plays
/// through the example host's scenes and typed lines; what the game prints goes to log.
/// </summary>
public abstract class GameTest
{
	protected readonly StringWriter log = new StringWriter ();

	static GameTest ()
	{
		Environment.SetEnvironmentVariable ("XDG_DATA_HOME", Directory.CreateTempSubdirectory ("jumpit-tests").FullName);
		Scenes.Register ();
	}

	protected GameTest ()
	{
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		Advertisement.nextResult = ShowResult.Finished;
		Console.SetOut (log);
	}

	/// <summary>Loads the scene and runs its first frame; returns Main's controller.</summary>
	protected static GameController Load (string scene)
	{
		SceneManager.LoadScene (scene);
		Run ("wait 0", "wait 0");
		return GameController.instance;
	}

	protected static void Run (params string[] lines)
	{
		foreach (string line in lines)
			Play.Command (line);
	}
}
