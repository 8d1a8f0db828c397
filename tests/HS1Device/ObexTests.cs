/*
 * Exercises the OBEX layer from single headers up to a whole session. Headers are encoded and
 * parsed back, malformed ones are refused, and packets are serialized and read back from an
 * in-memory transport. A 20000-byte put is sent over a loopback socket to a listener that
 * reassembles it. In that socket test the server callback writes the received body and first
 * opcode, and the client side reads them only after a ManualResetEvent set by the callback. The
 * client must connect, put and disconnect in that order, because the server expects exactly those
 * three requests.
 */
using System.Linq;
using System.Net;
using System.Threading;

using Xunit;
using Zentevik.LanmeBex.DataSDK.Net;
using Zentevik.LanmeBex.DataSDK.Obex;
using static Zentevik.LanmeBex.DataSDK.Tests.HS1Device.DeviceTestSettings;

namespace Zentevik.LanmeBex.DataSDK.Tests.HS1Device
{
	public class ObexTests
	{
		/// <summary>
		/// The top two bits of the id pick the encoding: 00 is Unicode text and 01 is a byte
		/// sequence, both with a 2-byte length that counts the 3-byte prefix, so 0x48 with two
		/// bytes gives 0005. 10 is a 1-byte quantity and 11 a 4-byte quantity, neither with a
		/// length.
		/// </summary>
		[Theory]
		[InlineData(0x48, "0102", "4800050102")]          // byte sequence: length counts id and length
		[InlineData(0x01, "00410000", "01000700410000")]  // Unicode text, same length rule
		[InlineData(0x93, "07", "9307")]                  // 1-byte quantity, no length
		[InlineData(0xC3, "00000100", "C300000100")]      // 4-byte quantity, no length
		public void HeaderEncodingFollowsTheTopTwoBitsOfItsId(byte id, string value, string wire)
		{
			System.IO.MemoryStream s = new System.IO.MemoryStream();
			new Header(id, Bytes(value)).Serialize(s);
			Assert.Equal(wire, Hex(s.ToArray()));

			// The extra FF byte lies past the limit given to Deserialize, so the parser must stop
			// at the limit and leave offset exactly at the header's end.
			byte[] buf = Bytes(wire + "FF");
			int offset = 0;
			Header back = Header.Deserialize(buf, ref offset, buf.Length - 1);
			Assert.Equal(id, back.HeaderId);
			Assert.Equal(value, Hex(back.Data));
			Assert.Equal(buf.Length - 1, offset);
		}

		[Theory]
		[InlineData("4800")]        // length cut off
		[InlineData("480002")]      // length below its own 3 bytes
		[InlineData("480006AABB")]  // value runs past the packet
		[InlineData("C30000")]      // 4-byte quantity cut off
		public void MalformedHeaderIsRefused(string wire)
		{
			byte[] buf = Bytes(wire);
			int offset = 0;
			// The limit is the whole buffer, so each refusal must come from the header's own
			// bytes.
			Assert.Throws<ObexSerializationException>(() => Header.Deserialize(buf, ref offset, buf.Length));
		}

		[Fact]
		public void PacketsCarryTheirLengthConnectFieldsAndFinalBit()
		{
			PutPacket put = new PutPacket(true);
			put.Headers.Add(new EndOfBodyHeader(new byte[] { 1, 2 }));
			// Connect is opcode 80, length 0007, version 10, flags 00, then max packet 2000. A
			// final put with an end-of-body header (49) of two bytes has length 3 + 5 = 8. A
			// non-final put carries only its opcode 02 and length 0003.
			Assert.Equal("80000710002000", Hex(new ConnectPacket(0x2000).Serialize()));
			Assert.Equal("A0000710002000", Hex(new ConnectResponsePacket(ResponseCode.OK).Serialize()));
			Assert.Equal("8200084900050102", Hex(put.Serialize()));
			Assert.Equal("020003", Hex(new PutPacket(false).Serialize()));

			// Each Receive takes the next queued packet, so after the three queued packets the
			// fourth call finds nothing and must throw.
			MemoryTransport t = new MemoryTransport(new ConnectPacket(0x1234), put, new RequestPacket(ObexOpCode.Disconnect));
			Assert.Equal(0x1234, ((ConnectPacket)RequestPacket.Receive(t)).MaxPacketLength);
			RequestPacket req = RequestPacket.Receive(t);
			Assert.IsType<PutPacket>(req);
			Assert.Equal(ObexOpCode.Put_F, req.OpCode);
			Header body = req.Headers.Select(HeaderSelector.Selector((byte)HeaderType.EndOfBody)).Single();
			Assert.Equal("0102", Hex(((EndOfBodyHeader)body).Value));
			Assert.Equal(ObexOpCode.Disconnect, RequestPacket.Receive(t).OpCode);
			Assert.Throws<ObexException>(() => RequestPacket.Receive(t));
		}

		[Fact]
		public void MultiPacketPutIsAssembledByTheServer()
		{
			// The i * 7 pattern makes any reordered or lost chunk show in the comparison; the
			// first opcode being the non-final Put proves the client split the body.
			byte[] body = new byte[20000];
			for (int i = 0; i < body.Length; i++)
				body[i] = (byte)(i * 7);
			byte[] received = null;
			ObexOpCode first = 0;
			ManualResetEvent done = new ManualResetEvent(false);
			int port = FreePort();

			ObexAsyncListener listener = new ObexAsyncListener(new IPEndPoint(IPAddress.Loopback, port));
			listener.Start(delegate(ObexAsyncListener l, ServerSideConnection conn)
			{
				using (conn)
				{
					// The server answers connect, put and disconnect in the order the client sends
					// them; a different client sequence would leave it blocked.
					conn.ReceiveRequest();
					conn.SendPacket(new ConnectResponsePacket(ResponseCode.OK));
					RequestPacket put = conn.ReceiveRequest();
					first = put.OpCode;
					received = conn.ContinuePutResponse((PutPacket)put);
					conn.ReceiveRequest();
					conn.SendResponse(ResponseCode.OK);
				}
				// done is set only after the using block has disposed the connection.
				done.Set();
			});
			try
			{
				using (ClientSideConnection client = new ClientSideConnection(new SocketTransport(new IPEndPoint(IPAddress.Loopback, port), 5000)))
				{
					Assert.Equal(ResponseCode.OK, client.Connect());
					Assert.Equal(ResponseCode.OK, client.Put(body));
					Assert.Equal(ResponseCode.OK, client.Disconnect());
				}
				// received and first are written by the server callback, so they are read only
				// after it signals, with a 5-second limit.
				Assert.True(done.WaitOne(5000));
				Assert.Equal(ObexOpCode.Put, first);
				Assert.Equal(body, received);
			}
			finally
			{
				// Stopping in finally keeps the port from staying open when an assertion fails.
				listener.Stop();
			}
		}

		[Fact]
		public void AbortedPutGivesNoBody()
		{
			// A non-final put followed by an Abort: the server first answers 900003 (Continue for
			// the put), then A00003 (OK for the abort), and returns no body.
			PutPacket first = new PutPacket(false);
			first.Headers.Add(new Header((byte)HeaderType.Body, new byte[] { 1 }));
			MemoryTransport t = new MemoryTransport(new RequestPacket(ObexOpCode.Abort));

			Assert.Null(new ServerSideConnection(t).ContinuePutResponse(first));
			Assert.Equal("900003A00003", Hex(t.Output.ToArray()));
		}
	}
}
