using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one process-wide world, so tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts with empty PlayerPrefs, in a data folder of the test run's own.</summary>
public abstract class GameTest
{
	static GameTest ()
	{
		Environment.SetEnvironmentVariable ("XDG_DATA_HOME", Directory.CreateTempSubdirectory ("jumpit-tests").FullName);
	}

	protected GameTest ()
	{
		PlayerPrefs.DeleteAll ();
	}
}
