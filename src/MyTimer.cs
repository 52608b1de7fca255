/// <summary>
/// Seconds spent in each step of loading and analysing a song, for profiling.
/// </summary>
public static class MyTimer {
	public static float WWW;
	public static float WWWAudioClip;
	public static float TotalAnalysis;
	public static float FastRealForwad;
	public static float CalcSpectrum;
}
