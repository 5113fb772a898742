/*
 * Turns bytes into 16-bit mono audio by frequency-shift keying: each bit becomes a fixed-length
 * sine burst at one of two frequencies, followed by a short silence, and each byte is followed by
 * a longer silence. The constructor sets the default parameters and then derives the sample counts
 * that every generator uses as loop lengths. GenerateTonesFromByteArray calls GenerateByteTones,
 * which calls GenerateBitTone and the silence generators. WriteWavFile hands the samples to
 * WAVFile, and CalculateByteTime reuses the generator to measure duration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrineLio;
using Various;

namespace AudioTrackMuxer
{
	class AudioEncoder
	{
		public const int DEFAULT_BITRATE = 500;
		public const int DEFAULT_SAMPLERATE = 48000;
		public const double DEFAULT_AMPLITUDE = 1;
		public const int DEFAULT_FREQUENCY_0 = 2000;
		public const int DEFAULT_FREQUENCY_1 = 4000;
		public const double DEFAULT_PHASESHIFT = 1;
		
		public int BitRate { get; private set; }
		public int SampleRate { get; private set; }
		public double Amplitude { get; private set; }
		public int Binary_Zero_Frequency { get; private set; }
		public int Binary_One_Frequency { get; private set; }
		public double Phase { get; private set; }

		/// <summary>
		/// Sample counts set by initCalculationValues; they must be computed before any Generate
		/// method runs.
		/// </summary>
		private int bit_signal_length;
		private int inter_bit_length;
		private int inter_byte_length;

		public static List<int> PossibleSampleRates
		{
			get
			{
				return new List<int>
				{
					DEFAULT_SAMPLERATE,
					DEFAULT_SAMPLERATE
				};
			}
		}

		public static List<int> PossibleBitRates {
			get{
				return new List<int>
				{
					DEFAULT_BITRATE
				};
			}
		}

		public static List<double> PossibleAmplitudes {
			get {
				// Twenty values from 0.05 to 1.0 in steps of 0.05, as floating-point products.
				return Enumerable.Range(1, 20).Select(i => 0.05 * i).ToList();
			}
		}

		public static List<int> PossibleBinary_Zero_Frequency {
			get {
				return new List<int>
				{
					DEFAULT_FREQUENCY_0
				};
			}
		}

		public static List<int> PossibleBinary_One_Frequency {
			get {
				return new List<int>
				{
					DEFAULT_FREQUENCY_1
				};
			}
		}

		/// <summary>
		/// The bit tone length uses integer division, so with the defaults 48000/500 gives 96
		/// samples.
		/// </summary>
		private void initCalculationValues()
		{
			// calculate bit signal values
			bit_signal_length = SampleRate/BitRate;
			// One period of the zero-bit frequency in samples, computed in floating point and
			// truncated by the cast; with the defaults 48000/2000 gives 24.
			inter_bit_length = (int)((1.0/Binary_Zero_Frequency)/(1.0/SampleRate));
			inter_byte_length = 3*inter_bit_length;
		}

		public AudioEncoder ()
		{
			BitRate = DEFAULT_BITRATE;
			SampleRate = DEFAULT_SAMPLERATE;
			Amplitude = DEFAULT_AMPLITUDE;
			Binary_Zero_Frequency = DEFAULT_FREQUENCY_0;
			Binary_One_Frequency = DEFAULT_FREQUENCY_1;
			Phase = DEFAULT_PHASESHIFT;
			initCalculationValues();
		}

		private List<short> GenerateBitTone(byte bit)
		{
			List<short> samples = new List<short>();

			double freq;
			// Any nonzero value selects the one-frequency; GenerateByteTones passes only 0 or
			// 0x80.
			if(bit == 0)
				freq = Binary_Zero_Frequency;
			else 
				freq = Binary_One_Frequency;
			
			// With the defaults, 96 samples hold 4 periods at 2000 Hz or 8 at 4000 Hz. Each burst
			// restarts at ii = 0, offset by Phase*π. An Amplitude of at most 1 keeps the product
			// within short range.
			for(int ii=0;ii<bit_signal_length;ii++)
				samples.Add ((short)(Amplitude*short.MaxValue*Math.Sin (2.0*Math.PI*ii*freq/SampleRate + Phase*Math.PI)));
			
			return samples;
		}

		private List<short> GenerateInterByteSilence()
		{
			List<short> samples = new List<short>();
			
			for(int ii=0;ii<inter_byte_length;ii++)
			{
				samples.Add (0);
			}
			
			return samples;
		}

		private List<short> GenerateInterBitSilence()
		{
			List<short> samples = new List<short>();

			for(int ii=0;ii<inter_bit_length;ii++)
			{
				samples.Add (0);
			}
			
			return samples;
		}

		private List<short> GenerateByteTones(byte b)
		{
			List<short> samples = new List<short>();
			byte workByte = b;

			byte bit;
			for (int i = 0; i < 8; i++)
			{
				// Takes the most significant bit first, and the shift moves the next bit up; 0xA0
				// yields the bits 1,0,1,0,0,0,0,0.
				bit = (byte)(workByte & 0x80);
				workByte = (byte)(workByte << 1);

				samples.AddRange(GenerateBitTone(bit));
				// The last bit also gets a gap, so each byte ends with inter-bit silence followed
				// by inter-byte silence.
				samples.AddRange(GenerateInterBitSilence());
			}
			
			return samples;
		}

		public List<short> GenerateTonesFromByteArray(byte[] barray)
		{
			List<short> samples = new List<short>();

			// An empty array gives an empty list.
			foreach (byte b in barray)
			{
				samples.AddRange(GenerateByteTones(b));
				samples.AddRange(GenerateInterByteSilence());
			}

			return samples;
		}

		/**
		* Converts a list of short values to a byte array.
		*/
		private byte[] ToByteArray(List<short> samplesList)
		{
			byte[] barray = new byte[samplesList.Count*sizeof(short)];
                
			for (int i = 0; i < samplesList.Count; i++)
			{
				// The ushort cast keeps the two's-complement bits, so -1 is written as FF FF, low
				// byte first.
				DataTools.LE_UINT16ToByteArray((ushort)samplesList[i], ref barray, i*sizeof(short));
			}

			return barray;
		}

		public void WriteWavFile(string filename, List<short> samplesList)
		{
			PrineLio.WAVFile wavfile = new PrineLio.WAVFile();
			// Writes a mono, 16-bit file and may overwrite an existing one; the header sizes are
			// only correct after Close rewrites the header.
			wavfile.Create(filename, false, SampleRate, 16, true);

			foreach (short sample in samplesList)
				wavfile.AddSample_16bit(sample);
			
			wavfile.Close();
		}

		// Note: This calculates the transmission time, not including any preceeding silence.
		public double CalculateByteTime(int numberOfBytes)
		{
			// Only the count matters, since every bit tone has the same length. Only the last
			// inter-byte gap is removed. For example, 1 byte gives (1032-72)/48000 = 0.02 s. Zero
			// bytes take no time.
			byte[] bytesBuffer = new byte[numberOfBytes];
			List<short> audioSamples = GenerateTonesFromByteArray(bytesBuffer);
			List<short> byteTrailingSilence = GenerateInterByteSilence();
			int numSamplesMinusTrailingSilence = Math.Max(0, audioSamples.Count - byteTrailingSilence.Count);
			double byteTime = (double)numSamplesMinusTrailingSilence / SampleRate;
			return byteTime;
		}
        
		public List<short> GenerateSilence(int numberOfSamples)
		{
			// Range(1, n) yields n items, so 0 gives an empty list and a negative count throws
			// ArgumentOutOfRangeException.
			return Enumerable.Range(1, numberOfSamples).Select(i => (short)0).ToList();
		}
	}
}
