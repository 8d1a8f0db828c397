namespace Zentevik.LanmeBex.DataSDK.Impl
{
	internal class LeadChangeEvent : MonitorEvent
	{
		public LeadChangeEvent(int new_lead) { throw new NotImplementedYetException(); }
	}
}
