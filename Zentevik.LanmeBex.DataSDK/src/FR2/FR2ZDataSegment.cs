/*
 * Base for the two impedance channels stored interleaved in a case's first .d07 member. The
 * constructor fixes the sample format: 16 bits, big-endian, scale ±8091 ohms. Subclasses pick the
 * real or imaginary half in GetData and name the lead. FR2IncidentCase creates both halves with
 * the same start time and file offset. It then advances that offset by whole 512-byte blocks that
 * hold two 16-bit values per sample. The rendering hints spread the scale over a plot 40 mm tall.
 */
using System;
using System.IO;

using Zentevik.LanmeBex.DataSDK.Common;
using Zentevik.LanmeBex.DataSDK.ErXml;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.FR2
{
	internal abstract class FR2ZDataSegment : ECGDataSegment, IRenderingHints
	{
		public readonly string FilenameExtension = ".d07";
		public const int SamplingRate = 2;

		private string mFilename;

		protected FR2ZDataSegment( FR2IncidentCase incident_case, int segment_id, int start_msec, int n_samples, int file_offset)
			: base( incident_case)
		{
			mBigEndian = true;
	
			mFileOffset = file_offset;

			mStartTime = start_msec;
			mSampleRate = SamplingRate;
			mNSamples = n_samples;
			mBitsPerSample =16;
			mLSBUnit = 1;
			mUnit = MeasurementUnit.ohms;
			mScaleMax = 8091;
			mScaleMin = (-mScaleMax);
			mSegmentID = segment_id;

			string[] ms = incident_case.GetMembersOfExtension( FilenameExtension);
			if (ms != null && ms.Length>0)
			{
				mFilename = ms[ 0];
			}
			else
			{
				// Thrown when the case has no .d07 member; FR2IncidentCase catches it and logs a
				// warning, so neither impedance segment is added.
				throw new FileNotFoundException( string.Format( "FR2 Z file {0} not found in case {1}", FilenameExtension, incident_case.IncidentCaseId));
			}
		}

		/// <summary>
		/// Safe for inheritance
		/// </summary>
		/// <param name="another"></param>
		protected FR2ZDataSegment( FR2ZDataSegment another)
			: base ( another)
		{
			mFilename = another.mFilename;            
		}
		
		#region IIRenderingHints
		public override bool IsProprietary { get { return true; }}
		#endregion

		protected override Stream DataStream
		{
			get
			{
				if (mFilename != null)
				{
					// A new sub-stream is requested from the case on each access.
					return mCase.SubDataStream( mFilename);
				}
				return null;
			}
		}
		
		public int Ymax_mm { get { return (int)Math.Ceiling( ScaleMax / ((mScaleMax - mScaleMin) / Yheight_mm)); }}
		public int Ymin_mm { get { return (int)Math.Floor( ScaleMin / ((mScaleMax - mScaleMin) / Yheight_mm)); }}
		public float Yunit_per_mm { get { return (float)((mScaleMax - mScaleMin) / Yheight_mm); }}
		public float Xmsec_per_mm { get { return 40f; }}
		public int Yheight_mm { get { return 40; }}
		public float Ymax { get { return (float)ScaleMax; }}
		public float Ymin { get { return (float)ScaleMin; }}
		public string Yunit  {get { return Unit.ToString(); }}

		#region ECGDataSegment
		protected override long SerializeECGData(IErXmlFileSet fileset, string file_extension, out string file_name)
		{
			long n_samples = 0;
			// Example: channel 2, segment 5, start 1000 ms and extension zr give a name of the
			// form 2-5-<lead>-1000.zr.
			file_name = string.Format( "{0}-{1}-{2}-{3}.{4}", mChannelID, mSegmentID, mLeadID, mStartTime, file_extension);
			using (Stream s = fileset.CreateFile( file_name))
			{
				int[] data;
				n_samples = GetData( 0, mNSamples, out data);
				// Each sample is written as two big-endian bytes; the return value is the byte
				// count, which is 0 when no samples were read and the created file stays empty.
				if (n_samples > 0)
				{
					byte[] bytes = new byte[2*n_samples];
					for (int i  = 0; i < n_samples; i++) 
					{
						byte[] cur_sample_bytes = Common.BigEndian.GetBytes( (short)data[i]);
						bytes[ 2*i] = cur_sample_bytes[0]; 
						bytes[ 2*i+1] = cur_sample_bytes[1];
					}
					s.Write( bytes, 0, bytes.Length);
				}
			}

			return n_samples * 2;
		}
		#endregion
	}
}
