namespace Zentevik.LanmeBex.DataSDK.Obex
{
    /// <summary>
    /// A Put request; the final packet of an object is Put_F.
    /// </summary>
    internal class PutPacket : RequestPacket
    {
        public PutPacket(bool final)
            : base(final ? ObexOpCode.Put_F : ObexOpCode.Put)
        {
        }
    }
}
