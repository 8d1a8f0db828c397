namespace Zentevik.LanmeBex.DataSDK.ErXml
{
	public class SerializationPassThruEventParams
	{
		public void Add(eventListEvtParam[] parameters) { throw new NotImplementedYetException(); }
		public void Remove(MeasurementType type) { throw new NotImplementedYetException(); }
	}
}
