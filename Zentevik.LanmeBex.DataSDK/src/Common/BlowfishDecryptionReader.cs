/*
 * Decrypts the whole encrypted stream once, in the constructor, and then serves the plain bytes
 * from memory in order. Seeking, writing and setting Position are refused. The reader owns the
 * encrypted stream and disposes it along with itself.
 */
using System;
using System.IO;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;

namespace Zentevik.LanmeBex.DataSDK.Common
{
	/// <summary>
	/// Reads the plain text of a Blowfish-encrypted stream (ECB, PKCS#7 padding); Length is the
	/// plain text length without the padding.
	/// </summary>
	public class BlowfishDecryptionReader : Stream
	{
		private Stream mEncrypted;
		private byte[] mPlain;
		private long mPosition;

		public BlowfishDecryptionReader(byte[] key, Stream encrypted)
		{
			mEncrypted = encrypted;

			// The whole input is read before decrypting, because the padding can only be removed
			// once the last block is known.
			MemoryStream cipher_text = new MemoryStream();
			encrypted.CopyTo(cipher_text);

			PaddedBufferedBlockCipher cipher = new PaddedBufferedBlockCipher(new BlowfishEngine(), new Pkcs7Padding());
			cipher.Init(false, new KeyParameter(key));
			mPlain = cipher.DoFinal(cipher_text.ToArray());
		}

		public override bool CanRead
		{
			get { return true; }
		}

		public override bool CanSeek
		{
			get { return false; }
		}

		public override bool CanWrite
		{
			get { return false; }
		}

		public override long Length
		{
			get { return mPlain.Length; }
		}

		public override long Position
		{
			get { return mPosition; }
			set { throw new NotSupportedException(); }
		}

		public override void Flush()
		{
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			// Returns only what is left when count asks for more. With 10 bytes left and count 64,
			// n is 10; once everything is read, n is 0, which ends the stream for callers.
			int n = (int)Math.Min(count, mPlain.Length - mPosition);
			Array.Copy(mPlain, mPosition, buffer, offset, n);
			mPosition += n;
			return n;
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			throw new NotSupportedException();
		}

		public override void SetLength(long value)
		{
			throw new NotSupportedException();
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			throw new NotSupportedException();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				mEncrypted.Dispose();
			base.Dispose(disposing);
		}
	}
}
