// Stand-in for the SavWav helper: writes a clip as a 16-bit PCM WAV through NAudio.
using NAudio.Wave;
using UnityEngine;

public static class SavWav
{
	public static bool Save(string filename, AudioClip clip)
	{
		var samples = new float[clip.samples * clip.channels];
		clip.GetData(samples, 0);
		using (var writer = new WaveFileWriter(filename, new WaveFormat(clip.frequency, 16, clip.channels)))
			writer.WriteSamples(samples, 0, samples.Length);
		return true;
	}
}
