/*
 * Runs one song at a time. StartPlaying resets the counters and starts a countdown. Each Update
 * then moves notes newly added to the song into a live list, judges key presses by how many beats
 * they miss their note by, and counts notes left too long as misses. Judge keeps score, streak and
 * multiplier, and Finish saves the best score and shows the results once the clock passes the clip
 * and no note is live.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays a SongData: a countdown, then its notes come due on the song's clock, each string's strikes
/// are judged and scored, and at the song's end the results show.
/// </summary>
public class GuitarGameplay : MonoBehaviour {
	public SongData[] Playlist;
	public GameObject textEffect;
	public BeatDetector beatDetector;
	// The key of each string, 0 to 4.
	public KeyCode[] stringKeys = { KeyCode.A, KeyCode.S, KeyCode.D, KeyCode.F, KeyCode.G };
	public float countdownSeconds = 3;
	// The farthest, in beats, a strike may be from its note for Perfect, Great, Good and Bad.
	// A note let past the last is a Miss.
	public float[] windows = { 0.1f, 0.2f, 0.3f, 0.4f };
	public int[] points = { 100, 70, 40, 10, 0 };
	public static readonly string[] Judgements = { "Perfect", "Great", "Good", "Bad", "Miss" };
	// Each run of this many hits raises the multiplier by one, up to maxMultiplier.
	public int hitsPerMultiplier = 5;
	public int maxMultiplier = 4;

	private SongData song;
	private MusicAnalyzer analyzer;
	private float countdown;
	/// <summary>
	/// Counts how many of song.Notes are already live, so notes appended to the song during play
	/// join on the next Update.
	/// </summary>
	private int takenNotes;
	private List<Note> liveNotes = new List<Note>();
	private List<GameObject> effects = new List<GameObject>();
	private int score;
	private int streak;
	private int multiplier;
	private int[] counts = new int[5];

	public void StartPlaying(int index) {
		SongData data = Playlist[index];
		data.Notes.Clear();
		MusicAnalyzer.Instance.StartAnalysis(data.BackgroundTrack, data);
		StartPlaying(data, MusicAnalyzer.Instance);
	}

	public void StartPlaying(SongData song, MusicAnalyzer analyzer) {
		StopPlaying();
		this.song = song;
		this.analyzer = analyzer;
		countdown = countdownSeconds;
		score = streak = takenNotes = 0;
		multiplier = 1;
		counts = new int[5];
		InGameWindow.Instance.Score = "0";
		InGameWindow.Instance.Mutiplier = "x1";
	}

	public void StopPlaying() {
		song = null;
		liveNotes.Clear();
		foreach (GameObject effect in effects)
			Destroy(effect);
		effects.Clear();
		GameManager.Instance.player.Stop();
	}

	void Update () {
		SongPlayer player = GameManager.Instance.player;
		if (song == null || player.IsPaused)
			return;
		analyzer.Update();
		beatDetector.Elapsed = player.Clock;
		// At 0.02 s a frame, 3 s of countdown lasts 150 frames, and 2.98 s shows "3". The frame it
		// reaches zero starts the clip, which resets the clock.
		if (countdown > 0) {
			countdown -= Time.deltaTime;
			InGameWindow.Instance.CoolDown = countdown > 0 ? Mathf.CeilToInt(countdown).ToString() : "";
			if (countdown <= 0)
				player.PlaySong(song.BackgroundTrack);
			return;
		}
		while (takenNotes < song.Notes.Count)
			liveNotes.Add(song.Notes[takenNotes++]);
		float beat = MyMath.SecondsToBeats(player.Clock, song.BeatsPerMinute) + song.AudioStartBeatOffset;
		for (int i = 0; i < stringKeys.Length; i++)
			if (Input.GetKeyDown(stringKeys[i]))
				Strike(i, beat);
		// A note more than 0.4 beats late counts as a Miss. FindAll returns a copy, so Judge can
		// remove notes from liveNotes during the loop.
		foreach (Note note in liveNotes.FindAll(n => beat - n.Time > windows[3]))
			Judge(note, 4);
		if (player.Clock >= song.BackgroundTrack.length && liveNotes.Count == 0)
			Finish();
	}

	void Strike(int stringIndex, float beat) {
		// Takes the first live note on that string within the widest window, in list order, not
		// the nearest one.
		Note note = liveNotes.Find(n => n.StringIndex == stringIndex && Mathf.Abs(n.Time - beat) <= windows[3]);
		if (note == null)
			return;
		int judgement = 0;
		// A strike 0.15 beats off passes 0.1 and stops at 0.2, giving Great. The loop ends by
		// index 3 at the latest, since the note was found within windows[3].
		while (Mathf.Abs(note.Time - beat) > windows[judgement])
			judgement++;
		Judge(note, judgement);
	}

	void Judge(Note note, int judgement) {
		liveNotes.Remove(note);
		counts[judgement]++;
		streak = judgement == 4 ? 0 : streak + 1;
		// At 5 hits a step, a streak of 5 gives x2 and a streak of 15 gives x4, the cap. A Miss
		// resets the streak, and with it the multiplier, to x1.
		multiplier = Mathf.Min(1 + streak / hitsPerMultiplier, maxMultiplier);
		score += points[judgement] * multiplier;
		InGameWindow.Instance.Score = score.ToString();
		InGameWindow.Instance.Mutiplier = "x" + multiplier;
		GameObject effect = Instantiate(textEffect) as GameObject;
		effect.GetComponent<UILabel>().text = Judgements[judgement];
		effects.Add(effect);
	}

	void Finish() {
		float best;
		// With no saved best, best stays 0.
		SaveManager.MyProfile.listBest.TryGetValue(song.Name, out best);
		best = Mathf.Max(best, score);
		SaveManager.MyProfile.listBest[song.Name] = best;
		SaveManager.SaveProfile();
		FinishWindow finish = FinishWindow.Instance;
		finish.NameSong = song.Name;
		finish.Score = score.ToString();
		finish.BestScore = best.ToString();
		finish.NumPerfect = counts[0].ToString();
		finish.NumGreat = counts[1].ToString();
		finish.NumGood = counts[2].ToString();
		finish.NumBad = counts[3].ToString();
		finish.NumMiss = counts[4].ToString();
		StopPlaying();
		WindowManager.Instance.ShowWindow(WindowName.Finish);
	}
}
