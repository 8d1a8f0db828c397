namespace Zentevik.LanmeBex.DataSDK.XL
{
	using System;
	using System.IO;
	using System.Text;
	using System.Diagnostics;
	using Zentevik.LanmeBex.DataSDK.Common;
	using Zentevik.LanmeBex.DataSDK.Impl;
	using Zentevik.LanmeBex.DataSDK.SCPLite;

	/// <summary>
	/// static methods used to create Monitor events
	/// </summary>
	internal class XLEvent
	{
		/// <summary>
		/// Read once per process from the application configuration; only the exact string "true"
		/// turns it on.
		/// </summary>
		private static bool mDumpEventBuffer;
		private DateTime mEpoch;
		private System.Text.Encoding mCodePageEncoding;

		static XLEvent()
		{
			mDumpEventBuffer = AppConfigUtil.GetAppSetting("Zentevik.LanmeBex.DataSDK.XL.XLEvent.DumpEventBuffer", "false") == "true";
		}
		/// <summary>
		/// Events pile up in this instance, so a second call to DecodeEvents returns the earlier
		/// events as well.
		/// </summary>
		private MonitorEventCollection mEvents = new MonitorEventCollection();
		public XLEvent(DateTime epoch, System.Text.Encoding code_page)
		{
			mEpoch = epoch;
			mCodePageEncoding = code_page;
		}
		/// <summary>
		/// Reads event records until the stream ends, a record decodes to null, or any error
		/// occurs; events read before an error are kept.
		/// </summary>
		public  MonitorEventCollection DecodeEvents(Stream ev_stream)
		{
			bool go_on = true;
			while (go_on)
			{
				try
				{
					SCPLiteEventBuffer evb = new SCPLiteEventBuffer(ev_stream);
					MonitorEvent e = factory(evb);
					if (e != null)
					{
						mEvents.Add(e);
					}
					else
					{
						go_on = false;
					}
				}
				catch (LanmeBexException hse)
				{
					TraceLog.LogError("Exception decoding XL events: {0}", hse);
					go_on = false;
				}
				catch (EndOfStreamException)
				{
					go_on = false;
				}
				catch (Exception ex)
				{
					TraceLog.LogError("Exception processingg XL events: {0}", ex);
					go_on = false;
				}
			}
			return mEvents;
		}
		#region parsing
		public MonitorEvent factory(SCPLiteEventBuffer evb)
		{
			MonitorEvent ev = null; // error

			// XL specific media event
			// if XL/XLT or XLT (AED)  (Model == 'Semi-AED')
			//    HARTSTREAM_XL           = 0;        // defined by TM
			//    HARTSTREAM_XLT          = 1;        // defined by TM
			// if XLT (Booster) (Model == 'Heartstream XLT')
			//    HARTSTREAM_XLT          = 2;        // defined by TM? Maybe not.
			// if XL+

			switch (evb.EventId)
			{
			case 0: // start segment event
				{
					byte sos_data_type;
					short sos_ecg_channel; 
					int sos_sample_position;   // in bytes
					// Value positions are passed to GetValueAt as indexes within the record.
					evb.GetValueAt(1, out sos_data_type);
					evb.GetValueAt(2, out sos_ecg_channel);
					evb.GetValueAt(4, out sos_sample_position);
					switch (sos_data_type)
					{
						case 0: // derived ECG ; ecg_channel contains type
                            ev = new StartOfSegmentEvent(MonitorEventType.ecgSegmentStart, Zentevik.LanmeBex.DataSDK.Impl.SegmentDataType.ECGData, sos_ecg_channel, sos_sample_position);
							break;
						case 1: // pci data
                            // PCI segments get the channel code for "pci" instead of the value
                            // stored in the record, and are marked internal.
                            sos_ecg_channel = (short) ECGLeadLUT.Lookup("pci");
                            ev = new StartOfSegmentEvent(Zentevik.LanmeBex.DataSDK.Impl.SegmentDataType.PCIData, sos_ecg_channel, sos_sample_position);
							ev.IsInternalEvent = true;
							break;
						case 2: // medea uses for pcm data
                            ev = new StartOfSegmentEvent(MonitorEventType.audioSegmentStart, Zentevik.LanmeBex.DataSDK.Impl.SegmentDataType.AudioData, sos_ecg_channel, sos_sample_position);
							break;
						default:
                            ev = new UnknownEvent("Unknown data type " + sos_data_type + " in XL event type 0");
							break;
					}
				} break;
			case 1: //E_Shock, //1, // delivered shock
			case 2: // A_Shock, //2, // advised shock
				{
					byte delivered; // 0 = Shock was Transtelephonic; 1 for Display
					byte pulse_count;
					short energy;   // intiial energy in joules
					short impedance;
					byte events_close; // 0 - should break off a segment

					evb.GetValueAt(1, out delivered);
					evb.GetValueAt(2, out pulse_count);

					evb.GetValueAt(5, out energy);
					evb.GetValueAt(7, out impedance);
					evb.GetValueAt(11, out events_close);
					// The shock is flagged with delivered == 0, which by the field note above is
					// the transtelephonic case.
					ev = new ShockEvent(EvLut.lookup(evb.EventId), pulse_count, 
						new Measurement(impedance, MeasurementUnit.ohms, MeasurementType.ptImpedance), 
						new Measurement(energy, MeasurementUnit.joules, MeasurementType.energy), delivered == 0);
				} break;
			case 3: // A_Pace //3, // start of pacing
			case 4: // E_Pace //4, // delivered pacing
				{					
					//A_Pace
					//Bytes	Type	Units	Description
					//0-1	N	 	Event Type
					//2-3	N	 	Event Flags (reserved)
					//4-7	L	mSec	Time stamp
					//8-9	N	 	Protocol type (Demand=0; Fixed=1)
					//10-11	N	ppm	Pacing rate
					//12-13	N	mA	Pacing current
					short demand_fixed;
					short pacing_rate;
					short pacing_current;

					evb.GetValueAt(1, out demand_fixed);
					evb.GetValueAt(3, out pacing_rate);
					evb.GetValueAt(5, out pacing_current);

					// Protocol type 0 means demand pacing and 1 means fixed.
					ev = new PacerActiveEvent(EvLut.lookup(evb.EventId), demand_fixed == 0, 
						pacing_rate, pacing_current);
				} break;
			case 5: // X_Pace //5, // end of pacing
				{
					//End of Pace
					//Bytes	Type	Units	Description
					//0-1	N	 	Event Type
					//2-3	N	 	Event Flags (reserved)
					//4-7	L	mSec	Time stamp
					ev = new PacerEvent(Zentevik.LanmeBex.DataSDK.SCPLite.EvLut.lookup(evb.EventId));
				} break;
			case 6: // CPRStart //6, // start of CPR period
			case 8: //CPRStartByReset //8, // start of CPR period following a reset
			case 9: //CPRStartByShutdown //9, // start of CPR period following a shutdown
			case 10: //AnalysisComplete	//10, // end of analysis
			case 11: //AnalysisWindowStart //11, // start of ECG analysis
				{
					//A_CPRBegin : Start of CPR period
					//Bytes	Type	Units	Description
					//0-1	N	 	Event Type
					//2-3	N	 	Event Flags (reserved)
					//4-7	L	mSec	Time stamp

					//A_CPRBeginByReset : Start of CPR period after reset
					//Bytes	Type	Units	Description
					//0-1	N	 	Event Type
					//2-3	N	 	Event Flags (reserved)
					//4-7	L	mSec	Time stamp

					//A_CPRBeginByShutdown : Start of CPR period after shutdown
					//Bytes	Type	Units	Description
					//0-1	N	 	Event Type
					//2-3	N	 	Event Flags (reserved)
					//4-7	L	mSec	Time stamp

					// A_AnalysisComplete : End of ECG analysis
					//Bytes	Type	Units	Description
					//0-1	N	 	Event Type
					//2-3	N	 	Event Flags (reserved)
					//4-7	L	mSec	Time stamp

					// A_AnalysisWindowBegin : Start of ECG analysis window
					//Bytes	Type	Units	Description
					//0-1	N	 	Event Type
					//2-3	N	 	Event Flags (reserved)
					//4-7	L	mSec	Time stamp
					ev = new AnalysisEvent(EvLut.lookup(evb.EventId));
				} break;
			case 13: //AR_ShockDelivered // analysis result shock delivered
				{
					//0-1 N  Event Type
					//2-3 N Event Flags (reserved)
					//4-7 L   mS     Time stamp
					//8-287 null terminated string (up to 280 bytes)
                    string ar = null;
                    evb.GetValueAt(1, out ar);
					ev = new AnalysisResultEvent(EvLut.lookup(evb.EventId) , ar);
				} break;
			case 16: //ManualModeStart //16,	 // E_ManualStart // enter manual mode
				{
					ev = new MonitorEvent(EvLut.lookup(evb.EventId));
				} break;
			case 17: //13	RateAlarmZone //2	13, AMI	// heart rate alarm
				{
					short hr, hi_limit, low_limit;
					evb.GetValueAt(1, out hr);
					evb.GetValueAt(3, out low_limit);
					evb.GetValueAt(5, out hi_limit);
					// The alarm is taken as high when the rate is at or above the high limit;
					// every other rate is reported as a low alarm.
					bool hi = hr >= hi_limit;
					Measurement limit = null;
					Measurement other_limit = null;
					// get the limit the hr was this limt violates, 
					// an alarm will not occur if we know the hr value cannot violste the low limit
					if (hi)
					{
						limit = new Measurement(hi_limit, MeasurementUnit.bpm, MeasurementType.hrHiLimit);
						// The limit not violated is still attached so both bounds are kept with
						// the event.
						other_limit =  new Measurement(low_limit, MeasurementUnit.bpm, MeasurementType.hrLowLimit);
					}
					else
					{
						limit = new Measurement(low_limit, MeasurementUnit.bpm, MeasurementType.hrLowLimit);
						other_limit =  new Measurement(hi_limit, MeasurementUnit.bpm, MeasurementType.hrHiLimit);
					}
					ev = new SCPLiteHeartRateAlarmEvent(new HeartRate(hr, MeasurementUnit.bpm), limit, hi,	other_limit);
					if (hi)
					{
						// The explicit event type set here is replaced later, when the general
						// SetEventData call at the end of the switch overwrites it.
						ev.SetEventData(mEpoch, evb.ElapsedTime, evb.GetData(), MonitorEventType.hrHighAlarm);
					}
					else
					{
						ev.SetEventData(mEpoch, evb.ElapsedTime, evb.GetData(), MonitorEventType.hrLowAlarm);
					}

				} break;
			case 18: //14	SP02Alarm // SpO2 alarm
				{
					// parse low limit spo2 alarm event
					short spo2_raw;
					// The SpO2 value is the one GetValueAt returns, not the out value; the out
					// variable is reused for both fields.
					SpO2 spo2_val = new SpO2(evb.GetValueAt(1, out spo2_raw), MeasurementUnit.percent);
					Measurement limit_val = new Measurement(evb.GetValueAt(3, out spo2_raw), MeasurementUnit.percent, MeasurementType.spo2LowLimit);
					ev = new SpO2AlarmEvent(spo2_val , limit_val, false); // low limit alarm
				} break;
			case 19: // E_Charging
				{
					short energy;
					evb.GetValueAt(2, out energy);
					ev = new ChargeEvent(EvLut.lookup(evb.EventId), new Measurement(energy, MeasurementUnit.joules, MeasurementType.energy));
				} break;
			case 20://C_Charged, //20, // device is charged
				{
//				0-1		N			Event Type
//				2-3		N			Event Flags (reserved)
//				4-7		L	mSec	Time stamp
//				8-9		N	J		Charge level
					short charge_level;
					evb.GetValueAt(1, out charge_level);
					ev = new ChargeEvent(EvLut.lookup(evb.EventId), new Measurement(charge_level, MeasurementUnit.joules, MeasurementType.energy));
				} break;
			case 21: //MarkEvent //21,
				{
					short string_len;
					byte[] str;
					// The length read here becomes the byte count of the mark text read from
					// position 4.
					string_len = evb.GetValueAt(2, out string_len);
					evb.GetValueAt(4, string_len, out str);
                    string mark_string = XLEvent.LookupSpecialMarkString(str);
                    if (mark_string == null)
                    {
                        // Mark text is decoded with the single-byte code page chosen from the
                        // device's character set.
                        mark_string = mCodePageEncoding.GetString(str, 0, str.Length);
                    }
					ev = new MarkEvent(mark_string);
                } break;
			case 22: //PowerCycleEvent //22,
				{
					byte data;
//					0-1		N			Event Type
//					2-3		N			Event Flags (reserved)
//					4-7		L	mSec	Time stamp
//					8		N			Powercycle type

					evb.GetValueAt(1, out data);
					// Power cycle and mode switch types depend on the data byte as well as the
					// event id; an unmatched pair becomes an UnknownEvent.
					MonitorEventType power_cycle_type = EvLut.lookup(evb.EventId, data);
					if (power_cycle_type == MonitorEventType.unknown)
					{
						ev = new UnknownEvent("SCPLite Power cycle event (22) type is unknonw: " + data);
					}
					else
					{
						ev = new PowerCycleEvent(power_cycle_type);
					}

				} break;
			case 23:
				{
					// mode switch event
					byte data;

					evb.GetValueAt(1, out data);
					MonitorEventType mode_switch_type = EvLut.lookup(evb.EventId, data);
					if (mode_switch_type == MonitorEventType.unknown)
					{
						ev = new UnknownEvent("SCPLite Mode Switch event (23) type is unknonw: " + data);
					}
					else
					{
						ev = new ModeSwitchEvent(mode_switch_type);
					}
				} break;
			case 24: //LeadInProgress //24, // status of lead check is in progress
			case 26: //LeadPoor //26, // status of lead is poor
			case 27: //LeadGood //27, // status of lead is good
				{
					//Bytes	Type	Units	Description
					//0-1	N	 	Event Type
					//2-3	N	 	Event Flags (reserved)
					//4-7	L	mSec	Time stamp
					ev = new ECGStatusEvent(EvLut.lookup(evb.EventId));
				} break;
			case 32: //LeadChange //32, // lead change event
				{
//				0-1	N	 	Event Type
//				4-7	L	mSec	Time stamp
//				8-9	N	 	New lead
//				10-11	N	 	Event Flags
//					Bit 0: lead has been changed.
//					Bit 1-15: reserved.
					short new_lead;
					evb.GetValueAt(1, out new_lead);
					ev = new LeadChangeEvent(new_lead);
				} break;
			case 33: //DefibReady //33, // A_DefibReady // defibrillator ready
				{
					//Bytes	Type	Units	Description
					//0-1	N	 	Event Type
					//2-3	N	 	Event Flags (reserved)
					//4-7	L	mSec	Time stamp
					ev = new DefibEvent(EvLut.lookup(evb.EventId));
				} break;
			case 43: // ChargingInProgress   //43, // A_Charging // device is charging
			case 44: //ChargingReady	 //44, // C_ChargeTarget // device is charged
				{
					//Bytes	Type	Units	Description
					//0-1	N	 	Event Type
					//2-3	N	 	Event Flags (reserved)
					//4-7	L	mSec	Time stamp
					ev = new MonitorEvent(EvLut.lookup(evb.EventId));
				} break;
			case 45: //E_ShockRdyInProgress //45, // A_Buttondownandheld
			case 46: //E_ShockRdyComplete //46, // B_Buttondownandheld
				{
					//Bytes	Type	Units	Description
					//0-1	N	 	Event Type
					//2-3	N	 	Event Flags (reserved)
					//4-7	L	mSec	Time stamp
					ev = new ECGStatusEvent(Zentevik.LanmeBex.DataSDK.SCPLite.EvLut.lookup(evb.EventId));
				} break;
			case 47: //NotShockable //47, // shock is not advised
				{
					//Bytes	Type	Units	Description
					//0-1	N	 	Event Type
					//2-3	N	 	Event Flags (reserved)
					//4-7	L	mSec	Time stamp
					ev = new DefibEvent(EvLut.lookup(evb.EventId));
				} break;
			case 48: //BatteryLowWarnOn // 48, // battery level low warning is on
				{
					//Bytes	Type	Units	Description
					//0-1	N	 	Event Type
					//2-3	N	 	Event Flags (reserved)
					//4-7	L	mSec	Time stamp
					ev = new BatteryStatusEvent(EvLut.lookup(evb.EventId));
				} break;
			case 49: //BatteryLowRdyErr //49, // battery level low warning is off
				{
					//Bytes	Type	Units	Description
					//0-1	N	 	Event Type
					//2-3	N	 	Event Flags (reserved)
					//4-7	L	mSec	Time stamp
					ev = new BatteryStatusEvent(EvLut.lookup(evb.EventId));
				} break;
			case 50: //Proprietary feature event
				{
					ev = new ProprietaryEvent(EvLut.lookup(evb.EventId));
				} break;
			case 51: //BurstPaceOn //51, // device is pacing
				{
					//Bytes	Type	Units	Description
					//0-1	N	 	Event Type
					//2-3	N	 	Event Flags (reserved)
					//4-7	L	mSec	Time stamp
					ev = new PacerEvent(EvLut.lookup(evb.EventId));
				} break;
			case 52: // printer event
				{
					ev = new PrinterEvent(EvLut.lookup(evb.EventId));
				} break;
			case 53: //ECGSharingInProgress //53, // waiting for ECG sharing event
			case 54: //ECGSharingComplete //54, // ECG is being shared
				{
					//Bytes	Type	Units	Description
					//0-1	N	 	Event Type
					//2-3	N	 	Event Flags (reserved)
					//4-7	L	mSec	Time stamp
					ev = new ECGStatusEvent(Zentevik.LanmeBex.DataSDK.SCPLite.EvLut.lookup(evb.EventId));
				} break;
			case 55: //SpO2SharingInProgress //55, // waiting for SpO2 time sync event
			case 56: //SpO2SharingComplete //56, // SpO2 is being time synced
				{
					//Bytes	Type	Units	Description
					//0-1	N	 	Event Type
					//2-3	N	 	Event Flags (reserved)
					//4-7	L	mSec	Time stamp
					ev = new SpO2StatusEvent(Zentevik.LanmeBex.DataSDK.SCPLite.EvLut.lookup(evb.EventId));
				} break;
			case 57:
			case 58:
			case 59:
			case 60:
				{
					ev = new MonitorEvent(EvLut.lookup(evb.EventId));
				} break;
			case 61:
			case 62:
			case 63:
			case 64:
				{
					ev = new ECGStatusEvent(EvLut.lookup(evb.EventId));
				} break;
			default:
				{
					// Ids beyond the lookup table get a generic unknown event; ids inside it but
					// not handled here are tagged as unexpected XL events.
					if (evb.EventId < 0 || evb.EventId >= EvLut.Length)
					{
							ev = new UnknownEvent("SCPLite event id out of range: " + evb.EventId);
						
					}
					else
					{
						ev = new XLUnexpectedEvent(evb.EventId);
					}
				}
				break;
			} // switch

			if (ev != null)
			{
				// Unknown events are given the lookup type for the id, so they still carry a type
				// where the table has one.
				if (ev.TypeOfEvent == MonitorEventType.unknown)
				{
					ev.SetEventData(mEpoch, evb.ElapsedTime, evb.GetData(),
						Zentevik.LanmeBex.DataSDK.SCPLite.EvLut.lookup(evb.EventId));
				}
				else
				{
					ev.SetEventData(mEpoch, evb.ElapsedTime, evb.GetData());
				}
			}

			return ev;
		}
		#endregion // parsing
        #region Tools
        /// <summary>
        /// Always returns null, so mark text is always decoded with the code page.
        /// </summary>
        static string LookupSpecialMarkString(byte[] buf)
        {
            // not used. We are able to achieve the same result as Prelude, 
            // by using the codepage of the XL. The only caviafort is that we are dealing with 
            // single byte strings, i.e. no multibyte unicode.
            return null;
        }

		#endregion
    } // class XLEvents
}
