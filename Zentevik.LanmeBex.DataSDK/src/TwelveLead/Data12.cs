/*
 * Parses a whole 12-lead XML document into patient, acquisition, measurement, waveform,
 * interpretation and report parts, after working out the document's locale and schema version.
 * Unsupported schema versions throw. Waveforms not already filtered get the report's bandwidth
 * filters. The effective locale is the override if one is set, otherwise the document's locale.
 * Whenever it changes, it is pushed into the patient, report and measurement parts as resource
 * objects. User-defined label/value pairs are kept for lookup.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;

using Zentevik.LanmeBex.DataSDK.Common;
using Zentevik.LanmeBex.DataSDK.Xml;


namespace Zentevik.LanmeBex.DataSDK.TwelveLead
{
	internal class Data12 : IData12
	{
		private SchemaVersion mSchemaVersion;
		CultureInfo mOverridingLocale = null;
		CultureInfo mDataLocale = null;

		private Patient12 mPatient;
		private ReportInfo12 mReportInfo;
		private AcqInfo mAcqInfo;
		private ECG12 mECGData;
		private Measurement12 mMeas12;
		private List<IAlg12> mAlgs = new List<IAlg12>();
		private Dictionary<string, string> mUserDefines = new Dictionary<string, string>();

		private Data12()
		{
		}

		public Data12(XmlDocument doc)
		{
			ParseLocale(doc);

			XmlElement doc_root = doc.DocumentElement;

			string doc_version = Zentevik.LanmeBex.DataSDK.Xml.XmlUtil.GetXMLInnerText(doc_root,
				"documentinfo",
				"documentversion");

			// The three 1.04 variants share the 1.04 schema; any other value aborts parsing.
			switch (doc_version)
			{
				case "1.04":
				case "1.04.01":
				case "1.04.02":
					mSchemaVersion = SchemaVersion.Zentevik104;
					break;
				case "1.03":
					mSchemaVersion = SchemaVersion.Sierra103;
					break;
				default:
					throw new SchemaVersion12Exception("Schema version {0} is not supported", doc_version);
			}

			ParseUserDefines(doc);

			// Order matters here. The patient must exist before the interpretations, which hold
			// it, and the ECG must exist before the report info, which takes it.
			mPatient            = new Patient12(doc);
			mAcqInfo            = new AcqInfo(mSchemaVersion, doc);
			mMeas12             = new Measurement12(mSchemaVersion, doc);
			mECGData            = new ECG12(mSchemaVersion, doc);
			ParseInterpretations(doc);

			mReportInfo         = new ReportInfo12(doc, mECGData);

			// Bandwidth settings are read from the report section and applied only when the
			// waveforms are not marked as filtered, so already filtered waveforms are left as they
			// are.
			if (!mECGData.Filtered)
			{
				LineFilterType line_filter;
				LowPassFilterType low_pass;
				HighPassFilterType high_pass;
				bool filter50hz;

				ReportInfo12.ParseReportBandwidth(doc, out line_filter, out low_pass, out high_pass, out filter50hz);

				mECGData.ApplyFilters(line_filter, low_pass, high_pass, filter50hz);
			}

			// Runs last because it assigns to the patient, report info and measurement parts built
			// above.
			LocaleChanged();
		}

		private void ParseLocale(XmlDocument doc)
		{
			XmlElement doc_root = doc.DocumentElement;
			string doc_lang = doc_root.GetAttribute("lang");
			string doc_locale = doc_root.GetAttribute("locale");

			// Example: if the lookup gives "en" and the locale is "US", the culture is "en-US". An
			// invalid name is logged, and the invariant culture is used.
			string ietf_lang = ISO6392LUT.LookupLanguage(doc_lang);
			if (!string.IsNullOrEmpty(ietf_lang))
			{
				try
				{
					if (!string.IsNullOrEmpty(doc_locale))
						mDataLocale = new CultureInfo(ietf_lang + "-" + doc_locale);
					else
						mDataLocale = new CultureInfo(ISO6392LUT.LookupCulture(doc_lang));
				}
				catch (Exception)
				{
					TraceLog.LogWarning("lang '{0}({2})' and locale '{1}' from 12-lead file is not valid", ietf_lang, doc_locale, doc_lang);
				}
			}

			if (mDataLocale == null)
				mDataLocale = CultureInfo.InvariantCulture;
		}

		private void ParseInterpretations(XmlDocument doc)
		{
			XmlElement doc_root = doc.DocumentElement;
			XmlElement interp_elm = doc_root.FindChildElement("interpretations");
			if (interp_elm != null)
			{
				foreach (XmlNode node in interp_elm)
				{
					switch (node.Name)
					{
						case "interpretation":
							XmlElement interp_child_elm = node as XmlElement;
							if (interp_child_elm != null)
							{
								Alg12 alg = new Alg12(interp_child_elm, mPatient);
								mAlgs.Add(alg);
							}
							break;
					}
				}
			}

			// Guarantees that Algs holds at least one entry, using the "None" placeholder.
			if (mAlgs.Count == 0)
			{
				mAlgs.Add(new Alg12(mPatient));
			}
		}

		private void ParseUserDefines(XmlDocument doc)
		{
			XmlElement doc_root = doc.DocumentElement;
			XmlElementCollection user_defines =
					doc_root.SelectElements("userdefines", "userdefine");
			foreach (XmlElement ud_elm in user_defines)
			{
				XmlElement label_elm = ud_elm.FindChildElement("label");
				if (label_elm != null)
				{
					string label_str = label_elm.InnerText;
					if (!string.IsNullOrEmpty(label_str))
					{
						XmlElement value_elm = ud_elm.FindChildElement("value");
						if (value_elm != null)
						{
							string value_str = value_elm.InnerText;
							// Entries without a non-empty label or without a value element are
							// skipped, and a repeated label keeps its last value.
							mUserDefines[label_str] = value_str;
						}
					}
				}
			}
		}

		private void LocaleChanged()
		{
			// The local and the direct call read the same effective locale, so all three parts get
			// resources for that locale.
			CultureInfo up_level_locale = Locale;
			mPatient.RM = new RM12(Locale);
			mReportInfo.RM = new RM12(up_level_locale);
			mMeas12.RM = new RM12(up_level_locale);
		}

        #region IData12  Members

		public IPatient12 Patient
		{
			get { return mPatient; }
		}

		public IReportInfo12 ReportInfo
		{
			get { return mReportInfo; }
		}

		public IList<IAlg12> Algs
		{
			get { return mAlgs; }
		}

		public IECG12 ECGData
		{
			get { return mECGData; }
		}

		public IAcqInfo AcqInfo
		{
			get { return mAcqInfo; }
		}

		public IMeasurement12 Measurements
		{
			get { return mMeas12; }
		}

		public CultureInfo Locale
		{
			get { return (mOverridingLocale != null) ? mOverridingLocale : mDataLocale; }
			// Setting null clears the override and falls back to the document's locale, and every
			// set rebuilds the resources.
			set 
			{
			    mOverridingLocale = value;
			    LocaleChanged();
			}
		}

		public CultureInfo DataLocale
		{
			get { return mDataLocale; }
		}
        #endregion

		public string GetUserDefine(string label)
		{
			if(label == null)
				return null;

			// Unknown labels give null, as does a null label.
			string retval;
			mUserDefines.TryGetValue(label, out retval);
			return retval;
		}

		public SchemaVersion DataSchemaVersion
        {
			get { return mSchemaVersion; }
        }
	}
}
