/*
 * Walks the menu and song-selection screens: the Play button after the opening ad, Escape and
 * quitting, the local song list scanned from MUSIC_FOLDER and saved as Library.dat, choosing a
 * difficulty to play a song, and browsing folders.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SelectionTests : GameTest {

	[Fact]
	public void MainMenu_ShowsPlayAfterTheAd_AndPlayOpensTheSongSelection() {
		Host.Start("Menu");
		Assert.True(Active("Loading"));
		Assert.False(Active("Play"));
		Assert.True(AdsAdmob.interstitialLoaded);
		Assert.NotNull(SaveManager.MyProfile);
		Assert.NotNull(SaveLibrary.library);
		// Play stays hidden until just past five seconds: not at 4.9, shown by 5.1.
		Engine.Run(4.9f);
		Assert.False(Active("Play"));
		Engine.Run(0.2f);
		Assert.False(Active("Loading"));
		Host.Click("Play");
		Assert.True(SelectSongWindow.Instance.IsShowing);
		Assert.True(Active("YourSong") && Active("GuitarSongs"));
		Assert.True(AdsAdmob.bannerShown);
	}

	[Fact]
	public void Escape_QuitsFromTheMenuAndTheSongSelection_ButNotUnderANotice() {
		Host.Start("Menu");
		Engine.Press(KeyCode.Escape);
		Assert.True(Engine.QuitRequested);
		ToSongSelection();
		Host.Click("YourSong");
		// YourSong raises a notice; Escape under it, before or after 0.1 s, does not quit until OK
		// closes it.
		Engine.Press(KeyCode.Escape);
		Engine.Run(0.1f);
		Engine.Press(KeyCode.Escape);
		Assert.False(Engine.QuitRequested);
		Host.Click("OK");
		Engine.Press(KeyCode.Escape);
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void YourSong_WithNoMp3_ClearsTheLibrary_AndItsNoticeClosesWithOk() {
		ToSongSelection();
		// Points the saved library at a file that is gone; the list shows it until Refresh
		// rescans.
		SaveLibrary.library.nameSong = new[] { "gone.mp3" };
		SaveLibrary.library.pathSong = new[] { "/nowhere/gone.mp3" };
		Host.Click("YourSong");
		Engine.Run(0.2f);
		Assert.Equal(new[] { "gone.mp3" }, Items(SelectSongWindow.Instance.gridListLocal));
		Host.Click("Refresh");
		// The notice comes only after some time passes, not in the click itself.
		Assert.False(Active("OK"));
		Engine.Run(0.1f);
		Assert.StartsWith("You don't have any song on device", NoticeWindow.Instance.title.text);
		Assert.True(Active("OK"));
		SaveLibrary.LoadProfile();
		// The empty scan is saved, leaving no names in the stored library.
		Assert.Null(SaveLibrary.library.nameSong);
		Host.Click("OK");
		Assert.False(NoticeWindow.Instance.IsShowing);
		Assert.True(SelectSongWindow.Instance.IsShowing && Active("YourSong"));
	}

	[Fact]
	public void YourSong_ScansThePhoneOnce_ThenShowsTheSavedList_AndRefreshScansAgain() {
		Directory.CreateDirectory(Path.Combine(MusicPath, "album"));
		File.Copy(ClicksMp3, Path.Combine(MusicPath, "album", "Click Track.mp3"));
		ToSongSelection();
		Host.Click("YourSong");
		// The first visit scans, with this notice up until it finishes.
		Assert.Equal("Finding mp3 file on device. Please wait...", NoticeWindow.Instance.title.text);
		Engine.Run(0.2f);
		Assert.False(NoticeWindow.Instance.IsShowing);
		Assert.Equal(new[] { "Click Track.mp3" }, Items(SelectSongWindow.Instance.gridListLocal));
		Assert.True(File.Exists(Path.Combine(DataPath, "Library.dat")));

		File.Copy(ClicksMp3, Path.Combine(MusicPath, "Another.mp3"));
		Host.Click("LocalBack");
		Host.Click("YourSong");
		Engine.Run(0.2f);
		// A second visit uses the saved list, so the new file shows only after Refresh.
		Assert.Equal(new[] { "Click Track.mp3" }, Items(SelectSongWindow.Instance.gridListLocal));
		Host.Click("Refresh");
		Engine.Run(0.2f);
		Assert.Equal(new[] { "Click Track.mp3", "Another.mp3" }, Items(SelectSongWindow.Instance.gridListLocal));
	}

	[Fact]
	public void PlayYourSong_LoadsAndAnalysesIt_ThenPlaysItUnderItsFileName() {
		Directory.CreateDirectory(MusicPath);
		File.Copy(ClicksMp3, Path.Combine(MusicPath, "Click Track.mp3"));
		ToSongSelection();
		Host.Click("YourSong");
		Engine.Run(0.2f);
		// No song is chosen yet, so the play button is hidden.
		Assert.False(Active("PlayYourSong"));
		// The item's toggle is named 001 followed by the file name.
		Host.Toggle("001Click Track.mp3");
		Host.Click("PlayYourSong");
		Assert.True(ModeSelect.Instance.IsShowing);
		Host.Click("ModeBack");
		Assert.False(ModeSelect.Instance.IsShowing);
		Assert.True(Active("001Click Track.mp3"));
		Host.Click("PlayYourSong");
		Host.Click("Easy");
		// Easy sets level 4; loading then takes one frame.
		Assert.Equal(4, DifficultyLevel.Level);
		Assert.Equal("Loading...", NoticeWindow.Instance.title.text);
		Assert.True(NoticeWindow.Instance.IsShowing);
		Engine.Frame();
		Assert.True(InGameWindow.Instance.IsShowing);
		Assert.False(NoticeWindow.Instance.IsShowing);
		RunUntil(() => FinishWindow.Instance.IsShowing);
		Assert.Equal("Click Track.mp3", FinishWindow.Instance.nameSong.text);
		// Six clicks: six notes, none struck.
		Assert.Equal("6", FinishWindow.Instance.numMiss.text);
	}

	[Fact]
	public void Folders_TheFolderItemGoesUpToItsPart_AndAListedFolderOpens() {
		// The current directory is process-wide, so it is restored in finally.
		string start = Directory.GetCurrentDirectory();
		Directory.CreateDirectory(Path.Combine(folder, "inner", "deeper"));
		Directory.SetCurrentDirectory(Path.Combine(folder, "inner"));
		Directory.CreateDirectory(MusicPath);
		File.Copy(ClicksMp3, Path.Combine(MusicPath, "Click Track.mp3"));
		try {
			ToSongSelection();
			Host.Click("YourSong");
			Engine.Run(0.2f);
			Host.Click("Folder");
			Engine.Run(0.2f);
			// The scene's parentIndex is 1: the first folder under the root.
			string[] parts = folder.Split('/');
			// For a folder such as /tmp/guitarX, parts[1] is tmp and top is /tmp.
			string top = "/" + parts[1];
			UIGrid grid = SelectSongWindow.Instance.gridListLocal;
			Assert.Equal(top, SelectSongWindow.Instance.fileBrowser.m_currentDirectory);
			Assert.Equal(Directory.GetDirectories(top).Select(Path.GetFileName).OrderBy(n => n), Items(grid));

			// parts[2] is the next folder down toward the test folder; choosing it and pressing
			// play with Normal opens it instead of a song.
			int index = System.Array.IndexOf(Items(grid), parts[2]);
			Host.Toggle(grid.transform.GetChild(index).name);
			Host.Click("PlayYourSong");
			Host.Click("Normal");
			Engine.Run(0.2f);
			string opened = Path.Combine(top, parts[2]);
			Assert.Equal(opened, SelectSongWindow.Instance.fileBrowser.m_currentDirectory);
			Assert.Equal(Directory.GetDirectories(opened).Select(Path.GetFileName).OrderBy(n => n), Items(grid));
		} finally {
			Directory.SetCurrentDirectory(start);
		}
	}
}
