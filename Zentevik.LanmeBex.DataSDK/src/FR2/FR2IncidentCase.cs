using System;
using System.IO;

using Zentevik.LanmeBex.DataSDK.Common;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.FR2
{
	/// <summary>
	/// Builds an FR2 case from a HIC-based archive; the case information is loaded during
	/// construction, so a missing or non-FR2 information file makes the constructor throw.
	/// </summary>
	internal class FR2IncidentCase : IncidentCaseHicBased, IFR2IncidentCase
	{
		private static readonly string EventFileExtension = ".d23";

		public static readonly string IncidentFileExtension = ".s01";

		private bool? mWithPediatricPads = null;

		public FR2IncidentCase(string hic_file_name)
			: base( hic_file_name)
		{
			LoadCaseInformation();
		}

		/// <summary>
		/// Copy constructor for IntelligentClone; it carries over the pediatric-pad flag, which is
		/// not reloaded from the archive.
		/// </summary>
		private FR2IncidentCase(FR2IncidentCase another) : base( another)
		{
			mWithPediatricPads = another.mWithPediatricPads;
		}

		protected override void LoadCaseInformation()
		{
			// Only the first member with the incident extension is read; any further members are
			// ignored.
			string[] members = GetMembersOfExtension( IncidentFileExtension);
			if (members == null)
			{
				string reason = string.Format( "No FR2 Incident Information file in {0}", Filename);
				throw new UncongenialException( "FR2", reason);
			}

			using (Stream s = SubDataStream( members[0]))
			{
				FR2IncidentInformation info = new FR2IncidentInformation( s);
				// Rejects archives whose device info does not identify an FR2, even when the
				// incident file itself decodes.
				if (!FR2DeviceInfo.IsOfDevice( info.DeviceInfo))
				{
					throw new UncongenialException( "FR2", info.DeviceInfo);
				}
				mInternalCaseId = info.IncidentID;
				mEpoch = info.IncidentTimestamp;
				mEpochType = TimestampType.DeviceInternal;
				mDeviceInfo = info.DeviceInfo;
			}
			// The base load must run before the pad flag is read, because it is what fills
			// mAncillaryData.
			base.LoadCaseInformation();
			// When no ancillary data exists, the flag stays null and event decoding treats it as
			// adult pads.
			if (mAncillaryData != null) mWithPediatricPads = mAncillaryData.WithPediatricPads;
		}

		protected override MonitorEventCollection loadEvents()
		{
			string[] members = GetMembersOfExtension( EventFileExtension);
			if (members != null && members.Length > 0)
			{
				try
				{
					using (Stream s = SubDataStream( members[0]))
					{
						return decodeEvents( s);
					}
				}
				catch (Exception e)
				{
					TraceLog.LogError("Error decoding event data file {0} for incident case {1}, Exception {2}", members[0], mCaseId, e);
					return new MonitorEventCollection();
				}
			}
			TraceLog.LogVerbose( "No event File for case {0}", mCaseId);
			return new MonitorEventCollection();
		}

		private MonitorEventCollection decodeEvents( Stream ev_stream)
		{
			FR2Event fr2_ev = new FR2Event( mWithPediatricPads ?? false);
			return fr2_ev.DecodeEvents( ev_stream);
		}

		protected override TrendingCollection loadTrendings()
		{
			return new TrendingCollection();
		}

		protected override ECGDataSegmentCollection loadECGDataSegments()
		{
			ECGDataSegmentCollection list = new ECGDataSegmentCollection();
			// Running offsets into the impedance data; each advances by whole 512-byte blocks for
			// every segment it is used for.
			int z_data_offset = 0;
			int cmc_data_offset = 0;

			MonitorEventCollection ecg_starts = Events.Select( new Predicate<IMonitorEvent>( IsECGStartEvent));
			foreach (FR2StartECGEvent start_ev in ecg_starts)
			{
				int t1 = start_ev.Milliseconds;
				// The "definite" flag is not needed for ECG, only for audio.
				int t2 = FindSegmentEndingTime( t1, out bool _);
				// Skips segments with no positive duration, including when no ending time was
				// found and int.MinValue came back.
				if (t2 <= t1) continue;
				
				FR2PowerCycleEvent on_evt = FindPreceedingPowerOnEvent( t1);
				// Without a preceding power-on or use event there is no ECG file offset, so the
				// segment is skipped.
				if (on_evt == null) continue;
				
				int ecg_offset = on_evt.EcgFileOffset;
				// One sample per 5 ms; for example a 10,000 ms segment gives 2,000 samples.
				int n_samples = (t2 - t1)/5;
				if (n_samples != 0)
				{
					FR2ECGDataSegment seg = null;
					try
					{
						seg = new FR2ECGDataSegment( this, list.Count, t1, n_samples, ecg_offset);
						list.Add( seg);

						if (InternalApi.ResearchMode)
						{
							FR2UnfilteredECGDataSegment uf_seg = new FR2UnfilteredECGDataSegment( seg, list.Count);
							list.Add( uf_seg);
						}
					}
					catch (Exception e)
					{
						TraceLog.LogWarning("FR2 ECG segment at {0} not loaded on case {1}, exception {2}", t1, mCaseId, e);
					}
				}
				
				// The impedance segments below are produced only in research mode.
				if (!InternalApi.ResearchMode)
					continue;

				try
				{
					int imp_n_samples = ECGDataSegment.SampleDelta( t2 - t1 + 1, FR2CMCDataSegment.SamplingRate);

					FR2CMCDataSegment cmc_seg = new FR2CMCDataSegment( this, list.Count, t1, imp_n_samples, cmc_data_offset);
					list.Add( cmc_seg);

					// Two bytes per sample, rounded up to whole 512-byte blocks; for example 300
					// samples give 600 bytes, so 2 blocks and a 1,024-byte advance.
					int cmc_n_blocks = (imp_n_samples * 2 + 511) / 512;
					cmc_data_offset += 512 * cmc_n_blocks;
				}
				catch (Exception e)
				{
					TraceLog.LogWarning("FR2 CMC segment at {0} not loaded on case {1}, exception {2}", t1, mCaseId, e);
				}
				
				try
				{
					int z_n_samples = ECGDataSegment.SampleDelta( t2 - t1 + 1, FR2ZDataSegment.SamplingRate);

					// create seg
					FR2ZrealDataSegment zr_seg = new FR2ZrealDataSegment( this, list.Count, t1, z_n_samples, z_data_offset);
					// The real and imaginary segments share one offset because the samples are
					// interleaved.
					FR2ZimagDataSegment zi_seg = new FR2ZimagDataSegment( this, list.Count + 1, t1, z_n_samples, z_data_offset);
					list.Add( zr_seg);
					list.Add( zi_seg);

					// advance data offset by a whole block 
					int n_blocks = (z_n_samples * 2 * 2 + 511) / 512;
					z_data_offset += 512 * n_blocks;
				}
				catch (Exception e)
				{
					TraceLog.LogWarning("FR2 impedance segments at {0} not loaded on case {1}, exception {2}", t1, mCaseId, e);
				}
			}

			return list;
		}

		/// <summary>
		/// Find the ending time (elapsed msec) for this segment, which starts at the specified
		/// time. Usually this is the later of 
		///  - the last time in the incident (when data become available for writing to flash), or 
		///  - the last before power goes off
		/// A batteryPull event kills the event well short of the end of data in flash, resulting in 
		/// an artificial event at end of segment.
		/// </summary>
		/// <param name="start_time">The beginning time of the segment</param>
		/// <param name="definite">true if the end of segment due to power off or batteryPull</param>
		/// <returns></returns>
		private int FindSegmentEndingTime( int start_time, out bool definite) 
		{
		    // If a restart event has nothing before it, this sentinel is returned and callers see
		    // an end that is not after the start.
		    int end_time = int.MinValue;
		    definite = false;

			// Assumes that Events is always a PowerCycleEventCollection; otherwise the cast
			// throws.
			PowerCycleEventCollection ps = (PowerCycleEventCollection)Events;
		    int i_first_after = ps.FirstAfter( start_time);
		    IMonitorEvent final_ev = null;
		    if (i_first_after != -1) {
				final_ev = ps[ i_first_after];
			} else {
				// With no power-cycle event after the start, the last event in the case ends the
				// segment.
				final_ev = Events[ Events.Count-1];
			}

		    if (final_ev.TypeOfEvent == MonitorEventType.powerCycleOff || final_ev.TypeOfEvent == MonitorEventType.batteryPulled) {
				end_time = final_ev.Milliseconds;
				definite = true;
			} else {
				TraceLog.LogWarning("FR2 segment starting at {0} ending event is {1} at {2} on case {3}",
						start_time, final_ev.TypeOfEvent, final_ev.Milliseconds, mCaseId);
				// A restart ends the segment at the event just before it rather than at the
				// restart itself.
				if (final_ev.TypeOfEvent == MonitorEventType.powerCycleRestart) {
					int before = Events.LastBefore( final_ev.Milliseconds);
					if (before != -1)
						end_time = Events[ before].Milliseconds;
				} else {
					end_time = final_ev.Milliseconds;
				}
			}

		    return end_time;
		}

		protected override AudioDataSegmentCollection loadAudioSegments()
		{
			AudioDataSegmentCollection list = new AudioDataSegmentCollection();

			MonitorEventCollection ev_starts = Events.Select( new MonitorEventType[] { MonitorEventType.startofAudio});
			int audio_data_offset = 0;
			// Once a segment ends without a definite power-off or battery pull, later segments use
			// unpadded offsets.
			bool compression_supported = true;
			try
			{
				foreach (IMonitorEvent start_ev in ev_starts)
				{
					int t1 = start_ev.Milliseconds;
					int t2 = FindSegmentEndingTime( t1, out bool definite);
					if (t2 > t1)
					{
						if (compression_supported)
						{
							// Rounds the offset up to a 512-byte boundary; for example 700 becomes
							// 1,024.
							int padded_data_offset = 512 * ((audio_data_offset + 511)/512);
							audio_data_offset = padded_data_offset;
						} // else use actual offset into data file for this type segment
						FR2AudioDataSegment seg = new FR2AudioDataSegment( this, list.Count, t1, t2, audio_data_offset);
						list.Add( seg);
						// advance offset to next position
						audio_data_offset += seg.DataLength;
						compression_supported &= definite;
					}
				}
			}
			catch (FileNotFoundException)
			{
				TraceLog.LogVerbose( "FR2 audio file not found in case with internal id {0}", mInternalCaseId);
			}
			catch (Exception e)
			{
				TraceLog.LogWarning( "FR2 audio processing error in case with internal id {0}, exception: {1}", mInternalCaseId, e);
			}

			// detect and remove overlaps -- two (or more) segments that actually have data in the same case at the same time
			for (int i = 1; i < list.Count; i++)
			{
				FR2AudioDataSegment cur_seg = (FR2AudioDataSegment) list[ i];
				FR2AudioDataSegment prev_seg = (FR2AudioDataSegment) list[ i-1];
				prev_seg.TrimOverlap( cur_seg);
			}

			return list;
		}

		private static bool IsECGStartEvent( IMonitorEvent ev)
		{
			return typeof( FR2StartECGEvent).IsInstanceOfType( ev);
		}

		private FR2PowerCycleEvent FindPreceedingPowerOnEvent( IMonitorEvent ev)
		{
			return FindPreceedingPowerOnEvent( ev.Milliseconds);
		}

		/// <summary>
		/// Locate most recent power cycle (on) whose time is lesser than the 
		/// one provided. Result may be an on or a use event
		/// </summary>
		/// <param name="msec">the time we are referring to</param>
		/// <returns>the most recent power cycle event before the specified time</returns>
		/// <remarks>No exception should be raised, null is acceptable</remarks>
		private FR2PowerCycleEvent FindPreceedingPowerOnEvent( int msec)
		{
			PowerCycleEventCollection cycles = (PowerCycleEventCollection) Events;
			FR2PowerCycleEvent candidate = null;
			foreach (IPowerCycleEvent cycle_ev in cycles)
			{
				if (cycle_ev.Milliseconds >= msec) continue;
				
				if (!(cycle_ev is FR2PowerCycleEvent fr2)) continue;

				if (candidate == null)
					candidate = fr2;
				else if (cycle_ev.Milliseconds > candidate.Milliseconds)
					candidate = fr2;
			}
			return candidate;
		}

        #region IFR2IncidentCase Members

        public bool? WithPediatricPads
		{
			get { return mWithPediatricPads; }
			set { mWithPediatricPads = value; }
		}

        #endregion

        public override IncidentCase IntelligentClone()
		{
			return new FR2IncidentCase( this);
		}

		/// <summary>
		/// Matches events after the ECG start that are power-cycle events or another ECG start,
		/// which is to say the events that can end a segment.
		/// </summary>
		private class ECGEndingEventsSelector
		{
			private int ecg_start_time;

			public ECGEndingEventsSelector( IMonitorEvent start_ev)
			{
				ecg_start_time = start_ev.Milliseconds;
			}

			public bool predicate (IMonitorEvent ev) 
			{
				return ev.Milliseconds > ecg_start_time 
						&& (typeof( IPowerCycleEvent).IsInstanceOfType( ev)
							|| FR2IncidentCase.IsECGStartEvent( ev)
						);
			}
		}
	}
}
