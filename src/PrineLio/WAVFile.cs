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
