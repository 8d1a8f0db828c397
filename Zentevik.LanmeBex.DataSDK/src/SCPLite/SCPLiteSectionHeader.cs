using System.IO;
using Zentevik.LanmeBex.DataSDK.Common;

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
			if (IoUtil.Read(s, new byte[Size]) != Size)
			{
				throw new EndOfStreamException("while reading the SCPLite section header");
			}
		}
	}
}
