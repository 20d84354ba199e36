// Starts the game as a device would: registers the scenes, loads the first and plays typed lines.
// Usage: dotnet run --project example -- AD_LIST_ADDRESS
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

if (args.Length == 0) {
	Console.WriteLine ("Usage: dotnet run --project example -- AD_LIST_ADDRESS");
	return;
}
Scenes.adListAddress = args [0];
Scenes.Register ();
SceneManager.LoadScene (0);
Host.Frame (Play.frameTime);
Console.WriteLine (Play.State ());

string line;
while ((line = Console.ReadLine ()) != null && line.Trim () != "quit") {
	Play.Command (line);
	Console.WriteLine (Play.State ());
}
// Unity writes PlayerPrefs when the program quits.
PlayerPrefs.Save ();
