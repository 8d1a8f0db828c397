/*
 * Read-only results of one interpretation algorithm with its Interpretations list;
 * BuildCompositeVersion takes a measurement version string and returns a composite version.
 */
using System;
using System.Collections.Generic;

namespace Zentevik.LanmeBex.DataSDK.TwelveLead
{
    public interface IAlg12
    {
        string Name { get; }
        string Version { get; }
        string Serverity { get; }
        string MdSignature { get; }
        IList<IInterpretation> Interpretations { get; }
        string BuildCompositeVersion(string mea_version);
        string Symptoms { get; }
        string MedicalHistories { get; }
    }
}
