/*
 * Drives the guitar-song list: songs saved as WAV in the data folder count as downloaded,
 * downloads come from the files folder that SONG_SERVER points at, and a downloaded song plays to
 * the results.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GuitarSongTests : GameTest {

	void SaveWav(string name) {
		Directory.CreateDirectory(DataPath);
		// The saved song holds two clicks, at chunks 13 and 40.
		SavWav.Save(Path.Combine(DataPath, name + ".wav"), Clicks((13, 440, 0.5f), (40, 880, 0.5f)));
	}

	[Fact]
	public void GuitarSongs_ListsThePlaylist_AndAChosenSongOffersPlayOrDownload() {
		SaveWav("Campfire");
		ToSongSelection();
		Host.Click("GuitarSongs");
		Engine.Frame();
		Transform grid = SelectSongWindow.Instance.gridListGuitar.transform;
		Assert.Equal(new[] { "Blue Highway", "Campfire", "Steel Rain" }, Enumerable.Range(0, grid.childCount).Select(i => grid.GetChild(i).GetComponent<SongItem>().NameSong));
		// Toggles are named by list index: 00001 is Campfire, saved, so it offers play; 00000 is
		// Blue Highway, not saved.
		Host.Toggle("00001");
		Assert.True(Active("PlayGuitarSong") && !Active("Download"));
		Host.Toggle("00000");
		Assert.True(Active("Download") && !Active("PlayGuitarSong"));
		Host.Click("GuitarBack");
		Assert.False(Active("GuitarList"));
		Assert.True(Active("YourSong") && Active("GuitarSongs"));
	}

	[Fact]
	public void Download_SavesTheSongAsWav_OrShowsThatItFailed() {
		Directory.CreateDirectory(Path.Combine(folder, "files"));
		// SONG_SERVER points at this folder, so this copy is what the download reads.
		File.Copy(ClicksMp3, Path.Combine(folder, "files", "Blue Highway.mp3"));
		ToSongSelection();
		Host.Click("GuitarSongs");
		Host.Toggle("00000");
		Host.Click("Download");
		RunUntil(() => !NoticeWindow.Instance.IsShowing);
		Assert.True(File.Exists(Path.Combine(DataPath, "Blue Highway.wav")));
		Assert.True(Active("GuitarList") && Active("PlayGuitarSong") && !Active("Download"));

		// Steel Rain has no file there, so its download fails.
		Host.Toggle("00002");
		Host.Click("Download");
		RunUntil(() => Active("OK"));
		Assert.Equal("Download failed! Check your internet connection", NoticeWindow.Instance.title.text);
	}

	[Fact]
	public void PlayAGuitarSong_PlaysItThroughToTheResults_AndAgainWithTheSameNotes() {
		SaveWav("Steel Rain");
		ToSongSelection();
		for (int run = 0; run < 2; run++) {
			Host.Click("GuitarSongs");
			Host.Toggle("00002");
			Host.Click("PlayGuitarSong");
			Assert.True(InGameWindow.Instance.IsShowing);
			RunUntil(() => FinishWindow.Instance.IsShowing);
			Assert.Equal("Steel Rain", FinishWindow.Instance.nameSong.text);
			// Two clicks give two notes, both missed, on each of the two runs.
			Assert.Equal("2", FinishWindow.Instance.numMiss.text);
			Host.Click("FinishMenu");
		}
	}
}
