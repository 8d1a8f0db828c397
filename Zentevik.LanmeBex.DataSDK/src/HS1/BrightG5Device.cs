using System;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
	/// <summary>
	/// This class represent a G5 and will be used to perform G5 specific operations
	/// on the G5 via the session which is a physical connection.
	/// </summary>
	public class BrightG5Device : FRxaDevice
	{
        /// <summary>
        /// Constructor
        /// </summary>
        public BrightG5Device(): base()
        {
        }

        /// <summary>
        /// Reads the configuration through the shared base call and hands it back as a
        /// G5Configuration; the out value is null on any failure code.
        /// </summary>
        public CommErrorCode GetDeviceConfiguration(out G5Configuration config_data)
        {
            HS1ConfigurationBase config;
            CommErrorCode ret_val = GetConfigurationFromDevice(out config);
            if( ret_val == CommErrorCode.SUCCESS)
            {
                // The "as" cast yields null, not an exception, when the device returned a
                // configuration that is not a G5Configuration, so SUCCESS can still come with a
                // null config_data.
                config_data = config as G5Configuration;
            }
            else
            {
                config_data = null;
            }
            return ret_val;
        }

        public CommErrorCode SetDeviceConfiguration(G5Configuration config_data)
        {
            return SetConfigurationToDevice(config_data);
        }

        /// <summary>
		/// Serial number for the device
		/// </summary>
		public override string SerialNumber
		{
			get
			{
				return base.SerialNumber;
			}
			set
			{
				// The serial number may be set only once; any second assignment throws, even with
				// the same value.
				if (mDeviceSerialNumber != null)
				{
					throw new InvalidOperationException("Device serial number is locked");
				}

				// Null is rejected after the lock check, so a locked device reports the lock
				// rather than the null argument.
				if (value == null)
				{
					throw new ArgumentNullException("SerialNumber");
				}

				mDeviceSerialNumber = value;
			}
		}
	}
}
