/*
 * Converts unsigned integers of 16, 24, 32 and 40 bits to and from byte arrays, in big-endian (BE,
 * most significant byte first) and little-endian (LE) order. It also compares byte ranges and
 * computes 8-bit and 16-bit CRCs. Several converters can write into a caller's array at an index,
 * write at index 0, or allocate a new array, and the shorter forms forward to the indexed one. No
 * method checks bounds, so reaching past the array end throws IndexOutOfRangeException.
 */
namespace Various
{
	/// <summary>
	/// Methods to help with structured data.
	/// </summary>
	static class DataTools
	{
		const byte CRC8INIT = 0;
		/// <summary>
		/// Used only by CRC8pol, which shifts the most significant bit out first.
		/// </summary>
		const byte CRC8POLY = 0x31;

		/// <summary>
		/// For example, 0x12345678 is stored as 12 34 56 78 from index through index+3.
		/// </summary>
		public static void BE_UINT32ToByteArray(uint int32, ref byte[] bytearray, int index)
		{
			bytearray[index+0] = (byte)((int32 >> 24) & 0xFF);
			bytearray[index+1] = (byte)((int32 >> 16) & 0xFF);
			bytearray[index+2] = (byte)((int32 >> 8) & 0xFF);
			bytearray[index+3] = (byte)(int32 & 0xFF);
		}
		public static void BE_UINT32ToByteArray(uint int32, ref byte[] bytearray)
		{
			BE_UINT32ToByteArray(int32, ref bytearray, 0);
		}
		public static byte[] BE_UINT32ToByteArray(uint int32)
		{
			byte[] b = new byte[4];
			DataTools.BE_UINT32ToByteArray(int32, ref b, 0);
			return b;
		}
		/// <summary>
		/// Reads only the first three bytes, so {0x01,0x02,0x03} gives 0x010203.
		/// </summary>
		public static uint BE_ByteArrayToUINT24(byte [] b)
		{
			uint returnValue;

			returnValue = 0;
			returnValue = (returnValue << 8) + b[0];
			returnValue = (returnValue << 8) + b[1];
			returnValue = (returnValue << 8) + b[2];

			return returnValue;
		}
		/// <summary>
		/// Bits above the low 24 are dropped.
		/// </summary>
		public static byte [] BE_UINT24ToByteArray(uint int24)
		{
			byte[] b = new byte[3];
			b[0] = (byte)((int24 >> 16) & 0xFF);
			b[1] = (byte)((int24 >> 8) & 0xFF);
			b[2] = (byte)(int24 & 0xFF);

			return b;
		}
		public static byte[] BE_UINT16ToByteArray(ushort int16)
		{
			byte[] b = new byte[2];
			b[0] = (byte)((int16 >> 8) & 0xFF);
			b[1] = (byte)(int16 & 0xFF);

			return b;
		}		
		/// <summary>
		/// Bits above the low 40 are dropped.
		/// </summary>
		public static byte[] BE_UINT40ToByteArray(ulong uint40)
		{
			byte[] b = new byte[5];
			b[0] = (byte)((uint40 >> 32) & 0xFF);
			b[1] = (byte)((uint40 >> 24) & 0xFF);
			b[2] = (byte)((uint40 >> 16) & 0xFF);
			b[3] = (byte)((uint40 >> 8) & 0xFF);
			b[4] = (byte)(uint40 & 0xFF);

			return b;
		}
		public static ulong BE_ByteArrayToUINT40(byte[] b)
		{
			ulong returnValue;

			returnValue = 0;
			returnValue = (returnValue << 8) + b[0];
			returnValue = (returnValue << 8) + b[1];
			returnValue = (returnValue << 8) + b[2];
			returnValue = (returnValue << 8) + b[3];
			returnValue = (returnValue << 8) + b[4];

			return returnValue;
		}
		public static uint BE_ByteArrayToUINT32(byte[] b, int index)
		{
			uint returnValue;

			returnValue = 0;
			returnValue = (returnValue << 8) + b[index+0];
			returnValue = (returnValue << 8) + b[index+1];
			returnValue = (returnValue << 8) + b[index+2];
			returnValue = (returnValue << 8) + b[index+3];

			return returnValue;
		}
		public static uint BE_ByteArrayToUINT32(byte[] b)
		{ return BE_ByteArrayToUINT32(b, 0); }
		/// <summary>
		/// Reads from index+3 down to index, so {0x78,0x56,0x34,0x12} gives 0x12345678.
		/// </summary>
		public static uint LE_ByteArrayToUINT32(byte[] b, int index)
		{
			uint returnValue;

			returnValue = 0;
			returnValue = (returnValue << 8) + b[index+3];
			returnValue = (returnValue << 8) + b[index+2];
			returnValue = (returnValue << 8) + b[index+1];
			returnValue = (returnValue << 8) + b[index+0];

			return returnValue;
		}
		public static uint LE_ByteArrayToUINT32(byte[] b)
		{ return LE_ByteArrayToUINT32(b, 0); }
		public static void LE_UINT32ToByteArray(uint int32, ref byte[] bytearray, int index)
		{
			bytearray[index+3] = (byte)((int32 >> 24) & 0xFF);
			bytearray[index+2] = (byte)((int32 >> 16) & 0xFF);
			bytearray[index+1] = (byte)((int32 >> 8) & 0xFF);
			bytearray[index+0] = (byte)(int32 & 0xFF);
		}
		public static void LE_UINT32ToByteArray(uint int32, ref byte[] bytearray)
		{
			LE_UINT32ToByteArray(int32, ref bytearray, 0);
		}
		public static byte[] LE_UINT32ToByteArray(uint int32)
		{
			byte[] b = new byte[4];
			LE_UINT32ToByteArray(int32, ref b, 0);
			return b;

		}
		/// <summary>
		/// 0x1234 is stored as 0x34 at index and 0x12 at index+1; WAVFile uses this for samples and
		/// header fields.
		/// </summary>
		public static void LE_UINT16ToByteArray(ushort int16, ref byte[] bytearray, int index)
		{
			bytearray[index+1] = (byte)((int16 >> 8) & 0xFF);
			bytearray[index+0] = (byte)(int16 & 0xFF);
		}
		public static void LE_UINT16ToByteArray(ushort int16, ref byte[] bytearray)
		{
			LE_UINT16ToByteArray(int16, ref bytearray, 0);
		}
		public static byte[] LE_UINT16ToByteArray(ushort int16)
		{
			byte[] b = new byte[2];
			LE_UINT16ToByteArray(int16, ref b, 0);
			return b;
		}

		/// <summary>
		/// b[index]*256 + b[index+1]. For example, {0x12,0x34} gives 0x1234.
		/// </summary>
		public static ushort BE_ByteArrayToUINT16(byte[] b, int index)
		{
			return (ushort)((b[index+0] << 8) + b[index+1]);
		}
		public static ushort LE_ByteArrayToUINT16(byte[] b, int index)
		{
			return (ushort)((b[index+1] << 8) + b[index+0]);
		}
		public static ushort LE_ByteArrayToUINT16(byte[] b)
		{ return LE_ByteArrayToUINT16(b, 0); }
		public static ushort BE_ByteArrayToUINT16(byte[] b)
		{ return BE_ByteArrayToUINT16(b, 0); }

		/// <summary>
		/// Stops at the first differing byte; a length of 0 returns true.
		/// </summary>
		public static bool ByteArraysEqual(ref byte[] a, int indexa, ref byte[] b, int indexb, int length)
		{
			bool returnValue;
			int i;

			returnValue = true;

			for (i = 0; i < length; i++)
			{
				if (a[indexa+i] != b[indexb+i])
				{
					returnValue = false;
					break;
				}
			}

			return returnValue;
		}

		/// <summary>
		/// The length comes from a alone, so a shorter b throws, and extra bytes in a longer b are
		/// ignored.
		/// </summary>
		public static bool ByteArraysEqual(ref byte[] a, ref byte[] b)
		{ return ByteArraysEqual(ref a, 0, ref b, 0, a.Length); }

		/// <summary>
		/// Each set bit of work XORs in its own fixed constant, so the result is the XOR of the
		/// constants for those bits. For example, work 0x03 gives 0x5e ^ 0xbc = 0xe2. Resetting crc
		/// to CRC8INIT before the steps is what makes this a fresh accumulation.
		/// </summary>
		static public byte CRC8byte(byte crc, byte inbyte)
		{
			byte work;

			work = (byte)(inbyte ^ crc);
			crc = CRC8INIT;

			if ((work & 0x01) != 0)
			{
				crc = (byte)(crc ^ 0x5e);
			}
			if ((work & 0x02) != 0)
			{
				crc = (byte)(crc ^ 0xbc);
			}
			if ((work & 0x04) != 0)
			{
				crc = (byte)(crc ^ 0x61);
			}
			if ((work & 0x08) != 0)
			{
				crc = (byte)(crc ^ 0xc2);
			}
			if ((work & 0x10) != 0)
			{
				crc = (byte)(crc ^ 0x9d);
			}
			if ((work & 0x20) != 0)
			{
				crc = (byte)(crc ^ 0x23);
			}
			if ((work & 0x40) != 0)
			{
				crc = (byte)(crc ^ 0x46);
			}
			if ((work & 0x80) != 0)
			{
				crc = (byte)(crc ^ 0x8c);
			}

			return crc;
		}

		/// <summary>
		/// Chains CRC8byte over data[offset] up to data[offset+len-1]; a len of 0 returns CRC8INIT.
		/// </summary>
		static public byte CRC8(byte[] data, int offset, int len)
		{
			int pos;
			byte work;

			pos = offset;
			work = CRC8INIT;

			while (pos < offset+len)
			{
				work = DataTools.CRC8byte(work, data[pos]);
				pos++;
			}

			return work;
		}

		static public byte CRC8pol(byte[] data, int offset, int len)
		{
			int pos;
			int i;
			byte work;

			work = CRC8INIT;
			pos = offset;

			while (pos < offset+len)
			{
				work = (byte)(work ^ data[pos]);

				for (i = 0; i < 8; i++)
				{
					// The byte cast drops the bit shifted out of the top. For example, a single
					// byte 0x01 shifts up to 0x80 after seven rounds, and the eighth round gives
					// 0x31.
					if ((work & 0x80) != 0) work = (byte)((work << 1) ^ CRC8POLY);
					else work = (byte)(work << 1);
				}
				pos++;
			}

			return work;
		}

		/// <summary>
		/// Starts from 0 and processes one byte at a time without a table; a len of 0 returns 0.
		/// </summary>
		static public ushort CRC16_Kermit(byte[] data, int offset, int len)
		{
			int pos;
			ushort work;

			work = 0x0000;

			for (pos = offset; pos < offset+len; pos++)
			{
				work = (ushort)(work ^ data[pos]);
				// Swaps the high and low bytes; each ushort cast in the following steps drops bits
				// shifted above 16.
				work = (ushort)((work >> 8) | (work << 8));
				work = (ushort)(work ^ ((work & 0xff00) << 4));
				work = (ushort)(work ^ ((work & 0xff00) >> 8 >> 4));
				work = (ushort)(work ^ ((work & 0xff00) >> 5));
			}

			return work;
		}
	}
}
