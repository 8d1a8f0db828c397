/*
 * Turns a tsv archive into an MRx case candidate, or into null. It opens the archive, reads its
 * index stream and deserializes it into device data. It then requires the device name to pass
 * MRxDeviceInfo.IsOfDevice and the case ID to be non-empty. Only then does it build an instance
 * carrying the case ID, start time, reference ID, institution name and routing header bytes. The
 * one-argument overload splits a full pathname and always uses the MRxTsvCaseLoader.
 */
#region Namespaces.

using System;
using Zentevik.LanmeBex.DataSDK.ErXml;
using Zentevik.LanmeBex.DataSDK.ErXmlDevice;
using System.IO;
using System.Security;
using Zentevik.LanmeBex.DataSDK.MRx;

#endregion // Namespaces.

namespace Zentevik.LanmeBex.DataSDK.MRx
{
	internal class MRxCaseCandidateTsv : MRxCaseCandidateTgzBased, IRoutingData
	{
        #region Private fields

        /// <summary>
        /// Stays null until CreateInstance sets it through the RoutingHeader setter; the getter
        /// hands out copies, so callers cannot change these stored bytes.
        /// </summary>
        private byte[] mHeaderData = null;

        #endregion //Private fields

        #region Constructor

		public MRxCaseCandidateTsv(string case_id, string path, string file, ICaseLoader case_loader, IDeviceInfo device_info) : base(case_id, path, file, case_loader, device_info)
		{

		}

		#endregion // Constructor

		#region Public API

		public static MRxCaseCandidateTsv CreateInstance(string path, string file, ICaseLoader case_loader)
		{
			// Any failure while opening, reading or deserializing is logged in the catch below and
			// returns null, so a caller cannot tell an unreadable file from a non-MRx one.
			try
			{
				using (TsvFile tsv = new TsvFile(Path.Combine(path, file)))
				{
					using (Stream index = tsv.GetIndexFileStream())
					{
						if (index != null)
						{
							deviceData device_data = Deserializer.Deserialize<deviceData>(index);

							// A null deviceInfo here throws NullReferenceException, which the
							// outer catch logs before returning null.
							if (!MRxDeviceInfo.IsOfDevice(device_data.deviceInfo.deviceName))
							{
								return null;
							}

							String caseID = device_data.use.id;
							// A null or empty case ID falls through to the final return null
							// without any log entry, unlike a missing index.
							if (caseID != null && caseID.Length != 0)
							{
								ErXmlDeviceInfo di = new ErXmlDeviceInfo(device_data.deviceInfo);
								// The object initializer runs inside both using blocks, so
								// RoutingHeaderData is read before tsv is disposed.
								return new MRxCaseCandidateTsv(caseID, path, file, case_loader, di)
									{
										IncidentTimestampByDevice = device_data.use.realStartTime,
										mReferenceID = device_data.use.referenceID,
										mInstitutionName = device_data.use.institutionName,
										RoutingHeader = tsv.RoutingHeaderData
									};
							}
						}
						else
						{
							TraceLog.LogError("Index.xml not found in file {0}, in {1}", file, path);
						}
					}
				}
			}
			catch (Exception ex)
			{
				TraceLog.LogError("Decoding {0}, in {1}, exception {2}", file, path, ex);
			}
			return null;
		}

        /// <summary>
        ///   Create an instance of MRxCaseCandidateTsv from a full pathanme
        /// </summary>
        /// <param name="pathname">The pathname of the tsv file to create the MRXCaseCandidateTsv from</param>
        /// <returns>An instance of MRxCaseCandidateTsv for the given tsv file or null if the given pathname is not a valid MRx tsv file</returns>
        public static MRxCaseCandidateTsv CreateInstance(string pathname)
        {
            // For example, "C:\cases\a.tsv" splits into path "C:\cases" and file "a.tsv", which
            // the other overload rejoins with Path.Combine.
            string path = Path.GetDirectoryName(pathname);
            string file = Path.GetFileName(pathname);
            return CreateInstance(path, file, Zentevik.LanmeBex.DataSDK.CaseLoader.MRxTsvCaseLoader);
        }

        #endregion // Public API

        #region IIncidentCandidate implementation

        public override string Source
        {
            get { return "MRxTsv"; }
        }

        #endregion // IIncidentCandidate implementation

        #region IRoutingData Members

        public byte[] RoutingHeader
        {
            // Clone gives each caller its own byte array; a null header stays null.
            get { return mHeaderData == null ? null : (byte[])mHeaderData.Clone(); }
            internal set { mHeaderData = value; }
        }

        #endregion //IRoutingData Members
    }
}
