/*
 * Builds a Solo case candidate from a case folder by reading the folder's index file as device
 * XML. The file is accepted only when the device name matches and a usage id is present. The path
 * overload opens the index file and passes the stream to the stream overload, which deserializes,
 * checks and constructs the candidate. Both overloads return null instead of throwing when
 * anything fails or does not match.
 */
using System;

using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.Solo
{
    class SoloCaseCandidate : ErXmlDevice.ErXmlDeviceCaseCandidate
    {
        public SoloCaseCandidate(string case_id, string path,
        		ICaseLoader case_loader, IDeviceInfo device_info)
            : base(case_id, path, case_loader, device_info) 
        {
        }

		public override string Source {
			get { return "Solo"; }
		}

		internal static SoloCaseCandidate CreateInstance(string path, ICaseLoader case_loader)
        {
            String index_file = System.IO.Path.Combine(path, ErXmlDevice.ErXmlDeviceCaseCandidate.mIndexFileName);
            // A folder without an index file is not a candidate and yields null without logging.
            if (System.IO.File.Exists(index_file))
            {
                try
                {
                    using (System.IO.FileStream s =
                            		new System.IO.FileStream(index_file,
                                    		System.IO.FileMode.Open,
                                    		System.IO.FileAccess.Read))
                    {
                        return CreateInstance(path, s, case_loader);
                    }
                }
                catch (Exception exptn)
                {
                    // The stream overload catches its own exceptions, so this handler mainly sees
                    // failures opening or closing the file.
                    TraceLog.LogError("Error open/process the index file {0}, exception: {1}", index_file, exptn);
                }
            }

            return null;
        }

        internal static SoloCaseCandidate CreateInstance(string path, System.IO.Stream index_file,
                                                                ICaseLoader case_loader)
        {
            try
            {
                ErXml.deviceData device_data = ErXml.Deserializer.Deserialize<ErXml.deviceData>(index_file);

				if (!SoloDeviceInfo.IsOfDevice(device_data.deviceInfo.deviceName))
					return null;

                // The usage id becomes the case id, and a null or empty id rejects the file. The
                // device's real start time is kept as the incident timestamp.
                string inc_id = device_data.use.id;
                if (!string.IsNullOrEmpty(inc_id))
                {
                    IDeviceInfo device_info = new ErXmlDevice.ErXmlDeviceInfo(device_data.deviceInfo);
                    SoloCaseCandidate retval = new SoloCaseCandidate(inc_id, path, case_loader, device_info);
                    retval.IncidentTimestampByDevice = device_data.use.realStartTime;
                    return retval;
                }

            }
            catch (Exception exptn)
            {
                TraceLog.LogVerbose("Solo Checking for case candidate on index file at {0}, exception {1}", path, exptn);
            }

            return null;
        }

    }
}
