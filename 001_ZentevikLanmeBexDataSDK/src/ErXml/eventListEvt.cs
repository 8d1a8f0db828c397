using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.ErXml
{
	public class eventListEvt
	{
		public eventListEvtParam[] param;
		public Measurement GetMRxMeasurementParam(MeasurementType type) { throw new NotImplementedYetException(); }
	}
}
