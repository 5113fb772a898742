/*
 * Pins DataTools to known values. It checks the three checksums of the ASCII string "123456789"
 * and converts 16-, 24-, 32- and 40-bit integers to big- and little-endian bytes and back. It also
 * compares byte arrays, with and without offsets.
 */
using System.Text;
using Various;
using Xunit;

namespace AudioTrackMuxer.Tests
{
	public class DataToolsTests
	{
		private static readonly byte[] CHECK = Encoding.ASCII.GetBytes("123456789");

		[Fact]
		public void ChecksumsOfTheCheckString()
		{
			// 0x2189 is the usual Kermit check value for this string; CRC8 and CRC8pol give
			// different results on the same input.
			Assert.Equal(0xA1, DataTools.CRC8(CHECK, 0, CHECK.Length));
			Assert.Equal(0xA2, DataTools.CRC8pol(CHECK, 0, CHECK.Length));
			Assert.Equal(0x2189, DataTools.CRC16_Kermit(CHECK, 0, CHECK.Length));
		}

		[Fact]
		public void CRC8polSeesTheTopBit()
		{
			// A lone 0x80 must not checksum like 0x00, which holds only if the highest bit enters
			// the calculation.
			Assert.NotEqual(DataTools.CRC8pol(new byte[] { 0x00 }, 0, 1), DataTools.CRC8pol(new byte[] { 0x80 }, 0, 1));
		}

		[Fact]
		public void ByteOrdersAndTheirInverses()
		{
			Assert.Equal(new byte[] { 1, 2, 3, 4 }, DataTools.BE_UINT32ToByteArray(0x01020304));
			Assert.Equal(new byte[] { 4, 3, 2, 1 }, DataTools.LE_UINT32ToByteArray(0x01020304));
			Assert.Equal(0x01020304u, DataTools.BE_ByteArrayToUINT32(new byte[] { 1, 2, 3, 4 }));
			Assert.Equal(0x01020304u, DataTools.LE_ByteArrayToUINT32(new byte[] { 4, 3, 2, 1 }));

			Assert.Equal(new byte[] { 0x12, 0x34 }, DataTools.BE_UINT16ToByteArray(0x1234));
			Assert.Equal(new byte[] { 0x34, 0x12 }, DataTools.LE_UINT16ToByteArray(0x1234));
			Assert.Equal(0x1234, DataTools.BE_ByteArrayToUINT16(new byte[] { 0x12, 0x34 }));
			Assert.Equal(0x1234, DataTools.LE_ByteArrayToUINT16(new byte[] { 0x34, 0x12 }));

			// Only the low three bytes are written, so the 0x01 in the top byte of 0x01123456 is
			// dropped.
			Assert.Equal(new byte[] { 0x12, 0x34, 0x56 }, DataTools.BE_UINT24ToByteArray(0x01123456));
			Assert.Equal(0x123456u, DataTools.BE_ByteArrayToUINT24(new byte[] { 0x12, 0x34, 0x56 }));

			// Likewise the 40-bit form keeps the five low bytes and drops the 0xFF above them.
			Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, DataTools.BE_UINT40ToByteArray(0xFF0102030405));
			Assert.Equal(0x0102030405ul, DataTools.BE_ByteArrayToUINT40(new byte[] { 1, 2, 3, 4, 5 }));
		}

		[Fact]
		public void ByteArraysEqualFindsAMismatch()
		{
			byte[] a = { 1, 2, 3 };
			byte[] b = { 9, 1, 2, 3 };
			byte[] c = { 1, 2, 4 };

			// Three bytes of a from index 0 are compared with b from index 1, skipping b's leading
			// 9. The overload without offsets reports false when only the last bytes differ.
			Assert.True(DataTools.ByteArraysEqual(ref a, 0, ref b, 1, 3));
			Assert.False(DataTools.ByteArraysEqual(ref a, ref c));
		}
	}
}
