using System;
using System.IO;

using Zentevik.LanmeBex.DataSDK;
using Zentevik.LanmeBex.DataSDK.Common;

namespace Zentevik.LanmeBex.DataSDK.SCPLite
{
	internal class SCPLiteIncidentInformation
	{
		public const string FileExtension = ".s01";

		private string mIncidentID;
		private DateTime mCaseTime;
		private int mIncidentElapsedMilliseconds;
		private ushort mCharSetCode;

		protected SCPLiteDeviceInfo mDeviceInfo = new SCPLiteDeviceInfo();

		public SCPLiteIncidentInformation( string file_name)
		{
			using (Stream s = File.OpenRead( file_name))
			{
				Decode(s);
			}
		}

		public SCPLiteIncidentInformation( Stream s)
		{
			Decode(s);
		}

		/// <summary>
		/// Reads tag-length-value records until tag 255 or end of stream; any other error stops
		/// parsing but keeps the tags already read.
		/// </summary>
		private void Decode( Stream s)
		{
			// read past the section header
			new SCPLiteSectionHeader( s);

			byte[] date = null;
			byte[] time = null;

			bool eof_info = false;
			bool data_error = false;

			do
			{
				try
				{
					ushort len;
					byte[] data;
					byte tag_id = ReadTagField( s, out len, out data);
					switch (tag_id)
					{
						case 25:
							date = data;
							break;
						case 26:
							time = data;
							break;
						case 200:
							mIncidentID = AsciiEncoderUtil.GetStringNoNullChar( data).Trim();
							break;
						case 204:
							mIncidentElapsedMilliseconds = BitConverter.ToInt32( data, 0);
							break;
						case 210:
							ProcessDeviceIdTag( data);
							break;
						case 255:
							eof_info = true;
							break;
						case 201:
							// Case type (ignored in SDK)
							break;
						case 202:
							// Case status (ignored in SDK)
							break;
						case 203:
							// Case subtype (ignored in SDK)
							break;
						case 205:
							// Case elapsed time in epoch 
							//  (supported, ignored in SDK)
							break;
						case 206:
							// Rezero elapsed time in epoch
							//  (supported, ignored in SDK)
							break;
						case 207:
							// Fault code
							break;
						case 208:
							// Fault time
							break;
						case 209:
							// Elapsed time for rezero at cal. time
							//  (found in some our data, ignored in SDK)
							break;
					}
				}
				catch (EndOfStreamException)
				{
					eof_info = true; // expected break-out point
				}
				catch (Exception)
				{
					data_error = true;
				}
			}
			while (!eof_info && !data_error);

			// Date, time and incident ID are required; a missing tag throws with the tag numbers
			// listed.
			if (date == null || time == null || mIncidentID == null)
			{
				string missing = (date == null ? "25 " : "")
							   + (time == null ? "26 " : "")
							   + (mIncidentID == null ? "200 " : "");
				Exception e = new LanmeBexException( "Incomplete Incident Information, missing tag(s): {0}", missing);
				TraceLog.LogException( e);
				throw e;
			}

			// The year is two little-endian bytes; for example 0xE3,0x07 gives 227 + 7*256 = 2019.
			mCaseTime = new DateTime( date[0] + date[1]*256, date[2],
									  date[3],
									  time[0], time[1], time[2]);
		}

		/// <summary>
		/// Return Tag ID of tag just read
		/// </summary>
		protected virtual byte ReadTagField( Stream s, out ushort len, out byte[] data)
		{
			byte tag_id = (byte)s.ReadByte();
			byte[] len_bytes = new byte[2];
			if (s.Read( len_bytes, 0, 2) != 2)
			{
				throw new EndOfStreamException( string.Format("while reading len field of tag '{0}'", tag_id));
			}
			// byte-swap to normalize LittleEndian
			len = (len_bytes[0] == 0) ? len_bytes[1] : len_bytes[0];
			data = new byte[ len];
			// A zero length yields an empty data array, and no read is attempted.
			if (len != 0 && s.Read( data, 0, len) != len)
			{
				throw new EndOfStreamException( string.Format("while reading {0} bytes of data field of tag '{1}'", len, tag_id));
			}

			return tag_id;
		}

		protected virtual string ProcessSwVersion( byte[] data)
		{
			return string.Format("{0}.{1}.{2}", data[0], data[1], data[2]);
		}

		protected virtual string ProcessModelNumber(string raw_model_number)
		{
			return raw_model_number;
		}

		private void ProcessDeviceIdTag(byte[] data)
		{
			string sw = ProcessSwVersion(data);
			mDeviceInfo.SetSwVerison(sw);
			mDeviceInfo.SetHwVersion(BitConverter.ToUInt16(data, 3));
			mCharSetCode = BitConverter.ToUInt16(data, 5);
			mDeviceInfo.SetLanguage(mCharSetCode);

			// the serial number starts at byte 15 and ends at the
			// first 0 character in the data; the model number
			// follows that 0 character.
			int pos = 15;
			while (pos < data.Length && data[pos] != 0) pos++;
			mDeviceInfo.SetSerialNumber(AsciiEncoderUtil.GetStringNoNullCharTrimmed(data, 15, pos - 15));
			
			string model_number = AsciiEncoderUtil.GetStringNoNullCharTrimmed( data, pos+1, data.Length - pos - 1);
			model_number = ProcessModelNumber( model_number);
			mDeviceInfo.SetModelNumber( model_number);
		}

		public string IncidentID
		{
			// Prefixed with the serial number so that IDs from different devices stay distinct.
			get { return string.Format( "{0}-{1}", mDeviceInfo.SerialNumber, mIncidentID); }
		}
		
		public DateTime IncidentTimestamp
		{
			get { return mCaseTime; }
		}

		public IDeviceInfo DeviceInfo
		{
			get { return mDeviceInfo; }
		}

		public int IncidentElapsedMilliseconds
		{
			get { return mIncidentElapsedMilliseconds; }
		}
		
		public ushort CharSetCode
		{
			get { return mCharSetCode; }
		}
	}
}
