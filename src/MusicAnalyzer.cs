/*
 * Turns an AudioClip into guitar notes. The clip is cut into 1024-sample mono chunks, and each
 * chunk gets an FFT-based amplitude and pitch. Each chunk's rise in amplitude is compared with a
 * local average of rises. Onsets that beat the scaled average become notes in SongData.
 * StartAnalysis resets state and handles up to 500 chunks at once, and later Update calls continue
 * five chunks at a time. Note detection trails chunk analysis by the threshold window.
 */
using UnityEngine;

public class MusicAnalyzer
{
	public bool IsDone{ get; private set;}
	/// <summary>
	/// Half-width in chunks of the averaging window used for thresholds.
	/// </summary>
	public const int ThresholdRange = 15;
	private AudioClip _clip;
	private int _sampleCount;
	private int _frequency;
	private float _length;
	public int ChannelCount;
	private int _chunkSize;
	public int ChunkCount;
	private SongData _songData;
	
	private int _currentChunk;
	private Chunk[] _chunkArray;

	private static MusicAnalyzer _instance;
	/// <summary>
	/// Lazily created single shared analyzer; the constructor is private.
	/// </summary>
	public static MusicAnalyzer Instance {
		get { 
			if(_instance == null)
				_instance = new MusicAnalyzer();
			return _instance;
		}
	}
	
	private MusicAnalyzer ()
	{
	}

	private float[] MakeMono()
	{
		float[] tempArray = new float[ChannelCount * _sampleCount];
		_clip.GetData(tempArray, 0);

		float[] monoArray = new float[ChunkCount * _chunkSize];
		float invChannelCount = 1.0f / ChannelCount;

		for (int j = 0; j < _sampleCount; ++j)
		{
			for(int i = 0; i < ChannelCount; ++i)
			{
				monoArray[j] += tempArray[j * ChannelCount + i];
			}
			monoArray[j] *= invChannelCount;
		}

		return monoArray;
	}

	/// <summary>
	/// Reads one chunk and averages channels to mono, so stereo pairs become 0.5*(L+R). The final
	/// chunk skips the read and stays all zeros.
	/// </summary>
	private float[] GetMonoData(int chunkOffset)
	{
		float[] monoArray = new float[_chunkSize];
		float invChannelCount = 1.0f / ChannelCount;
		
		if(chunkOffset < ChunkCount - 1)
		{
			float[] tempArray = new float[_chunkSize * ChannelCount];
			_clip.GetData(tempArray, chunkOffset * _chunkSize);
			
			if(ChannelCount == 1)
			{
				monoArray = tempArray;
			}
			else if(ChannelCount == 2)
			{
				for(int i = 0; i < monoArray.Length; ++i)
				{
					monoArray[i] = 0.5f * (tempArray[i * 2] + tempArray[i * 2 + 1]);
				}
			}
			else
			{
				for(int i = 0; i < monoArray.Length; ++i)
				{
					for(int j = 0; j < ChannelCount; ++j)
					{
						monoArray[i] += invChannelCount * tempArray[i * ChannelCount + j];
					}
				}
			}
		}

		return monoArray;
	}

	public void StartAnalysis(AudioClip clip, SongData songData)
	{
		Reset();
		// These repeat the field initializers, so each new clip starts from string 2 with no
		// balance.
		_noteAnalysisIdx = 0;
		_lastNoteIdx = 0;
		_isTail = false;
		_lastNoteStringIdx = 2;
		_lastNotePitch = 0.0f;
		// Higher difficulty lowers both terms. At level 5: multiplier 3.5, additive 13.
		_thresholdMul = 5.0f - DifficultyLevel.Level * 0.3f;
		_thresholdAdd = 18 - DifficultyLevel.Level;
		_noteBalance = 0.0f;
		_lastChunkOffset = 0;
		_currentChunk = 0;

		_clip = clip;
		_sampleCount = clip.samples;
		_frequency = clip.frequency;
		_length = clip.length;
		ChannelCount = clip.channels;
		// Both branches give 1024, the FFT length per chunk. For 100000 samples ChunkCount is
		// ceil(97.66) = 98.
		_chunkSize = _frequency > 45000? 1024: 1024;
		ChunkCount = Mathf.CeilToInt((float)_sampleCount / _chunkSize);
		_chunkArray = new Chunk[ChunkCount];
		
		SetSongData(songData);
		while(_currentChunk < 500 && _currentChunk < ChunkCount - 1)
		{
			Update();
		}
	}

	/// <summary>
	/// DeltaAmplitude keeps only rises: a drop from the previous chunk gives 0, and chunk 0 stays
	/// 0. A chunk's threshold needs the 15 chunks after it, so it is set 15 chunks late. The last
	/// chunk fills in the final 15 thresholds.
	/// </summary>
	private void ChunkAnalysis(int chunkOffset)
	{
		Chunk chunk = new Chunk();
		float[] monoData = GetMonoData(chunkOffset);
		chunk.SetRealData(monoData);
		if(chunkOffset > 0)
		{
			chunk.DeltaAmplitude = Mathf.Max(0.0f, chunk.Amplitude - _chunkArray[chunkOffset-1].Amplitude);
		}
		
		_chunkArray[chunkOffset] = chunk;
		_lastChunkOffset = chunkOffset;

		if(chunkOffset >= ThresholdRange)
		{
			CalcThreshold(chunkOffset - ThresholdRange);
		}
		if(chunkOffset == ChunkCount - 1)
		{
			for(int i = ThresholdRange; i > 0; --i)
			{
				CalcThreshold(ChunkCount - i);
			}
		}
	}

	/// <summary>
	/// Averages DeltaAmplitude over [offset-15, offset+15), up to 30 chunks, clipped at the array
	/// ends. At offset 3 it averages chunks 0 to 17, 18 values.
	/// </summary>
	private void CalcThreshold(int chunkOffset)
	{
		int startIndex = Mathf.Max(0, chunkOffset - ThresholdRange);
		int endIndex = Mathf.Min(_chunkArray.Length, chunkOffset + ThresholdRange);
		
		float sum = 0;
		for(int i = startIndex; i < endIndex; ++i)
		{
			sum += _chunkArray[i].DeltaAmplitude;
		}
		sum /= (endIndex - startIndex);
		_chunkArray[chunkOffset].Threshold = sum;	
	}

	public void SetSongData(SongData songData)
	{
		_noteAnalysisIdx = 0;
		_songData = songData;
	}

	public void Reset()
	{
		_songData = null;
		ChunkCount = 0;
	}

	private int _lastNoteStringIdx = 2;
	private float _thresholdMul = 5.0f - DifficultyLevel.Level * 0.3f;
	private float _thresholdAdd = 18 - DifficultyLevel.Level;
	private int _noteAnalysisIdx;
	private int _lastChunkOffset;
	private int _lastNoteIdx;
	private bool _isTail;
	private float _lastNotePitch;
	private float _noteBalance;
	/// <summary>
	/// A chunk is an onset when its rise beats threshold*mul+add. A note is made only on the first
	/// onset chunk of a run (_isTail), at least 10 chunks after the last note.
	/// </summary>
	private void UpdateNoteDetect()
	{
		if(_songData == null) return;
		
		// A chunk is judged once its threshold is set: 15 chunks behind, or all once the last chunk is in.
		while(_noteAnalysisIdx < (_currentChunk == ChunkCount ? ChunkCount : _currentChunk - ThresholdRange))
		{
			int i = _noteAnalysisIdx;
			if(_chunkArray[i].Threshold * _thresholdMul + _thresholdAdd < _chunkArray[i].DeltaAmplitude)
			{
				if(!_isTail && i >= _lastNoteIdx + 10)
				{
					Note note = new Note();
					
					// Pitch moving down past -0.3 shifts one string down, and up past +0.3 one
					// string up, both offset by _noteBalance. The result is clamped to strings 0
					// to 4.
					float deltaPitch = _chunkArray[i].Pitch - _lastNotePitch;
					if(deltaPitch < -0.3f + _noteBalance)
					{
						note.StringIndex = _lastNoteStringIdx - 1;
					}
					else if(deltaPitch > 0.3f + _noteBalance)
					{
						note.StringIndex = _lastNoteStringIdx + 1;
					}
					else
					{
						note.StringIndex = _lastNoteStringIdx;
					}
					note.StringIndex = Mathf.Clamp(note.StringIndex, 0, 4);
					// Chunk position mapped to seconds plus a 1.3 s offset. For a 120 s clip of
					// 5000 chunks, chunk 2500 gives 61.3 s.
					note.Time = (_length * i / _chunkArray.Length) + 1.3f;
					
					_lastNoteIdx = i;
					_lastNoteStringIdx = note.StringIndex;
					_lastNotePitch = _chunkArray[i].Pitch;
					if(_lastNoteStringIdx == 2)
					{
						_noteBalance = 0;
					}
					else
					{
						// Balance drifts toward recent off-center strings. From 0, a note on
						// string 4 gives 0.2, so the next upward move needs a pitch rise over 0.5.
						// Landing on string 2 resets it.
						_noteBalance = _noteBalance*0.9f + (note.StringIndex-2)*.1f;
					}

					_songData.AddNote(MyMath.SecondsToBeats(note.Time, _songData.BeatsPerMinute), note.StringIndex, note.Length);
				}
				_isTail = true;
			}
			else
			{
				_isTail = false;
			}
			
			
			_noteAnalysisIdx++;
		}
	}
	
	/// <summary>
	/// Analyzes up to five chunks per call, then judges every chunk whose threshold is now ready.
	/// </summary>
	public void Update()
	{
		for(int i = 0; i < 5; ++i)
		{
			if(_currentChunk < ChunkCount)
			{
				ChunkAnalysis(_currentChunk);
				_currentChunk++;
			} else	break;
		}
		UpdateNoteDetect();
	}

	/// <summary>
	/// Maps time to a fractional chunk. With 100 s and 1000 chunks, 12.34 s gives index 123 with
	/// fraction 0.4. Pitch is blended with the next chunk, while delta and threshold come from
	/// index 123. The clamp to ChunkCount-2 keeps index+1 in range.
	/// </summary>
	public void PlotChunk(float time, out float delta, out float pitch, out float threshold)
	{
		float chunkPosition = time / _length * ChunkCount;
		int chunkIndex = Mathf.FloorToInt(chunkPosition);
		chunkIndex = Mathf.Clamp(chunkIndex, 0, ChunkCount-2);
		float fi = chunkPosition - chunkIndex;
		
		delta = _chunkArray[chunkIndex].DeltaAmplitude;
		pitch = Mathf.Lerp(_chunkArray[chunkIndex].Pitch, _chunkArray[chunkIndex+1].Pitch, fi);
		threshold = _chunkArray[chunkIndex].Threshold;
	}
}

internal class Chunk
{
	public float[] Spectrums;
	public float DeltaAmplitude;
	public float Amplitude;
	public float Pitch;
	public float Threshold;
	private static LomontFFT FFT = new LomontFFT();
	/// <summary>
	/// Runs the FFT in place, then derives the spectrum. Time spent in each step is added to
	/// MyTimer counters.
	/// </summary>
	public void SetRealData(float[] realData)
	{
		float t = Time.realtimeSinceStartup;
		FFT.FastRealFFTForward(realData);
		MyTimer.FastRealForwad += Time.realtimeSinceStartup - t;
		
		t = Time.realtimeSinceStartup;
		CalcSpectrum(realData);
		MyTimer.CalcSpectrum += Time.realtimeSinceStartup - t;
	}

	/// <summary>
	/// Reads the packed real FFT: element 0 is DC and element 1 is the top bin, and bins 1 to 79
	/// are complex pairs. Amplitude is DC + top bin + each magnitude times its bin weight. Pitch
	/// divides that by the unweighted total, giving a magnitude-weighted mean bin weight.
	/// </summary>
	private void CalcSpectrum(float[] transformedData)
	{
		int transformedDataLen = transformedData.Length;
		
		int realDataLen = transformedDataLen / 2 + 1;

		float[] spec = new float[realDataLen];
		
		spec[0] = transformedData[0];
		spec[realDataLen-1] = transformedData[1];
		Amplitude = transformedData[0] + transformedData[1];
		Pitch = Amplitude;
		
		for(int i = 1; i < 80; ++i)
		{
			float a = transformedData[i*2];
			float b = transformedData[i*2 + 1];
			spec[i] = Mathf.Sqrt(a*a + b*b);
			
			Amplitude += spec[i] * PitchByFrequencyLevel(i);
			
			Pitch += spec[i];
		}
		Pitch = Amplitude / Pitch;
		Spectrums = spec;
	}

	/// <summary>
	/// Bins up to 11 rise linearly to 1. Above that the weight is 22-121/level, so bin 22 gives
	/// 16.5.
	/// </summary>
	private float PitchByFrequencyLevel(int level)
	{
		if(level <=11)
		{
			return level/11.0f;
		}
		else
		{
			return 22 - 121.0f / level;
		}
	}
}
