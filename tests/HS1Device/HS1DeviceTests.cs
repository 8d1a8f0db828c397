/*
 * Exercises HS1-family device communication: a G5 configuration read, changed, written and read
 * again through DeviceStandIn; a read with no device; ReplyWaiter timeouts and reply matching; and
 * which configuration class a file's UNIT_CONFIG record size selects. Tests that reach
 * HS1ObexServer run their body in a separate app domain through
 * DeviceTestSettings.RunInDeviceDomain, which supplies the ports that the body reads back with
 * Port.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;

using HS1DeviceStandIn;
using Xunit;
using Zentevik.LanmeBex.DataSDK.HS1;
using Zentevik.LanmeBex.DataSDK.Impl;
using Zentevik.LanmeBex.DataSDK.IrDA;
using Zentevik.LanmeBex.DataSDK.Obex;

namespace Zentevik.LanmeBex.DataSDK.Tests.HS1Device
{
	public class HS1DeviceTests
	{
		[Fact]
		public void G5ConfigurationReadChangedWrittenAndReadBackThroughTheStandIn()
		{
			DeviceTestSettings.RunInDeviceDomain(RoundTrip);
		}

		private static void RoundTrip()
		{
			// DeviceStandIn listens on the same ports written into this domain's .config.
			DeviceStandIn device = new DeviceStandIn(DeviceTestSettings.Port("HS1Port"), DeviceTestSettings.Port("CRPort"));
			device.Start();
			try
			{
				BrightG5Device g5 = new BrightG5Device();
				G5Configuration config;
				Assert.Equal(CommErrorCode.SUCCESS, g5.GetDeviceConfiguration(out config));
				// The first read gives VOL_1 and SHOCK_INTERVAL_1, so the changes below can be
				// seen.
				Assert.Equal(SpeakerVolumeType.VOL_1, config.SpeakerVolume);
				Assert.Equal(ShockSeriesIntervalType.SHOCK_INTERVAL_1, config.ShockSeriesInterval);

				config.SpeakerVolume = SpeakerVolumeType.VOL_6;
				config.CprAdultVentilationPrompt = CprVentPromptType.CPR_PROMPT_30_2;
				config.ExtendedSetting = 0x1234;
				Assert.Equal(CommErrorCode.SUCCESS, g5.SetDeviceConfiguration(config));

				G5Configuration again;
				Assert.Equal(CommErrorCode.SUCCESS, g5.GetDeviceConfiguration(out again));
				Assert.Equal(SpeakerVolumeType.VOL_6, again.SpeakerVolume);
				Assert.Equal(CprVentPromptType.CPR_PROMPT_30_2, again.CprAdultVentilationPrompt);
				Assert.Equal(0x1234, again.ExtendedSetting);
				// Equal serialized bytes show that every field came back unchanged, not just the
				// ones set.
				Assert.Equal(config.Serialize(), again.Serialize());
			}
			finally
			{
				// Stopped in finally, so DeviceStandIn does not outlive a failed assertion.
				device.Stop();
			}
		}

		[Fact]
		public void NoDeviceGivesCommError()
		{
			DeviceTestSettings.RunInDeviceDomain(NoDevice);
		}

		private static void NoDevice()
		{
			HS1ConfigurationBase config;
			// No DeviceStandIn is started in this domain, so the read fails with COMM_ERROR and
			// leaves config null.
			Assert.Equal(CommErrorCode.COMM_ERROR, new HS1aDevice().GetConfigurationFromDevice(out config));
			Assert.Null(config);
		}

		[Fact]
		public void ReplyWaiterTimesOut()
		{
			// No reply is handed to the waiter, so Wait(200) returns null and records
			// RequestTimeOut.
			using (HS1ObexServer.ReplyWaiter waiter = new HS1ObexServer.ReplyWaiter(new IPEndPoint(IPAddress.Loopback, 47101), 5))
			{
				Assert.Null(waiter.Wait(200));
				Assert.Equal(ResponseCode.RequestTimeOut, waiter.LastResponseCode);
			}
		}

		[Theory]
		[InlineData("127.0.0.1", 5, true)]   // same device, from another port
		[InlineData("127.0.0.1", 6, false)]  // another correlator
		[InlineData("127.0.0.2", 5, false)]  // another device
		[InlineData("12-34-56-78", 5, true)] // an IrDA device answering a request sent to the all-zero id
		public void ReplyMatchesItsWaiterOnceByDeviceAndCorrelator(string from, int correlator, bool match)
		{
			bool irda = from.Contains("-");
			EndPoint peer = irda ? (EndPoint)new IrDAEndPoint(from.Split('-').Select(h => Convert.ToByte(h, 16)).ToArray(), "HS_OBEX")
				: new IPEndPoint(IPAddress.Parse(from), 40000);
			EndPoint request_ep = irda ? (EndPoint)new IrDAEndPoint(new IrDADeviceID().ID, "HS_OBEX") : new IPEndPoint(IPAddress.Loopback, 47101);
			byte[] data = { 1 };
			using (HS1ObexServer.ReplyWaiter waiter = new HS1ObexServer.ReplyWaiter(request_ep, 5))
			{
				// A reply matches only when its device and correlator fit the request; the port
				// may differ.
				Assert.Equal(match, waiter.IsWaitingFor(peer, (ushort)correlator, data));
				if (match)
				{
					Assert.Same(data, waiter.Wait(1000));
					// Once matched and taken, the same reply no longer matches.
					Assert.False(waiter.IsWaitingFor(peer, (ushort)correlator, data));
				}
			}
		}

		[Theory]
		[InlineData(22, typeof(HS1Configuration))]
		[InlineData(26, typeof(FRxConfiguration))]
		[InlineData(28, typeof(G5Configuration))]
		[InlineData(24, null)]
		public void ConfigurationTypeFollowsItsSizeAndOtherSizesAreRefused(int size, Type type)
		{
			MemoryStream s = new MemoryStream();
			new FileHeader(HS1ConfigurationDataFile.FileID).Serialize(s);
			new DeviceInfoRecord().Serialize(s);
			// The file is a header, a device info record and one UNIT_CONFIG record of size zero
			// bytes.
			new RecordHeader(CdrSystemEventType.UNIT_CONFIG, (ushort)size).Serialize(s);
			s.Write(new byte[size], 0, size);
			byte[] file = s.ToArray();
			int offset = 0;

			if (type == null)
			{
				// Size 24 fits none of the three layouts and is refused.
				Assert.Throws<DeserializationException>(() => new HS1ConfigurationDataFile(file, ref offset));
				return;
			}
			Assert.IsType(type, new HS1ConfigurationDataFile(file, ref offset).ConfigurationData);
			// A known size is read through to the end of the file.
			Assert.Equal(file.Length, offset);
		}
	}
}
