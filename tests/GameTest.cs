using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Engine state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the start program does, with its own data and music folders.
/// </summary>
public abstract class GameTest : IDisposable {
	protected readonly string folder = Directory.CreateTempSubdirectory("guitar").FullName;
	protected string DataPath { get { return Path.Combine(folder, "save"); } }
	protected string MusicPath { get { return Path.Combine(folder, "music"); } }
	protected static string ClicksMp3 { get { return Path.Combine(AppContext.BaseDirectory, "data", "clicks.mp3"); } }

	protected GameTest() {
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
		Environment.SetEnvironmentVariable("MUSIC_FOLDER", MusicPath);
		Environment.SetEnvironmentVariable("SONG_SERVER", "file://" + folder + "/files/");
		SaveManager.NewPlay = true;
		AdsAdmob.interstitialLoaded = AdsAdmob.interstitialShown = AdsAdmob.bannerLoaded = AdsAdmob.bannerShown = false;
		DifficultyLevel.Level = 5;
		Debug.lines.Clear();
	}

	public void Dispose() {
		Assert.DoesNotContain(Debug.lines, line => line.Contains("Exception"));
		Directory.Delete(folder, true);
	}

	// From the start to the song selection, as a person goes: the main menu, then Play once it shows.
	protected static void ToSongSelection() {
		Host.Start("Menu");
		Engine.Run(5.1f);
		Host.Click("Play");
	}

	protected static bool Active(string name) { return GameObject.Find(name) != null; }

	protected static void RunUntil(Func<bool> done, int frames = 2000) {
		while (!done() && frames-- > 0)
			Engine.Frame();
		Assert.True(done());
	}

	protected static string[] Items(UIGrid grid) {
		return Enumerable.Range(0, grid.transform.childCount).Select(i => grid.transform.GetChild(i).GetComponent<ItemInFolder>().Name).ToArray();
	}

	// Mono clicks at 22050 Hz: each a whole 1024-sample chunk of a sine, in 90 chunks (4.18 s).
	protected static AudioClip Clicks(params (int chunk, float hertz, float amplitude)[] clicks) {
		AudioClip clip = AudioClip.Create("clicks", 90 * 1024, 1, 22050, false);
		var samples = new float[clip.samples];
		foreach (var click in clicks)
			for (int i = 0; i < 1024; i++)
				samples[click.chunk * 1024 + i] = click.amplitude * (float)Math.Sin(2 * Math.PI * click.hertz * i / 22050);
		clip.SetData(samples, 0);
		return clip;
	}
}
