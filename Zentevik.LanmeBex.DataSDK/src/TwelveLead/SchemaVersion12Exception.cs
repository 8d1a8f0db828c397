namespace Zentevik.LanmeBex.DataSDK.TwelveLead
{
    /// <summary>
    /// The 12-lead document is of a schema version that the reader does not handle.
    /// </summary>
    internal class SchemaVersion12Exception : LanmeBexException
    {
        public SchemaVersion12Exception(string format, params object[] args) : base(format, args)
        {
        }
    }
}
