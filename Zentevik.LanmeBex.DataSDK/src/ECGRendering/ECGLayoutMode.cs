/*
 * Holds layout settings for drawing ECG strips. Strip length and the splice flag are fixed at
 * construction, grid spacing can be changed through validated properties, and a wall-clock-time
 * switch is exposed. Fonts, font sizes, margins and label sizes are readonly fields with fixed
 * values. Constructors are protected internal, so only this assembly or a subclass such as
 * SeparateSegments can create one.
 */
namespace Zentevik.LanmeBex.DataSDK.ECGRendering
{
    using System;

    public class ECGLayoutMode
    {
        internal readonly bool Splice;
        /// <summary>
        /// Builds a new SeparateSegments with strip length 0 on each read, so callers never share
        /// or alter one default instance.
        /// </summary>
        internal static ECGLayoutMode DefaultLayoutMode { get { return new SeparateSegments(0); } }
        internal readonly int StripLength = -1; // [mm]. -1 = no strip
        private float mMinorGrid_x = 1.0f;   // [mm]. 0=don't show grids
        private int mMajorGrid_x = 5;	// [mm]
        private float mMinorGrid_y = 1.0f;   // [mm]. 0=don't show grids
        private int mMajorGrid_y = 5;	// [mm]
        private bool mShowWallClockTime = false;

        internal readonly string DefaultFontName = "Arial Unicode MS";
        internal readonly string LabelFontName = "Arial Unicode MS";
        internal readonly float LabelFontSize = 7.0f;
        internal readonly float LeadIdFontSize = 24.0f;
        internal readonly float EventFontSize = 7.0f;
        internal readonly float HeaderFooterFontSize = 12.0f;
        internal readonly float TopMargin_mm = 2.0f;
        internal readonly float RightMargin_mm = 2.0f;
        internal readonly float LeftMargin_mm = 2.0f;
        internal readonly float BottomMargin_mm = 2.0f;
        internal readonly float InterStripSpace_mm = 5.0f;
        internal readonly float LeftLabelWidth_mm = 10.0f;
        internal readonly float BottomLabelHeight_mm = 4.0f;

        /// <summary>
        /// The error flag makes any call to this constructor fail to compile, so compiled callers
        /// reach only the one-argument constructor, which sets Splice to false.
        /// </summary>
        [Obsolete("Use ECGLayoutMode(int strip_len_mm) instead", true)]
        protected internal ECGLayoutMode(int strip_len_mm, bool splice) {
            this.StripLength = strip_len_mm;
            this.Splice = splice;
        }

        protected internal ECGLayoutMode(int strip_len_mm) {
            this.StripLength = strip_len_mm;
            this.Splice = false;
        }

        public float MinorGridIncrement_X {
            get {
                return mMinorGrid_x;
            }
            set {
                // Negative spacing is logged through TraceLog and then thrown, leaving the stored
                // value unchanged; zero is accepted. The three other grid setters follow the same
                // rule.
                if (value < 0) {
                    Exception ex = new ArgumentOutOfRangeException("MinorGridIncrement_X", value, "Cannot be negative");
                    TraceLog.LogException(ex);
                    throw ex;
                }
                this.mMinorGrid_x = value;
            }
        }

        public float MinorGridIncrement_Y {
            get {
                return mMinorGrid_y;
            }
            set {
                if (value < 0) {
                    Exception ex = new ArgumentOutOfRangeException("MinorGridIncrement_Y", value, "Cannot be negative");
                    TraceLog.LogException(ex);
                    throw ex;
                }
                this.mMinorGrid_y = value;
            }
        }


        /// <summary>
        /// Major increments are whole millimetres while minor ones are fractional; nothing here
        /// requires a major value to be a multiple of the minor one.
        /// </summary>
        public int MajorGridIncrement_X {
            get {
                return mMajorGrid_x;
            }
            set {
                if (value < 0) {
                    Exception ex = new ArgumentOutOfRangeException("MajorGridIncrement_X", value, "Cannot be negative");
                    TraceLog.LogException(ex);
                    throw ex;
                }
                this.mMajorGrid_x = value;
            }
        }

        public int MajorGridIncrement_Y {
            get {
                return mMajorGrid_y;
            }
            set {
                if (value < 0) {
                    Exception ex = new ArgumentOutOfRangeException("MajorGridIncrement_Y", value, "Cannot be negative");
                    TraceLog.LogException(ex);
                    throw ex;
                }
                this.mMajorGrid_y = value;
            }
        }

        public bool ShowWallClockTime {
            get {
                return mShowWallClockTime;
            }
            set {
                this.mShowWallClockTime = value;
            }
        }
    }

    public sealed class SeparateSegments : ECGLayoutMode
    {
        public SeparateSegments(int strip_len_mm) : base(strip_len_mm) { }
        /// <summary>
        /// Passes -1, the no-strip value of StripLength, whereas DefaultLayoutMode passes 0.
        /// </summary>
        public SeparateSegments() : base(-1) { }
    }
}
