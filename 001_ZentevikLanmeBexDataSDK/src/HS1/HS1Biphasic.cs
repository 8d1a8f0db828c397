namespace Zentevik.LanmeBex.DataSDK.HS1
{
	internal class HS1Biphasic
	{
		public decimal AdultEnergyLU(int ohms) { throw new NotImplementedYetException(); }
		public decimal PediatricEnergyLU(int ohms) { throw new NotImplementedYetException(); }
	}
}
