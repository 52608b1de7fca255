// Stand-in for the engine's WWW: reads file:// addresses, fetches http(s) ones, and decodes the
// audio it got (mp3 through NLayer, WAV through NAudio).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using NAudio.Wave;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		private readonly string url;
		private readonly Task fetch;
		private byte[] bytes;
		// Null when it worked, else what failed.
		public string error { get; private set; }
		public bool isDone { get { return fetch == null || fetch.IsCompleted; } }

		public WWW(string url)
		{
			this.url = url;
			if (!url.StartsWith("file://"))
				fetch = Fetch();
			else
				try { bytes = File.ReadAllBytes(Uri.UnescapeDataString(url.Substring("file://".Length))); }
				catch (Exception e) { error = e.Message; }
		}

		async Task Fetch()
		{
			try
			{
				using (var response = await client.GetAsync(url))
					if (response.IsSuccessStatusCode)
						bytes = await response.Content.ReadAsByteArrayAsync();
					else
						error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e) { error = e.Message; }
		}

		/// <summary>
		/// Only drops the bytes; Unity's Dispose also aborts a download still running.
		/// </summary>
		public void Dispose() { bytes = null; }

		public AudioClip audioClip { get { return Decode(url.EndsWith(".mp3", StringComparison.OrdinalIgnoreCase)); } }

		/// <summary>
		/// threeD and stream are ignored and any type but MPEG is decoded as WAV, while Unity
		/// honours them.
		/// </summary>
		public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType) { return Decode(audioType == AudioType.MPEG); }

		AudioClip Decode(bool mp3)
		{
			if (bytes == null)
				return null;
			var input = new MemoryStream(bytes);
			var mpeg = mp3 ? new NLayer.MpegFile(input) : null;
			var wave = mp3 ? null : new WaveFileReader(input).ToSampleProvider();
			int channels = mp3 ? mpeg.Channels : wave.WaveFormat.Channels;
			var all = new List<float>();
			var buffer = new float[16384];
			for (int n; (n = mp3 ? mpeg.ReadSamples(buffer, 0, buffer.Length) : wave.Read(buffer, 0, buffer.Length)) > 0;)
				all.AddRange(new ArraySegment<float>(buffer, 0, n));
			var clip = AudioClip.Create(Path.GetFileNameWithoutExtension(url), all.Count / channels, channels, mp3 ? mpeg.SampleRate : wave.WaveFormat.SampleRate, false);
			clip.SetData(all.ToArray(), 0);
			return clip;
		}
	}
}
