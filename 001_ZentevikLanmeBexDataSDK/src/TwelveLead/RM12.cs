using System.Globalization;

namespace Zentevik.LanmeBex.DataSDK.TwelveLead
{
	internal class RM12
	{
		public RM12(CultureInfo locale) { throw new NotImplementedYetException(); }
	}
}
