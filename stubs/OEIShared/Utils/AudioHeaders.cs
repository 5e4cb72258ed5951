// OEIShared.Utils.WAVHeader/MP3Header: working replacement of the maker's shared library (reads the format of a sound file)
using System;
using System.IO;
using System.Text;
using OEIShared.IO;

namespace OEIShared.Utils
{
	public class WAVHeader
	{
		public ushort NumChannels;
		public uint dwSamplesPerSec;
		public uint dwAvgBytesPerSec;
		public ushort dwBitsPerSample;
		public uint DataSize;

		public bool isMono
		{
			get { return NumChannels == 1; }
		}

		public double Seconds
		{
			get { return dwAvgBytesPerSec == 0 ? 0 : (double)DataSize / dwAvgBytesPerSec; }
		}

		public string FmtTime
		{
			get { return TimeSpan.FromSeconds(Seconds).ToString(@"m\:ss"); }
		}

		public bool RetrieveWavHeaderInfo(IResourceEntry cEntry)
		{
			if (cEntry == null)
				return false;
			try
			{
				return RetrieveWavHeaderInfo(cEntry.GetStream(false));
			}
			finally
			{
				cEntry.Release();
			}
		}

		public bool RetrieveWavHeaderInfo(string sFile)
		{
			if (!File.Exists(sFile))
				return false;
			using (FileStream cStream = File.OpenRead(sFile))
				return RetrieveWavHeaderInfo(cStream);
		}

		// RIFF/WAVE: the "fmt " chunk gives the format, the "data" chunk the length.
		public bool RetrieveWavHeaderInfo(Stream cStream)
		{
			if (cStream == null)
				return false;
			BinaryReader cReader = new BinaryReader(cStream);
			try
			{
				if (Encoding.ASCII.GetString(cReader.ReadBytes(4)) != "RIFF")
					return false;
				cReader.ReadUInt32();
				if (Encoding.ASCII.GetString(cReader.ReadBytes(4)) != "WAVE")
					return false;
				bool bFormat = false;
				while (cStream.Position + 8 <= cStream.Length)
				{
					string sChunk = Encoding.ASCII.GetString(cReader.ReadBytes(4));
					uint nSize = cReader.ReadUInt32();
					long lNext = cStream.Position + nSize + (nSize & 1);
					if (sChunk == "fmt ")
					{
						cReader.ReadUInt16();
						NumChannels = cReader.ReadUInt16();
						dwSamplesPerSec = cReader.ReadUInt32();
						dwAvgBytesPerSec = cReader.ReadUInt32();
						cReader.ReadUInt16();
						dwBitsPerSample = cReader.ReadUInt16();
						bFormat = true;
					}
					else if (sChunk == "data")
					{
						DataSize = nSize;
						return bFormat;
					}
					cStream.Position = lNext;
				}
				return bFormat;
			}
			catch (EndOfStreamException)
			{
				return false;
			}
		}
	}

	public class MP3Header
	{
		private static readonly int[] s_aBitRatesV1L3 = { 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320, 0 };
		private static readonly int[] s_aBitRatesV2L3 = { 0, 8, 16, 24, 32, 40, 48, 56, 64, 80, 96, 112, 128, 144, 160, 0 };
		private static readonly int[] s_aSampleRatesV1 = { 44100, 48000, 32000, 0 };

		public int BitRate;
		public int Frequency;
		// Channel mode: 0 stereo, 1 joint stereo, 2 dual channel, 3 mono.
		public int ModeIndex;
		public long FileSize;

		public bool isMono
		{
			get { return ModeIndex == 3; }
		}

		public int LengthInSeconds
		{
			get { return BitRate == 0 ? 0 : (int)(FileSize * 8 / (BitRate * 1000L)); }
		}

		public string FormattedLength
		{
			get { return TimeSpan.FromSeconds(LengthInSeconds).ToString(@"m\:ss"); }
		}

		public bool ReadMP3Information(IResourceEntry cEntry)
		{
			if (cEntry == null)
				return false;
			try
			{
				return ReadMP3Information(cEntry.GetStream(false));
			}
			finally
			{
				cEntry.Release();
			}
		}

		public bool ReadMP3Information(string sFile)
		{
			if (!File.Exists(sFile))
				return false;
			using (FileStream cStream = File.OpenRead(sFile))
				return ReadMP3Information(cStream);
		}

		// Skips an ID3v2 tag and reads the first frame header (constant bit rate assumed for the length).
		public bool ReadMP3Information(Stream cStream)
		{
			if (cStream == null)
				return false;
			byte[] aData = new byte[Math.Min(cStream.Length, 1 << 20)];
			int iRead = cStream.Read(aData, 0, aData.Length);
			FileSize = cStream.Length;
			int iStart = 0;
			if (iRead > 10 && aData[0] == 'I' && aData[1] == 'D' && aData[2] == '3')
				iStart = 10 + ((aData[6] & 0x7F) << 21 | (aData[7] & 0x7F) << 14 | (aData[8] & 0x7F) << 7 | (aData[9] & 0x7F));
			for (int i = iStart; i + 4 <= iRead; i++)
			{
				if (aData[i] != 0xFF || (aData[i + 1] & 0xE0) != 0xE0)
					continue;
				int iVersion = (aData[i + 1] >> 3) & 3;
				int iLayer = (aData[i + 1] >> 1) & 3;
				int iBitRate = (aData[i + 2] >> 4) & 15;
				int iSampleRate = (aData[i + 2] >> 2) & 3;
				if (iVersion == 1 || iLayer == 0 || iBitRate == 0 || iBitRate == 15 || iSampleRate == 3)
					continue;
				BitRate = iVersion == 3 ? s_aBitRatesV1L3[iBitRate] : s_aBitRatesV2L3[iBitRate];
				Frequency = s_aSampleRatesV1[iSampleRate] / (iVersion == 3 ? 1 : iVersion == 2 ? 2 : 4);
				ModeIndex = (aData[i + 3] >> 6) & 3;
				FileSize = cStream.Length - i;
				return true;
			}
			return false;
		}
	}
}
