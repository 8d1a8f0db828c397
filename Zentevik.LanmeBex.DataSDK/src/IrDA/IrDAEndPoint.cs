/*
 * Converts an IrDA device id and service name to and from the raw SocketAddress bytes: Serialize
 * writes the id after the two family bytes and then the name, and Create reads both back into a
 * new endpoint. The id is copied on the way in and out, so callers never share the stored array.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Zentevik.LanmeBex.DataSDK.IrDA
{
	/// <summary>
	/// An IrDA socket address: a device id and a service name, laid out as SOCKADDR_IRDA
	/// (family, 4-byte device id, 25-byte null-terminated service name).
	/// </summary>
	public class IrDAEndPoint : EndPoint
	{
		private const int ServiceNameLength = 25;
		/// <summary>
		/// Two family bytes, the 4-byte id and the 25-byte name make 31 bytes.
		/// </summary>
		private const int AddressSize = 2 + IrDADeviceID.Length + ServiceNameLength;

		private byte[] mDeviceID;
		private string mServiceName;

		public IrDAEndPoint(byte[] device_id, string service_name)
		{
			// Passing the id through IrDADeviceID and reading ID gives the endpoint its own copy.
			mDeviceID = new IrDADeviceID(device_id).ID;
			mServiceName = service_name;
		}

		public byte[] DeviceID
		{
			get
			{
				return (byte[])mDeviceID.Clone();
			}
		}

		public string ServiceName
		{
			get
			{
				return mServiceName;
			}
		}

		public override AddressFamily AddressFamily
		{
			get
			{
				return AddressFamily.Irda;
			}
		}

		public override SocketAddress Serialize()
		{
			SocketAddress sa = new SocketAddress(AddressFamily.Irda, AddressSize);
			for (int i = 0; i < IrDADeviceID.Length; i++)
			{
				sa[2 + i] = mDeviceID[i];
			}

			byte[] name = Encoding.ASCII.GetBytes(mServiceName);
			// At most 24 bytes are written, leaving the last of the 25 name bytes for the
			// terminator.
			for (int i = 0; i < name.Length && i < ServiceNameLength - 1; i++)
			{
				sa[2 + IrDADeviceID.Length + i] = name[i];
			}
			return sa;
		}

		public override EndPoint Create(SocketAddress sa)
		{
			byte[] id = new byte[IrDADeviceID.Length];
			for (int i = 0; i < id.Length; i++)
			{
				id[i] = sa[2 + i];
			}

			StringBuilder name = new StringBuilder();
			// Stops at the first zero byte or at the end of the address; each byte becomes one
			// char.
			for (int i = 2 + id.Length; i < sa.Size && sa[i] != 0; i++)
			{
				name.Append((char)sa[i]);
			}
			return new IrDAEndPoint(id, name.ToString());
		}

		public override string ToString()
		{
			return new IrDADeviceID(mDeviceID) + ":" + mServiceName;
		}
	}
}
