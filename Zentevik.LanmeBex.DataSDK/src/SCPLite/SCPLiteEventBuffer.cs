using System;
using System.IO;
using Zentevik.LanmeBex.DataSDK.Common;

namespace Zentevik.LanmeBex.DataSDK.SCPLite
{
	/// <summary>
	/// One event record of an SCPLite event file. On the stream each record is a big-endian 16-bit
	/// byte count followed by the record: bytes 0-1 event id, 2-3 flags, 4-7 time stamp in ms,
	/// then the event's data; all values are big-endian.
	/// </summary>
	internal class SCPLiteEventBuffer
	{
		private const int HeaderSize = 8;

		private ushort mEventId;
		private int mElapsedTime;
		private byte[] mData;

		/// <summary>
		/// Throws EndOfStreamException when the stream ends before a whole record.
		/// </summary>
		public SCPLiteEventBuffer(Stream s)
		{
			ushort n = BigEndian.ToUInt16(ReadRecordBytes(s, 2));
			if (n < HeaderSize)
			{
				throw new LanmeBexException("SCPLite event record of {0} bytes is shorter than its header", n);
			}
			byte[] record = ReadRecordBytes(s, n);
			int offset = 0;
			mEventId = BigEndian.ToUInt16(record, ref offset);
			offset += 2;	// flags (reserved)
			mElapsedTime = BigEndian.ToInt32(record, ref offset);
			mData = new byte[n - HeaderSize];
			Array.Copy(record, HeaderSize, mData, 0, mData.Length);
		}

		private static byte[] ReadRecordBytes(Stream s, int count)
		{
			byte[] buf = new byte[count];
			if (IoUtil.Read(s, buf) != count)
			{
				throw new EndOfStreamException("while reading an SCPLite event record");
			}
			return buf;
		}

		public ushort EventId
		{
			get { return mEventId; }
		}

		/// <summary>
		/// Time of the event in ms from the incident's start.
		/// </summary>
		public int ElapsedTime
		{
			get { return mElapsedTime; }
		}

		/// <summary>
		/// The event's data, the record bytes after its header.
		/// </summary>
		public byte[] GetData()
		{
			return (byte[])mData.Clone();
		}

		// Value positions are 1-based within the data: position 1 is record byte 8.

		public byte GetValueAt(int index, out byte value)
		{
			value = mData[index - 1];
			return value;
		}

		public short GetValueAt(int index, out short value)
		{
			int offset = index - 1;
			value = BigEndian.ToInt16(mData, ref offset);
			return value;
		}

		public int GetValueAt(int index, out int value)
		{
			int offset = index - 1;
			value = BigEndian.ToInt32(mData, ref offset);
			return value;
		}

		/// <summary>
		/// Reads a zero-terminated string, or up to the end of the data; returns the position after it.
		/// </summary>
		public int GetValueAt(int index, out string value)
		{
			int start = index - 1;
			int end = start;
			while (end < mData.Length && mData[end] != 0) end++;
			value = AsciiEncoderUtil.GetStringNoNullCharTrimmed(mData, start, end - start);
			return end + 2;
		}

		/// <summary>
		/// Reads length bytes; returns the position after them.
		/// </summary>
		public int GetValueAt(int index, short length, out byte[] value)
		{
			value = new byte[length];
			Array.Copy(mData, index - 1, value, 0, length);
			return index + length;
		}
	}
}
