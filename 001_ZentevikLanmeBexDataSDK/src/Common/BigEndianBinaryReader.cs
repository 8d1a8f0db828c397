using System.IO;

namespace Zentevik.LanmeBex.DataSDK.Common
{
	public class BigEndianBinaryReader : BinaryReader
	{
		public BigEndianBinaryReader(Stream s) : base(s) { }
	}
}
