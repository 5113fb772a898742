/*
 * Checks the audio path end to end and in parts: the WAV header and sample layout that Main
 * writes, the tone length and bit order for one byte, and the transmission-time rule. It also
 * checks the settings lists on offer and how WAVFile handles an existing file and a mismatched bit
 * depth.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AudioTrackMuxer;
using PrineLio;
using Xunit;

namespace AudioTrackMuxer.Tests
{
	public class AudioEncoderTests
	{
		[Fact]
		public void MainWritesSilenceThenTonesAsMonoWav()
		{
			string dir = Directory.CreateTempSubdirectory().FullName;
			string data = Path.Combine(dir, "data.bin");
			string wav = Path.Combine(dir, "out.wav");
			File.WriteAllBytes(data, new byte[] { 0x80, 0x00, 0xFF });

			Assert.Equal(0, Program.Main(new[] { data, wav, "0.5" }));

			byte[] file = File.ReadAllBytes(wav);
			// Each byte yields 1032 samples, as the single-byte test also asserts, so 0.5 s of
			// silence plus three bytes gives 24000 + 3096 = 27096 samples.
			int samples = 24000 + 1032 * 3;
			Assert.Equal("RIFF", System.Text.Encoding.ASCII.GetString(file, 0, 4));
			// The RIFF size counts everything after its own 8 bytes: 36 header bytes plus 2 bytes
			// per 16-bit mono sample.
			Assert.Equal(36 + 2 * samples, BitConverter.ToInt32(file, 4));
			Assert.Equal("WAVEfmt ", System.Text.Encoding.ASCII.GetString(file, 8, 8));
			// Format tag 1 and one channel; the byte rate of 96000 is 48000 samples per second
			// times the 2-byte block align.
			Assert.Equal(1, BitConverter.ToInt16(file, 20));
			Assert.Equal(1, BitConverter.ToInt16(file, 22));
			Assert.Equal(48000, BitConverter.ToInt32(file, 24));
			Assert.Equal(96000, BitConverter.ToInt32(file, 28));
			Assert.Equal(2, BitConverter.ToInt16(file, 32));
			Assert.Equal(16, BitConverter.ToInt16(file, 34));
			Assert.Equal("data", System.Text.Encoding.ASCII.GetString(file, 36, 4));
			Assert.Equal(2 * samples, BitConverter.ToInt32(file, 40));
			Assert.Equal(44 + 2 * samples, file.Length);
			// The first 48000 data bytes are the 24000 silent samples, so every one is zero.
			Assert.All(file.Skip(44).Take(2 * 24000), b => Assert.Equal(0, b));
			List<short> tones = new AudioEncoder().GenerateTonesFromByteArray(new byte[] { 0x80, 0x00, 0xFF });
			// Each sample after the silence must match the tones generated directly for the same
			// three bytes.
			Assert.Equal(tones, Enumerable.Range(0, tones.Count).Select(i => BitConverter.ToInt16(file, 44 + 2 * (24000 + i))));
		}

		[Fact]
		public void ByteTonesGoMostSignificantBitFirst()
		{
			// In 0x80 only the first bit is set, so the deep negative swings near the start of the
			// output, against the quieter sample at 123, show that bits go out most significant
			// first.
			List<short> samples = new AudioEncoder().GenerateTonesFromByteArray(new byte[] { 0x80 });

			Assert.Equal(1032, samples.Count);
			Assert.True(samples[3] < -32000);
			Assert.True(samples[126] < -32000);
			Assert.True(samples[123] > -32000);
		}

		[Fact]
		public void ByteTimeLeavesOutTheLastGapAndIsZeroForNoBytes()
		{
			AudioEncoder encoder = new AudioEncoder();

			// Two bytes take 0.0415 s, that is 0.02 + 0.0015 + 0.02, so a 0.0015 s gap falls only
			// between bytes and not after the last one. No bytes take no time.
			Assert.Equal(0, encoder.CalculateByteTime(0));
			Assert.Equal(0.02, encoder.CalculateByteTime(1), 10);
			Assert.Equal(0.0415, encoder.CalculateByteTime(2), 10);
		}

		[Fact]
		public void SettingsOfferTheDefaultsAndTwentyAmplitudes()
		{
			Assert.Contains(48000, AudioEncoder.PossibleSampleRates);
			Assert.Equal(new List<int> { 500 }, AudioEncoder.PossibleBitRates);
			Assert.Equal(new List<int> { 2000 }, AudioEncoder.PossibleBinary_Zero_Frequency);
			Assert.Equal(new List<int> { 4000 }, AudioEncoder.PossibleBinary_One_Frequency);
			// Only the count and the two ends of the list are checked, 0.05 first and 1.0 last.
			List<double> amplitudes = AudioEncoder.PossibleAmplitudes;
			Assert.Equal(20, amplitudes.Count);
			Assert.Equal(0.05, amplitudes[0], 10);
			Assert.Equal(1.0, amplitudes[19], 10);
		}

		[Fact]
		public void MainWithTooFewArgumentsReturnsOne()
		{
			Assert.Equal(1, Program.Main(new[] { "data.bin" }));
		}

		[Fact]
		public void WAVFileRefusesOverwriteAndOtherBitDepths()
		{
			string wav = Path.Combine(Directory.CreateTempSubdirectory().FullName, "out.wav");
			File.WriteAllBytes(wav, new byte[] { 1 });
			WAVFile wavfile = new WAVFile();

			// Only the last argument differs between this refused call and the accepted one below,
			// so that argument decides whether an existing file may be replaced.
			Assert.Throws<WAVFileIOException>(() => wavfile.Create(wav, false, 48000, 16, false));
			wavfile.Create(wav, false, 48000, 8, true);
			// The file was opened at 8 bits per sample, so adding a 16-bit sample throws.
			Assert.Throws<WAVFileBitsPerSampleException>(() => wavfile.AddSample_16bit(0));
			wavfile.Close();
		}
	}
}
