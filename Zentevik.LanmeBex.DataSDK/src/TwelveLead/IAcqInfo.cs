/*
 * Read-only acquisition details for a twelve-lead record: the time as a DateTime and as separate
 * date and time strings, plus device, institution, location and staff fields.
 */
using System;

namespace Zentevik.LanmeBex.DataSDK.TwelveLead
{
    public interface IAcqInfo
    {
        DateTime AcqDateTime { get; }
        string AcqDate { get; }
        string AcqTime { get; }
        string Device { get; }
        string InstId { get; }
        string InstName { get; }
        string Institution { get; }
        string InstLocId { get; }
        string DeptId { get; }
        string Room { get; }
        string Operator { get; }
        string OrderedBy { get; }
        string FullDeviceId { get; }
    }
}
