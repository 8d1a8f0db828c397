using System.IO;

namespace Zentevik.LanmeBex.DataSDK.SCPLite
{
	/// <summary>
	/// The 16-byte SCP section header (CRC, section id, section length, section version, protocol
	/// version, 6 reserved bytes) that starts an SCPLite file; constructing it reads past it.
	/// </summary>
	internal class SCPLiteSectionHeader
	{
		public const int Size = 16;

		public SCPLiteSectionHeader(Stream s)
		{
			byte[] header = new byte[Size];
			int n = 0;
			while (n < Size)
			{
				int r = s.Read(header, n, Size - n);
				if (r <= 0)
				{
					throw new EndOfStreamException("while reading the SCPLite section header");
				}
				n += r;
			}
		}
	}
}
