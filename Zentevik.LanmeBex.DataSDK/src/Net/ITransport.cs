namespace Zentevik.LanmeBex.DataSDK.Net
{
	/// <summary>
	/// Send and Receive take either a byte range or a stream; Receive returns an int count.
	/// </summary>
	interface ITransport
	{
		// The open/close methods are not in the interface to allow service (non-device)
		// specific parameters to this call (e.g. SVI vs. Orion HTTP
		// interface, URI, etc.)

		bool IsOpen { get;}
		void Close();
		void Send(byte[] buf, int offset, int len);
		void Send(System.IO.Stream data);
		int Receive(byte[] buf, int offset, int len);
		int Receive(System.IO.Stream data);
	}
}
