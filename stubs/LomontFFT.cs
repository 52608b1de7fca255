// Stand-in for the LomontFFT class the analyser was written against; the transform is FftSharp's.
using System;
using System.Linq;

public class LomontFFT
{
	// In place: [0] the DC term, [1] the Nyquist term, then (re, im) of bins 1 to n/2 - 1, scaled by 1/sqrt(n).
	public void FastRealFFTForward(float[] data)
	{
		int n = data.Length;
		float scale = 1f / (float)Math.Sqrt(n);
		var bins = FftSharp.FFT.ForwardReal(data.Select(x => (double)x).ToArray());
		data[0] = (float)bins[0].Real * scale;
		data[1] = (float)bins[n / 2].Real * scale;
		for (int k = 1; k < n / 2; k++)
		{
			data[2 * k] = (float)bins[k].Real * scale;
			data[2 * k + 1] = (float)bins[k].Imaginary * scale;
		}
	}
}
