/*
 * Holds one interpretation algorithm's result, parsed from an interpretation element: its type
 * name, criteria version, severity, signature line and statements. Symptoms and medical histories
 * are not stored here; they are fetched from the shared patient record by this algorithm's name.
 */
using System;
using System.Xml;
using System.Collections.Generic;

using Zentevik.LanmeBex.DataSDK.Xml;


namespace Zentevik.LanmeBex.DataSDK.TwelveLead
{
	internal class Alg12 : IAlg12
	{
		private Patient12 mPatient;
		private string mName = string.Empty;
		private string mVersion = string.Empty;
		private string mSeverity = string.Empty;
		private string mMdSignature = string.Empty;
		private List<IInterpretation> mInterpretations = new List<IInterpretation>();

		/// <summary>
		/// A placeholder named "None" with no statements; Data12 adds it when the document has no
		/// interpretation.
		/// </summary>
		public Alg12(Patient12 patient_info)
		{
			this.mPatient = patient_info;
			mName = "None";
		}

		public Alg12(XmlElement interp_elm, Patient12 patient_info)
		{
			this.mPatient = patient_info;
			
			mName = interp_elm.GetAttribute("type");
			mVersion = interp_elm.GetAttribute("criteriaversion");
			// A "Custom" criteria version is replaced by customcriteriaversion when that attribute
			// is non-empty.
			if (mVersion == "Custom")
			{
				string custom_version = interp_elm.GetAttribute("customcriteriaversion");
				if (!string.IsNullOrEmpty(custom_version))
					mVersion = custom_version;
			}

			foreach (XmlNode node in interp_elm)
			{
				switch (node.Name)
				{
					case "severity":
						mSeverity = node.InnerText;
						break;
					case "mdsignatureline":
						mMdSignature = node.InnerText;
						break;
					case "statement":
						Interpretation stmt = new Interpretation(node);
						mInterpretations.Add(stmt);
						break;
				}
			}
		}

		public string Name
		{
			get { return mName; }
		}

		public string Version
		{
			get { return mVersion; }
		}

		public string Serverity
		{
			get { return mSeverity; }
		}

		public string MdSignature
		{
			get { return mMdSignature; }
		}

		public IList<IInterpretation> Interpretations
		{
			get { return mInterpretations; }
		}

		/// <summary>
		/// Example: mea_version " 5 " and version "A1" give "PH05A1", and "12" gives "PH12A1". Both
		/// empty give an empty string, and only a trimmed length of one gets the leading zero.
		/// </summary>
		public string BuildCompositeVersion(string mea_version)
		{
			if (string.IsNullOrEmpty(mea_version) && string.IsNullOrEmpty(mVersion))
				return string.Empty;

			if (string.IsNullOrEmpty(mea_version))
				mea_version = string.Empty;
			else
			{
				mea_version = mea_version.Trim();
				if (mea_version.Length == 1)
					mea_version = "0" + mea_version;
			}

			return string.Format("PH{0}{1}", mea_version, mVersion);
		}

		public string Symptoms
        {
			get { return mPatient.GetAlgorithmicSymptoms(mName); }
        }

		public string MedicalHistories
        {
			get { return mPatient.GetAlgorithmicMedicalHistories(mName); }
        }
	}
}
