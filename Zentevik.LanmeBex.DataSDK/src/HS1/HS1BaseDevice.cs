using System;
using System.IO;
using System.Net;

using Zentevik.LanmeBex.DataSDK.Net;
using Zentevik.LanmeBex.DataSDK.Obex;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// An HS1-family device reached through the device's OBEX server at
    /// HS1ObexServer.RemoteObexServerEndPoint. A file is put to the device over one OBEX
    /// connection; a requested file comes back as a put to this program's HS1ObexServer, matched
    /// by the sequence number of the request's file header.
    /// </summary>
    public abstract class HS1BaseDevice
    {
        /// <summary>
        /// Limit for each answer of the device and for the requested file to come back.
        /// </summary>
        private const int TimeOut = 30 * 1000;

        protected string mDeviceSerialNumber;

        /// <summary>
        /// Requests the configuration file and reads the configuration from it; its type follows
        /// the configuration's size. config is null on any failure code.
        /// </summary>
        public CommErrorCode GetConfigurationFromDevice(out HS1ConfigurationBase config)
        {
            config = null;
            DataRequestFile request = new DataRequestFile(HS1ConfigurationDataFile.FileID);
            byte[] reply;
            try
            {
                EndPoint device_ep = HS1ObexServer.RemoteObexServerEndPoint;
                // The waiter is registered before the request goes out, so the reply finds it.
                using (HS1ObexServer.ReplyWaiter waiter = HS1ObexServer.ExpectingReply(device_ep, request.SequenceNumber))
                {
                    CommErrorCode code = PutFile(device_ep, request);
                    if (code != CommErrorCode.SUCCESS)
                    {
                        return code;
                    }

                    reply = waiter.Wait(TimeOut);
                    if (reply == null)
                    {
                        return CommErrorCode.TIMEOUT;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceLog.LogException(ex);
                return CommErrorCode.COMM_ERROR;
            }

            try
            {
                int offset = 0;
                config = new HS1ConfigurationDataFile(reply, ref offset).ConfigurationData;
            }
            catch (Exception ex)
            {
                TraceLog.LogException(ex);
                return CommErrorCode.INVALID_DATA;
            }
            return CommErrorCode.SUCCESS;
        }

        /// <summary>
        /// Puts the configuration file to the device.
        /// </summary>
        public CommErrorCode SetConfigurationToDevice(HS1ConfigurationBase config)
        {
            try
            {
                return PutFile(HS1ObexServer.RemoteObexServerEndPoint, new HS1ConfigurationDataFile(config));
            }
            catch (Exception ex)
            {
                TraceLog.LogException(ex);
                return CommErrorCode.COMM_ERROR;
            }
        }

        public abstract string DeviceName { get; }

        /// <summary>
        /// When set, the files put to the device are addressed to this serial number rather
        /// than to any device.
        /// </summary>
        public virtual string SerialNumber
        {
            get
            {
                return mDeviceSerialNumber;
            }
            set
            {
                mDeviceSerialNumber = value;
            }
        }

        /// <summary>
        /// Connect, Put, Disconnect; transport and OBEX failures give COMM_ERROR.
        /// </summary>
        private CommErrorCode PutFile(EndPoint device_ep, FileHeader file)
        {
            if (mDeviceSerialNumber != null)
            {
                file.SerialNum_override = mDeviceSerialNumber;
            }
            MemoryStream s = new MemoryStream();
            file.Serialize(s);

            try
            {
                using (ClientSideConnection conn = new ClientSideConnection(new SocketTransport(device_ep, TimeOut)))
                {
                    if (conn.Connect() != ResponseCode.OK || conn.Put(s.ToArray()) != ResponseCode.OK)
                    {
                        return CommErrorCode.REQUEST_REFUSED;
                    }
                    conn.Disconnect();
                }
            }
            catch (Exception ex)
            {
                TraceLog.LogError("OBEX put to {0} failed: {1}", device_ep, ex.Message);
                return CommErrorCode.COMM_ERROR;
            }
            return CommErrorCode.SUCCESS;
        }
    }
}
