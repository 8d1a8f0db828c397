using System.Xml;
using Zentevik.LanmeBex.DataSDK.Resources;

namespace Zentevik.LanmeBex.DataSDK.TwelveLead
{
	internal class Patient12 : IPatient12
	{
		public Patient12(XmlDocument doc) { throw new NotImplementedYetException(); }
		public RM12 RM { set { throw new NotImplementedYetException(); } }
		public string GetAlgorithmicSymptoms(string algorithm_name) { throw new NotImplementedYetException(); }
		public string GetAlgorithmicMedicalHistories(string algorithm_name) { throw new NotImplementedYetException(); }
		public string PatientName { get; }
		public string PatientID { get; }
		public string Gender { get; }
		public string Race { get; }
		public string Age { get; }
		public string Weight { get; }
		public string Height { get; }
		public string BP { get; }
		public string PaceStatus { get; }
		public string Medications { get; }
		public string Diagnosis { get; }
	}
}
