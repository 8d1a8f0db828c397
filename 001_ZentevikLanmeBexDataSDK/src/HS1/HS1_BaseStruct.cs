namespace Zentevik.LanmeBex.DataSDK.HS1
{
	internal abstract class HS1_BaseStruct
	{
		protected void CheckDataLength(int length, byte[] ev_data) { throw new NotImplementedYetException(); }
		protected HS1EventTypes DecodeEventName(byte[] ev_data) { throw new NotImplementedYetException(); }
	}
}
