/*
 * Plays hand-made songs through the in-game screen: each test goes to the song selection, builds a
 * silent clip with notes at given beats, hands it to the gameplay and strikes keys at set clock
 * times to check countdown, judgement, score, pause and results.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests : GameTest {

	static SongPlayer Player { get { return GameManager.Instance.player; } }

	// A song of silence at 60 beats a minute, so that a beat is a second, with the notes given as (beat, string).
	static SongData Song(string name, float seconds, params (float beat, int stringIndex)[] notes) {
		// At 22050 Hz, 4 seconds gives 88200 samples of silence.
		var song = new SongData { Name = name, BeatsPerMinute = 60, BackgroundTrack = AudioClip.Create(name, (int)(seconds * 22050), 1, 22050, false) };
		// Analysis runs first; the given notes are added after it.
		MusicAnalyzer.Instance.StartAnalysis(song.BackgroundTrack, song);
		foreach (var note in notes)
			song.AddNote(note.beat, note.stringIndex, 0);
		return song;
	}

	// As SelectSongWindow hands a song over once it is analysed.
	static void Play(SongData song) {
		WindowManager.Instance.ShowWindow(WindowName.InGame);
		GameManager.Instance.guitarGameplay.StartPlaying(song, MusicAnalyzer.Instance);
	}

	static void StrikeAt(float clock, KeyCode key) {
		// Steps frames until the song clock reaches the time, failing after 2000 frames, then
		// presses the key.
		RunUntil(() => Player.Clock >= clock);
		Engine.Press(key);
	}

	static string[] Effects() {
		return Engine.objects.Where(o => o.activeInHierarchy && o.GetComponent<TextEffect>() != null).Select(o => o.GetComponent<UILabel>().text).ToArray();
	}

	[Fact]
	public void Play_CountsDown_ThenJudgesAStrike_AndShowsItsEffectFor2Seconds() {
		ToSongSelection();
		Play(Song("One", 4, (1, 2)));
		Engine.Frame();
		// The countdown shows 3 on the first frame and 2 after 1.5 seconds, and is blank by beat
		// 1.
		Assert.Equal("3", InGameWindow.Instance.CoolDown);
		Engine.Run(1.5f);
		Assert.Equal("2", InGameWindow.Instance.CoolDown);
		StrikeAt(1, KeyCode.D);
		Assert.Equal("", InGameWindow.Instance.CoolDown);
		// A strike with D on the beat of the note on string 2 scores 100 at x1 and shows Perfect.
		Assert.Equal("100", InGameWindow.Instance.score.text);
		Assert.Equal("x1", InGameWindow.Instance.mutiplier.text);
		Assert.Equal(new[] { "Perfect" }, Effects());
		Engine.Run(1.9f);
		// Still shown at 1.9 seconds, gone by 2.1.
		Assert.Single(Effects());
		Engine.Run(0.2f);
		Assert.Empty(Effects());
	}

	[Fact]
	public void Judgement_ByDistanceFromTheNote_AMissResetsTheMultiplier() {
		ToSongSelection();
		Play(Song("Rules", 6, (1, 0), (1.5f, 0), (2, 0), (2.5f, 0), (3, 0), (3.5f, 1), (4, 2), (4.5f, 3), (5, 4)));
		StrikeAt(0.5f, KeyCode.G);
		// Half a beat before the first note, the strike scores nothing.
		Assert.Equal("0", InGameWindow.Instance.score.text);
		foreach (float beat in new[] { 1, 1.5f, 2, 2.5f, 3 })
			StrikeAt(beat, KeyCode.A);
		// Five on-beat strikes on string 0 lift the multiplier to x2.
		Assert.Equal("x2", InGameWindow.Instance.mutiplier.text);
		// Strikes 0.15, 0.25 and 0.35 beats after their notes give Great, Good and Bad.
		StrikeAt(3.65f, KeyCode.S);
		StrikeAt(4.25f, KeyCode.D);
		StrikeAt(4.85f, KeyCode.F);
		Assert.Equal(new[] { "Perfect", "Great", "Good", "Bad" }, Effects().Distinct());
		Assert.Equal("x2", InGameWindow.Instance.mutiplier.text);
		// The note at beat 5 is never struck; past 5.45 it counts as a miss and the multiplier
		// falls back to x1.
		RunUntil(() => Player.Clock > 5.45f);
		Assert.Equal("x1", InGameWindow.Instance.mutiplier.text);
		Assert.Contains("Miss", Effects());
		// 4 x 100, then at x2: 100, 70, 40 and 10.
		Assert.Equal("840", InGameWindow.Instance.score.text);
	}

	[Fact]
	public void Pause_ByButtonOrEscape_StopsTheSong_AndResumeGoesOn() {
		ToSongSelection();
		Play(Song("Long", 20));
		Engine.Run(4);
		Host.Click("Pause");
		Assert.True(PauseWindow.Instance.IsShowing && AdsAdmob.bannerShown);
		// The clock must not move while paused.
		float clock = Player.Clock;
		Engine.Run(1);
		Assert.Equal(clock, Player.Clock);
		Assert.False(Player.audioSource.isPlaying);
		Host.Click("Resume");
		Assert.False(PauseWindow.Instance.IsShowing || AdsAdmob.bannerShown);
		Engine.Run(1);
		Assert.True(Player.Clock > clock + 0.9f && Player.audioSource.isPlaying);
		Engine.Press(KeyCode.Escape);
		Assert.True(PauseWindow.Instance.IsShowing && Player.IsPaused);
		// PauseMenu leaves the song for the selection and empties the dialog stack.
		Host.Click("PauseMenu");
		Assert.True(SelectSongWindow.Instance.IsShowing);
		Assert.False(InGameWindow.Instance.IsShowing || PauseWindow.Instance.IsShowing);
		Assert.Empty(WindowManager.Instance.DialogStack);
	}

	[Fact]
	public void Results_ShowTheSongsCounts_KeepTheBestScore_AndEveryFifthReturnShowsAnInterstitial() {
		ToSongSelection();
		// Two notes, only the first struck: one Perfect and one Miss, score 100.
		Play(Song("Best", 3, (1, 0), (2, 1)));
		StrikeAt(1, KeyCode.A);
		RunUntil(() => FinishWindow.Instance.IsShowing);
		FinishWindow finish = FinishWindow.Instance;
		Assert.Equal(new[] { "Best", "100", "100", "1", "0", "0", "0", "1" },
			new[] { finish.nameSong, finish.score, finish.bestScore, finish.numPefect, finish.numGreat, finish.numGood, finish.numBad, finish.numMiss }.Select(l => l.text));
		Assert.True(AdsAdmob.bannerShown);
		SaveManager.LoadProfile();
		Assert.Equal(100, SaveManager.MyProfile.listBest["Best"]);
		// The first return uses the result above; each later one replays a one-second song with no
		// notes, scoring 0 while the best stays 100, and the interstitial shows only after the
		// fifth return.
		for (int returns = 1; returns <= 5; returns++) {
			Assert.False(AdsAdmob.interstitialShown);
			if (returns > 1) {
				Play(Song("Best", 1));
				RunUntil(() => FinishWindow.Instance.IsShowing);
				Assert.Equal("0", finish.score.text);
				Assert.Equal("100", finish.bestScore.text);
			}
			Host.Click("FinishMenu");
			Assert.True(SelectSongWindow.Instance.IsShowing);
		}
		Assert.True(AdsAdmob.interstitialShown);
	}

	[Fact]
	public void AnalysisView_PlotsTheTwoSecondsAroundTheSongsTime_ToItsEnd() {
		ToSongSelection();
		var song = new SongData { Name = "Clicks", BeatsPerMinute = 60, BackgroundTrack = Clicks((52, 440, 0.5f)) };
		MusicAnalyzer.Instance.StartAnalysis(song.BackgroundTrack, song);
		Play(song);
		// The click's chunk starts at 52 × 1024 / 22050 ≈ 2.415 s.
		float click = 52 * 1024 / 22050f;
		RunUntil(() => Player.Clock >= click - 0.5f);
		BeatDetector detector = GameManager.Instance.guitarGameplay.beatDetector;
		Color[] pixels = detector.AudioVisual.GetComponent<SpriteRenderer>().sprite.texture.GetPixels();
		// Column i shows the time Elapsed + i / 250 - 1; row 1 is red where the chunk's rise is above 1.
		int Column(float time) { return Mathf.RoundToInt((time - detector.Elapsed + 1) * 250); }
		// Row 1 starts at index 500, so the texture is 500 pixels wide; if Elapsed were the click
		// minus 0.5, click + 0.02 would fall at column (1.52) × 250 = 380.
		Assert.Equal(1, pixels[500 + Column(click + 0.02f)].r);
		Assert.Equal(0, pixels[500 + Column(click - 0.1f)].r);
		// To the song's end with no exception (checked after each test).
		RunUntil(() => FinishWindow.Instance.IsShowing);
	}
}
