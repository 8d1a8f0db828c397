/*
 * Decodes a patient-use directory stream into an HS1DeviceInfoCod. The constructor chooses the
 * layout from the file length passed in. The chosen decoder reads a fixed-size block, slices it
 * into fixed-width text fields, trims the padding and builds the device info that DeviceInfo
 * returns. Each decoder either sets mDeviceInfo or throws EndOfStreamException, so a constructed
 * object always has device info.
 */
using System;
using System.IO;
using System.Text;

using Zentevik.LanmeBex.DataSDK.Common;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    internal class CodPudFile
    {
        public const string FileID = "pud";
        private HS1DeviceInfo mDeviceInfo;

        /// <summary>
        /// construct COD Pud from HS1 device
        /// </summary>
        /// <param name="s"></param>
        /// <param name="file_length"></param>
        public CodPudFile(Stream s, int file_length)
        {
            // Only a length of exactly 149 selects the UTF-8 layout. Any other length, shorter
            // ones included, goes to the LDC decoder, which needs 160 bytes.
            if (file_length == 149)
            {
                Decode35Pud(s);
            }
            else
            {
                DecodeLDCPud(s);
            }
        }

        private void DecodeUnicodePud(Stream s, byte[] first_2_bytes)
        {
            byte[] pud = new byte[280];
            first_2_bytes.CopyTo(pud, 0);
            int length = s.Read(pud, 2, 278);

            if (length < 278)
            {
                throw new EndOfStreamException("Unicode Pud file does not have sufficient data, only get " + length);
            }
            Encoding e = System.Text.Encoding.Unicode;
            string manufacturer = e.GetString(pud, 0, 40).TrimEnd(new char[] { '\0' });
            string serial_num_str = e.GetString(pud, 40, 40).TrimEnd(new char[] { '\0' });         
            string modelnumber = e.GetString(pud, 80, 40).TrimEnd(new char[] { '\0' });
            // following is actuall manufacturer code from device
            string device_id = e.GetString(pud, 120, 40).TrimEnd(new char[] { '\0' });
            string hw_version = e.GetString(pud, 160, 40).TrimEnd(new char[] { '\0' });
            this.mDeviceInfo = new HS1DeviceInfoCod(manufacturer, modelnumber, serial_num_str, device_id, hw_version);
        }

        private void DecodeLDCPud(Stream s)
        {
            byte[] buf = new byte[160];

            // A single Read call must return all 160 bytes. A stream that delivers fewer per call
            // causes EndOfStreamException even if more data follows.
            int length = s.Read(buf, 0, 160);
            if (length != 160)
            {
                throw new EndOfStreamException("LDC Pud file does not have sufficient data, only get " + length + "bytes");
            }

            // The LDC layout holds five 20-byte ASCII fields at offsets 0, 20, 40, 60 and 100.
            // Bytes 80-99 and 120-159 are read but not decoded.
            string manufacturer = AsciiEncoderUtil.GetStringNoNullCharTrimmed(buf, 0, 20);
            string serial_num_str = AsciiEncoderUtil.GetStringNoNullCharTrimmed(buf, 20, 20);

            string modelnumber = AsciiEncoderUtil.GetStringNoNullCharTrimmed(buf, 40, 20);
            string device_id = AsciiEncoderUtil.GetStringNoNullCharTrimmed(buf, 60, 20);                  // following is actuall manufacturer code from device
            string hw_version = AsciiEncoderUtil.GetStringNoNullCharTrimmed(buf, 100, 20);

            this.mDeviceInfo = new HS1DeviceInfoCod(manufacturer, modelnumber, serial_num_str, device_id, hw_version);
        }

        /// <summary>
        /// decode pud from 3.5 Device Wizard
        /// </summary>
        /// <param name="s"></param>
        private void Decode35Pud(Stream s)
        {
            byte[] buf = new byte[140];

            int length = s.Read(buf, 0, 140);
            if (length != 140)
            {
                throw new EndOfStreamException("3.5 Device Wizard Pud file does not have sufficient data, only get " + length + " bytes");
            }

            // This layout holds five consecutive 20-byte UTF-8 fields covering bytes 0-99, each
            // with trailing NUL characters trimmed. Bytes 100-139 are read but not decoded.
            Encoding e = System.Text.Encoding.UTF8;
            string manufacturer = e.GetString(buf, 0, 20).TrimEnd(new char[] { '\0' });
            string serial_num_str = e.GetString(buf, 20, 20).TrimEnd(new char[] { '\0' });

            string modelnumber = e.GetString(buf, 40, 20).TrimEnd(new char[] { '\0' });
            // following is actuall manufacturer code from device
            string device_id = e.GetString(buf, 60, 20).TrimEnd(new char[] { '\0' });
            // A field that is entirely NUL characters trims to an empty string, not null.
            string hw_version = e.GetString(buf, 80, 20).TrimEnd(new char[] { '\0' });

            this.mDeviceInfo = new HS1DeviceInfoCod(manufacturer, modelnumber, serial_num_str, device_id, hw_version);
        }

        /// <summary>
        /// device info extracted from pud file
        /// </summary>
        public HS1DeviceInfo DeviceInfo
        {
            get
            {
                return this.mDeviceInfo;
            }
        }
    }
}
