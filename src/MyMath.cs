/// <summary>
/// Converts seconds to beats at a tempo: 2 s at 90 BPM is 3 beats.
/// </summary>
public static class MyMath {

	public static float SecondsToBeats(float seconds, float beatsPerMinute) {
		return seconds * beatsPerMinute / 60f;
	}
}
