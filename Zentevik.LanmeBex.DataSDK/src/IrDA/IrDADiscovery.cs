using System;
using System.Net.Sockets;

namespace Zentevik.LanmeBex.DataSDK.IrDA
{
	/// <summary>
	/// Lists the IrDA devices in range through the IRLMP_ENUMDEVICES socket option.
	/// </summary>
	public static class IrDADiscovery
	{
		private const SocketOptionLevel SOL_IRLMP = (SocketOptionLevel)0xFF;
		private const SocketOptionName IRLMP_ENUMDEVICES = (SocketOptionName)0x10;
		private const int MaxDevices = 8;

		/// <summary>
		/// The answer is a DEVICELIST: a 4-byte count in host order, then the device entries.
		/// Where IrDA sockets cannot be had, the failure is logged and no device is found.
		/// </summary>
		public static IrDADeviceInfo[] DiscoverDevices()
		{
			byte[] buf = new byte[4 + MaxDevices * IrDADeviceInfo.Size];
			try
			{
				using (Socket socket = new Socket(AddressFamily.Irda, SocketType.Stream, ProtocolType.Unspecified))
				{
					socket.GetSocketOption(SOL_IRLMP, IRLMP_ENUMDEVICES, buf);
				}
			}
			catch (SocketException ex)
			{
				TraceLog.LogError("IrDA discovery failed: {0}", ex.Message);
				return new IrDADeviceInfo[0];
			}

			int count = Math.Min(BitConverter.ToInt32(buf, 0), MaxDevices);
			IrDADeviceInfo[] devices = new IrDADeviceInfo[count];
			for (int i = 0; i < count; i++)
			{
				devices[i] = new IrDADeviceInfo(buf, 4 + i * IrDADeviceInfo.Size);
			}
			return devices;
		}
	}
}
