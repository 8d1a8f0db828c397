/*
 * Produces input for the 12-lead reader and converter tests. Build assembles one XML 12-lead
 * document as a string, with fixed patient, measurement, interpretation and pacing values and
 * twelve base64 leads. WriteEncrypted stores a text header, a delimiter line and the
 * Blowfish-encrypted document in a file. Tests alter the string Build returns, by parameters or by
 * text replacement, before writing it. Their replacements therefore depend on the exact literals
 * here.
 */
using System;
using System.IO;
using System.Text;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;

namespace Zentevik.LanmeBex.DataSDK.Tests.TwelveLead
{
	/// <summary>
	/// Builds 12-lead documents (12 leads of 5000 samples at 500 Hz) and encrypted files holding
	/// them.
	/// </summary>
	internal static class Doc12
	{
		/// <summary>
		/// Used by converter tests whenever the age is not the fault under test.
		/// </summary>
		public const string Age = "<age unit=\"years\">45</age>";
		public const string Bandwidth = "<reportbandwidth highpass=\"0.15\" lowpass=\"40\" linefilter=\"60\"/>";
		/// <summary>
		/// Channel numbers follow this order: II is channel 1 and V1 is channel 6, which the
		/// rhythm-lead assertions rely on.
		/// </summary>
		public static readonly string[] Leads = { "I", "II", "III", "aVR", "aVL", "aVF", "V1", "V2", "V3", "V4", "V5", "V6" };

		public static string Build(string version = "1.04", string age = Age, string bandwidth = Bandwidth,
			bool filtered = true, Func<int, int, short> sample = null)
		{
			// The default sample is lead * 100 + i % 50, so lead 1 sample 7 is 107 and lead 3
			// sample 10 is 310; tests check both.
			sample = sample ?? ((lead, i) => (short)(lead * 100 + i % 50));
			StringBuilder leads = new StringBuilder();
			for (int k = 0; k < Leads.Length; ++k)
			{
				// 5000 samples of two bytes each.
				byte[] bytes = new byte[10000];
				for (int i = 0; i < 5000; ++i)
				{
					short v = sample(k, i);
					// The low byte is stored first, little-endian.
					bytes[2 * i] = (byte)v;
					bytes[2 * i + 1] = (byte)(v >> 8);
				}
				leads.AppendFormat("<lead name=\"{0}\">{1}</lead>", Leads[k], Convert.ToBase64String(bytes));
			}

			// Schema 1.03 names the facility and operator with different elements from later
			// versions.
			string acquirer = (version == "1.03")
				? "<acquirer><institutionname>City</institutionname><institutionid>7</institutionid><institutionlocationid>A</institutionlocationid><operatorid>op1</operatorid></acquirer>"
				: "<acquirer><institutionname>City</institutionname><institutionid>7</institutionid><facilityid>A</facilityid><operator id=\"op1\"/></acquirer>";

			// Tests replace literals in this text, such as the name, the incident label and a
			// pace-pulse start time, so changing them breaks those tests.
			return "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<ecgdocument lang=\"eng\" locale=\"US\">"
				+ "<documentinfo><documentversion>" + version + "</documentversion></documentinfo>"
				+ "<userdefines><userdefine><label>Incident Id</label><value>INC-9</value></userdefine></userdefines>"
				+ "<reportinfo rows=\"3\" columns=\"4\" rhythmleads=\"II V1\" speed=\"25\" leadgain=\"10\" groupgain=\"5\" timesequential=\"false\">" + bandwidth + "</reportinfo>"
				+ "<dataacquisition date=\"2024-01-02\" time=\"10:20:30\">" + acquirer + "<machine machineid=\"12\"/></dataacquisition>"
				+ "<patient><name>John Smith</name><patientid>P-1</patientid><gender>Male</gender>" + age
				+ "<pacestatus>Paced</pacestatus><symptoms algorithm=\"Adult\">chest pain</symptoms></patient>"
				+ "<measurements version=\"5\"><hr>72</hr><pr>160</pr><qrsdur>90</qrsdur><qt>380</qt><qtc>410</qtc><paxis>60</paxis><qaxis>Indeterminate</qaxis><taxis>45</taxis></measurements>"
				+ "<interpretations><interpretation type=\"Adult\" criteriaversion=\"0B\"><severity>Abnormal ECG</severity>"
				+ "<statement><statementcode>SR</statementcode><leftstatement>Sinus rhythm</leftstatement><rightstatement>Normal</rightstatement></statement>"
				+ "<statement><statementcode>LVH</statementcode><leftstatement>Left ventricular hypertrophy</leftstatement></statement></interpretation></interpretations>"
				+ "<waveforms samplingrate=\"500\" lsb=\"5\" filtered=\"" + (filtered ? "true" : "false") + "\">" + leads
				+ "<pacepulses><pacepulse starttime=\"120\"/><pacepulse starttime=\"980\"/></pacepulses></waveforms></ecgdocument>";
		}

		/// <summary>
		/// Writes header text, the delimiter and the document encrypted with the converter's key.
		/// </summary>
		public static void WriteEncrypted(string path, string doc, string header = "<?xml version=\"1.0\"?><export/>\r\n",
			string delimiter = "-- File Delimiter --\r\n")
		{
			// PKCS7 pads to Blowfish's 8-byte block, so the ciphertext length is a multiple of 8.
			PaddedBufferedBlockCipher cipher = new PaddedBufferedBlockCipher(new BlowfishEngine(), new Pkcs7Padding());
			cipher.Init(true, new KeyParameter(new byte[8]));
			byte[] encrypted = cipher.DoFinal(Encoding.UTF8.GetBytes(doc));

			using (FileStream fs = File.Create(path))
			{
				// Header and delimiter are plain UTF-8 ahead of the ciphertext, so a non-ASCII
				// header becomes multi-byte text.
				byte[] head = Encoding.UTF8.GetBytes(header + delimiter);
				fs.Write(head, 0, head.Length);
				fs.Write(encrypted, 0, encrypted.Length);
			}
		}
	}
}
