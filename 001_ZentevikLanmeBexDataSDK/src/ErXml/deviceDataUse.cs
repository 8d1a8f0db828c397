using System;

namespace Zentevik.LanmeBex.DataSDK.ErXml
{
	public class deviceDataUse
	{
		public string id;
		public DateTime realStartTime;
		public string referenceID;
		public string institutionName;
	}
}
