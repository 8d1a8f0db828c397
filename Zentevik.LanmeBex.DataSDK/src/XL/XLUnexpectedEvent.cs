namespace Zentevik.LanmeBex.DataSDK.XL
{
	using Zentevik.LanmeBex.DataSDK.Common;
	using Zentevik.LanmeBex.DataSDK.Impl;
	using Zentevik.LanmeBex.DataSDK.SCPLite;

	/// <summary>
	/// a monitor event that admits to being an event that is known for the XL device
	/// </summary>
	internal class XLUnexpectedEvent : UnknownEvent
	{
		/// <summary>
		/// Includes both the raw id and its lookup result so unsupported ids can be identified in
		/// the event text.
		/// </summary>
		public XLUnexpectedEvent(ushort ev_id) : base (string.Format("Unexpected XL event, id={0}({1})", ev_id, EvLut.lookup(ev_id)))
		{
		}
	}
}
