/*
 * Loads the startup ad scene against list files on disk: an answering list shows an ad with time
 * stopped, and clicking it opens that ad's page and Main, while the close button, a missing list
 * or an empty one each end in Main with time at 1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The ad server is stubs/ads, whose links are paths from the project's root.</summary>
public class BootstrapTests : GameTest
{
	/// <summary>
	/// Found once by walking up from the build folder to the first folder holding stubs/ads; if
	/// none exists, Parent becomes null and the walk throws.
	/// </summary>
	static readonly string root = FindRoot (new DirectoryInfo (AppContext.BaseDirectory));

	public BootstrapTests ()
	{
		Directory.SetCurrentDirectory (root);
	}

	static string FindRoot (DirectoryInfo folder) =>
		Directory.Exists (Path.Combine (folder.FullName, "stubs", "ads")) ? folder.FullName : FindRoot (folder.Parent);

	static void LoadBootstrap (string list)
	{
		// The list argument starts with a slash, so it joins root into an absolute file address;
		// 0.2 seconds is 12 frames for the fetch.
		Scenes.adListAddress = "file://" + root + list;
		Load ("Bootstrap");
		Run ("wait 0.2");
	}

	[Fact]
	public void TheFetchedAdIsShownAndClickingItOpensItsStorePageAndMain ()
	{
		LoadBootstrap ("/stubs/ads/list.txt");

		Assert.NotNull (GameObject.Find ("AdPanel"));
		Assert.Equal (0, Time.timeScale);
		Sprite shown = GameObject.Find ("MainAdImage").GetComponent<Image> ().sprite;
		// The shown ad is recognised by its texture's pixel size, 3×2 or 2×4, which picks the page
		// its click must open.
		var storePages = new Dictionary<(float, float), string> {
			[(3, 2)] = "https://store.example/app/sky-hopper",
			[(2, 4)] = "https://store.example/app/cloud-runner",
		};
		string storePage = storePages [(shown.texture.width, shown.texture.height)];
		Assert.Equal ((shown.rect.width, shown.rect.height), (shown.texture.width, shown.texture.height));

		Run ("click AdButton");
		Assert.Contains ("OpenURL: " + storePage, log.ToString ());
		Assert.Equal ("Main", SceneManager.GetActiveScene ().name);
		Assert.Equal (1, Time.timeScale);
	}

	[Theory]
	[InlineData ("/stubs/ads/list.txt", "click CloseAd")]
	[InlineData ("/stubs/ads/missing.txt", "wait 0")]
	[InlineData ("/tests/empty-ad-list.txt", "wait 0")]
	public void TheXOrAnAddressThatDoesNotAnswerOrListsNoAdsLoadsMain (string list, string line)
	{
		LoadBootstrap (list);
		Run (line);

		Assert.Equal ("Main", SceneManager.GetActiveScene ().name);
		Assert.Equal (1, Time.timeScale);
	}
}
