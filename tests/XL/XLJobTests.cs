/*
 * Writes an XL recording with and without its index file, then finds, imports and opens it through
 * XLFiles. It checks the case fields, the three events and the single ECG segment written. Without
 * an index the opened model name differs from the one written.
 */
using System;
using System.Linq;
using System.Text;
using Xunit;

namespace Zentevik.LanmeBex.DataSDK.Tests.XL
{
	/// <summary>
	/// Find, import and open XL recordings as a caller of the SDK does.
	/// </summary>
	public class XLJobTests
	{
		private static void AssertOpened(IIncidentCase c, string model)
		{
			// The case id joins serial number and incident number with a dash.
			Assert.Equal("SN1-7", c.IncidentCaseId);
			Assert.Equal(model, c.DeviceInfo.Model);
			Assert.Equal("SN1", c.DeviceInfo.SerialNumber);
			Assert.Equal(new DateTime(2019, 3, 4, 5, 6, 7), c.StartTime);

			Assert.Equal(new[] { MonitorEventType.ecgSegmentStart, MonitorEventType.Shock, MonitorEventType.mark },
				c.Events.Select(e => e.TypeOfEvent).ToArray());
			Assert.All(c.Events, e => Assert.False(string.IsNullOrEmpty(e.Caption)));
			Assert.Contains("Hello", c.Events[2].Caption);
			// The mark event sits 2000 ms into the recording, two seconds after its start time.
			Assert.Equal(new DateTime(2019, 3, 4, 5, 6, 9), c.Events[2].Timestamp);

			IECGDataSegment seg = c.ECGDataSegments.Single();
			int[] samples;
			// GetData returns how many samples it delivered.
			Assert.Equal(4, seg.GetData(0, 4, out samples));
			Assert.Equal(new[] { 10, -20, 30, -40 }, samples);
			Assert.Equal(2, seg.LeadID);
			Assert.Equal(1000, seg.StartTime);
		}

		private static byte[][] Events()
		{
			// The mark data is two zero bytes, a length byte, then the text.
			byte[] mark = Encoding.ASCII.GetBytes("Hello");
			return new[] { XLFiles.Sos(1000, 0, 2, 0), XLFiles.Shock(1500, 150, 80),
				XLFiles.Event(21, 2000, new byte[] { 0, 0, (byte)mark.Length }.Concat(mark).ToArray()) };
		}

		[Fact]
		public void S00RecordingIsFoundImportedAndOpened()
		{
			using (XLFiles files = new XLFiles())
			{
				files.Write("inc1", "Heartstream XL", true, XLFiles.Samples(10, -20, 30, -40), Events());

				AssertOpened(files.ImportAndOpen(), "Heartstream XL");
			}
		}

		[Fact]
		public void LoneS01RecordingIsFoundImportedAndOpened()
		{
			using (XLFiles files = new XLFiles())
			{
				files.Write("inc2", "Semi-AED", false, XLFiles.Samples(10, -20, 30, -40), Events());

				// The model written is replaced by another model name when the recording is opened
				// without an index.
				AssertOpened(files.ImportAndOpen(), "Heartstream XLT");
			}
		}
	}
}
