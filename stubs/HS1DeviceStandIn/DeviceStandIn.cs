// Stand-in for an HS1-family device (a real device cannot be had). It holds one configuration
// (a 28-byte G5 layout until it is sent another), serves OBEX Connect, Put and Disconnect on a
// loopback port, keeps the configuration file ("dat") it is put, and answers a data request file
// ("drf") for "dat" by putting its configuration file to the requester's address at the reply port,
// with the request's sequence number in the file header. Only what the SDK's exchange uses.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace HS1DeviceStandIn
{
	public class DeviceStandIn
	{
		private const int FileHeaderSize = 36;
		private const int DeviceInfoSize = 6 * 29;
		private const int TimeOut = 10000;

		private int mPort;
		private int mReplyPort;
		private TcpListener mListener;
		private byte[] mDeviceInfo = new byte[DeviceInfoSize];
		/// <summary>
		/// Record header (op code 0x0100, elapsed seconds, data size) and configuration body.
		/// </summary>
		private byte[] mConfigRecord;

		public DeviceStandIn(int port, int reply_port)
		{
			mPort = port;
			mReplyPort = reply_port;
			string[] info = { "HS1-STANDIN", "G5", "STANDIN0001", "A", "1.0", "en" };
			for (int i = 0; i < info.Length; i++)
			{
				Encoding.ASCII.GetBytes(info[i]).CopyTo(mDeviceInfo, i * 29);
			}

			// Volume 1, PST and ECG out off, 1 shock, 60 s, no EMS prompt, smart NSA, 30 s pauses,
			// long CPR prompt, rate 100, no ventilation prompts and the G5 setting 0.
			short[] config = { 1, 0, 0, 1, 60, 0, 1, 30, 30, 1, 100, 0, 0, 0 };
			MemoryStream s = new MemoryStream();
			s.Write(new byte[] { 0x01, 0x00, 0, 0, 0, 0, 0, (byte)(config.Length * 2) }, 0, 8);
			foreach (short v in config)
			{
				s.WriteByte((byte)(v >> 8));
				s.WriteByte((byte)v);
			}
			mConfigRecord = s.ToArray();
		}

		public void Start()
		{
			mListener = new TcpListener(IPAddress.Loopback, mPort);
			mListener.Start();
			Thread thread = new Thread(Serve);
			thread.IsBackground = true;
			thread.Start();
		}

		public void Stop()
		{
			mListener.Stop();
		}

		private void Serve()
		{
			while (true)
			{
				TcpClient client;
				try
				{
					client = mListener.AcceptTcpClient();
				}
				catch (Exception)
				{
					return; // stopped
				}

				try
				{
					using (client)
					{
						client.ReceiveTimeout = TimeOut;
						ServeConnection(client.GetStream(), ((IPEndPoint)client.Client.RemoteEndPoint).Address);
					}
				}
				catch (Exception ex)
				{
					Console.WriteLine("connection ended: {0}", ex.Message);
				}
			}
		}

		private void ServeConnection(Stream s, IPAddress peer)
		{
			MemoryStream body = new MemoryStream();
			while (true)
			{
				byte[] packet = ReadPacket(s);
				switch (packet[0])
				{
					case 0x80: // Connect: answer OK, version 1.0, flags 0, max packet 0x2000
						s.Write(new byte[] { 0xA0, 0x00, 0x07, 0x10, 0x00, 0x20, 0x00 }, 0, 7);
						break;

					case 0x02: // Put, more to come
					case 0x82: // Put, final
						AppendBody(packet, 3, body);
						if (packet[0] == 0x02)
						{
							Respond(s, 0x90);
							break;
						}
						byte[] file = body.ToArray();
						body.SetLength(0);
						TakeFile(s, file, peer);
						break;

					case 0x81: // Disconnect
						Respond(s, 0xA0);
						return;

					default:
						Respond(s, 0xD1);
						break;
				}
			}
		}

		/// <summary>
		/// Keeps a configuration file, or answers a request for it by putting it back.
		/// </summary>
		private void TakeFile(Stream s, byte[] file, IPAddress peer)
		{
			string id = file.Length >= FileHeaderSize ? Encoding.ASCII.GetString(file, 5, 3) : "";
			if (id == "dat" && file.Length > FileHeaderSize + DeviceInfoSize + 8)
			{
				byte[] record = new byte[file.Length - FileHeaderSize - DeviceInfoSize];
				Array.Copy(file, FileHeaderSize + DeviceInfoSize, record, 0, record.Length);
				lock (this)
				{
					mConfigRecord = record;
				}
				Respond(s, 0xA0);
				Console.WriteLine("configuration of {0} bytes kept", record.Length - 8);
			}
			else if (id == "drf" && file.Length >= FileHeaderSize + 31 && Encoding.ASCII.GetString(file, FileHeaderSize + 28, 3) == "dat")
			{
				Respond(s, 0xA0);
				PutBack(peer, file[14], file[15]);
				Console.WriteLine("configuration requested, sequence number {0}", (file[14] << 8) | file[15]);
			}
			else
			{
				Respond(s, 0xC0);
			}
		}

		/// <summary>
		/// Header (version, "dat", client id, use record id, sequence number, serial number),
		/// device info record, then the configuration record, put in one final packet.
		/// </summary>
		private void PutBack(IPAddress peer, byte seq_hi, byte seq_lo)
		{
			MemoryStream file = new MemoryStream();
			byte[] header = new byte[FileHeaderSize];
			Encoding.ASCII.GetBytes("05.48datHS").CopyTo(header, 0);
			header[14] = seq_hi;
			header[15] = seq_lo;
			Array.Copy(mDeviceInfo, 2 * 29, header, 16, 20);
			file.Write(header, 0, header.Length);
			file.Write(mDeviceInfo, 0, mDeviceInfo.Length);
			lock (this)
			{
				file.Write(mConfigRecord, 0, mConfigRecord.Length);
			}

			using (TcpClient client = new TcpClient())
			{
				client.ReceiveTimeout = TimeOut;
				client.Connect(peer, mReplyPort);
				Stream s = client.GetStream();
				Request(s, new byte[] { 0x80, 0x00, 0x07, 0x10, 0x00, 0x20, 0x00 });

				int len = 3 + 3 + (int)file.Length;
				MemoryStream put = new MemoryStream();
				put.Write(new byte[] { 0x82, (byte)(len >> 8), (byte)len, 0x49, (byte)((len - 3) >> 8), (byte)(len - 3) }, 0, 6);
				file.WriteTo(put);
				Request(s, put.ToArray());

				Request(s, new byte[] { 0x81, 0x00, 0x03 });
			}
		}

		private static void Request(Stream s, byte[] packet)
		{
			s.Write(packet, 0, packet.Length);
			byte[] response = ReadPacket(s);
			if (response[0] != 0xA0)
			{
				throw new IOException(string.Format("request 0x{0:X2} answered 0x{1:X2}", packet[0], response[0]));
			}
		}

		private static void Respond(Stream s, byte code)
		{
			s.Write(new byte[] { code, 0x00, 0x03 }, 0, 3);
		}

		/// <summary>
		/// Appends the Body (0x48) and End-of-Body (0x49) values; other headers are skipped by
		/// their encoding (top two bits: text and bytes carry a length, then 1 or 4 bytes).
		/// </summary>
		private static void AppendBody(byte[] packet, int offset, MemoryStream body)
		{
			while (offset < packet.Length)
			{
				byte id = packet[offset];
				int size = (id & 0xC0) == 0x80 ? 2 : (id & 0xC0) == 0xC0 ? 5 : (packet[offset + 1] << 8) | packet[offset + 2];
				if (id == 0x48 || id == 0x49)
				{
					body.Write(packet, offset + 3, size - 3);
				}
				offset += size;
			}
		}

		private static byte[] ReadPacket(Stream s)
		{
			byte[] head = ReadFully(s, 3);
			byte[] rest = ReadFully(s, ((head[1] << 8) | head[2]) - 3);
			byte[] packet = new byte[head.Length + rest.Length];
			head.CopyTo(packet, 0);
			rest.CopyTo(packet, 3);
			return packet;
		}

		private static byte[] ReadFully(Stream s, int len)
		{
			byte[] buf = new byte[len];
			for (int n = 0; n < len; )
			{
				int got = s.Read(buf, n, len - n);
				if (got <= 0)
				{
					throw new IOException("connection closed");
				}
				n += got;
			}
			return buf;
		}
	}
}
