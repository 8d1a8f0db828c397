using System;
using System.Drawing;
using Zentevik.LanmeBex.DataSDK.Common;

namespace Zentevik.LanmeBex.DataSDK.ECGRendering
{
    /// <summary>
    /// One channel of a case over a time range, laid out as strips of the layout's length stacked
    /// from top to bottom. All sizes and drawing are in millimetres.
    /// </summary>
    public class ECGStrip : Disposable
    {
        private readonly ECGDataSegmentCollection mDataSegments;
        private readonly MonitorEventCollection mMonitorEvents;
        private readonly ECGLayoutMode mLayoutMode;
        private readonly ECGStripSegmentCollection mSegments = new ECGStripSegmentCollection();
        private SizeF mSize_mm;

        /// <param name="epoch">the case's start time, for wall-clock time labels</param>
        /// <param name="layout_mode">null for the default layout (a single strip)</param>
        public ECGStrip(ECGDataSegmentCollection data_segments, MonitorEventCollection monitor_events, int channel,
            TimeRange range, DateTime epoch, ECGLayoutMode layout_mode)
        {
            mDataSegments = data_segments;
            mMonitorEvents = monitor_events;
            mLayoutMode = layout_mode ?? ECGLayoutMode.DefaultLayoutMode;

            IRenderingHints hints = GetRenderingHints(data_segments, channel);
            // A strip of StripLength mm covers StripLength * ms per mm; with no strip length the
            // whole range is one strip.
            int strip_msec = range.EndMsec - range.BeginMsec;
            if (mLayoutMode.StripLength > 0)
            {
                strip_msec = (int)(mLayoutMode.StripLength * hints.Xmsec_per_mm);
            }

            float left = mLayoutMode.LeftMargin_mm + mLayoutMode.LeftLabelWidth_mm;
            float top = mLayoutMode.TopMargin_mm;
            float width = 0F;
            int start = range.BeginMsec;
            do
            {
                ECGStripSegment segment = new ECGStripSegment(channel, start, start + strip_msec, hints);
                // The layout is set before the location, which places the label bands with it.
                segment.LayoutMode = mLayoutMode;
                segment.LocationMM = new PointF(left, top);
                segment.Epoch = epoch;
                mSegments.Add(segment);

                width = Math.Max(width, segment.SizeMM.Width);
                top += segment.SizeMM.Height + mLayoutMode.BottomLabelHeight_mm + mLayoutMode.InterStripSpace_mm;
                start += strip_msec;
            }
            while (start < range.EndMsec);

            mSize_mm = new SizeF(left + width + mLayoutMode.RightMargin_mm,
                top - mLayoutMode.InterStripSpace_mm + mLayoutMode.BottomMargin_mm);
        }

        /// <summary>
        /// The hints of the first segment of the channel that carries its own, else 10 mm/mV at 25 mm/s.
        /// </summary>
        private static IRenderingHints GetRenderingHints(ECGDataSegmentCollection data_segments, int channel)
        {
            foreach (IECGDataSegment ds in data_segments)
            {
                if (ds.ChannelID == channel && ds is IRenderingHints)
                {
                    return (IRenderingHints)ds;
                }
            }
            return new RenderingHints_20mm();
        }

        /// <summary>
        /// Width and height of the whole layout, margins included, in millimetres.
        /// </summary>
        public SizeF SizeMM
        {
            get { return mSize_mm; }
        }

        /// <summary>
        /// Draws the trace in black instead of colour.
        /// </summary>
        public bool NoColor
        {
            set
            {
                foreach (ECGStripSegment segment in mSegments)
                {
                    segment.NoColor = value;
                }
            }
        }

        /// <summary>
        /// Paints every strip that meets clip_rect (millimetres, relative to the layout's top left).
        /// </summary>
        public void OnPaint(Graphics gc, RectangleF clip_rect)
        {
            foreach (ECGStripSegment segment in mSegments)
            {
                // A strip's row runs across the layout, from its Y labels' overhang above the grid to
                // the bottom of its time labels.
                RectangleF row = new RectangleF(0F, segment.LocationMM.Y - 5F, mSize_mm.Width,
                    segment.SizeMM.Height + 5F + mLayoutMode.BottomLabelHeight_mm);
                if (!DrawingUtility.Intersect(row, clip_rect).IsEmpty)
                {
                    segment.OnPaint(gc, clip_rect, mDataSegments, mMonitorEvents);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                mSegments.Dispose();
            }
        }
    }
}
