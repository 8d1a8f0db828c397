using System;
using System.IO;

namespace Zentevik.LanmeBex.DataSDK.Impl
{
	/// <summary>
	/// Base of an opened case. Events, segments, trends and audio are loaded once, on first use,
	/// through the load* methods of the device's case.
	/// </summary>
	public abstract class IncidentCase : IIncidentCase
	{
		/// <summary>
		/// The time of a case or event whose clock time is unknown.
		/// </summary>
		public static readonly DateTime InvalidTime = DateTime.MinValue;

		public static bool TimeIsInvalid(DateTime t)
		{
			return t == InvalidTime;
		}

		protected string mCaseId;
		protected string mInternalCaseId;
		protected DateTime mEpoch = InvalidTime;
		protected TimestampType mEpochType;
		protected IDeviceInfo mDeviceInfo;
		protected AncillaryFile mAncillaryData;
		private string mFilename;
		private MonitorEventCollection mEvents;
		private ECGDataSegmentCollection mECGDataSegments;
		private TrendingCollection mTrendings;
		private AudioDataSegmentCollection mAudioSegments;

		/// <summary>
		/// The case stored in file_name; its id is the file name without extension.
		/// </summary>
		protected IncidentCase(string file_name)
		{
			mFilename = file_name;
			mCaseId = Path.GetFileNameWithoutExtension(file_name);
		}

		/// <summary>
		/// A copy that shares what another has loaded.
		/// </summary>
		protected IncidentCase(IncidentCase another)
		{
			mFilename = another.mFilename;
			mCaseId = another.mCaseId;
			mInternalCaseId = another.mInternalCaseId;
			mEpoch = another.mEpoch;
			mEpochType = another.mEpochType;
			mDeviceInfo = another.mDeviceInfo;
			mAncillaryData = another.mAncillaryData;
			mEvents = another.mEvents;
			mECGDataSegments = another.mECGDataSegments;
			mTrendings = another.mTrendings;
			mAudioSegments = another.mAudioSegments;
		}

		public string IncidentCaseId
		{
			get { return mCaseId; }
		}

		public IDeviceInfo DeviceInfo
		{
			get { return mDeviceInfo; }
		}

		/// <summary>
		/// Clock time of the case's time 0; InvalidTime when unknown.
		/// </summary>
		public DateTime StartTime
		{
			get { return mEpoch; }
		}

		public TimestampType StartTimeType
		{
			get { return mEpochType; }
		}

		public string Filename
		{
			get { return mFilename; }
		}

		public MonitorEventCollection Events
		{
			get { return mEvents ?? (mEvents = loadEvents()); }
		}

		public ECGDataSegmentCollection ECGDataSegments
		{
			get { return mECGDataSegments ?? (mECGDataSegments = loadECGDataSegments()); }
		}

		public TrendingCollection Trendings
		{
			get { return mTrendings ?? (mTrendings = loadTrendings()); }
		}

		public AudioDataSegmentCollection AudioSegments
		{
			get { return mAudioSegments ?? (mAudioSegments = loadAudioSegments()); }
		}

		/// <summary>
		/// The member's contents, or null when the case holds no such member.
		/// </summary>
		public abstract Stream SubDataStream(string member_name);

		/// <summary>
		/// The member's length, or -1 when the case holds no such member.
		/// </summary>
		public abstract long SubDataStreamLength(string member_name);

		/// <summary>
		/// A copy of the case of the same device type, made by its copy constructor.
		/// </summary>
		public abstract IncidentCase IntelligentClone();

		/// <summary>
		/// Runs after the device's case has read its information: a case that found no start
		/// time counts its times from power-up.
		/// </summary>
		protected virtual void LoadCaseInformation()
		{
			if (TimeIsInvalid(mEpoch))
			{
				mEpochType = TimestampType.PowerUpSet;
			}
		}

		protected virtual MonitorEventCollection loadEvents()
		{
			return new MonitorEventCollection();
		}

		protected virtual TrendingCollection loadTrendings()
		{
			return new TrendingCollection();
		}

		protected virtual ECGDataSegmentCollection loadECGDataSegments()
		{
			return new ECGDataSegmentCollection();
		}

		protected virtual AudioDataSegmentCollection loadAudioSegments()
		{
			return new AudioDataSegmentCollection();
		}
	}
}
