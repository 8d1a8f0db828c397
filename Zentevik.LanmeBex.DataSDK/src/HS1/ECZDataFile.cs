using System;
using System.Collections.Generic;
using System.IO;

using Zentevik.LanmeBex.DataSDK.Common;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// The .ecz patient data file beside a .d20: header, then per patient use its use count (4)
    /// and its ECG, CMC and Z channels, each start time in ms (4), sample count (4) and 16-bit
    /// samples, all big-endian.
    /// </summary>
    internal class ECZDataFile : FileHeader
    {
        /// <summary>
        /// File ids of the lead data files the channels of a use become, in their order.
        /// </summary>
        public static readonly string[] Channels = { FileID_ECGData, FileID_CMCData, FileID_ImpedanceData };

        private Dictionary<uint, byte[][]> mUses = new Dictionary<uint, byte[][]>();

        public ECZDataFile(Stream s)
            : base(s)
        {
            byte[] use_count = new byte[4];
            while (IoUtil.Read(s, use_count) == use_count.Length)
            {
                int offset = 0;
                byte[][] channels = new byte[Channels.Length][];
                mUses[BigEndian.ToUInt32(use_count, ref offset)] = channels;
                for (int c = 0; c < channels.Length; c++)
                {
                    byte[] head = new byte[8];
                    if (IoUtil.Read(s, head) != head.Length)
                    {
                        throw new LanmeBexException("HS1 patient data file cut short in a channel header");
                    }
                    offset = 4;
                    byte[] samples = new byte[2 * BigEndian.ToUInt32(head, ref offset)];
                    if (IoUtil.Read(s, samples) != samples.Length)
                    {
                        throw new LanmeBexException("HS1 patient data file cut short in the samples");
                    }
                    channels[c] = new byte[4 + samples.Length];
                    Array.Copy(head, channels[c], 4);
                    samples.CopyTo(channels[c], 4);
                }
            }
        }

        /// <summary>
        /// The channels of the use with this use count, each its start time and samples as a lead
        /// data file holds them after its type bytes; null when the file has no such use.
        /// </summary>
        public byte[][] GetUseData(uint use_count)
        {
            byte[][] channels;
            mUses.TryGetValue(use_count, out channels);
            return channels;
        }
    }
}
