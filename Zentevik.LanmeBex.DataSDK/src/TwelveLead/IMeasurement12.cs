/*
 * Read-only measurement values, each a string, including HR, PR, QrsDur, Qt, Qtc and three axes,
 * plus Version.
 */
using System;

namespace Zentevik.LanmeBex.DataSDK.TwelveLead
{
    public interface IMeasurement12
    {
        string Version { get; }
        string HR { get; }
        string PR { get; }
        string QrsDur { get; }
        string Qt { get; }
        string Qtc { get; }
        string Paxis { get; }
        string Qaxis { get; }
        string Taxis { get; }
    }
}
