using System;

namespace Zentevik.LanmeBex.DataSDK.TwelveLead
{
    /// <summary>
    /// Second-order IIR filter (audio EQ cookbook coefficients) for the line, low-pass and
    /// high-pass settings of a 12-lead report; samples are filtered in place, from a rest state
    /// at each call.
    /// </summary>
    internal class BiquadFilter : IFilter
    {
        /// <summary>
        /// A Q of 30 makes the notch narrow: its bandwidth is about freq_hz/30, so 50 Hz gives
        /// roughly 1.7 Hz.
        /// </summary>
        private const double NOTCH_Q = 30.0;
        /// <summary>
        /// 1/√2 gives the maximally flat Butterworth response, 3 dB down at the cutoff.
        /// </summary>
        private const double BUTTERWORTH_Q = 0.7071067811865476;

        private readonly double mB0, mB1, mB2, mA1, mA2;

        /// <summary>
        /// Dividing by a0 leaves the leading coefficient at 1, so Apply needs no division per
        /// sample.
        /// </summary>
        private BiquadFilter(double b0, double b1, double b2, double a0, double a1, double a2)
        {
            mB0 = b0 / a0;
            mB1 = b1 / a0;
            mB2 = b2 / a0;
            mA1 = a1 / a0;
            mA2 = a2 / a0;
        }

        /// <summary>
        /// Removes line interference at freq_hz.
        /// </summary>
        public static BiquadFilter LineFilter(double freq_hz, int sampling_rate)
        {
            // w is the angle per sample: 60 Hz at 500 samples per second gives 2π·60/500 ≈ 0.754
            // rad.
            double w = 2.0 * Math.PI * freq_hz / sampling_rate;
            double alpha = Math.Sin(w) / (2.0 * NOTCH_Q);
            return new BiquadFilter(1.0, -2.0 * Math.Cos(w), 1.0, 1.0 + alpha, -2.0 * Math.Cos(w), 1.0 - alpha);
        }

        public static BiquadFilter LowPass(double cutoff_hz, int sampling_rate)
        {
            double w = 2.0 * Math.PI * cutoff_hz / sampling_rate;
            double alpha = Math.Sin(w) / (2.0 * BUTTERWORTH_Q);
            double cos = Math.Cos(w);
            return new BiquadFilter((1.0 - cos) / 2.0, 1.0 - cos, (1.0 - cos) / 2.0, 1.0 + alpha, -2.0 * cos, 1.0 - alpha);
        }

        public static BiquadFilter HighPass(double cutoff_hz, int sampling_rate)
        {
            double w = 2.0 * Math.PI * cutoff_hz / sampling_rate;
            double alpha = Math.Sin(w) / (2.0 * BUTTERWORTH_Q);
            double cos = Math.Cos(w);
            return new BiquadFilter((1.0 + cos) / 2.0, -(1.0 + cos), (1.0 + cos) / 2.0, 1.0 + alpha, -2.0 * cos, 1.0 - alpha);
        }

        public void Apply(short[] data)
        {
            Apply(data, 0, data.Length);
        }

        public void Apply(short[] data, int len)
        {
            Apply(data, 0, len);
        }

        public void Apply(short[] data, int offset, int len)
        {
            // Because the history starts at zero on every call, a signal split over several calls
            // restarts its transient at each range.
            double x1 = 0, x2 = 0, y1 = 0, y2 = 0;
            for (int i = offset; i < offset + len; ++i)
            {
                double x = data[i];
                double y = mB0 * x + mB1 * x1 + mB2 * x2 - mA1 * y1 - mA2 * y2;
                x2 = x1;
                x1 = x;
                y2 = y1;
                y1 = y;
                // Rounding and then clamping to the short range keeps an overshoot from wrapping
                // around on the cast.
                data[i] = (short)Math.Max(short.MinValue, Math.Min(short.MaxValue, Math.Round(y)));
            }
        }
    }
}
