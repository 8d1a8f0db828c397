using System;
using System.IO;
using Zentevik.LanmeBex.DataSDK.ErXmlDevice;

namespace Zentevik.LanmeBex.DataSDK.MRx
{
	/// <summary>
	/// The loader of the MRx recordings packed in .tsv files (CaseLoader.MRxTsvCaseLoader): it
	/// imports one by unpacking its archive and importing the unpacked folder as MRx does.
	/// </summary>
	internal class MRxTsvEnabler : MRxEnabler
	{
		public override bool LoadExternalCaseData(string data_store, string ext_path, string ext_file, string case_id, DateTime? overriding_start_time, out string data_store_file)
		{
			string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			try
			{
				using (TsvFile tsv = new TsvFile(Path.Combine(ext_path, ext_file)))
				{
					tsv.ExtractAll(folder);
				}
				return base.LoadExternalCaseData(data_store, folder, ErXmlDeviceCaseCandidate.mIndexFileName, case_id, overriding_start_time, out data_store_file);
			}
			finally
			{
				if (Directory.Exists(folder))
				{
					Directory.Delete(folder, true);
				}
			}
		}
	}
}
