using System;
using System.Drawing;
using System.Linq;
using Xunit;
using Zentevik.LanmeBex.DataSDK.Tests.XL;

namespace Zentevik.LanmeBex.DataSDK.Tests.ECGStrip
{
	public class ECGStripTests
	{
		/// <summary>
		/// A segment on channel with no samples that carries its own hints: 5 mm/mV at 10 mm/s, 20 mm high.
		/// </summary>
		private sealed class HintedSegment : ECGRendering.RenderingHintsCF, IECGDataSegment
		{
			public HintedSegment(int channel) { ChannelID = channel; }
			public int ChannelID { get; }
			public int LeadID { get { return 2; } }
			public int StartTime { get { return 0; } }
			public int EndTime { get { return 0; } }
			public int SampleRate { get { return 200; } }
			public decimal LSBUnit { get { return 0.0025m; } }
			public int GetData(int offset, int count, out int[] data) { data = new int[0]; return 0; }
		}

		/// <summary>
		/// Whether a pixel within 0.3 mm of the point is blue (trace) or, with label, black; 10 pixels
		/// per mm. The grid is pink and events golden.
		/// </summary>
		private static bool IsInk(Bitmap bitmap, float x_mm, float y_mm, bool label = false)
		{
			for (int dx = -3; dx <= 3; dx++)
			{
				for (int dy = -3; dy <= 3; dy++)
				{
					Color c = bitmap.GetPixel((int)(x_mm * 10) + dx, (int)(y_mm * 10) + dy);
					if (c.R < 100 && c.G < 100 && (label ? c.B < 100 : c.B > 150))
					{
						return true;
					}
				}
			}
			return false;
		}

		[Fact]
		public void StoredCaseIsDrawnWithTheSamplesWhereTheyAre()
		{
			using (XLFiles files = new XLFiles())
			{
				// One second at +1 mV, then one at -1 mV, from 1000 ms on.
				short[] samples = Enumerable.Range(0, 400).Select(i => (short)(i < 200 ? 400 : -400)).ToArray();
				files.Write("inc1", "Heartstream XL", true, XLFiles.Samples(samples), XLFiles.Sos(1000, 0, 2, 0));
				IIncidentCase c = files.ImportAndOpen();

				using (ECGRendering.ECGStrip strip = new ECGRendering.ECGStrip(c.ECGDataSegments, c.Events, 0, new TimeRange(0, 4000), c.StartTime, new ECGRendering.SeparateSegments()))
				using (Bitmap bitmap = new Bitmap((int)(strip.SizeMM.Width * 10), (int)(strip.SizeMM.Height * 10)))
				{
					bitmap.SetResolution(254, 254);
					using (Graphics gc = Graphics.FromImage(bitmap))
					{
						gc.Clear(Color.White);
						strip.OnPaint(gc, new RectangleF(PointF.Empty, strip.SizeMM));
					}

					// The grid starts at (12, 2) mm, 40 ms per mm; +2 mV is its top and 10 mm is 1 mV.
					Func<int, float> x = ms => 12F + ms / 40F;
					Assert.True(IsInk(bitmap, x(1500), 12F));
					Assert.True(IsInk(bitmap, x(2500), 32F));
					Assert.False(IsInk(bitmap, x(2500), 12F));
					Assert.False(IsInk(bitmap, x(1500), 32F));
					Assert.False(IsInk(bitmap, x(500), 22F));
					Assert.False(IsInk(bitmap, x(3500), 22F));
					// The time label of second 1 is centred under its tick, 2 mm below the grid.
					Assert.True(IsInk(bitmap, x(1000), 44.5F, true));
				}
			}
		}

		/// <summary>
		/// With 40 ms per mm and 40 mm strips: margins of 2 mm, 10 mm of Y labels, 4 mm of time
		/// labels under each strip and 5 mm between strips.
		/// </summary>
		[Theory]
		[InlineData(-1, 0, 10000, 264, 48)]
		[InlineData(100, 0, 10000, 114, 146)]
		[InlineData(100, 1000, 9000, 114, 97)]
		[InlineData(100, 0, 100, 114, 48)]
		public void RangeIsCutIntoStripsOfTheLayoutLength(int strip_mm, int begin, int end, float width, float height)
		{
			using (ECGRendering.ECGStrip strip = new ECGRendering.ECGStrip(new ECGDataSegmentCollection(), new MonitorEventCollection(), 0,
				new TimeRange(begin, end), DateTime.Now, new ECGRendering.SeparateSegments(strip_mm)))
			{
				Assert.Equal(new SizeF(width, height), strip.SizeMM);
			}
		}

		[Theory]
		[InlineData(1, 114, 28)]
		[InlineData(0, 264, 48)]
		public void ChannelTakesTheHintsOfItsOwnSegment(int channel, float width, float height)
		{
			ECGDataSegmentCollection segments = new ECGDataSegmentCollection { new HintedSegment(1) };
			using (ECGRendering.ECGStrip strip = new ECGRendering.ECGStrip(segments, new MonitorEventCollection(), channel,
				new TimeRange(0, 10000), DateTime.Now, new ECGRendering.SeparateSegments()))
			{
				Assert.Equal(new SizeF(width, height), strip.SizeMM);
			}
		}
	}
}
