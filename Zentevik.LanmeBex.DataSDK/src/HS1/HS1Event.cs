/*
 * Walks a stream of CDR records and turns each record into a monitor event. State carries from
 * record to record: the power-on time, the shock count, the pediatric flag of the last valid
 * cartridge and the epoch. This makes record order significant. Any error in one record's data
 * drops only that record. Because the epoch can come from a retrieve record late in the stream,
 * DecodeEvents stamps every collected event again with the final epoch once all records are read.
 */
using System;
using System.IO;

using Zentevik.LanmeBex.DataSDK.Common;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// Decodes a stream of CDR records (RecordHeader, then DataSize bytes of data) into monitor
    /// events. A record that carries its own milliseconds since power on is timed by them, any
    /// other by (ElapsedSeconds - mPowerOnTime) * 1000; the power-on time is the elapsed seconds of
    /// the record that begins the init mode. The epoch is the retrieve record's real time less the
    /// seconds from power on to it.
    /// </summary>
    internal class HS1Event
    {
        /// <summary>
        /// Stays 0 until an init-mode record is seen, so earlier records are timed from elapsed
        /// second zero.
        /// </summary>
        protected uint mPowerOnTime;
        private bool mIsFRx;
        private bool mIsPediatric;
        /// <summary>
        /// Counts delivered shocks; it is incremented before use, so the first shock gets index 1.
        /// </summary>
        private int mShockIndex;
        private DateTime mEpoch = IncidentCase.InvalidTime;
        private MonitorEventCollection mEvents = new MonitorEventCollection();

        /// <param name="is_FRx">shocks take the FRx energy table</param>
        public HS1Event(bool is_FRx)
        {
            mIsFRx = is_FRx;
        }

        /// <summary>
        /// Real time of power on, InvalidTime while no retrieve record was decoded.
        /// </summary>
        public DateTime Epoch
        {
            get
            {
                return mEpoch;
            }
        }

        /// <summary>
        /// Reads records to the end of the stream or to a record cut short; a record whose data
        /// does not decode is logged and left out. The events get the epoch found.
        /// </summary>
        public MonitorEventCollection DecodeEvents(Stream ev_stream)
        {
            byte[] head = new byte[RecordHeader.SIZE];
            // A header cut short at the end of the stream ends the loop without a warning.
            while (IoUtil.Read(ev_stream, head) == head.Length)
            {
                int offset = 0;
                RecordHeader header = new RecordHeader(head, ref offset);
                byte[] ev_data = new byte[header.DataSize];
                // Every event decoded before the short record is kept and returned.
                if (IoUtil.Read(ev_stream, ev_data) != ev_data.Length)
                {
                    TraceLog.LogWarning("HS1 record {0} cut short at the end of the event data", header.OpCode);
                    break;
                }
                try
                {
                    // The record's data bytes have already been read at this point, so a throw
                    // inside factory skips only this record, and the next read starts at the next
                    // header.
                    factory(header, ev_data);
                }
                catch (Exception ex)
                {
                    TraceLog.LogWarning("HS1 record {0} left out: {1}", header.OpCode, ex.Message);
                }
            }
            // The retrieve record may follow the events it dates, so each event is stamped here
            // with the epoch found last, replacing the one it got when created.
            foreach (IMonitorEvent ev in mEvents)
            {
                ((MonitorEvent)ev).SetEventData(mEpoch, ev.Milliseconds);
            }
            return mEvents;
        }

        /// <summary>
        /// Turns one record into its event; false when the record gives none.
        /// </summary>
        protected virtual bool factory(RecordHeader cdr_header, byte[] ev_data)
        {
            // The subtraction is done in long, so a record with fewer elapsed seconds than the
            // power-on time gives a negative time instead of wrapping as a uint; e.g. 1205 s with
            // power on at 1200 s gives 5000 ms.
            int msec = (int)(((long)cdr_header.ElapsedSeconds - mPowerOnTime) * 1000);
            MonitorEvent ev;
            switch (cdr_header.OpCode)
            {
                case CdrSystemEventType.CDR_EVENT_MODE:
                    {
                        HS1_ModeDecision mode = new HS1_ModeDecision(ev_data);
                        if (mode.BeginFlag && mode.Mode == HS1_ModeDecision.ModeType.MODE_INIT)
                        {
                            // Every later record without its own milliseconds is timed from this
                            // record, which itself sits at 0.
                            mPowerOnTime = cdr_header.ElapsedSeconds;
                            msec = 0;
                            ev = new PowerCycleEvent(MonitorEventType.powerCycleOn);
                        }
                        else if (mode.BeginFlag && mode.Mode == HS1_ModeDecision.ModeType.MODE_SHUTDOWN)
                        {
                            ev = new PowerCycleEvent(MonitorEventType.powerCycleOff);
                        }
                        else
                        {
                            ev = new MonitorEvent(MonitorEventType.modeSwitch);
                            ev.IsInternalEvent = true;
                        }
                    }
                    break;

                case CdrSystemEventType.CDR_EVENT_BUTTON:
                    {
                        HS1_ButtonDecision button = new HS1_ButtonDecision(ev_data);
                        ev = new MonitorEvent(button.TypeOfMonitorEvent);
                        ev.IsInternalEvent = button.IsInternal;
                    }
                    break;

                case CdrSystemEventType.CDR_EVENT_CARTRIDGE:
                    {
                        HS1_CartridgeDecision cartridge = new HS1_CartridgeDecision(ev_data);
                        if (cartridge.IsValidCartridge)
                        {
                            // Only a valid cartridge changes the pediatric flag that later shocks
                            // use; an invalid one is still reported with its own flag, but as an
                            // internal event.
                            mIsPediatric = cartridge.IsPediatric;
                        }
                        ev = new PatientAgeTypeEvent(MonitorEventType.cartridge, cartridge.IsPediatric);
                        ev.IsInternalEvent = !cartridge.IsValidCartridge;
                    }
                    break;

                case CdrSystemEventType.CDR_EVENT_PAD_CONNECTOR:
                    // The decoder is built only to check the data, so a malformed record throws
                    // and is left out.
                    new HS1_PadConnector(ev_data);
                    ev = new MonitorEvent(MonitorEventType.padConnector);
                    ev.IsInternalEvent = true;
                    break;

                case CdrSystemEventType.CDR_EVENT_PSM_DECISION:
                    {
                        HS1_PsmDecision psm = new HS1_PsmDecision(ev_data);
                        // Records that carry their own milliseconds since power on replace the
                        // time taken from elapsed seconds.
                        msec = psm.Milliseconds;
                        ev = new PsmDecisionEvent(psm);
                    }
                    break;

                case CdrSystemEventType.CDR_EVENT_CHARGER_STATE:
                    {
                        HS1_ChargerState state = new HS1_ChargerState(ev_data);
                        msec = state.Milliseconds;
                        ev = new MonitorEvent(state.TypeOfEvent);
                        ev.IsInternalEvent = state.IsInternal;
                    }
                    break;

                case CdrSystemEventType.CDR_EVENT_CHARGER_ERROR:
                    new HS1_ChargerError(ev_data);
                    ev = new MonitorEvent(MonitorEventType.error);
                    break;

                case CdrSystemEventType.CDR_EVENT_SHOCK_INITIATED:
                    msec = new HS1_ShockInitiated(ev_data).Milliseconds;
                    ev = new HS1ProprietaryEvent(cdr_header.OpCode);
                    break;

                case CdrSystemEventType.CDR_EVENT_SHOCK_STATUS:
                    {
                        HS1_ShockStatus status = new HS1_ShockStatus(ev_data);
                        msec = status.Milliseconds;
                        if (status.EventName == HS1EventTypes.EVENT_SHOCK_DELIVERED)
                        {
                            mShockIndex++;
                            // The energy table follows mIsFRx, and the patient type follows the
                            // last valid cartridge seen before this shock.
                            ev = mIsFRx ? new FRxShockEvent(mShockIndex, status.Impedance, mIsPediatric)
                                        : new HS1ShockEvent(mShockIndex, status.Impedance, mIsPediatric);
                        }
                        else if (status.EventName == HS1EventTypes.EVENT_SHOCK_FAILED)
                        {
                            ev = new HS1ShockFailedEvent(status.ErrorCode);
                        }
                        else
                        {
                            ev = new HS1ProprietaryEvent(cdr_header.OpCode);
                        }
                    }
                    break;

                case CdrSystemEventType.CDR_EVENT_START_PATIENT_DATA_RECORDING:
                    {
                        HS1_StartPatientDataRecording start = new HS1_StartPatientDataRecording(ev_data);
                        msec = start.Milliseconds;
                        ev = new HS1StartRecordingEvent(start.Count, start.UseCount);
                    }
                    break;

                case CdrSystemEventType.CDR_EVENT_TRAINING:
                    new HS1_Training(ev_data);
                    ev = new MonitorEvent(MonitorEventType.training);
                    break;

                case CdrSystemEventType.CDR_EVENT_RETRIEVE:
                    {
                        DateTime? retrieved = new HS1_Retrieve(ev_data).TimeOfRetrieve;
                        if (retrieved != null)
                        {
                            // The retrieve time is converted to local time, then moved back by the
                            // milliseconds since power on; e.g. retrieved at 10:00:30 with msec
                            // 30000 gives an epoch of 10:00:00.
                            mEpoch = ((DateTime)retrieved).ToLocalTime().AddMilliseconds(-msec);
                        }
                    }
                    // A retrieve record only sets the epoch; it adds no event.
                    return false;

                default:
                    ev = new HS1ProprietaryEvent(cdr_header.OpCode);
                    break;
            }
            // The epoch here may still be InvalidTime; DecodeEvents stamps it again after the last
            // record.
            ev.SetEventData(mEpoch, msec, ev_data);
            mEvents.Add(ev);
            return true;
        }
    }
}
