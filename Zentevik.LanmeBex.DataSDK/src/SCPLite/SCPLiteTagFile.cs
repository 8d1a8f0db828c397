/*
 * Reads a stream of tag-length-value fields after a section header and hands each field's bytes to
 * the decoder registered for its tag byte. Callers register decoders with AddDecoder and then call
 * Decode. Decode reads the section header from the stream first, then reads fields until the
 * stream runs out. It returns true when the stream ends between fields, and false as soon as a
 * decoder or a read throws anything else.
 */
using System;
using System.IO;
using Zentevik.LanmeBex.DataSDK.Common;

namespace Zentevik.LanmeBex.DataSDK.SCPLite
{
    internal class SCPLiteTagFile
    {
        public delegate void FieldDecoder(byte tag, ushort len, byte[] data);

        private SCPLiteSectionHeader mSectionHeader;
        /// <summary>
        /// There is one slot for each possible tag byte, so any tag indexes safely. A null slot
        /// means fields with that tag are read and skipped, and a second AddDecoder call for the
        /// same tag replaces the first.
        /// </summary>
        private FieldDecoder[] Decoders = new FieldDecoder[256];

        public void AddDecoder(byte tag, FieldDecoder decoder)
        {
            Decoders[tag] = decoder;
        }

        public SCPLiteTagFile(string file_name)
        {
        }

        public SCPLiteSectionHeader SectionHeader
        {
            get { return mSectionHeader; }
        }

        public virtual bool Decode(string file_name)
        {
            using (FileStream f = new FileStream(file_name, FileMode.Open, FileAccess.Read))
            {
                return Decode(f);
            }
        }

        public virtual bool Decode(Stream s)
        {
            BinaryReader reader = new BigEndianBinaryReader(s);

            mSectionHeader = new SCPLiteSectionHeader(s);

            return DecodeFields(reader);
        }

        protected virtual bool DecodeFields(BinaryReader r)
        {
            bool end_of_stream = false;

            while (false == end_of_stream)
            {
                try
                {
                    ushort len;
                    byte[] data;
                    byte tag = ReadTagField(r, out len, out data);
                    if (Decoders[tag] != null)
                    {
                        try
                        {
                            Decoders[tag](tag, len, data);
                        }
                        catch (Exception ex)
                        {
                            TraceLog.LogError("Decoding of field {0} encounter error: {1}", tag, ex);

                            return false;
                        }
                    }
                }
                catch (EndOfStreamException)
                {
                    // Running out of bytes while reading a tag or length is the normal end. An
                    // EndOfStreamException raised inside a decoder is caught by the inner handler
                    // instead, so it returns false.
                    end_of_stream = true;
                }
                catch (Exception ex)
                {
                    TraceLog.LogError("Unexpected error reading/decoding tag file {0}", ex);

                    return false;
                }
            }

            return true;
        }

        protected virtual byte ReadTagField(BinaryReader r, out ushort len, out byte[] data)
        {
            byte tag = r.ReadByte();
            len = r.ReadUInt16();

            // ReadBytes returns fewer than len bytes instead of throwing when the stream ends
            // mid-field, so a cut-short last field still reaches its decoder.
            data = r.ReadBytes(len);

            return tag;
        }
    }
}
