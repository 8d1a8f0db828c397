/*
 * Checks that BigEndian writes values most significant byte first and reads 32- and 16-bit values
 * back signed, moving the offset past the bytes read.
 */
using Xunit;
using Zentevik.LanmeBex.DataSDK.Common;

namespace Zentevik.LanmeBex.DataSDK.Tests.CoreModel
{
	public class BigEndianTests
	{
		[Theory]
		[InlineData(0x01020304, new byte[] { 1, 2, 3, 4 })]
		[InlineData(-2, new byte[] { 0xFF, 0xFF, 0xFF, 0xFE })]
		public void ValuesGoOutMostSignificantByteFirstAndComeBackWithTheirSign(int value, byte[] expected)
		{
			byte[] bytes = BigEndian.GetBytes((uint)value);
			// The short cast keeps only the low half, so 0x01020304 becomes 0x0304 and -2 stays
			// -2.
			byte[] low = BigEndian.GetBytes((short)value);
			int offset = 0;
			int low_offset = 0;

			Assert.Equal(expected, bytes);
			Assert.Equal(value, BigEndian.ToInt32(bytes, ref offset));
			Assert.Equal((short)value, BigEndian.ToInt16(low, ref low_offset));
			Assert.Equal(4, offset);
			Assert.Equal(2, low_offset);
		}
	}
}
