/*
 * Root view of a twelve-lead record: patient, report layout, acquisition, measurements, algorithm
 * results and ECG data, plus user-defined values looked up by label. Locale is settable while
 * DataLocale is read-only, and DataSchemaVersion tags which schema the record follows.
 */
using System.Globalization;
using System.Collections.Generic;

namespace Zentevik.LanmeBex.DataSDK.TwelveLead
{
    public enum SchemaVersion
    {
        Unknown,
        Sierra103,
        Zentevik104
    }


    public interface IData12
    {
        CultureInfo Locale { get; set; } 
        CultureInfo DataLocale { get; }  

        IPatient12 Patient { get;}
        IReportInfo12 ReportInfo { get;}
        IAcqInfo AcqInfo { get; }
        IMeasurement12 Measurements { get; }
        IList<IAlg12> Algs { get; }
        IECG12 ECGData { get; }
        string GetUserDefine(string label);

        SchemaVersion DataSchemaVersion { get; }
    }
}
