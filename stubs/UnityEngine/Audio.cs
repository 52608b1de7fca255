// Stand-in for the engine's audio (UnityEngine): clips of samples, and a sound output that plays
// nothing here but keeps its clip, whether it plays, and its time.
using System;

namespace UnityEngine
{
	public enum AudioType { MPEG }

	public class AudioClip : Object
	{
		private float[] data;
		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }
		public float length { get { return (float)samples / frequency; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };
		}

		// Interleaved samples, from the given sample frame on; past the clip's end, zeros.
		public bool SetData(float[] values, int offsetSamples)
		{
			Array.Copy(values, 0, data, offsetSamples * channels, Math.Min(values.Length, data.Length - offsetSamples * channels));
			return true;
		}
		public bool GetData(float[] values, int offsetSamples)
		{
			Array.Clear(values);
			Array.Copy(data, offsetSamples * channels, values, 0, Math.Max(0, Math.Min(values.Length, data.Length - offsetSamples * channels)));
			return true;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float time;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = clip != null; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; time = 0; }

		void Update()
		{
			if (!isPlaying)
				return;
			time += Time.deltaTime;
			if (time >= clip.length)
				Stop();
		}
	}
}
