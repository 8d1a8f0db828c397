using System;
using System.IO;

using Zentevik.LanmeBex.DataSDK.Common;

namespace Zentevik.LanmeBex.DataSDK.FR2
{
	/// <summary>
	/// Sound recorded by an FR2 between two times of its case: 8-bit samples at SamplesPerSecond,
	/// read from the audio member (.d10) of the case, starting at a file offset.
	/// </summary>
	internal class FR2AudioDataSegment : IAudioDataSegment
	{
		public const string FilenameExtension = ".d10";
		public const int SamplesPerSecond = 8000;

		private FR2IncidentCase mCase;
		private string mFilename;
		private int mStartTime;
		private int mEndTime;
		private int mFileOffset;

		public FR2AudioDataSegment(FR2IncidentCase incident_case, int segment_id, int start_msec, int end_msec, int file_offset)
		{
			string[] ms = incident_case.GetMembersOfExtension( FilenameExtension);
			if (ms == null || ms.Length == 0)
			{
				throw new FileNotFoundException( string.Format( "FR2 audio file {0} not found in case {1}", FilenameExtension, incident_case.IncidentCaseId));
			}
			mFilename = ms[0];
			mCase = incident_case;
			mStartTime = start_msec;
			mEndTime = end_msec;
			mFileOffset = file_offset;
		}

		public int StartTime { get { return mStartTime; } }
		public int EndTime { get { return mEndTime; } }
		public int SampleRate { get { return SamplesPerSecond; } }

		/// <summary>
		/// Bytes of sound between start and end; one byte per sample.
		/// </summary>
		public int DataLength
		{
			get { return (int)((long)(mEndTime - mStartTime) * SamplesPerSecond / 1000); }
		}

		/// <summary>
		/// Ends this segment where the next one starts when the two overlap in time; the data of
		/// this segment keep their start in the file.
		/// </summary>
		public void TrimOverlap(FR2AudioDataSegment next)
		{
			if (mEndTime > next.mStartTime)
			{
				mEndTime = Math.Max( mStartTime, next.mStartTime);
			}
		}

		/// <summary>
		/// The sound samples of this segment, fewer than DataLength (or none) when the file ends
		/// before.
		/// </summary>
		public byte[] GetData()
		{
			using (Stream s = mCase.SubDataStream( mFilename))
			{
				byte[] upto_end = new byte[ mFileOffset + DataLength];
				int n = Math.Max( 0, IoUtil.Read( s, upto_end) - mFileOffset);
				byte[] data = new byte[ n];
				Array.Copy( upto_end, mFileOffset, data, 0, n);
				return data;
			}
		}
	}
}
