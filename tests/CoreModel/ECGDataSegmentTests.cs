/*
 * xUnit tests of ECGDataSegment sample reading and of ECG200Filter windowing. ByteSegment serves a
 * byte array through a freshly opened deflate stream, so GetData is tested over a source that
 * cannot seek, with a file offset, sample width and byte order chosen per test.
 */
using System;
using System.IO;
using System.IO.Compression;
using Xunit;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.Tests.CoreModel
{
	public class ECGDataSegmentTests
	{
		/// <summary>
		/// A segment over bytes served, like an archive member, by a stream that cannot seek.
		/// </summary>
		private class ByteSegment : ECGDataSegment
		{
			private readonly byte[] mCompressed;

			/// <summary>
			/// The bytes are compressed once here, so each DataStream read can decompress them from
			/// the start.
			/// </summary>
			public ByteSegment(byte[] file, int file_offset, int bits, bool big_endian, int rate = 200) : base((IncidentCase)null)
			{
				MemoryStream packed = new MemoryStream();
				using (DeflateStream d = new DeflateStream(packed, CompressionMode.Compress))
				{
					d.Write(file, 0, file.Length);
				}
				mCompressed = packed.ToArray();
				mFileOffset = file_offset;
				mBitsPerSample = bits;
				mBigEndian = big_endian;
				mSampleRate = rate;
				mStartTime = 1000;
				// Sample count from the bytes after the offset, e.g. 6 bytes at 16 bits gives 3.
				mNSamples = (file.Length - file_offset) * 8 / bits;
			}

			protected override Stream DataStream
			{
				// A new stream on every get, so every read starts at the file's first byte.
				get { return new DeflateStream(new MemoryStream(mCompressed), CompressionMode.Decompress); }
			}
		}

		[Theory]
		[InlineData(8, false, new byte[] { 0x7F, 0x80, 0xFF, 0x05 }, new[] { -128, -1 })]
		[InlineData(16, true, new byte[] { 0, 0, 0x01, 0x02, 0xFF, 0xFE, 0, 0 }, new[] { 258, -2 })]
		[InlineData(16, false, new byte[] { 0, 0, 0x02, 0x01, 0xFE, 0xFF, 0, 0 }, new[] { 258, -2 })]
		[InlineData(32, true, new byte[] { 0, 0, 0, 0, 0x80, 0, 0, 0, 0, 0, 0x01, 0x00, 9, 9, 9, 9 }, new[] { int.MinValue, 256 })]
		[InlineData(32, false, new byte[] { 0, 0, 0, 0, 0, 0, 0, 0x80, 0x00, 0x01, 0, 0, 9, 9, 9, 9 }, new[] { int.MinValue, 256 })]
		public void SamplesAreDecodedSignedInTheirByteOrderFromTheFileOffset(int bits, bool big_endian, byte[] body, int[] expected)
		{
			// Three leading bytes that must be skipped by the file offset.
			byte[] file = new byte[3 + body.Length];
			body.CopyTo(file, 3);
			IECGDataSegment seg = new ByteSegment(file, 3, bits, big_endian);

			// Reading from sample 1 skips the first sample of each body, e.g. for 8 bits 0x7F is
			// skipped and 0x80, 0xFF give -128 and -1.
			int n = seg.GetData(1, 2, out int[] data);

			Assert.Equal(2, n);
			Assert.Equal(expected, data);
		}

		[Fact]
		public void ReadsPastTheEndAreCutAndEndTimeFollowsTheRate()
		{
			// Three 16-bit big-endian samples, 1, 2 and 3, at 250 Hz.
			IECGDataSegment seg = new ByteSegment(new byte[] { 0, 1, 0, 2, 0, 3 }, 0, 16, true, 250);

			// Asking for 10 samples from sample 2 gets only the last one.
			int n = seg.GetData(2, 10, out int[] data);

			Assert.Equal(1, n);
			Assert.Equal(3, data[0]);
			// Three samples at 250 Hz last 12 ms after the 1000 ms start.
			Assert.Equal(1000 + 12, seg.EndTime);
			// An offset equal to the sample count returns nothing.
			Assert.Equal(0, seg.GetData(3, 1, out data));
		}

		[Theory]
		[InlineData(-1, 1, 4, 0)]
		[InlineData(0, -1, 4, 0)]
		[InlineData(0, 3, 4, 2)]
		[InlineData(0, 1, 4, -1)]
		public void BadArgumentsAreRefused(int offset, int count, int buffer, int out_offset)
		{
			ECGDataSegment seg = new ByteSegment(new byte[8], 0, 16, true);
			int[] data = new int[buffer];

			// Refused are a negative offset, a negative count, a negative output offset, and 3
			// samples at output offset 2 in a buffer of 4.
			Assert.ThrowsAny<ArgumentException>(() => seg.GetData(offset, count, ref data, out_offset));
		}

		[Fact]
		public void FilteringAWindowGivesTheSamePartOfTheWholeFilteredRecord()
		{
			// What FR2ECGDataSegment and HS1ECGDataSegment do with their raw samples.
			int[] raw = new int[600];
			for (int i = 0; i < raw.Length; i++)
			{
				// A 4-sample pulse of +300 every 40 samples, on a baseline that rises by one every
				// three samples.
				raw[i] = 500 + (i % 40 < 4 ? 300 : 0) + i / 3;
			}
			Func<int, int, int[]> filtered = (offset, count) =>
			{
				// The bracket widens the requested window into the raw range the filter needs and
				// says which part of the filtered output is wanted.
				ECG200Filter.GetDataBracket(raw.Length, offset, count, out int fetch_offset, out int fetch_count, out int filter_offset, out int filter_count);
				int[] fetched = new int[fetch_count];
				Array.Copy(raw, fetch_offset, fetched, 0, fetch_count);
				int[] data = new int[count];
				// Apply returns count cut at the record's end, e.g. 30 from sample 590 gives 10.
				Assert.Equal(Math.Min(count, raw.Length - offset), ECG200Filter.Apply(fetched, fetch_count, filter_offset, filter_count, data, 0));
				return data;
			};

			int[] whole = filtered(0, raw.Length);
			int[] window = filtered(250, 40);

			Assert.Equal(new ArraySegment<int>(whole, 250, 40), window);
			// The drift is gone: between beats the output sits just under zero (the beats lift the mean).
			Assert.InRange(whole[330], -40, -20);
			Assert.InRange(whole[530], -40, -20);
			// Element 9 of that shortened window is the last sample, 599.
			Assert.Equal(whole[599], filtered(590, 30)[9]);
		}
	}
}
