/*
 * Describes the scale of an ECG trace: a plot height in millimetres mapped onto a value range,
 * plus a time scale in milliseconds per millimetre. The base constructor validates its inputs
 * once, derives the value per millimetre and integer millimetre bounds, and exposes everything
 * read-only. The three subclasses fix particular mV scales.
 */
namespace Zentevik.LanmeBex.DataSDK.ECGRendering
{
    using System;

    public abstract class RenderingHints : IRenderingHints
    {
        private int mHeight_mm;
        private float mYmax;
        private float mYmin;
        private float mXmsec_per_mm;
        private string mUnit;

        private float mYunit_per_mm;
        private int mYmax_mm;
        private int mYmin_mm;

        protected RenderingHints(int y_height_mm, float y_max, float y_min, float x_msec_per_mm, string unit) {
            if (y_height_mm <= 0) {
                throw new ArgumentOutOfRangeException("height <= 0");
            }
            if (y_max <= y_min) {
                throw new ArgumentException("y_max <= y_min");
            }
            if (x_msec_per_mm <= 0) {
                throw new ArgumentOutOfRangeException("x_msec_per_mm <= 0");
            }
            this.mHeight_mm = y_height_mm;
            this.mYmax = y_max;
            this.mYmin = y_min;
            this.mXmsec_per_mm = x_msec_per_mm;
            // A null unit becomes an empty string, so Yunit never returns null.
            this.mUnit = unit ?? string.Empty;

            // E.g. for RenderingHints_20mm: (2 - -2) / 40 = 0.1 mV per mm, Ymin_mm = round(-2 /
            // 0.1) = -20, Ymax_mm = 20.
            mYunit_per_mm = (mYmax - mYmin) / mHeight_mm;
            mYmin_mm = (int)Math.Round(mYmin / mYunit_per_mm);
            // Derived from Ymin_mm plus the height rather than by rounding Ymax, so Ymax_mm -
            // Ymin_mm always equals Yheight_mm.
            mYmax_mm = mYmin_mm + mHeight_mm;
        }

        public int Ymax_mm
        {
            get
            {
                return mYmax_mm;
            }
        }
        public int Ymin_mm
        {
            get
            {
                return mYmin_mm;
            }
        }
        public float Yunit_per_mm
        {
            get
            {
                return mYunit_per_mm;
            }
        }
        public float Xmsec_per_mm
        {
            get
            {
                return mXmsec_per_mm;
            }
        }
        public int Yheight_mm
        {
            get
            {
                return mHeight_mm;
            }
        }
        public float Ymax
        {
            get
            {
                return mYmax;
            }
        }
        public float Ymin
        {
            get
            {
                return mYmin;
            }
        }
        public string Yunit
        {
            get
            {
                return mUnit;
            }
        }
    }

    public class RenderingHints_20mm : RenderingHints
    {
        public RenderingHints_20mm() : base(40, 2.0f, -2.0f, 40.0f, MeasurementUnit.mV.ToString()) { }
    }
    public class RenderingHints_40mm : RenderingHints
    {
        /// <summary>
        /// 4 mV over 80 mm gives 0.05 mV per mm and bounds -40 to 40 mm.
        /// </summary>
        public RenderingHints_40mm() : base(80, 2.0f, -2.0f, 40.0f, MeasurementUnit.mV.ToString()) { }
    }
    public class RenderingHintsCF : RenderingHints
    {
        /// <summary>
        /// 4 mV over 20 mm gives 0.2 mV per mm and bounds -10 to 10 mm, at 100 ms per mm.
        /// </summary>
        public RenderingHintsCF() : base(20, 2.0f, -2.0f, 100.0f, MeasurementUnit.mV.ToString()) { }
    }
}
