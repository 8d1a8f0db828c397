/*
 * Exposes the real half of the interleaved impedance pairs as its own segment, lead "zr" on
 * channel 2, sharing the file offset of its imaginary twin.
 */
using Zentevik.LanmeBex.DataSDK.Common;
using Zentevik.LanmeBex.DataSDK.ErXml;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.FR2
{
	internal class FR2ZrealDataSegment : FR2ZDataSegment
	{
		public FR2ZrealDataSegment( FR2IncidentCase incident_case, int segment_id, int start_msec, int n_samples, int file_offset)
			: base( incident_case, segment_id, start_msec, n_samples, file_offset)
		{
			mLeadID = ECGLeadLUT.Lookup("zr");
			mChannelID = 2;
		}

		/// <summary>
		/// Safe for inheritance.
		/// </summary>
		/// <param name="another">The instance to copy</param>
		protected FR2ZrealDataSegment( FR2ZrealDataSegment another)
			: base ( another)
		{
		}

		#region ECGDataSegment
		public override ECGDataSegment IntelligentClone()
		{
			return new FR2ZrealDataSegment( this);
		}
		
		public override long SerializeECGData(IErXmlFileSet fileset, out string file_name)
		{
			return base.SerializeECGData (fileset, "zr", out file_name);
		}

		public override int GetData( int offset, int count, ref int[] data, int out_offset)
		{
			CheckGetDataArguments( offset, ref count, data, out_offset);
			// Stored values alternate real and imaginary, so the requested range is doubled and
			// only even positions are kept. Example: offset 3, count 2 loads stored values 6 to 9
			// and returns 6 and 8.
			int[] all_samples = new int[ 2 * count];

			// multiply offset and count by two
			offset *= 2;
			int all_data_len = loadData( offset, all_samples, 0, 2*count);

			// get R part only
			for (int i = 0; i < all_data_len; i+= 2)
			{
				data[ out_offset++] = all_samples[ i];
			}

			return all_data_len/2;
		}
		#endregion
	}
}
