using System.Net.Sockets;
using System.Text;

namespace Zentevik.LanmeBex.DataSDK.IrDA
{
	/// <summary>
	/// One device found by discovery, read from an IRDA_DEVICE_INFO entry: device id (4), name
	/// (22, null-terminated), two hint bytes and the character set of the name.
	/// </summary>
	public class IrDADeviceInfo
	{
		internal const int Size = 29;

		private IrDADeviceID mDeviceID;
		private string mDeviceName;
		private IrDAHints mHints;
		private IrDACharacterSet mCharacterSet;

		internal IrDADeviceInfo(byte[] buf, int offset)
		{
			byte[] id = new byte[IrDADeviceID.Length];
			System.Array.Copy(buf, offset, id, 0, id.Length);
			mDeviceID = new IrDADeviceID(id);

			int name_len = 0;
			while (name_len < 22 && buf[offset + IrDADeviceID.Length + name_len] != 0)
			{
				name_len++;
			}
			mDeviceName = Encoding.ASCII.GetString(buf, offset + IrDADeviceID.Length, name_len);
			mHints = (IrDAHints)(buf[offset + 26] | (buf[offset + 27] << 8));
			mCharacterSet = (IrDACharacterSet)buf[offset + 28];
		}

		public IrDADeviceID DeviceID
		{
			get
			{
				return mDeviceID;
			}
		}

		public string DeviceName
		{
			get
			{
				return mDeviceName;
			}
		}

		public IrDAHints Hints
		{
			get
			{
				return mHints;
			}
		}

		public IrDACharacterSet CharacterSet
		{
			get
			{
				return mCharacterSet;
			}
		}
	}
}
