/*
 * Reads the acquisition details of a 12-lead record from the document's dataacquisition element:
 * institution, department, room, operator, ordering clinician, machine id and acquisition time.
 * The constructor walks the element's children once, choosing the acquirer parser by schema
 * version. It then builds the timestamp from the element's date and time attributes. Fields not
 * found stay empty strings, and the properties return them as parsed or combine them into display
 * strings.
 */
using System;
using System.Xml;

using Zentevik.LanmeBex.DataSDK;
using Zentevik.LanmeBex.DataSDK.Xml;


namespace Zentevik.LanmeBex.DataSDK.TwelveLead
{
	internal class AcqInfo : IAcqInfo
	{
		readonly SchemaVersion mSchemaVersion;
		private System.DateTime mTimestamp;
		private string mDeviceId = string.Empty;
		private string mInstId = string.Empty;
		private string mInstLocId = string.Empty;
		private string mInstName = string.Empty;
		private string mDeptId = string.Empty;
		private string mRoom = string.Empty;
		private string mOrderedBy = string.Empty;
		private string mOperator = string.Empty;

		public AcqInfo(SchemaVersion schema_version, XmlDocument doc)
		{
			mSchemaVersion = schema_version;

			XmlElement doc_root = doc.DocumentElement;

			XmlElement dataacq_elm = doc_root.FindChildElement("dataacquisition");

			ParseDataAcqElement(dataacq_elm);
		}

		private void ParseDataAcqElement(XmlElement acq_elm)
		{
			foreach (XmlNode node in acq_elm.ChildNodes)
			{
				switch (node.Name)
				{
					case "acquirer":
						// Only the two known schema versions are parsed; for any other version the
						// acquirer fields stay empty.
						if (mSchemaVersion == SchemaVersion.Sierra103)
							ParseAcquirerElement103(node);
						else if (mSchemaVersion == SchemaVersion.Zentevik104)
							ParseAcquirerElement104(node);
						break;
					case "machine":
						ParseMachineElement(node);
						break;
				}
			}

			BuildTimestamp(acq_elm.GetAttribute("date"), acq_elm.GetAttribute("time"));
		}

		private void ParseAcquirerElement103(XmlNode acquirer_node)
		{
			foreach (XmlNode node in acquirer_node.ChildNodes)
			{
				switch (node.Name)
				{
					case "institutionname":
						mInstName = node.InnerText;
						break;
					case "institutionid":
						mInstId = node.InnerText;
						break;
					case "institutionlocationid":
						mInstLocId = node.InnerText;
						break;
					case "departmentid":
						mDeptId = node.InnerText;
						break;
					case "room":
						mRoom = node.InnerText;
						break;
					case "operatorid":
						mOperator = node.InnerText;
						break;
					case "orderingclinicianname":
						mOrderedBy = node.InnerText;
						break;
				}
			}
		}

		/// <summary>
		/// Same as the 1.03 parser except that the location id comes from facilityid. The operator
		/// and ordering clinician come from the id attribute of the operator and attendingclinician
		/// elements rather than from their text.
		/// </summary>
		private void ParseAcquirerElement104(XmlNode acquirer_node)
		{
			foreach (XmlNode node in acquirer_node.ChildNodes)
			{
				switch (node.Name)
				{
					case "institutionname":
						mInstName = node.InnerText;
						break;
					case "institutionid":
						mInstId = node.InnerText;
						break;
					case "facilityid":
						mInstLocId = node.InnerText;
						break;
					case "departmentid":
						mDeptId = node.InnerText;
						break;
					case "room":
						mRoom = node.InnerText;
						break;
					case "operator":
						// operator
						XmlElement oper_id_elm = node as XmlElement;
						if (oper_id_elm == null)
							break;
						// GetAttribute yields an empty string when id is absent, so mOperator
						// stays non-null.
						mOperator = oper_id_elm.GetAttribute("id");
						break;
					case "attendingclinician":
						// attending - doctor
						XmlElement attending_id_elm = node as XmlElement;
						if (attending_id_elm != null)
							mOrderedBy = attending_id_elm.GetAttribute("id");
						break;
				}
			}
		}

		private void ParseMachineElement(XmlNode m_node)
		{
			XmlElement id_elm = m_node as XmlElement;
			if (id_elm != null)
				mDeviceId = id_elm.GetAttribute("machineid");
		}

		/// <summary>
		/// Joins date and time with "T" into an XML date-time string. If either attribute is
		/// missing or malformed, the parse fails, the error is logged, and mTimestamp keeps the
		/// default DateTime value.
		/// </summary>
		private void BuildTimestamp(string date, string time)
		{
			string dt_str = date + "T" + time;

			try
			{
				mTimestamp = XmlConvert.ToDateTime(dt_str, XmlDateTimeSerializationMode.Unspecified);
			}
			catch (Exception exptn)
			{
				TraceLog.LogError("12-lead acquire date time '{0}' conversion exception: {1}", dt_str, exptn.ToString());
			}
		}

		public DateTime AcqDateTime
		{
			get { return mTimestamp; }
		}

		/// <summary>
		/// Formatted with the current thread culture, not the document's.
		/// </summary>
		public string AcqDate
		{
			get { return mTimestamp.ToShortDateString(); }
		}

		public string AcqTime
		{
			get { return mTimestamp.ToLongTimeString(); }
		}

		public string Device
		{
			get { return mDeviceId; }
		}

		public string InstId
		{
			get { return mInstId; }
		}

		public string InstName
		{
			get { return mInstName; }
		}

		public string InstLocId
		{
			get { return mInstLocId; }
		}

		public string DeptId
		{
			get { return mDeptId; }
		}
		
		public string Room
		{
			get { return mRoom; }
		}

		public string Operator
		{
			get { return mOperator; }
		}

		public string OrderedBy
		{
			get { return mOrderedBy; }
		}

		/// <summary>
		/// Example: name "Lab" and id "12" give "Lab(12)"; with no id, only the name is returned.
		/// </summary>
		public string Institution
		{
			get
			{ return string.IsNullOrEmpty(mInstId) ? mInstName : string.Format("{0}({1})", mInstName, mInstId); }
		}

		/// <summary>
		/// Example: location "L3" and device "7" give "L3-7". Either one alone is returned as it
		/// is, and neither gives an empty string.
		/// </summary>
		public string FullDeviceId
		{
			get
			{
				if (!string.IsNullOrEmpty(mInstLocId))
				{
					return string.IsNullOrEmpty(mDeviceId) ?
						mInstLocId : mInstLocId + "-" + mDeviceId;
				}
				else if (!string.IsNullOrEmpty(mDeviceId))
					return mDeviceId;
				else
					return string.Empty;
			}
		}
	}
}
