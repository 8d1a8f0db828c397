using System;
using System.IO;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
	internal class TimFile
	{
		public TimFile(Stream s) { throw new NotImplementedYetException(); }
		public DateTime IncidentStartTime { get; }
	}
}
