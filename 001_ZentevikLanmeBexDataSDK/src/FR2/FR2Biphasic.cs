namespace Zentevik.LanmeBex.DataSDK.FR2
{
	internal class FR2Biphasic
	{
		public decimal AdultEnergyLU(int ohms) { throw new NotImplementedYetException(); }
		public decimal PediatricEnergyLU(int ohms) { throw new NotImplementedYetException(); }
	}
}
