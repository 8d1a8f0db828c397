/*
 * Translates between numeric lead IDs and display names using four name tables, each placed at its
 * own offset (bias) in one shared ID space. Every lookup walks the tables in a fixed order: main,
 * manufacturer, non-ECG, Raven. An ID resolves in whichever table its offset falls within. A name
 * resolves to the first exact match. The main table in use is a process-wide static, switched
 * between a Unicode and an ASCII variant by UseAsciiLeadName. The internal LookupAsciiName
 * overloads always use the ASCII variant.
 */
namespace Zentevik.LanmeBex.DataSDK
{
    public static class ECGLeadLUT
    {
        #region Members
        internal const int UNSPECIFIED = 0;
        /// <summary>
        /// Resulting ID ranges: main table 0–85, manufacturer 128–132, non-ECG 160–180, Raven
        /// 256–270. IDs 86–127, 133–159, 181–255, above 270 and below 0 fall in no table.
        /// </summary>
        internal const int MANUFACTURER_BIAS = 128;
        /// <summary>
        /// Equal to MANUFACTURER_BIAS, so it is the ID of "pads", index 0 of ManufacturerLeadNames.
        /// </summary>
        internal const int PADS = 128; // special case of MANUFACTURER_BIAS
        internal const int NON_ECG_LEAD_BIAS = 160;
        internal const int RAVEN_BIAS = 256;

        /// <summary>
        /// Indexed directly by lead ID 0–85. It differs from AsciiLeadNames only at IDs 1, 2, 31,
        /// 32 and 61, where Roman numeral characters are used.
        /// </summary>
        readonly static string[] UnicodeLeadNames = 
        {
            "unspecified",      // 0
            "Ⅰ",               // 1
            "Ⅱ",               // 2
            "V1",               // 3
            "V2",               // 4
            "V3",               // 5
            "V4",               // 6
            "V5",               // 7
            "V6",               // 8
            "V7",               // 9
            "V2R",              //10
            "V3R",              //11
            "V4R",              //12
            "V5R",              //13
            "V6R",              //14
            "V7R",              //15
            "X",                //16
            "Y",                //17
            "Z",                //18
            "CC5",              //19
            "CM5",              //20
            "Left Arm",         //21
            "Right Arm",        //22
            "Left Leg",         //23
            "I",                //24
            "E",                //25
            "C",                //26
            "A",                //27
            "M",                //28
            "F",                //29
            "H",                //30
            "Ⅰ-cal",           //31
            "Ⅱ-cal",           //32
            "V1-cal",           //33
            "V2-cal",           //34
            "V3-cal",           //35
            "V4-cal",           //36
            "V5-cal",           //37
            "V6-cal",           //38
            "V7-cal",           //39
            "V2R-cal",          //40
            "V3R-cal",          //41
            "V4R-cal",          //42
            "V5R-cal",          //43
            "V6R-cal",          //44
            "V7R-cal",          //45
            "X-Cal",            //46
            "Y-Cal",            //47
            "Z-Cal",            //48
            "CC5-cal",          //49
            "CM5-cal",          //50
            "Left Arm-cal",     //51
            "Right Arm-cal",    //52
            "Left Leg-cal",     //53
            "I-cal",            //54
            "E-cal",            //55
            "C-cal",            //56
            "A-cal",            //57
            "M-cal",            //58
            "F-cal",            //59
            "H-cal",            //60
            "Ⅲ",               //61
            "aVR",              //62
            "aVL",              //63
            "aVF",              //64
            "-aVR",             //65
            "V8",               //66
            "V9",               //67
            "V8R",              //68
            "V9R",              //69
            "D(Nehb-Dorsal)",   //70
            "A(Nehb-Dorsal)",   //71
            "J(Nehb-Dorsal)",   //72
            "Defibrillator: anterior-lateral", // 73
            "pacing: anterior-posterior",      // 74
            "A1",               //75
            "A2",               //76
            "A3",               //77
            "A4",               //78
            "V8-cal",           //79
            "V9-cal",           //80
            "V8R-cal",          //81
            "V9R-cal",          //82
            "D-cal(Nehb-Dorsal)",   //83
            "A-cal(Nehb-Dorsal)",   //84
            "J-cal(Nehb-Dorsal)"    //85

        };

        /// <summary>
        /// Same 86 entries as the Unicode table, with plain letters for I, II and III. So "I"
        /// appears at both 1 and 24, and "I-cal" at both 31 and 54.
        /// </summary>
        readonly static string[] AsciiLeadNames = 
        {
            "unspecified",      // 0
            "I",                // 1
            "II",               // 2
            "V1",               // 3
            "V2",               // 4
            "V3",               // 5
            "V4",               // 6
            "V5",               // 7
            "V6",               // 8
            "V7",               // 9
            "V2R",              //10
            "V3R",              //11
            "V4R",              //12
            "V5R",              //13
            "V6R",              //14
            "V7R",              //15
            "X",                //16
            "Y",                //17
            "Z",                //18
            "CC5",              //19
            "CM5",              //20
            "Left Arm",         //21
            "Right Arm",        //22
            "Left Leg",         //23
            "I",                //24
            "E",                //25
            "C",                //26
            "A",                //27
            "M",                //28
            "F",                //29
            "H",                //30
            "I-cal",            //31
            "II-cal",           //32
            "V1-cal",           //33
            "V2-cal",           //34
            "V3-cal",           //35
            "V4-cal",           //36
            "V5-cal",           //37
            "V6-cal",           //38
            "V7-cal",           //39
            "V2R-cal",          //40
            "V3R-cal",          //41
            "V4R-cal",          //42
            "V5R-cal",          //43
            "V6R-cal",          //44
            "V7R-cal",          //45
            "X-Cal",            //46
            "Y-Cal",            //47
            "Z-Cal",            //48
            "CC5-cal",          //49
            "CM5-cal",          //50
            "Left Arm-cal",     //51
            "Right Arm-cal",    //52
            "Left Leg-cal",     //53
            "I-cal",            //54
            "E-cal",            //55
            "C-cal",            //56
            "A-cal",            //57
            "M-cal",            //58
            "F-cal",            //59
            "H-cal",            //60
            "III",              //61
            "aVR",              //62
            "aVL",              //63
            "aVF",              //64
            "-aVR",             //65
            "V8",               //66
            "V9",               //67
            "V8R",              //68
            "V9R",              //69
            "D(Nehb-Dorsal)",   //70
            "A(Nehb-Dorsal)",   //71
            "J(Nehb-Dorsal)",   //72
            "Defibrillator: anterior-lateral", // 73
            "pacing: anterior-posterior",      // 74
            "A1",               //75
            "A2",               //76
            "A3",               //77
            "A4",               //78
            "V8-cal",           //79
            "V9-cal",           //80
            "V8R-cal",          //81
            "V9R-cal",          //82
            "D-cal(Nehb-Dorsal)",   //83
            "A-cal(Nehb-Dorsal)",   //84
            "J-cal(Nehb-Dorsal)"    //85
        };

        /// <summary>
        /// Static and shared by every caller in the process, so changing UseAsciiLeadName changes
        /// what both public Lookup overloads return everywhere; starts as the Unicode table.
        /// </summary>
        static string[] LeadNames = UnicodeLeadNames;

        /// <summary>
        /// Five entries, so IDs 128 to 132.
        /// </summary>
        readonly static string[] ManufacturerLeadNames = 
        {
            "pads",
            "paddles",
            "internalPaddles",
            "padsUnfiltered",
            "V",
        };

        /// <summary>
        /// Twenty-one entries, so IDs 160 to 180, e.g. 161 is "pci".
        /// </summary>
        readonly static string[] NonECGLeadNames = 
        {
            "cmc",
            "pci",
            "zr",
            "zi",
            "comp",
            "vent",
            "chestForce",
            "chestAccel",
            "cO2",
            "pleth",
            "ibpP1",
            "ibpP2",
            "ibpABP",
            "ibpART",
            "ibpAo",
            "ibpCVP",
            "ibpICP",
            "ibpLAP",
            "ibpPAP",
            "ibpRAP",
            "pacer",
        };


        /// <summary>
        /// Fifteen entries, so IDs 256 to 270; index 0 is ID 256.
        /// </summary>
        readonly static string[] RavenLeadNames = 
        {
            "UnspecfiedRaven",  //  0
            "s1",               //  1
            "s2",               //  2
            "s3",               //  3
            "s1-s2",            //  4
            "s1-s3",            //  5
            "s3-s2",            //  6
            "rld",              //  7
            "vp",               //  8
            "AGND",             //  9
            "AVdivBy2",         // 10
            "D3VdivBy2",        // 11
            "TEST",             // 12
            "FILE",             // 13
            "flags",            // 14
        };

        #endregion
        
         #region Instance Methods
        /// <summary>
        /// Get the name of the ECG lead corresponding to the specified lead_ids.
        /// </summary>
        /// <param name="lead_id"></param>
        /// <returns></returns>
        public static string Lookup(int lead_id) {
            // Each helper call returns null outside its table's range, so exactly one table can
            // match. E.g. 161 misses the main table (161 ≥ 86) and the manufacturer table (161 -
            // 128 = 33 ≥ 5), then hits NonECGLeadNames[1], "pci".
            string name = Lookup(lead_id, LeadNames, UNSPECIFIED);
            if (name == null) {
                name = Lookup(lead_id, ManufacturerLeadNames, MANUFACTURER_BIAS);
                if (name == null) {
                    name = Lookup(lead_id, NonECGLeadNames, NON_ECG_LEAD_BIAS);
					if (name == null) {
						name = Lookup(lead_id, RavenLeadNames, RAVEN_BIAS);
					}
				}
			}
            // IDs in no table, negatives included, get a generated label such as "Lead 100", so
            // this overload never returns null.
            if (name == null) {
                name = string.Format("Lead {0}", lead_id);
            }
            return name;
        }
        /// <summary>
        /// Get the lead_id corresponding to the specified name.
        /// </summary>
        /// <param name="lead_name"></param>
        /// <returns></returns>
        public static int Lookup(string lead_name) {
            // First exact match wins, so for a name listed twice the lower ID is returned. With
            // the ASCII table "I" gives 1; with the Unicode table, where 1 is the Roman numeral,
            // "I" gives 24.
            int lead_id = Lookup(lead_name, LeadNames, UNSPECIFIED);
            if (lead_id == -1) {
                lead_id = Lookup(lead_name, ManufacturerLeadNames, MANUFACTURER_BIAS);
                if (lead_id == -1) {
                    lead_id = Lookup(lead_name, NonECGLeadNames, NON_ECG_LEAD_BIAS);
					if (lead_id == -1) {
						lead_id = Lookup(lead_name, RavenLeadNames, RAVEN_BIAS);
					}
				}
			}
            // Unknown names, null and generated labels such as "Lead 100" all map to 0, the same
            // ID as "unspecified".
            if (lead_id == -1) {
                lead_id = UNSPECIFIED;
            }
            return lead_id;
        }

        /// <summary>
        /// Compares references, so it reports true only while LeadNames points at the ASCII array
        /// itself.
        /// </summary>
        public static bool UseAsciiLeadName {
            get {
                return LeadNames == AsciiLeadNames;
            }
            set {
                if (value)
                    LeadNames = AsciiLeadNames;
                else
                    LeadNames = UnicodeLeadNames;
            }
        }

        /// <summary>
        /// Ignores UseAsciiLeadName and always reads the ASCII table; its fallback label has no
        /// space, e.g. 100 gives "Lead100".
        /// </summary>
        internal static string LookupAsciiName(int lead_id) {
            string name = Lookup(lead_id, AsciiLeadNames, UNSPECIFIED);
            if (name == null) {
                name = Lookup(lead_id, ManufacturerLeadNames, MANUFACTURER_BIAS);
                if (name == null) {
                    name = Lookup(lead_id, NonECGLeadNames, NON_ECG_LEAD_BIAS);
					if (name == null) {
						name = Lookup(lead_id, RavenLeadNames, RAVEN_BIAS);
					}
				}
			}
            if (name == null) {
                name = string.Format("Lead{0}", lead_id);
            }
            return name;
        }
        /// <summary>
        /// Always searches the ASCII table, so "I" gives 1 here even while the Unicode table is
        /// selected; misses give 0.
        /// </summary>
        internal static int LookupAsciiName(string lead_name) {
            int lead_id = Lookup(lead_name, AsciiLeadNames, UNSPECIFIED);
            if (lead_id == -1) {
                lead_id = Lookup(lead_name, ManufacturerLeadNames, MANUFACTURER_BIAS);
                if (lead_id == -1) {
                    lead_id = Lookup(lead_name, NonECGLeadNames, NON_ECG_LEAD_BIAS);
					if (lead_id == -1) {
						lead_id = Lookup(lead_name, RavenLeadNames, RAVEN_BIAS);
					}
				}
			}
            if (lead_id == -1) {
                lead_id = UNSPECIFIED;
            }
            return lead_id;
        }

        private static string Lookup(int lead_id, string[] names, int bias) {
            // Shifts the ID to an index within this table, e.g. 130 with bias 128 gives index 2,
            // "internalPaddles".
            lead_id -= bias;
            if (lead_id >= 0 && lead_id < names.Length) {
                return names[lead_id];
            } else {
                // Null instead of an exception lets the callers fall through to the next table.
                return null;
            }
        }

        /// <summary>
        /// Linear scan using string equality, which is exact and case-sensitive, so "X-cal" does
        /// not match entry 46 "X-Cal".
        /// </summary>
        private static int Lookup(string lead_name, string[] names, int bias) {
            for (int i = 0; i < names.Length; ++i) {
                if (names[i] == lead_name) {
                    // All biases are non-negative, so a hit is never -1 and -1 can serve as the
                    // miss marker.
                    return bias + i;
                }
            }
            return -1;
        }
        #endregion
    }
}
