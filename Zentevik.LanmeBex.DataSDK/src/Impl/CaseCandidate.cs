using System;

namespace Zentevik.LanmeBex.DataSDK.Impl
{
	/// <summary>
	/// Base of the recordings found by the device loaders. A candidate that does not override Load
	/// is imported by its loader's LoadExternalCaseData.
	/// </summary>
	public abstract class CaseCandidate : ICaseCandidate
	{
		protected IDeviceInfo mDeviceInfo;
		/// <summary>
		/// The start time set for the case (SetTimestamp), which an import stores in the archive.
		/// </summary>
		protected DateTime? mTimestamp;
		protected TimestampType mTimestampType;
		private DateTime? mTimestampByDevice;

		/// <summary>
		/// The start time set for the case, else the one the device recorded, else null.
		/// </summary>
		public DateTime? IncidentTimestamp
		{
			get { return mTimestamp ?? mTimestampByDevice; }
		}

		public DateTime? IncidentTimestampByDevice
		{
			set { mTimestampByDevice = value; }
		}

		public void SetTimestamp(DateTime t)
		{
			mTimestamp = t;
		}

		public void SetTimestampType(TimestampType t)
		{
			mTimestampType = t;
		}

		public IDeviceInfo DeviceInfo
		{
			get { return mDeviceInfo; }
		}

		protected virtual ICaseLoader CaseLoader
		{
			get { return null; }
		}

		/// <summary>
		/// Stores the recording in data_store as the case case_id; false when its files are gone.
		/// </summary>
		public virtual bool Load(IDataStore data_store, string case_id)
		{
			string data_store_file;
			return CaseLoader.LoadExternalCaseData(data_store.Path, FolderPath, CaseFile, case_id, mTimestamp, out data_store_file);
		}

		public virtual string CandidateId
		{
			get { return null; }
		}

		public virtual string FolderPath
		{
			get { return null; }
		}

		public virtual string CaseFile
		{
			get { return null; }
		}

		public virtual string Source
		{
			get { return null; }
		}
	}
}
