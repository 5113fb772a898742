#define INCLUDE_WAVFILEEXCEPTIONS

using System;
using Various;

namespace PrineLio
{
#if INCLUDE_WAVFILEEXCEPTIONS
	class WAVFileException : System.Exception
    {
        private string mThrowingMethodName;

        public WAVFileException(string pErrorMessage, string pThrowingMethodName)
            : base(pErrorMessage)
        {
            mThrowingMethodName = pThrowingMethodName;
        }

        public string ThrowingMethodName
        {
            get
            {
                return mThrowingMethodName;
            }
        }
    }

    class WAVFileAudioMergeException : WAVFileException
    {
        public WAVFileAudioMergeException(string pErrorMessage, string pThrowingMethodName)
            : base(pErrorMessage, pThrowingMethodName) { }
    }
    class WAVFileReadException : WAVFileException
    {
        public WAVFileReadException(string pErrorMessage, string pThrowingMethodName)
            : base(pErrorMessage, pThrowingMethodName) { }
    }
    class WAVFileWriteException : WAVFileException
    {
        public WAVFileWriteException(string pErrorMessage, string pThrowingMethodName)
            : base(pErrorMessage, pThrowingMethodName) { }
    }
    class WAVFileIOException : WAVFileException
    {
        public WAVFileIOException(string pErrorMessage, string pThrowingMethodName)
            : base(pErrorMessage, pThrowingMethodName) { }
    }
    class WAVFileBitsPerSampleException : WAVFileException
    {
        private short mBitsPerSample;
        public WAVFileBitsPerSampleException(string pErrorMessage, string pThrowingMethodName, short pBitsPerSample)
            : base(pErrorMessage, pThrowingMethodName)
        {
            mBitsPerSample = pBitsPerSample;
        }

        public short BitsPerSample
        {
            get
            {
                return mBitsPerSample;
            }
        }
    }
	class WAVFileSampleRateException : WAVFileException
    {
        private int mSampleRate;
        public WAVFileSampleRateException(string pErrorMessage, string pThrowingMethodName, int pSampleRate)
            : base(pErrorMessage, pThrowingMethodName)
        {
            mSampleRate = pSampleRate;
        }

        public int SampleRate
        {
            get
            {
                return mSampleRate;
            }
        }
    }
#endif

	/**
	 * Writes a PCM WAV file: a 44-byte header, then the samples.
	 */
	class WAVFile
	{
		private const int HEADER_SIZE = 44;

		private System.IO.FileStream mFileStream;
		private WAVFormat mWAVFormat;
		private uint mDataSizeBytes;

		public WAVFile()
		{
			mFileStream = null;
			mDataSizeBytes = 0;
		}

		/**
		 * Opens the file and writes the header with the sizes still at 0; Close fills them in.
		 */
		public void Create(string pFilename, bool pStereo, int pSampleRate, short pBitsPerSample, bool pOverwrite)
		{
			if (!pOverwrite && System.IO.File.Exists(pFilename))
				throw new WAVFileIOException("File " + pFilename + " already exists", "WAVFile.Create()");

			mWAVFormat = new WAVFormat((byte)(pStereo ? 2 : 1), pSampleRate, pBitsPerSample);
			mDataSizeBytes = 0;
			mFileStream = new System.IO.FileStream(pFilename, System.IO.FileMode.Create, System.IO.FileAccess.Write);
			WriteHeader();
		}

		public void AddSample_16bit(short pSample)
		{
			if (mWAVFormat.BitsPerSample != 16)
				throw new WAVFileBitsPerSampleException("Can't add a 16-bit sample to a " + mWAVFormat.BitsPerSample + "-bit file", "WAVFile.AddSample_16bit()", mWAVFormat.BitsPerSample);

			mFileStream.Write(DataTools.LE_UINT16ToByteArray((ushort)pSample), 0, 2);
			mDataSizeBytes += 2;
		}

		public void Close()
		{
			mFileStream.Seek(0, System.IO.SeekOrigin.Begin);
			WriteHeader();
			mFileStream.Close();
			mFileStream = null;
		}

		private void WriteHeader()
		{
			byte[] header = new byte[HEADER_SIZE];
			short blockAlign = (short)(mWAVFormat.NumChannels * mWAVFormat.BitsPerSample / 8);

			System.Text.Encoding.ASCII.GetBytes("RIFF").CopyTo(header, 0);
			DataTools.LE_UINT32ToByteArray(HEADER_SIZE - 8 + mDataSizeBytes, ref header, 4);
			System.Text.Encoding.ASCII.GetBytes("WAVEfmt ").CopyTo(header, 8);
			DataTools.LE_UINT32ToByteArray(16, ref header, 16);
			DataTools.LE_UINT16ToByteArray(1, ref header, 20);
			DataTools.LE_UINT16ToByteArray(mWAVFormat.NumChannels, ref header, 22);
			DataTools.LE_UINT32ToByteArray((uint)mWAVFormat.SampleRateHz, ref header, 24);
			DataTools.LE_UINT32ToByteArray((uint)(mWAVFormat.SampleRateHz * blockAlign), ref header, 28);
			DataTools.LE_UINT16ToByteArray((ushort)blockAlign, ref header, 32);
			DataTools.LE_UINT16ToByteArray((ushort)mWAVFormat.BitsPerSample, ref header, 34);
			System.Text.Encoding.ASCII.GetBytes("data").CopyTo(header, 36);
			DataTools.LE_UINT32ToByteArray(mDataSizeBytes, ref header, 40);

			mFileStream.Write(header, 0, HEADER_SIZE);
		}
	}

    #region Additional Classes

    /**
     * Defines a structure for the WAV format used in a WAVFile object.
     */
    public struct WAVFormat
    {
        private byte mNumChannels;      // 1=Mono, 2=Stereo, etc.
        private int mSampleRateHz;      // In Hz - Sample Rate: 8000, 22050, 44100, etc.
        private short mBitsPerSample;   // 8, 16, etc.

        public WAVFormat(byte pNumChannels, int pSampleRateHz, short pBitsPerSample)
        {
            mNumChannels = pNumChannels;
            mSampleRateHz = pSampleRateHz;
            mBitsPerSample = pBitsPerSample;
        }

        // Overload operators
        public static bool operator == (WAVFormat pWAVFormat1, WAVFormat pWAVFormat2)
        {
            return ((pWAVFormat1.mNumChannels == pWAVFormat2.mNumChannels) &&
				    (pWAVFormat1.mSampleRateHz == pWAVFormat2.mSampleRateHz) &&
                    (pWAVFormat1.mBitsPerSample == pWAVFormat2.mBitsPerSample));
        }
        public static bool operator != (WAVFormat pWAVFormat1, WAVFormat pWAVFormat2)
        {
            return ((pWAVFormat1.mNumChannels != pWAVFormat2.mNumChannels) ||
				    (pWAVFormat1.mSampleRateHz != pWAVFormat2.mSampleRateHz) ||
                    (pWAVFormat1.mBitsPerSample != pWAVFormat2.mBitsPerSample));
        }
        // Hash and Equals methods to remove compiler warnings
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }
            WAVFormat p = (WAVFormat)obj;

            return ((this == p));
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public byte NumChannels
        {
            get
            {
                return mNumChannels;
            }
            set
            {
                mNumChannels = value;
            }
        }
        public bool IsStereo
        {
            get
            {
                return (mNumChannels == 2);
            }
        }
		public int SampleRateHz
        {
            get
            {
                return mSampleRateHz;
            }
            set
            {
                mSampleRateHz = value;
            }
        }
        public short BitsPerSample
        {
            get
            {
                return mBitsPerSample;
            }
            set
            {
                mBitsPerSample = value;
            }
        }
    }
    #endregion
}
