using System.IO;
using Zentevik.LanmeBex.DataSDK.Impl;
using Zentevik.LanmeBex.DataSDK.ErXml;

namespace Zentevik.LanmeBex.DataSDK.ErXmlDevice
{
	/// <summary>
	/// The samples of one waveForm of a case: the whole member its file attribute names, read as
	/// the waveForm describes them.
	/// </summary>
	public abstract class ErXmlDeviceECGDataSegment : ECGDataSegment
	{
		private readonly string mFile;
		protected string mLeadName;

		protected ErXmlDeviceECGDataSegment(IncidentCase incident_case, waveFormListWaveForm wf)
			: base(incident_case)
		{
			mFile = wf.file;
			mLeadName = wf.lead;
			mChannelID = wf.channel;
			mStartTime = wf.startTime;
			mSampleRate = wf.sampleRate;
			mNSamples = wf.samples;
			mBitsPerSample = wf.bitsPerSample;
			mBigEndian = wf.bigEndian;
			mLSBUnit = wf.lsbUnit;
			mUnit = wf.unit;
			mScaleMax = wf.scaleMax;
			mScaleMin = wf.scaleMin;
			MapECGLead();
		}

		protected ErXmlDeviceECGDataSegment(ErXmlDeviceECGDataSegment another)
			: base(another)
		{
			mFile = another.mFile;
			mLeadName = another.mLeadName;
		}

		/// <summary>
		/// Sets mLeadID from mLeadName.
		/// </summary>
		protected virtual void MapECGLead()
		{
			mLeadID = ECGLeadLUT.Lookup(mLeadName);
		}

		protected override Stream DataStream
		{
			get { return mCase.SubDataStream(mFile); }
		}
	}
}
