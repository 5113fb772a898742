/*
 * Turns a data file into a mono WAV. It reads all the bytes, starts the sample list with the
 * requested leading silence and appends the encoder's tones for the bytes. It then writes the WAV
 * and prints the byte count and the transmission time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace AudioTrackMuxer
{
	class Program
	{
		/// <summary>
		/// AudioTrackMuxer &lt;data file&gt; &lt;output.wav&gt; [leading silence in seconds]
		/// </summary>
		public static int Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine("Usage: AudioTrackMuxer <data file> <output.wav> [leading silence in seconds]");
				return 1;
			}

			byte[] data = File.ReadAllBytes(args[0]);
			// The invariant culture makes "0.5" parse the same whatever the machine's locale.
			double seconds = args.Length > 2 ? double.Parse(args[2], CultureInfo.InvariantCulture) : 0;

			AudioEncoder encoder = new AudioEncoder();
			// The silence length is seconds times the sample rate, rounded, so 0.5 s at 48000 Hz
			// gives 24000 zero samples.
			List<short> samples = encoder.GenerateSilence((int)Math.Round(seconds * encoder.SampleRate));
			samples.AddRange(encoder.GenerateTonesFromByteArray(data));
			encoder.WriteWavFile(args[1], samples);

			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} bytes, transmission time {1} s, written to {2}", data.Length, encoder.CalculateByteTime(data.Length), args[1]));
			return 0;
		}
	}
}
