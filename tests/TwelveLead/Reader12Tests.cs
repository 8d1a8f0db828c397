/*
 * Parses Doc12 documents with Reader12 straight from memory, without encryption, and checks the
 * resulting data model. One theory checks the fields read from documents of two schema versions.
 * The other stores unfiltered sine or constant waveforms and measures how much of each frequency
 * the report's filters let through, comparing RMS levels.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using Zentevik.LanmeBex.DataSDK.TwelveLead;

namespace Zentevik.LanmeBex.DataSDK.Tests.TwelveLead
{
	public class Reader12Tests
	{
		/// <summary>
		/// Build declares UTF-8 encoding, so the text is encoded the same way.
		/// </summary>
		private static IData12 Load(string doc)
		{
			return Reader12.Load(new MemoryStream(Encoding.UTF8.GetBytes(doc)));
		}

		/// <summary>
		/// A three-part version string still maps to the 1.04 schema.
		/// </summary>
		[Theory]
		[InlineData("1.03", SchemaVersion.Sierra103)]
		[InlineData("1.04.02", SchemaVersion.Zentevik104)]
		public void ReadsA12LeadDocument(string version, SchemaVersion schema)
		{
			IData12 data = Load(Doc12.Build(version));

			Assert.Equal(schema, data.DataSchemaVersion);
			Assert.Equal("en-US", data.DataLocale.Name);
			Assert.Equal(new[] { "John Smith", "P-1", "Male", "45 yrs", "Paced" },
				new[] { data.Patient.PatientName, data.Patient.PatientID, data.Patient.Gender, data.Patient.Age, data.Patient.PaceStatus });
			// The full device id joins the facility and the machine id with a dash.
			Assert.Equal(new[] { "City(7)", "A-12", "op1" }, new[] { data.AcqInfo.Institution, data.AcqInfo.FullDeviceId, data.AcqInfo.Operator });
			Assert.Equal(new[] { "72", "380", "Indeterminate" }, new[] { data.Measurements.HR, data.Measurements.Qt, data.Measurements.Qaxis });
			IAlg12 alg = data.Algs[0];
			Assert.Equal("PH050B", alg.BuildCompositeVersion(data.Measurements.Version));
			Assert.Equal("chest pain", alg.Symptoms);
			Assert.Equal(new[] { "SR", "Sinus rhythm", "Normal" },
				new[] { alg.Interpretations[0].Code, alg.Interpretations[0].LeftStatement, alg.Interpretations[0].RightStatement });
			Assert.Equal("INC-9", data.GetUserDefine("Incident Id"));

			IECG12 ecg = data.ECGData;
			Assert.Equal(12, ecg.NChannels);
			Assert.Equal(500, ecg.SamplingRate);
			// The rhythmleads attribute "II V1" maps to channels 1 and 6 in Doc12's lead order.
			Assert.Equal(new[] { 1, 6 }, new[] { ecg.RhythmChannel(0), ecg.RhythmChannel(1) });
			// Row 2 of column 1 in the 3 by 4 layout is aVF.
			Assert.Equal("aVF", ecg.LeadName(ecg.TwelveLeadChannel(2, 1)));
			Assert.Equal(5000, ecg.ChannelData(3).NSamples);
			// Sample 10 of lead 3 is 310; 310 * lsb 5 / 1000 gives 1.55.
			Assert.Equal(1.55F, ecg.ChannelData(3).GetScaledData(10, 1)[0], 3);
			// The line filter comes first, then the highpass and lowpass band.
			Assert.Equal("60~ 0.15 - 40 Hz", ecg.Filters);
			Assert.Equal(new[] { "25 mm/s", "Lead gain: 10 mm/mV", "Group gain: 5 mm/mV" },
				new[] { data.ReportInfo.SpeedAndUnit, data.ReportInfo.LeadGainWithLabelAndUnit, data.ReportInfo.GroupGainWithLabelAndUnit });
		}

		/// <summary>
		/// A sine (or a constant at 0 Hz) of 1000 through the report's filters, stored unfiltered;
		/// the result is the RMS ratio over the last two seconds.
		/// </summary>
		[Theory]
		[InlineData("linefilter=\"60\"", 60.0, 0.0, 0.1)]
		[InlineData("linefilter=\"60\"", 10.0, 0.9, 1.1)]
		[InlineData("linefilter=\"50/60\" linefrequency=\"50\"", 50.0, 0.0, 0.1)]
		[InlineData("lowpass=\"40\"", 100.0, 0.0, 0.2)]
		[InlineData("lowpass=\"40\"", 5.0, 0.9, 1.1)]
		[InlineData("highpass=\"0.5\"", 0.0, 0.0, 0.05)]
		[InlineData("highpass=\"0.5\"", 20.0, 0.9, 1.1)]
		public void FiltersTheStoredWaveforms(string bandwidth, double hz, double min_ratio, double max_ratio)
		{
			// Amplitude 1000 sampled at 500 Hz; 0 Hz gives a constant.
			Func<int, double> signal = i => (hz == 0) ? 1000.0 : 1000.0 * Math.Sin(2 * Math.PI * hz * i / 500.0);
			IData12 data = Load(Doc12.Build(bandwidth: "<reportbandwidth " + bandwidth + "/>", filtered: false,
				sample: (lead, i) => (short)Math.Round(signal(i))));

			short[] output = data.ECGData.ChannelData(0).Data;
			// Samples 4000 to 4999 are the last two seconds, which leaves out the filter's
			// start-up transient.
			double rms_in = Math.Sqrt(Enumerable.Range(4000, 1000).Average(i => signal(i) * signal(i)));
			double rms_out = Math.Sqrt(Enumerable.Range(4000, 1000).Average(i => (double)output[i] * output[i]));
			// A ratio near 0 means the frequency was removed, near 1 that it passed: a 60 Hz sine
			// with a 60 Hz line filter must fall below 0.1.
			Assert.InRange(rms_out / rms_in, min_ratio, max_ratio);
			// Every lead holds the same signal, so channel 1 must match channel 0 after filtering.
			Assert.True(data.ECGData.ChannelData(1).Data.SequenceEqual(output));
		}
	}
}
