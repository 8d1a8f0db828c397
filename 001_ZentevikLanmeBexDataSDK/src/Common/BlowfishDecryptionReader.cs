using System.IO;

namespace Zentevik.LanmeBex.DataSDK.Common
{
	public class BlowfishDecryptionReader : Stream
	{
		public BlowfishDecryptionReader(byte[] key, Stream encrypted) { throw new NotImplementedYetException(); }
		public override bool CanRead { get; }
		public override bool CanSeek { get; }
		public override bool CanWrite { get; }
		public override long Length { get; }
		public override long Position { get; set; }
		public override void Flush() { throw new NotImplementedYetException(); }
		public override int Read(byte[] buffer, int offset, int count) { throw new NotImplementedYetException(); }
		public override long Seek(long offset, SeekOrigin origin) { throw new NotImplementedYetException(); }
		public override void SetLength(long value) { throw new NotImplementedYetException(); }
		public override void Write(byte[] buffer, int offset, int count) { throw new NotImplementedYetException(); }
	}
}
