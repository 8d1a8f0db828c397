/*
 * The four overridden integer reads take their bytes with ReadBytes and assemble them through
 * BigEndian. Every other read keeps BinaryReader's own byte order.
 */
using System;
using System.IO;

namespace Zentevik.LanmeBex.DataSDK.Common
{
	/// <summary>
	/// A BinaryReader that reads multi-byte integers most significant byte first.
	/// </summary>
	public class BigEndianBinaryReader : BinaryReader
	{
		public BigEndianBinaryReader(Stream s) : base(s) { }

		public override short ReadInt16()
		{
			return (short)ReadUInt16();
		}

		public override ushort ReadUInt16()
		{
			int offset = 0;
			return BigEndian.ToUInt16(ReadExactly(2), ref offset);
		}

		public override int ReadInt32()
		{
			return (int)ReadUInt32();
		}

		public override uint ReadUInt32()
		{
			int offset = 0;
			return BigEndian.ToUInt32(ReadExactly(4), ref offset);
		}

		/// <summary>
		/// ReadBytes returns fewer bytes at the end of the stream rather than failing, so a short
		/// read throws here instead of being indexed past its end.
		/// </summary>
		private byte[] ReadExactly(int count)
		{
			byte[] buf = ReadBytes(count);
			if (buf.Length != count)
			{
				throw new EndOfStreamException();
			}
			return buf;
		}
	}
}
