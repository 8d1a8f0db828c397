namespace Zentevik.LanmeBex.DataSDK.Obex
{
    /// <summary>
    /// The last chunk of an object's body (header id 0x49).
    /// </summary>
    internal class EndOfBodyHeader : Header
    {
        public EndOfBodyHeader(byte[] value)
            : base((byte)HeaderType.EndOfBody, value)
        {
        }

        public byte[] Value
        {
            get
            {
                return Data;
            }
        }
    }
}
