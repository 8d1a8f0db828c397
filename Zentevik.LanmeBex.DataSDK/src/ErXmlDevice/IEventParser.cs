using System;
using Zentevik.LanmeBex.DataSDK.ErXml;

namespace Zentevik.LanmeBex.DataSDK.ErXmlDevice
{
	/// <summary>
	/// Turns the evt and vs elements of a device's event file into events and trends.
	/// </summary>
	public interface IEventParser
	{
		/// <summary>
		/// The event of evt, timed from epoch, or null when the device keeps no event of it.
		/// </summary>
		IMonitorEvent DecodeEvent(DateTime epoch, eventListEvt evt);

		/// <summary>
		/// The trend reading of vs, timed from epoch, or null when the device trends no such sign.
		/// </summary>
		ITrending DecodeVitalSign(DateTime epoch, TYPEVitalSign vs);
	}
}
