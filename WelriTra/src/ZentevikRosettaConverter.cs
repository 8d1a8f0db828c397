/*
 * Converts an encrypted 12-lead ECG export into a fixed-layout binary record. The bytes that
 * follow a text delimiter in the source file are decrypted and loaded as a 12-lead data object,
 * and that object is then written field by field to the destination. The public entry method
 * drives the whole run. It first fills instance fields (the loaded data, the per-channel samples,
 * the pace pulse times and the display mode), and the record writer and its helpers read those
 * fields, so they must be set before writing starts. Text is written as two-byte big-endian
 * characters in zero-padded fields, and small numbers as two-byte big-endian values. Each failing
 * stage sets errorCode before it rethrows, and the entry method returns that code.
 */
using Zentevik.LanmeBex.DataSDK.Common;
using Zentevik.LanmeBex.DataSDK.TwelveLead;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace WelriTra
{
	/// <summary>
	/// Keeps the state of one conversion in instance fields, so each call to the entry method
	/// overwrites what the previous call left.
	/// </summary>
	public class ZentevikRosettaConverter
	{
        /// <summary>
        /// Result of the last conversion: 0 on success, 1 when the source cannot be read, 3 when it
        /// has no XML header, 2 when it has no delimiter, 4 when the payload does not load, 5 on an
        /// I/O or format error while writing, 6 when the age cannot be parsed, and 10 for any other
        /// failure.
        /// </summary>
        public int errorCode;
        private enum waveFormDisplayMode { Sequential = 0, Simultaneous = 1 }
        /// <summary>
        /// Chosen from the report's time-sequential flag; it decides which slice of each channel
        /// the waveform section writes.
        /// </summary>
        private waveFormDisplayMode displaymode;

        /// <summary>
        /// The loaded 12-lead data. Every write step reads from it, so it must be loaded before the
        /// record is written.
        /// </summary>
        private IData12 i12;
        /// <summary>
        /// One entry per channel, in channel order. The rhythm lead indexes from the report point
        /// into this array.
        /// </summary>
        private IChannelData[] channelData;
        /// <summary>
        /// Pace pulse start times taken from the decrypted text; the array is empty when the text
        /// has no pace pulse block.
        /// </summary>
        private int[] pulseData;
        /// <summary>
        /// These two flags are set while the measurement and statement fields are written, and are
        /// read later to choose the interpretation count, so the entry method resets them before
        /// each run.
        /// </summary>
        private bool bMeasurements;
        private bool bInterpretations;
        /// <summary>
        /// The encrypted bytes that follow the delimiter, as returned by StripXML.
        /// </summary>
        private Stream bfeStream;

		/// <summary>
		/// Returns errorCode instead of throwing: every exception is caught here, and a code
		/// already set by the failing stage is kept. The steps run in a fixed order: strip and
		/// decrypt, load, collect channels and pulses, pick the display mode, then write.
		/// </summary>
		public int ConvertZentevikEncrypted12Lead(string source, string destination)
		{
            errorCode = 0;
            bMeasurements = false;
            bInterpretations = false;

            try
            {
                // StripXML sets code 1, 2 or 3 itself before throwing, and the catch below keeps
                // that code.
                bfeStream = StripXML(source);
                string data;
                byte[] key = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
                // The buffer is sized from the reader's Length and filled by a single Read call,
                // so the whole plaintext is taken at once.
                BlowfishDecryptionReader brd = new BlowfishDecryptionReader(key, bfeStream);
                byte[] bIn = new byte[brd.Length];
                brd.Read(bIn, 0, (int)brd.Length);
                // The ASCII text of the same plaintext is used only for the pace pulse search,
                // which looks only for ASCII tags; any byte above 127 becomes '?'.
                data = Encoding.ASCII.GetString(bIn);
                brd.Close();

                // The loader reads a new stream over the plaintext bytes, because the decrypting
                // reader is already closed.
                MemoryStream bfeMStream = new MemoryStream(bIn);
                i12 = Reader12.Load(bfeMStream);

                // A payload that loads as null gives code 4, and no output file is created.
                if (i12 == null)
                {
                    errorCode = 4;
                    return errorCode;
                }
                // Both of these need i12, and the writer needs both, so they run between loading
                // and writing.
                channelData = GetChannelData();
                pulseData = getPulseData(data);
                // A time-sequential report writes a different quarter of the samples for each
                // group of channels; otherwise every channel writes its first 1250 samples.
                if (i12.ReportInfo.TimeSequential)
				{
					//Sequential
					displaymode = waveFormDisplayMode.Sequential;
				}
				else
				{
					//Simultaneous
					displaymode = waveFormDisplayMode.Simultaneous;
				}

                // A failure while writing leaves code 5, code 6, or 0; the catch turns 0 into 10.
                WriteRosettaFile(destination);

            }
            catch (Exception)
            {
                // A code set where the failure happened stays; any other failure is code 10.
                if (errorCode == 0)
                    errorCode = 10;
                return errorCode;
            }
            return errorCode;
        }

        /// <summary>
        /// Writes the record in one pass, in a fixed field order, so each field must keep its byte
        /// width for the fields after it to land at their offsets. FileMode.Create replaces any
        /// existing file.
        /// </summary>
        private void WriteRosettaFile(string destination)
		{
            FileStream fs = null;
            try
            {
                fs = new FileStream(destination, FileMode.Create);
                // With big-endian UTF-16, each char written takes two bytes, high byte first;
                // Write16BitNumber depends on this to write numbers as chars.
                BinaryWriter bw = new BinaryWriter(fs, Encoding.BigEndianUnicode);

                //File format identifier
                string fileIdent = "0001";  //Hex value indicating the file format
                // Parses hex digit pairs, so "0001" becomes the two bytes 0x00 and 0x01.
                for (int i = 0; i < fileIdent.Length / 2; i++)
                {
                    string twobytes = fileIdent.Substring(i * 2, 2);
                    byte writeByte = Byte.Parse(twobytes, System.Globalization.NumberStyles.HexNumber);
                    bw.Write(writeByte);
                }

                //Institution Name
                WriteString(bw, i12.AcqInfo.Institution, 82);

                //Unique device identifier
                string uidentifier;
                // Algs needs at least one entry; an empty list throws here, and the run ends with
                // code 10. Any version other than the two listed leaves this field as 14 zero
                // bytes.
                if (i12.Algs[0].Version == "0A")
                {
                    uidentifier = "PH080A";
                }
                else if (i12.Algs[0].Version == "0B")
                {
                    uidentifier = "PH100B";
                }
                else
                {
                    uidentifier = "";
                }
                WriteString(bw, uidentifier, 14);

                //Location ID
                WriteString(bw, i12.AcqInfo.InstLocId, 16);

                //Device Specific ID
                WriteString(bw, i12.AcqInfo.Device, 12);

                //Acquisition Date
                string acquisitionDate;
                try
                {
                    DateTime dateDef = i12.AcqInfo.AcqDateTime;
                    // In a custom format, "/" is the current culture's date separator and MMM is
                    // the culture's abbreviated month name, so the text depends on the culture.
                    // The separators written as slashes are then turned into hyphens.
                    acquisitionDate = String.Format("{0:dd/MMM/yyyy}", dateDef);
                    acquisitionDate = acquisitionDate.Replace("/", "-");
                }
                catch
                {
                    acquisitionDate = "";
                }
                WriteString(bw, acquisitionDate, 24);

                //Acquisition Time
                string acquisitionTime;
                try
                {
                    DateTime dateDef = i12.AcqInfo.AcqDateTime;
                    // HH gives a 24-hour clock. If the getter fails, the field is left as 18 zero
                    // bytes.
                    acquisitionTime = String.Format("{0:HH:mm:ss}", dateDef);
                }
                catch
                {
                    acquisitionTime = "";
                }
                WriteString(bw, acquisitionTime, 18);

                //Patient Identification Number
                WriteString(bw, i12.Patient.PatientID, 34);

                //Date sent to department record
                string dateSent;
                try
                {
                    // A missing label, or an exception from the lookup, leaves this field empty
                    // instead of failing the record.
                    dateSent = i12.GetUserDefine("Incident Id") ?? "";
                }
                catch
                {
                    dateSent = "";
                }
                WriteString(bw, dateSent, 34);

                //Patient/Client's last name
                string firstName;
                string lastName;
                // Splits at the first space: "A B C" gives the first name "A" and the last name "B
                // C".
                int spaceIndex = i12.Patient.PatientName.IndexOf(" ");
                if (spaceIndex > -1)
                {
                    firstName = i12.Patient.PatientName.Substring(0, spaceIndex);
                    try
                    {
                        lastName = i12.Patient.PatientName.Substring(spaceIndex + 1, i12.Patient.PatientName.Length - (spaceIndex + 1));
                    }
                    catch
                    {
                        lastName = "";
                    }
                }
                else
                {

                    firstName = "";
                    // When the name has no space, the whole name goes to the last-name field and
                    // the first-name field stays zeros.
                    lastName = i12.Patient.PatientName;
                }
                WriteString(bw, lastName, 32);

                //Patients First Name
                WriteString(bw, firstName, 66);

                //Patient/Client's age
                int age;
                try
                {
                    // Takes the text before the first space, so "45 yrs" gives 45. With no space,
                    // Substring(0, -1) throws; a non-numeric or out-of-range number also throws.
                    // Both cases become code 6.
                    age = Convert.ToInt16(i12.Patient.Age.Substring(0, i12.Patient.Age.IndexOf(" ")));
                }
                catch (Exception ex)
                {
                    errorCode = 6;
                    throw ex;
                }
                string ageUnits;
                try
                {
                    // Everything after the first space is the unit. Only "yrs" maps to "years";
                    // any other unit writes a zero-filled field.
                    ageUnits = i12.Patient.Age.Substring(i12.Patient.Age.IndexOf(" ") + 1, i12.Patient.Age.Length - (i12.Patient.Age.IndexOf(" ") + 1));
                }
                catch
                {
                    ageUnits = "";
                }
                string rosettaAgeUnit;
                if (ageUnits == "yrs")
                {
                    rosettaAgeUnit = "years";
                }
                else
                {
                    rosettaAgeUnit = "";
                }
                Write16BitNumber(bw, age);
                WriteString(bw, rosettaAgeUnit, 24);

                //Patient/Client's gender
                WriteString(bw, i12.Patient.Gender.ToUpper(), 24);

                //List of filter frequency pairs
                if (i12.ECGData.Filters == "60~ 0.05 - 40 Hz")
                {
                    WriteString(bw, "~ 0.05 Hz - 40 Hz", 40);
                }
                else if (i12.ECGData.Filters == "60~ 0.05 - 150 Hz")
                {
                    WriteString(bw, "~ 0.05 Hz - 150 Hz", 40);
                }
                else if (i12.ECGData.Filters == "60~ 0.15 - 40 Hz")
                {
                    WriteString(bw, "~ 0.15 Hz - 40 Hz", 40);
                }
                else
                {
                    // Any filter text that matches none of the three known strings falls back to
                    // the same text as the first case.
                    WriteString(bw, "~ 0.05 Hz - 40 Hz", 40);
                }

                //Ventricular rate
                if (i12.Measurements.HR != "")
                {
                    // Each measurement field is two bytes: the value when it parses as Int16, the
                    // bytes 7F F8 when parsing fails, and 7F FF when the text is empty. A null
                    // string passes the empty check, and Convert.ToInt16 turns it into 0. Every
                    // successful parse sets bMeasurements.
                    try
                    {
                        Write16BitNumber(bw, Convert.ToInt16(i12.Measurements.HR));
                        bMeasurements = true;
                    }
                    catch
                    {
                        WriteByte(bw, "7ff8");
                    }
                }
                else
                {
                    WriteByte(bw, "7fff");
                }

                //P-R interval
                if (i12.Measurements.PR != "")
                {
                    try
                    {
                        Write16BitNumber(bw, Convert.ToInt16(i12.Measurements.PR));
                        bMeasurements = true;
                    }
                    catch
                    {
                        WriteByte(bw, "7ff8");
                    }
                }
                else
                {
                    WriteByte(bw, "7fff");
                }

                //QRS duration
                if (i12.Measurements.QrsDur != "")
                {
                    try
                    {
                        Write16BitNumber(bw, Convert.ToInt16(i12.Measurements.QrsDur));
                        bMeasurements = true;
                    }
                    catch
                    {
                        WriteByte(bw, "7ff8");
                    }
                }
                else
                {
                    WriteByte(bw, "7fff");
                }
                
                //QT interval
                if (i12.Measurements.Qt != "")
                {
                    try
                    {
                        Write16BitNumber(bw, Convert.ToInt16(i12.Measurements.Qt));
                        bMeasurements = true;
                    }
                    catch
                    {
                        WriteByte(bw, "7ff8");
                    }
                }
                else
                {
                    WriteByte(bw, "7fff");
                }

                //QTc interval
                if (i12.Measurements.Qtc != "")
                {
                    try
                    {
                        Write16BitNumber(bw, Convert.ToInt16(i12.Measurements.Qtc));
                        bMeasurements = true;
                    }
                    catch
                    {
                        WriteByte(bw, "7ff8");
                    }
                }
                else
                {
                    WriteByte(bw, "7fff");
                }

                //P axis
                if (i12.Measurements.Paxis != "")
                {
                    try
                    {
                        Write16BitNumber(bw, Convert.ToInt16(i12.Measurements.Paxis));
                        bMeasurements = true;
                    }
                    catch
                    {
                        WriteByte(bw, "7ff8");
                    }
                }
                else
                {
                    WriteByte(bw, "7fff");
                }

                //QRS axis
                if (i12.Measurements.Qaxis != "")
                {
                    try
                    {
                        Write16BitNumber(bw, Convert.ToInt16(i12.Measurements.Qaxis));
                        bMeasurements = true;
                    }
                    catch
                    {
                        WriteByte(bw, "7ff8");
                    }
                }
                else
                {
                    WriteByte(bw, "7fff");
                }

                //T axis
                if (i12.Measurements.Taxis != "")
                {
                    try
                    {
                        Write16BitNumber(bw, Convert.ToInt16(i12.Measurements.Taxis));
                        bMeasurements = true;
                    }
                    catch
                    {
                        WriteByte(bw, "7ff8");
                    }
                }
                else
                {
                    WriteByte(bw, "7fff");
                }

                //Number of diagnostic statements
                Write16BitNumber(bw, i12.Algs[0].Interpretations.Count);

                //Diagnostic statement 1
                int paddingLength;
                // Each statement takes 81 two-byte chars (162 bytes) whatever its text, so the 12
                // slots stay aligned.
                if (i12.Algs[0].Interpretations.Count > 0)
                {
                    bInterpretations = true;
                    for (int i = 0; i < i12.Algs[0].Interpretations.Count; i++)
                    {
                        // With a left part of 20 chars and a right part of 10, paddingLength is
                        // 51, and the slot holds 20 chars, 50 periods, 10 chars and one zero char,
                        // 81 in all. With no right part, the slot holds the 20 chars plus 61 zero
                        // chars.
                        paddingLength = 81 - ((i12.Algs[0].Interpretations[i].LeftStatement.Length) + (i12.Algs[0].Interpretations[i].RightStatement.Length));
                        //left align first part of statement
                        WriteString(bw, i12.Algs[0].Interpretations[i].LeftStatement);

                        if (i12.Algs[0].Interpretations[i].RightStatement.Length == 0)
                        {
                            // padByte repeats its two-byte pattern, so this writes paddingLength
                            // zero chars.
                            padByte(bw, "0000", paddingLength);
                        }
                        else
                        {
                            // Writing one period fewer leaves room for the zero char that follows
                            // the right part.
                            padByte(bw, "002E", paddingLength - 1);//pad with periods
                            WriteString(bw, i12.Algs[0].Interpretations[i].RightStatement);
                            padByte(bw, "0000", 1);
                        }
                    }
                }

                //Diagnostic statements 2-12 or remainder of records
                for (int i = 0; i < 12 - i12.Algs[0].Interpretations.Count; i++)
                {
                    // Fills the unused slots, so the statement block is 12 × 162 bytes whenever
                    // there are 12 or fewer statements.
                    padByte(bw, "0000", 81);
                }

                //Confirmation status
                if (i12.Algs[0].Serverity != "")
                {
                    WriteString(bw, i12.Algs[0].Serverity, 52);
                }
                else
                {
                    // 24 space chars plus 2 zero chars fill the same 52 bytes that a severity text
                    // would.
                    padByte(bw, "0020", 24);
                    padByte(bw, "0000", 2);
                }
                WriteString(bw, "Unconfirmed diagnosis", 50);

                //Lead identifiers
                for (int i = 0; i < i12.ECGData.NChannels; i++)
                {
                    // Each lead name field holds up to 6 chars (12 bytes), and one field is
                    // written per channel.
                    if (i12.ECGData.LeadName(i) == "") //No lead unknown leads in MAC name all leads
                    {
                        WriteString(bw, "NLU", 12);
                    }
                    else
                    {
                        WriteString(bw, i12.ECGData.LeadName(i), 12);
                    }
                }

                //Rhythm lead identifiers
                for (int i = 0; i < i12.ECGData.NRhythmChannels; i++)
                {
                    int rhythmLeadIndex = i12.ECGData.RhythmChannel(i);
                    if (i12.ECGData.LeadName(rhythmLeadIndex) == "") //No lead unknown leads in MAC name all leads
                    {
                        WriteString(bw, "NLU", 60);
                    }
                    else
                    {
                        WriteString(bw, i12.ECGData.LeadName(rhythmLeadIndex), 60);
                    }
                }
                // Rhythm lead names fill three 60-byte fields when there are three or fewer rhythm
                // leads; the missing ones are written as "NLU".
                for (int i = i12.ECGData.NRhythmChannels; i < 3; i++)
                {
                    WriteString(bw, "NLU", 60);
                }

                //Least significant bit value (NanoVolts)
                float LSBValue = channelData[0].LSBuv * 1000;
                // Needs at least one channel. LSBuv is in microvolts, and × 1000 gives nanovolts,
                // which Write32BitNumber cuts to a whole number: 2.5 gives 2500.
                Write32BitNumber(bw, LSBValue);//needed for correct scaling
                
                //Group Gain
                Write32BitNumber(bw, i12.ECGData.GroupGain);
                
                //Lead Gain
                Write32BitNumber(bw, i12.ECGData.LeadGain);

                //Lead units
                string sUnits = i12.ReportInfo.LeadGainAndUnit;
                // Keeps the text after the first space, so "10 mm/mV" gives "mm/mV". With no
                // space, IndexOf returns -1 and the whole text is kept.
                sUnits = sUnits.Substring(sUnits.IndexOf(" ") + 1, sUnits.Length - (sUnits.IndexOf(" ") + 1));
                WriteString(bw, sUnits, 20);

                //Acquisition Signal Frequency
                Write32BitNumber(bw, i12.ECGData.SamplingRate);

                //Number of rhythm leads
                Write32BitNumber(bw, i12.ECGData.NRhythmChannels);

                //Number of Intrepretations
                if (!bMeasurements)
                {
                    // The count is 0 whenever no measurement parsed, even if statements were
                    // written; it is 1 with measurements only and 2 with both. It depends on flags
                    // set above, so it must stay after the measurement and statement fields.
                    Write32BitNumber(bw, 0);
                }
                else if (!bInterpretations && bMeasurements)
                {
                    Write32BitNumber(bw, 1);
                }
                else
                {
                    Write32BitNumber(bw, 2);
                }
                // Writes 1250 two-byte samples per channel; the rhythm leads follow.
                WriteWaves(bw);
                for (int i = 0; i < i12.ECGData.NRhythmChannels; i++)
                {
                    int index = i12.ECGData.RhythmChannel(i);
                    // Each rhythm lead writes 5000 samples of the channel the report names for it.
                    WriteRhythmLead(bw, index); //Report header lists the index of the rhythm leads
                }

                //padding for non-existing rhythm leads
                for (int i = 0; i < 3 - i12.ECGData.NRhythmChannels; i++)
                {
                    // Each missing rhythm lead gets 5000 zero chars (10000 bytes), the size of a
                    // written one, so the three rhythm slots take the same space whether or not
                    // they are filled.
                    padByte(bw, "0000", 5000);
                }

                //Date time
                //The date time in the original ecg file is found by finding a series of bytes that were incrementing in the original file
                //Repeated bytes at a predefined offset from the end of the file and searching for the starting point in the ecg file.
                DateTime dateTime = i12.AcqInfo.AcqDateTime;
                // The subtraction ignores DateTime.Kind, so the acquisition time is counted in
                // seconds from the Unix epoch with no time zone conversion.
                int secondsFrom1970 = (int)(dateTime - new DateTime(1970, 1, 1)).TotalSeconds;
                // Written as uppercase hex digits and parsed in pairs: 1600000000 is "5F5E1000",
                // which gives the bytes 5F 5E 10 00.
                string sSecondsFrom1970 = secondsFrom1970.ToString("X");
                WriteByte(bw, sSecondsFrom1970);
                // Two zero bytes follow the time value.
                padByte(bw, "0000", 1);

                //Pads code
                padByte(bw, "0002", 1);

                //Pacemaker descriptive
				if (i12.Patient.PaceStatus == "")
				{
					WriteString(bw, "Non-Paced", 36);
				}
				else if (i12.Patient.PaceStatus == "P?")
				{
					WriteString(bw, "P?", 36);
				}
				else
				{
					WriteString(bw, "Paced", 36);
				}

                //Write pulse data
                Write16BitNumber(bw, pulseData.Length);
                // A table of 100 two-byte slots follows the count: the pulse times first, then
                // zeros. With more than 100 pulses, the full count is written but only the first
                // 100 values.
                for (int i = 0; i < 100; i++)
                {
                    if (i < pulseData.Length)
                    {
                        Write16BitNumber(bw, pulseData[i]);
                    }
                    else
                    {
                        Write16BitNumber(bw, 0);
                    }
                }

                //Pacemaker pulse data
                Write16BitNumber(bw, 0);
                Write16BitNumber(bw, 0);
                Write16BitNumber(bw, 0);
                Write16BitNumber(bw, 0);
                Write16BitNumber(bw, 0);
                Write16BitNumber(bw, 0);
                Write16BitNumber(bw, 0);
                Write16BitNumber(bw, 0);
                Write16BitNumber(bw, 0);
                Write16BitNumber(bw, 0);

                //Pads
                padByte(bw, "0000", 667); //pads to length 35000
                // Closing the writer also closes fs; the finally block closes it again on every
                // path.
                bw.Flush();
                bw.Close();
            }
            catch (IOException ex)
            {
                // An I/O error while writing always sets code 5.
                errorCode = 5;
                throw ex;
            }
            catch (FormatException ex)
            {
                // A bad age has already set code 6.
                if (errorCode == 0)
                    errorCode = 5;
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // A write that fails part way still releases the file.
                if (fs != null)
                    fs.Close();
            }
        }

        //helper methods
        private void WriteByte(BinaryWriter bw, string s)
        {
            // Two hex digits per byte: "7ff8" writes 0x7F, then 0xF8.
            for (int i = 0; i < s.Length / 2; i++)
            {
                string twobytes = s.Substring(i * 2, 2);
                byte writeByte = Byte.Parse(twobytes, System.Globalization.NumberStyles.HexNumber);
                bw.Write(writeByte);
            }
        }

        /// <summary>
        /// The float is truncated to an int. BinaryWriter writes an int little-endian, so on a
        /// little-endian host the swap done by NetworkToHostOrder puts the high byte first: 16 is
        /// written as 00 00 00 10.
        /// </summary>
        private void Write32BitNumber(BinaryWriter bw, float num) //bw must be little endian
        {
            int number32Bit = (int)num;
            try
            {
                bw.Write(IPAddress.NetworkToHostOrder(number32Bit));
            }
            catch (IOException ex)
            {
                throw ex;
            }
        }

        private void Write16BitNumber(BinaryWriter bw, int num)
        {
            try
            {
                // The char goes through the writer's big-endian UTF-16 encoding, which gives two
                // bytes, high byte first: 300 becomes 01 2C. The cast keeps the low 16 bits of a
                // negative int.
                bw.Write((char)num);
            }
            catch (IOException ex)
            {
                throw ex;
            }
        }
        
        /// <summary>
        /// Must run after i12 is loaded; slot i holds channel i as the data object reports it.
        /// </summary>
        private IChannelData[] GetChannelData()
		{
            IChannelData[] d = new IChannelData[i12.ECGData.NChannels];
			for(int i=0; i<i12.ECGData.NChannels; i++)
			{
				d[i] = i12.ECGData.ChannelData(i);
			}
			return d;
		}

        /// <summary>
        /// Makes two passes over the pace pulse block: the first counts the start-time tags to size
        /// the array, and the second reads each value in order.
        /// </summary>
        private int[] getPulseData(string data)
        {
            int pulseCount = 0;
            // If either tag is missing, the result is empty and the record writes a pulse count of
            // 0.
            int index = data.IndexOf("<pacepulses>");
            int endIndex = data.IndexOf("</pacepulses>");
            if (index == -1 || endIndex == -1)
            {
                return new int[0];
            }
            // Adding 13, the length of the closing tag, keeps the block with its closing tag
            // included.
            data = data.Substring(index, (endIndex + 13) - index);

            int j = 0;
            string newData = data;
            while(j<data.Length)
            {
                if (!newData.Contains("<pacepulse starttime"))
                {
                    break;
                }
                else
                {
                    pulseCount++;
                    // Each match cuts the text just past the start of the found tag, so the next
                    // search finds the next tag.
                    j = newData.IndexOf("<pacepulse starttime") + 19;
                    newData = newData.Substring(j, newData.Length - (j + 1));
                }
            }
            int[] pulseData = new int[pulseCount];

            j = 0;
            newData = data;
            int i = 0;
            while (j < data.Length)
            {
                if (!newData.Contains("<pacepulse starttime"))
                {
                    break;
                }
                else
                {
                    // Skipping 22 chars passes `<pacepulse starttime="`, so the text then starts
                    // at the value.
                    j = newData.IndexOf("<pacepulse starttime") + 22;
                    newData = newData.Substring(j, newData.Length - j);
                    // Stops one char before "/>", which drops the closing quote: `<pacepulse
                    // starttime="312"/>` gives "312".
                    string snum = newData.Substring(0, newData.IndexOf("/>") - 1);

                    // A non-numeric value or one outside the Int16 range throws here, and the run
                    // ends with code 10.
                    pulseData[i] = Convert.ToInt16(snum);
                    i++;
                }
            }
            return pulseData;
        }
        /// <summary>
        /// Writes the hex pattern length times: "0000" with length 5 writes 10 zero bytes, and each
        /// "002E" writes 00 2E, a period in big-endian UTF-16.
        /// </summary>
        private void padByte(BinaryWriter bw, string s, int length)
        {
            for (int j = 0; j < length; j++)
            {
                for (int i = 0; i < s.Length / 2; i++)
                {
                    string twobytes = s.Substring(i * 2, 2);
                    byte writeByte = Byte.Parse(twobytes, System.Globalization.NumberStyles.HexNumber);
                    bw.Write(writeByte);
                }
            }
        }
		
		//Encrypted data is stored after an xml file in the same file container
		private MemoryStream StripXML(string source)
		{
            //Read in entire file
            string delim = "-- File Delimiter --";
            // The text pass only checks the container. A file without an XML header gives code 3,
            // which is checked before the delimiter (code 2), so a file that lacks both reports 3.
            string xmlstart = "<?xml version=";
            string fileData;
            TextReader txtReader;
            try
            {
                // A missing or unreadable file throws an IOException (FileNotFoundException is
                // one), which sets code 1.
                txtReader = new StreamReader(source);
                fileData = txtReader.ReadToEnd();
                txtReader.Close();
            }
            catch (IOException ex)
            {
                errorCode = 1;
                throw ex;
            }

			//test if this is the correct file to parse
			int xmlIndex = fileData.IndexOf(xmlstart);
			if(xmlIndex == -1)
			{
				errorCode = 3;
				throw new IOException();
            }
			
			int index = fileData.IndexOf(delim);
			if(index == -1)
			{
				errorCode = 2;
				throw new IOException();
			}

			//Need to read the file in binary
			//file data to byte[]
			FileStream fs = new FileStream(source, FileMode.Open, FileAccess.Read);
			byte[] fileDataBin = new byte[fs.Length];
			BinaryReader br = new BinaryReader(fs);
			// The raw bytes are read again because the text reader decodes bytes, so character
			// offsets in fileData need not match byte offsets.
			for(int i=0; i<fileDataBin.Length; i++)
			{
				fileDataBin[i] = br.ReadByte();
			}
			br.Close();
			// The delimiter's byte offset: Latin-1 decodes one character per byte.
			index = Encoding.GetEncoding("iso-8859-1").GetString(fileDataBin).IndexOf(delim, StringComparison.Ordinal);
			// The delimiter is 20 bytes long, and skipping index + 22 bytes also drops the CR LF
			// after it.
			byte[] fileDataBin2 = new byte[fileDataBin.Length - (index + 22)];
			int count = 0;
			for(int i=0; i<fileDataBin.Length; i++)
			{
				if(i > index + 21)
				{
					fileDataBin2[count] = fileDataBin[i];
					count++;
				}
			}

            // The stream holds only the bytes after the delimiter line, which the entry method
            // then decrypts.
            return new MemoryStream(fileDataBin2);
		}

        /// <summary>
        /// Each channel contributes 1250 samples (2500 bytes) in both modes, so the channel count
        /// sets the size of this section.
        /// </summary>
        private void WriteWaves(BinaryWriter bw)
        {
            try
            {
                if (displaymode == waveFormDisplayMode.Simultaneous)
                {
                    for (int i = 0; i < i12.ECGData.NChannels; i++)
                    {
                        for (int j = 0; j < 1250; j++)
                        {
                            bw.Write((char)channelData[i].Data[j]);
                        }
                    }
                }
                else
                {
                    // In sequential mode, channels 0-2 take samples 0-1249, 3-5 take 1250-2499,
                    // 6-8 take 2500-3749 and 9-11 take 3750-4999; any channel above 11 takes
                    // 0-1249. Each channel needs as many samples as the end of its slice.
                    for (int i = 0; i < i12.ECGData.NChannels; i++)
                    {
                        switch (i)
                        {
                            case 0:
                            case 1:
                            case 2:
                                for (int j = 0; j < 1250; j++)
                                {
                                    bw.Write((char)channelData[i].Data[j]);
                                }
                                break;
                            case 3:
                            case 4:
                            case 5:
                                // The loop starts at 0 but writes only from 1250 on, so it writes
                                // the same 1250 samples as a loop over that range.
                                for (int j = 0; j < 2500; j++)
                                {
                                    if (j >= 1250)
                                    {
                                        bw.Write((char)channelData[i].Data[j]);
                                    }
                                }
                                break;
                            case 6:
                            case 7:
                            case 8:
                                for (int j = 0; j < 3750; j++)
                                {
                                    if (j >= 2500)
                                    {
                                        bw.Write((char)channelData[i].Data[j]);
                                    }
                                }
                                break;
                            case 9:
                            case 10:
                            case 11:
                                for (int j = 0; j < 5000; j++)
                                {
                                    if (j >= 3750)
                                    {
                                        bw.Write((char)channelData[i].Data[j]);
                                    }
                                }
                                break;
                            default:
                                for (int j = 0; j < 1250; j++)
                                {
                                    bw.Write((char)channelData[i].Data[j]);
                                }
                                break;
                        }
                    }
                }
            }
            catch (IOException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// index comes from the report's rhythm channel list and must be a valid channel with at
        /// least 5000 samples.
        /// </summary>
        private void WriteRhythmLead(BinaryWriter bw, int index)
        {
            try
            {
                for (int i = 0; i < 5000; i++)
                {
                    bw.Write((char)channelData[index].Data[i]);
                }
            }
            catch (IOException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Writes no padding, so callers pad to fixed widths themselves, as the statement writer
        /// does.
        /// </summary>
        private void WriteString(BinaryWriter bw, string str)
        {
            try
            {
                //Write the string
                for (int i = 0; i < str.Length; i++)
                {
                    bw.Write(str[i]);
                }
            }
            catch (IOException ex)
            {
                throw ex;
            }
        }
        
        /// <summary>
        /// Each character takes two bytes, so the field gets fieldLength minus twice the length in
        /// zero bytes. Example: "Paced" in a 36-byte field writes 10 bytes and 26 zeros. A string
        /// longer than half the field is cut to fieldLength / 2 characters.
        /// </summary>
        private void WriteString(BinaryWriter bw, string str, int fieldLength)
        {
            try
            {
                //Write the string and pad to fieldlenth
                int length = Math.Min(str.Length, fieldLength / 2);
                // A null string throws a NullReferenceException here, which is not an IOException,
                // so it passes through and the run ends with code 10.
                for (int i = 0; i < length; i++)
                {
                    bw.Write(str[i]);
                }
                for(int i=0; i<fieldLength - (length * 2); i++)
                {
                    byte zero = Byte.Parse("00", System.Globalization.NumberStyles.HexNumber);
                    bw.Write(zero);
                }
            }
            catch (IOException ex)
            {
                throw ex;
            }
        }


    }
}
