using Zentevik.LanmeBex.DataSDK.HS1;

namespace Zentevik.LanmeBex.DataSDK.FR2
{
	/// <summary>
	/// Delivered energy of the FR2 biphasic shock by patient impedance, from the device's published
	/// figures: 150 J nominal for adults, 50 J nominal with pediatric pads.
	/// </summary>
	internal class FR2Biphasic : HS1Biphasic
	{
		public FR2Biphasic()
			: base(new decimal[] { 128, 150, 155, 157, 159, 160, 158 }, new decimal[] { 43, 50, 51, 52, 53, 53, 52 })
		{
		}
	}
}
