using System;
using System.IO;
using System.Xml.Linq;

namespace Zentevik.LanmeBex.DataSDK.Impl
{
	/// <summary>
	/// The "ancillary.xml" member of a case archive: what the import knew beyond the device's
	/// files (pediatric pads, a real start time and its kind).
	/// </summary>
	public class AncillaryFile
	{
		internal const string MemberName = "ancillary.xml";

		private DateTime? mRealStartTime;
		private TimestampType mRealStartTimeType;

		public AncillaryFile()
		{
		}

		/// <summary>
		/// Reads back what Serialize wrote.
		/// </summary>
		internal AncillaryFile(Stream s)
		{
			XElement root = XElement.Load(s);
			XElement pads = root.Element("withPediatricPads");
			if (pads != null)
			{
				WithPediatricPads = (bool)pads;
			}
			XElement start = root.Element("realStartTime");
			if (start != null)
			{
				SetRealStartTime((DateTime)start, (TimestampType)Enum.Parse(typeof(TimestampType), (string)start.Attribute("type")));
			}
		}

		public bool? WithPediatricPads { get; set; }

		/// <summary>
		/// The start time stored for the case, or null when none was.
		/// </summary>
		internal DateTime? RealStartTime
		{
			get { return mRealStartTime; }
		}

		internal TimestampType RealStartTimeType
		{
			get { return mRealStartTimeType; }
		}

		public void SetRealStartTime(DateTime t, TimestampType type)
		{
			mRealStartTime = t;
			mRealStartTimeType = type;
		}

		public void Serialize(Stream s)
		{
			XElement root = new XElement("ancillary");
			if (WithPediatricPads != null)
			{
				root.Add(new XElement("withPediatricPads", WithPediatricPads.Value));
			}
			if (mRealStartTime != null)
			{
				root.Add(new XElement("realStartTime", new XAttribute("type", mRealStartTimeType), mRealStartTime.Value));
			}
			root.Save(s);
		}
	}
}
