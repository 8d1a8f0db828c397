namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// Outcome of an exchange with a device.
    /// </summary>
    public enum CommErrorCode
    {
        SUCCESS,
        /// <summary>
        /// The transport could not be opened or failed (no route, no IrDA, connection lost).
        /// </summary>
        COMM_ERROR,
        /// <summary>
        /// The device answered a Connect or Put with something other than OK.
        /// </summary>
        REQUEST_REFUSED,
        /// <summary>
        /// The device did not put the requested file back in time.
        /// </summary>
        TIMEOUT,
        /// <summary>
        /// The file the device put back could not be read.
        /// </summary>
        INVALID_DATA,
    }
}
