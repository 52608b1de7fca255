/*
 * Checks the music analyser on tone bursts built by Clicks: each test sets the difficulty level,
 * analyses the clip into a 60-beat song and inspects the notes it gets.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AnalyzerTests : GameTest {
	/// <summary>
	/// One chunk of Clicks, about 0.0464 s, so chunk 13 starts near 0.604 s.
	/// </summary>
	const float ChunkSeconds = 1024 / 22050f;

	static SongData Analyse(AudioClip clip, int level) {
		DifficultyLevel.Level = level;
		var song = new SongData { BeatsPerMinute = 60 };
		MusicAnalyzer.Instance.StartAnalysis(clip, song);
		return song;
	}

	[Fact]
	public void AClickTrack_GivesANote1_3sAfterEachClick_AtLeast10ChunksApart_OnStrings0To4() {
		// Chunk 18 is 5 chunks after a note, and 83 is among the last 15 chunks.
		int[] chunks = { 13, 18, 31, 44, 57, 70, 83 };
		// Pitch rises per click, 200 Hz then 450, 700 and on, all at amplitude 0.5.
		AudioClip clip = Clicks(chunks.Select((c, i) => (c, 200f + 250 * i, 0.5f)).ToArray());
		SongData song = Analyse(clip, 5);
		// At 60 beats a minute a beat is a second.
		Assert.Equal(chunks.Where(c => c != 18).Select(c => c * ChunkSeconds + 1.3f), song.Notes.Select(n => n.Time), new Tolerance(0.001f));
		Assert.All(song.Notes, n => Assert.InRange(n.StringIndex, 0, 4));
		Assert.Contains(song.Notes, n => n.StringIndex == 4);
		float energy, pitch, threshold;
		// Only asserted on by GameTest's Dispose, which fails if the log holds an exception.
		MusicAnalyzer.Instance.PlotChunk(clip.length, out energy, out pitch, out threshold);
	}

	[Fact]
	public void EachChunkIsJudgedAgainstItsThreshold_SoASteadyTremoloGivesNoNote() {
		// The same tone every other chunk, at chunks 2 to 88.
		AudioClip tremolo = Clicks(Enumerable.Range(1, 44).Select(i => (i * 2, 440f, 0.5f)).ToArray());
		Assert.Empty(Analyse(tremolo, 5).Notes);
	}

	[Fact]
	public void Easy_GivesFewerNotesThanHard_OnFadingClicks() {
		// Amplitude halves each click, 0.2 down to 0.2/64 ≈ 0.003, at chunks 10, 21 up to 76.
		AudioClip fading = Clicks(Enumerable.Range(0, 7).Select(i => (10 + 11 * i, 440f, 0.2f / (1 << i))).ToArray());
		Assert.True(Analyse(fading, 4).Notes.Count < Analyse(fading, 10).Notes.Count);
	}

	class Tolerance : System.Collections.Generic.IEqualityComparer<float> {
		readonly float tolerance;
		public Tolerance(float tolerance) { this.tolerance = tolerance; }
		public bool Equals(float a, float b) { return Mathf.Abs(a - b) <= tolerance; }
		public int GetHashCode(float f) { return 0; }
	}
}
