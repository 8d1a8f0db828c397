namespace Zentevik.LanmeBex.DataSDK.Obex
{
    /// <summary>
    /// OBEX header ids; the top two bits of an id give the encoding of its value (0x40: byte
    /// sequence).
    /// </summary>
    internal enum HeaderType : byte
    {
        Body = 0x48,
        EndOfBody = 0x49,
    }
}
