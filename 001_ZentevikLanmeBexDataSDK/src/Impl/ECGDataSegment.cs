using System.IO;
using Zentevik.LanmeBex.DataSDK.Common;
using Zentevik.LanmeBex.DataSDK.ErXml;
using Zentevik.LanmeBex.DataSDK.HS1;

namespace Zentevik.LanmeBex.DataSDK.Impl
{
	public abstract class ECGDataSegment : IECGDataSegment
	{
		protected IncidentCase mCase;
		protected bool mBigEndian;
		protected int mFileOffset;
		protected int mStartTime;
		protected int mSampleRate;
		protected int mNSamples;
		protected int mBitsPerSample;
		protected int mLeadID;
		protected int mChannelID;
		protected int mSegmentID;
		protected decimal mLSBUnit;
		protected MeasurementUnit mUnit;
		protected decimal mScaleMax;
		protected decimal mScaleMin;
		protected ECGDataSegment(IncidentCase incident_case) { throw new NotImplementedYetException(); }
		protected ECGDataSegment(ECGDataSegment another) { throw new NotImplementedYetException(); }
		public int ChannelID { get; }
		public int LeadID { get; }
		public int StartTime { get; }
		public int EndTime { get; }
		public int SampleRate { get; }
		public decimal LSBUnit { get; }
		public int GetData(int offset, int count, out int[] data) { throw new NotImplementedYetException(); }
		public decimal ScaleMax { get; }
		public decimal ScaleMin { get; }
		public MeasurementUnit Unit { get; }
		public virtual bool IsProprietary { get; }
		public virtual bool BigEndian { get; }
		protected virtual Stream DataStream { get; }
		public virtual ECGDataSegment IntelligentClone() { throw new NotImplementedYetException(); }
		public virtual int GetData(int offset, int count, ref int[] data, int out_offset) { throw new NotImplementedYetException(); }
		public int GetData(int offset, ref int[] data) { throw new NotImplementedYetException(); }
		public virtual long SerializeECGData(IErXmlFileSet fileset, out string file_name) { throw new NotImplementedYetException(); }
		protected virtual long SerializeECGData(IErXmlFileSet fileset, string file_extension, out string file_name) { throw new NotImplementedYetException(); }
		protected void CheckGetDataArguments(int offset, ref int count, int[] data, int out_offset) { throw new NotImplementedYetException(); }
		protected int loadData(int offset, int[] data, int out_offset, int count) { throw new NotImplementedYetException(); }
		public static int SampleDelta(int msec, int sample_rate) { throw new NotImplementedYetException(); }
		public static int MSecDelta(int n_samples, int sample_rate) { throw new NotImplementedYetException(); }
		protected int SampleDelta(int msec) { throw new NotImplementedYetException(); }
		protected int MSecDelta(int n_samples) { throw new NotImplementedYetException(); }
	}
}
