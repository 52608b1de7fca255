using UnityEngine;
using System.Collections.Generic;

public class Note {
	public int StringIndex;
	// Seconds while the analyser makes it; beats once it is in a SongData.
	public float Time;
	public float Length;
}

public class SongData {
	public string Name;
	public AudioClip BackgroundTrack;
	public float BeatsPerMinute;
	public float AudioStartBeatOffset;
	public List<Note> Notes = new List<Note>();

	public void AddNote(float beat, int stringIndex, float length) {
		Notes.Add(new Note { Time = beat, StringIndex = stringIndex, Length = length });
	}
}
