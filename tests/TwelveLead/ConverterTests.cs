/*
 * Runs the 12-lead converter on encrypted files built by Doc12 in a per-test temporary folder and
 * checks its output at fixed byte offsets, read as big-endian 16-bit numbers and big-endian UTF-16
 * text. One test checks a full conversion field by field. Another checks that overlong text is cut
 * without shifting later fields. A theory maps each kind of input fault to the integer code the
 * converter returns, with 0 for success and for faults it tolerates.
 */
using System;
using System.IO;
using System.Text;
using WelriTra;
using Xunit;

namespace Zentevik.LanmeBex.DataSDK.Tests.TwelveLead
{
	public class ConverterTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so every test gets its own folder, which
		/// Dispose deletes with its contents.
		/// </summary>
		private readonly string mDir = Path.Combine(Path.GetTempPath(), "rosetta" + Guid.NewGuid().ToString("N"));

		public ConverterTests()
		{
			Directory.CreateDirectory(mDir);
		}

		public void Dispose()
		{
			Directory.Delete(mDir, true);
		}

		/// <summary>
		/// The cast to short sign-extends, so FF FF reads as -1, while 00 2D reads as 45.
		/// </summary>
		private static int Int16At(byte[] b, int offset)
		{
			return (short)((b[offset] << 8) | b[offset + 1]);
		}

		/// <summary>
		/// Each character takes two bytes, so n_chars characters span 2 * n_chars bytes.
		/// </summary>
		private static string TextAt(byte[] b, int offset, int n_chars)
		{
			return Encoding.BigEndianUnicode.GetString(b, offset, 2 * n_chars);
		}

		[Fact]
		public void ConvertsEncrypted12LeadFileToRosetta()
		{
			string source = Path.Combine(mDir, "ecg.xml");
			string destination = Path.Combine(mDir, "ecg.ros");
			Doc12.WriteEncrypted(source, Doc12.Build());

			int code = new ZentevikRosettaConverter().ConvertZentevikEncrypted12Lead(source, destination);

			Assert.Equal(0, code);
			byte[] r = File.ReadAllBytes(destination);
			Assert.Equal(new byte[] { 0, 1 }, new[] { r[0], r[1] });
			// Institution name and id are joined as name(id).
			Assert.Equal("City(7)", TextAt(r, 2, 7));
			Assert.Equal("PH100B", TextAt(r, 84, 6));
			Assert.Equal("P-1", TextAt(r, 168, 3));
			Assert.Equal("INC-9", TextAt(r, 202, 5));
			Assert.Equal("Smith", TextAt(r, 236, 5));
			Assert.Equal(45, Int16At(r, 334));
			Assert.Equal("years", TextAt(r, 336, 5));
			Assert.Equal("MALE", TextAt(r, 360, 4));
			Assert.Equal("~ 0.15 Hz - 40 Hz", TextAt(r, 384, 17));
			// HR, PR, QRS, QT, QTc, P axis; the indeterminate QRS axis is marked invalid; T axis.
			Assert.Equal(new[] { 72, 160, 90, 380, 410, 60, 0x7ff8, 45 },
				new[] { Int16At(r, 424), Int16At(r, 426), Int16At(r, 428), Int16At(r, 430), Int16At(r, 432), Int16At(r, 434), Int16At(r, 436), Int16At(r, 438) });
			Assert.Equal(2, Int16At(r, 440));
			// Left and right statements share one 81-character line: 12 characters of text, 62
			// dots, then "Normal" and a null, 12 + 62 + 7 = 81.
			Assert.Equal("Sinus rhythm" + new string('.', 81 - 19) + "Normal\0", TextAt(r, 442, 81));
			Assert.Equal("Abnormal ECG", TextAt(r, 2386, 12));
			// Lead names sit in 12-byte slots, so the twelfth lead starts 11 * 12 bytes later; a
			// one-letter name is null-padded.
			Assert.Equal("I\0", TextAt(r, 2488, 2));
			Assert.Equal("V6", TextAt(r, 2488 + 11 * 12, 2));
			// The rhythm leads come from the document's rhythmleads attribute.
			Assert.Equal("II", TextAt(r, 2632, 2));
			Assert.Equal("V1", TextAt(r, 2692, 2));
			// Channel 1 (II), sample 7, of the stored filtered waveforms.
			Assert.Equal(107, Int16At(r, 2856 + 2500 + 14));

			// The pace-pulse block is found from the end of the file by subtracting the fixed
			// trailing block sizes. It holds the count 2, the two start times 120 and 980, then 0.
			int pulses = r.Length - 1334 - 20 - 200 - 2;
			Assert.Equal("Paced", TextAt(r, pulses - 36, 5));
			Assert.Equal(new[] { 2, 120, 980, 0 }, new[] { Int16At(r, pulses), Int16At(r, pulses + 2), Int16At(r, pulses + 4), Int16At(r, pulses + 6) });
		}

		[Fact]
		public void TextLongerThanItsFieldIsCutAndLaterFieldsStayInPlace()
		{
			string source = Path.Combine(mDir, "ecg.xml");
			string destination = Path.Combine(mDir, "ecg.ros");
			// The 22-letter last name exceeds its field, which is 16 characters wide because the
			// next field starts 268 - 236 = 32 bytes later.
			Doc12.WriteEncrypted(source, Doc12.Build().Replace("John Smith", "John Abcdefghijklmnopqrstuv"));

			Assert.Equal(0, new ZentevikRosettaConverter().ConvertZentevikEncrypted12Lead(source, destination));

			byte[] r = File.ReadAllBytes(destination);
			Assert.Equal("Abcdefghijklmnop", TextAt(r, 236, 16));
			Assert.Equal("John\0", TextAt(r, 268, 5));
			Assert.Equal(45, Int16At(r, 334));
		}

		[Theory]
		[InlineData("missing file", 1)]
		[InlineData("no delimiter", 2)]
		[InlineData("no XML header", 3)]
		[InlineData("schema 1.05", 4)]
		[InlineData("age not a number", 6)]
		[InlineData("age without unit", 6)]
		[InlineData("pace pulse not a number", 10)]
		[InlineData("no incident id", 0)]
		[InlineData("non-ASCII header", 0)]
		public void EachInputFaultGivesItsErrorCode(string fault, int expected)
		{
			string source = Path.Combine(mDir, "ecg.xml");
			// Only the schema and age faults change the document through Build's parameters; the
			// others edit the built text or the file.
			string doc = Doc12.Build(fault == "schema 1.05" ? "1.05" : "1.04",
				fault == "age not a number" ? "<age unit=\"years\">abc</age>" : fault == "age without unit" ? "<age>45</age>" : Doc12.Age);
			if (fault == "pace pulse not a number")
				doc = doc.Replace("starttime=\"980\"", "starttime=\"x\"");
			if (fault == "no incident id")
				doc = doc.Replace("Incident Id", "Other");
			// For the missing-file case nothing is written, so the source path does not exist. The
			// header and delimiter are varied to test the file's outer framing.
			if (fault != "missing file")
				Doc12.WriteEncrypted(source, doc,
					header: fault == "no XML header" ? "<export/>\r\n"
						: fault == "non-ASCII header" ? "<?xml version=\"1.0\"?><export institution=\"Zürich\"/>\r\n" : "<?xml version=\"1.0\"?><export/>\r\n",
					delimiter: fault == "no delimiter" ? "\r\n" : "-- File Delimiter --\r\n");

			int code = new ZentevikRosettaConverter().ConvertZentevikEncrypted12Lead(source, Path.Combine(mDir, "ecg.ros"));

			Assert.Equal(expected, code);
		}
	}
}
