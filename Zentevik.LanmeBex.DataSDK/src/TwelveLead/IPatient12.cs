/*
 * Read-only patient demographics, vitals and clinical notes for a twelve-lead record, all as
 * strings, so values such as Age come unparsed.
 */
namespace Zentevik.LanmeBex.DataSDK.TwelveLead
{
    public interface IPatient12
    {
        string PatientName { get; }
        string PatientID { get; }
        string Gender { get; }
        string Race { get;  }

        string Age { get; }
        string Weight { get; }
        string Height { get; }
        string BP { get; }

        string PaceStatus { get; }
        string Medications { get; }
        string Diagnosis { get; }
    }
}
