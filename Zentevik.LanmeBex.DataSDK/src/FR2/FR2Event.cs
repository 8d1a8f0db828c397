using System;
using System.Collections.Generic;
using System.IO;

using Zentevik.LanmeBex.DataSDK.Common;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.FR2
{
	/// <summary>
	/// Decodes the FR2 event file (.d23): records of RecordLength bytes, each with its code in
	/// byte 0 and its EDBT (24-bit big-endian, 5 ms ticks) in bytes 1-3, followed by the fields
	/// its event class reads. A code of 0xFF (erased flash) or the end of the stream ends the
	/// events.
	/// </summary>
	internal class FR2Event
	{
		public const int RecordLength = 32;

		#region record codes
		public const byte NewUse = 1;
		public const byte ContinuedUse = 2;
		public const byte PowerOff = 3;
		public const byte BatteryPulled = 4;
		public const byte Restart = 5;
		public const byte StartECG = 6;
		public const byte StartAudio = 7;
		public const byte Shock = 8;
		public const byte StartPreCharge = 9;
		public const byte EndPreCharge = 10;
		public const byte StartFullCharge = 11;
		public const byte EndFullCharge = 12;
		public const byte ShockDecision = 13;
		public const byte NoShockDecision = 14;
		public const byte BatteryLow = 15;
		public const byte BufferFull = 16;
		public const byte Error = 17;
		public const byte EndOfEvents = 0xFF;
		#endregion

		private bool mWithPediatricPads;

		public FR2Event(bool with_pediatric_pads)
		{
			mWithPediatricPads = with_pediatric_pads;
		}

		/// <summary>
		/// Elapsed time of the record in 5 ms ticks; 0 when the device had no timing.
		/// </summary>
		public static int EDBT(byte[] ev_data)
		{
			return (ev_data[1] << 16) | (ev_data[2] << 8) | ev_data[3];
		}

		/// <summary>
		/// Every event is put on the timeline of the first use: its epoch is the case epoch and
		/// its time is 5 ms per EDBT tick plus the time adjustment of the use it belongs to. An
		/// audio start recorded before the use record of its power cycle waits for that record.
		/// </summary>
		public MonitorEventCollection DecodeEvents(Stream ev_stream)
		{
			MonitorEventCollection events = new MonitorEventCollection();
			List<FR2StartAudioEvent> pending_audio = new List<FR2StartAudioEvent>();
			DateTime epoch = IncidentCase.InvalidTime;
			FR2PowerCycleEvent use = null;
			int shock_idx = 0;

			byte[] data = new byte[RecordLength];
			while (IoUtil.Read( ev_stream, data) == RecordLength && data[0] != EndOfEvents)
			{
				int t_adjustment = (use != null) ? use.TimeOffsetAdjustment : 0;
				MonitorEvent ev = null;
				switch (data[0])
				{
					case NewUse:
					case ContinuedUse:
						if (data[0] == NewUse)
						{
							use = new FR2NewUseEvent( data);
						}
						else
						{
							use = new FR2ContinuedUseEvent( data, epoch, 0, 0);
						}
						if (IncidentCase.TimeIsInvalid( epoch)) epoch = use.Epoch;
						foreach (FR2StartAudioEvent audio_ev in pending_audio)
						{
							audio_ev.AdjustTime( use);
						}
						pending_audio.Clear();
						events.Add( use);
						break;
					case PowerOff:
					case BatteryPulled:
					case Restart:
						ev = new PowerCycleEvent( data[0] == PowerOff ? MonitorEventType.powerCycleOff
												: data[0] == BatteryPulled ? MonitorEventType.batteryPulled
												: MonitorEventType.powerCycleRestart);
						break;
					case StartECG:
						ev = new FR2StartECGEvent( data);
						break;
					case StartAudio:
						FR2StartAudioEvent audio = new FR2StartAudioEvent( data, epoch, t_adjustment);
						if (use == null) pending_audio.Add( audio);
						events.Add( audio);
						break;
					case Shock:
						ev = new FR2ShockEvent( MonitorEventType.Shock, ++shock_idx, true, mWithPediatricPads, data);
						break;
					case StartPreCharge:
						ev = new ChargeEvent( MonitorEventType.startPreCharge);
						break;
					case EndPreCharge:
						ev = new ChargeEvent( MonitorEventType.endPreCharge);
						break;
					case StartFullCharge:
					case EndFullCharge:
						// A full charge is for the nominal shock: 150 J, or 50 J through pediatric pads.
						ev = new ChargeEvent( data[0] == StartFullCharge ? MonitorEventType.startFullCharge : MonitorEventType.endFullCharge,
											  new Measurement( mWithPediatricPads ? 50 : 150, MeasurementUnit.joules, MeasurementType.energy));
						break;
					case ShockDecision:
						ev = new MonitorEvent( MonitorEventType.shockDecision);
						break;
					case NoShockDecision:
						ev = new MonitorEvent( MonitorEventType.noShockDecision);
						break;
					case BatteryLow:
						ev = new MonitorEvent( MonitorEventType.batteryLow);
						break;
					case BufferFull:
						ev = new MonitorEvent( MonitorEventType.bufferFull);
						break;
					case Error:
						ev = new MonitorEvent( MonitorEventType.error);
						break;
					default:
						ev = new UnknownEvent( string.Format( "FR2 event code {0}", data[0]));
						break;
				}
				if (ev != null)
				{
					ev.SetEventData( epoch, 5 * EDBT( data) + t_adjustment, data);
					events.Add( ev);
				}
				// A power cycle that ends leaves the next events waiting for their use record.
				if (ev is PowerCycleEvent) use = null;
				data = new byte[RecordLength];
			}

			// Sort keeps records of equal time in file order.
			events.Sort();
			return events;
		}
	}
}
