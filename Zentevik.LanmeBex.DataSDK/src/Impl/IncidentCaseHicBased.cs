using System.IO;
using Zentevik.LanmeBex.DataSDK.Hic;

namespace Zentevik.LanmeBex.DataSDK.Impl
{
	/// <summary>
	/// A case read from a case archive. A start time stored in its ancillary member overrides the
	/// one the device's files give.
	/// </summary>
	public abstract class IncidentCaseHicBased : IncidentCase
	{
		private readonly IHicReader mReader;

		protected IncidentCaseHicBased(string hic_file_name)
			: base(hic_file_name)
		{
			mReader = HicUtility.GetReader(hic_file_name);
		}

		protected IncidentCaseHicBased(IncidentCaseHicBased another)
			: base(another)
		{
			mReader = another.mReader;
		}

		/// <summary>
		/// The members whose extension is ext (".d23"), or null when there is none.
		/// </summary>
		public string[] GetMembersOfExtension(string ext)
		{
			return mReader.GetMembersOfExtension(ext);
		}

		public override Stream SubDataStream(string member_name)
		{
			return mReader.GetStream(mReader.IndexOf(member_name));
		}

		public override long SubDataStreamLength(string member_name)
		{
			return mReader.GetFileSize(member_name);
		}

		protected override void LoadCaseInformation()
		{
			using (Stream s = SubDataStream(AncillaryFile.MemberName))
			{
				if (s != null)
				{
					mAncillaryData = new AncillaryFile(s);
					if (mAncillaryData.RealStartTime != null)
					{
						mEpoch = mAncillaryData.RealStartTime.Value;
						mEpochType = mAncillaryData.RealStartTimeType;
					}
				}
			}
			base.LoadCaseInformation();
		}
	}
}
