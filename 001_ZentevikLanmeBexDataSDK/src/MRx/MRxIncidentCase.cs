namespace Zentevik.LanmeBex.DataSDK.MRx
{
	internal class MRxIncidentCase : IIncidentCase
	{
		public MRxIncidentCase(string hic_file) { throw new NotImplementedYetException(); }
	}
}
