using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Zentevik.LanmeBex.DataSDK.Common;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.ECGRendering
{
    /// <summary>
    /// ECGStripSegment class, A part of ECGStrip.
    /// </summary>
    internal class ECGStripSegment : Disposable
    {
        #region Ambient properties
        private PointF mLocation_mm; // relative to its parent ECGStrip layout
        private SizeF mSize_mm;

        private RectangleF mGridRectangle = RectangleF.Empty; // relative to layout
        private RectangleF mYLabelRectangle = RectangleF.Empty; // relative to layout
        private RectangleF mXLabelRectangle = RectangleF.Empty; // relative to layout

        /// <summary>
        /// All drawing code works in these world millimetres through StripXformer, never in layout
        /// coordinates.
        /// </summary>
        private float mMaxYmm, mMinYmm, mMaxXmm, mMinXmm; // can be either in reverse (mMaxYmm can be less than mMinYmm ).
        public readonly int Start_msec, End_msec;

        public readonly float MsecPerMM;
        public readonly float MaxMv, MinMv;
        public readonly float MvPerMM;
        public readonly int Channel;

        private ECGLayoutMode mLayoutMode = null;

        private Matrix mStripXformer = null;

        private Font mLabelFont = null, mLeadIdFont = null, mEventFont = null;

        private DateTime mEpoch = IncidentCase.InvalidTime;

        private string mYUnitLabel = String.Empty;

        private bool mNoColor = false;

        private Predicate<IECGDataSegment> mDataSegmentPredicate;
   
        #endregion

        #region device dependent properties
        private readonly Color gridColor = Color.FromArgb(0xFF, 0xFF, 0xDC, 0xDC);

        private readonly Color labelColor = Color.Black;
       
        private readonly Color leadColor = Color.FromArgb(0x80, 0x80, 0x80, 0x80);

        private readonly Color dataColor = Color.Blue;

        private readonly Color dataColorBW = Color.Black;

        private readonly Color eventColor = Color.DarkGoldenrod;
        #endregion
       
        #region create resource on the fly. always remember to dispose.
        /// <summary>
        /// Each getter returns a new GDI object. Callers own it and must dispose it, which is why
        /// every use sits in a using block.
        /// </summary>
        private Pen MajorGridLinePen { get { return new Pen(gridColor, 0.5F); }}
        private Pen MinorGridLinePen { get { return new Pen(gridColor, 0.2F); }}
        private Brush LabelBrush { get { return new SolidBrush(labelColor); }}
        private Brush LeadIdBrush { get { return new SolidBrush(leadColor); }}
        private Pen EventPen { get { return new Pen(eventColor, 0.2F) { DashStyle = DashStyle.Dash }; } }
        private Pen DataPen { get { return new Pen(mNoColor ? dataColorBW : dataColor, 0.2F); } }
        #endregion

        public ECGStripSegment(int channel, 
                              int start_msec, 
                              int end_msec, 
                              IRenderingHints rendering_hints)
        {
            Channel = channel;
            Start_msec = start_msec;
            End_msec = end_msec;

            MsecPerMM = rendering_hints.Xmsec_per_mm;
            MaxMv = rendering_hints.Ymax;
            MinMv = rendering_hints.Ymin;
            MvPerMM = rendering_hints.Yunit_per_mm;
            YUnitLabel = rendering_hints.Yunit;

            mMaxYmm = rendering_hints.Ymax_mm;
            mMinYmm = rendering_hints.Ymin_mm;
            mMinXmm = 0F;
            // Segment width in mm. For example, 10000 ms at 40 ms/mm gives 250 mm.
            mMaxXmm = (end_msec - start_msec) / MsecPerMM;

            #region m10018272

            // desired allocated layout size of this strip segment is 
            // size width = time length represent in position (msec_length / msec_per_mm);
            // height = voltage length represent in position (y1-y2)
            // and since we need make 1mm = 1milimeter, so the rounding up whole number of mm length of width will be the value of the width.
            mSize_mm = new SizeF((float)Math.Ceiling(mMaxXmm), rendering_hints.Yheight_mm);

            #endregion //

            LocationMM = new PointF(0F, 0F);

            // The predicate is cached once, so DrawSegmentIdInfo does not allocate a delegate on
            // every paint.
            mDataSegmentPredicate = DataSegmentSelector;
        }

        /// <summary>
        /// Yunit label text
        /// </summary>
        public string YUnitLabel
        {
            set
            {
                if (value == null)
                {
                    value = String.Empty;
                }
                
                mYUnitLabel = value;
            }

            get { return mYUnitLabel; }
        }

        /// <summary>
        /// Location in millimeters. 
        /// </summary>
        public PointF LocationMM
        {
            set
            {
                mLocation_mm = value;

                // World rectangle in strip millimetres, with the Y origin at mMaxYmm and a
                // negative height, so Y grows upward. Matrix(rect, pts) maps its top-left,
                // top-right and bottom-left corners onto the three points, which puts mMaxYmm at
                // the segment's top edge (value.Y) and mMinYmm at value.Y + (mMaxYmm - mMinYmm).
                var world_rect = new RectangleF(mMinXmm, mMaxYmm, mMaxXmm - mMinXmm, -(mMaxYmm - mMinYmm));

                // Destination corners in layout millimetres: top-left, top-right (width mMaxXmm)
                // and bottom-left (height is the voltage span). The order must match the
                // rectangle's corners or the mapping is skewed or mirrored.
                var world_rect_pts = new[]
                {
                    value,
                    new PointF(value.X + mMaxXmm, value.Y),
                    new PointF(value.X, value.Y + (mMaxYmm - mMinYmm))
                };

                // Setting the location rebuilds the transform, so the old GDI+ matrix is released
                // first to keep only one live handle.
                if (mStripXformer != null)
                {
                    mStripXformer.Dispose();
                }

                try
                {
                    // Matrix construction can fail, for instance on a zero-width or zero-height
                    // rectangle, which happens when end_msec equals start_msec or Ymax_mm equals
                    // Ymin_mm.
                    mStripXformer = new Matrix(world_rect, world_rect_pts);
                }
                catch (Exception e)
                {
                    TraceLog.LogNoFilter("ECGStripSegment new StripXformer exception. rec=({0},{1},{2},{3}), excetiopn: {4}", world_rect.X, world_rect.Y, world_rect.Width, world_rect.Height, e);
                    for (int ipoint = 0; ipoint < world_rect_pts.Length; ipoint++)
                    {
                        TraceLog.LogNoFilter("world_rect_pts[{0}]: ({1},{2})", ipoint, world_rect_pts[ipoint].X, world_rect_pts[ipoint].Y);
                    }
                    // The inputs are logged for diagnosis, then the exception is rethrown, so the
                    // segment is never left with a half-built layout.
                    throw;
                }

                mGridRectangle = new RectangleF(mLocation_mm.X, mLocation_mm.Y, mSize_mm.Width, mSize_mm.Height);
                // The Y label band sits left of the grid and overhangs it by 5 mm above and below,
                // so labels on the top and bottom grid lines fall inside it.
                mYLabelRectangle = new RectangleF(mLocation_mm.X - LayoutMode.LeftLabelWidth_mm, mLocation_mm.Y - 5F, LayoutMode.LeftLabelWidth_mm, mMaxYmm - mMinYmm + 10F);
                // The X label band sits under the grid and is 10 mm wider on each side, so centred
                // time labels at the edges still intersect the clip rectangle.
                mXLabelRectangle = new RectangleF(mLocation_mm.X - 10F, mLocation_mm.Y + (mMaxYmm - mMinYmm), mMaxXmm - mMinXmm + 20F, LayoutMode.BottomLabelHeight_mm);
            }
            get { return mLocation_mm; }
        }

        public SizeF SizeMM { get { return mSize_mm; } }        

        public ECGLayoutMode LayoutMode
        {
            set { mLayoutMode = value; }
            get
            {
                // The default layout mode is filled in lazily, so code can read it before any
                // caller assigns one.
                if (mLayoutMode == null)
                {
                    mLayoutMode = ECGLayoutMode.DefaultLayoutMode;
                }
                return mLayoutMode;
            }
        }

        public DateTime Epoch
        {
            set { mEpoch = value; }
            get { return mEpoch; }
        }

        public bool NoColor
        {
            set { mNoColor = value; }
        }

        #region ambient properties related
        private Matrix StripXformer
        {
            get { return mStripXformer; }
        }

        private Font LabelFont
        {
            get
            {
                if (mLabelFont == null)
                {
                    mLabelFont = getFont(LayoutMode.LabelFontName, LayoutMode.LabelFontSize);
                }
                return mLabelFont;
            }
        }

        /// <summary>
        /// Tries the requested font first and falls back to the generic sans serif family when that
        /// font cannot be created. The result is never null.
        /// </summary>
        private static Font getFont(string font_name, float font_size)
        {
            Font font = null;

            try
            {
                font = new Font(font_name, font_size, FontStyle.Regular);
            }
            catch (Exception)
            {
                //  there are versions of xp which does not have font Lucida Sans Unicode
                // just fall back to the generic sans serif font
            }

            if (font == null)
            {
                font = new Font(FontFamily.GenericSansSerif, font_size, FontStyle.Regular);
            }

            return font;
        }

        private Font LeadIdFont
        {
            get
            {
                if (mLeadIdFont == null)
                {
                    mLeadIdFont = getFont(LayoutMode.LabelFontName, LayoutMode.LeadIdFontSize);
                }
                return mLeadIdFont;
            }
        }

        private Font EventFont
        {
            get
            {
                if (mEventFont == null)
                {
                    mEventFont = getFont(LayoutMode.LabelFontName, LayoutMode.EventFontSize);
                }
                return mEventFont;
            }
        }
        #endregion

        private static bool IsMajorGrid(float v, float minor_inc, int major_inc)
        {
            // A major increment of zero or less turns major lines off, so every line uses the
            // minor pen.
            if (major_inc <= 0)
            {
                return false;
            }
            float major_grid_inc = minor_inc * major_inc;
            // Half a minor step is the tolerance, so float drift from repeated additions in the
            // grid loops does not hide a major line.
            float epsilon = minor_inc / 2;

            float major_grid = MathUtil.RoundUpNice(v - epsilon, major_grid_inc);

            // A value counts as major only if the rounded major position lies strictly within half
            // a minor step of it.
            return major_grid > v - epsilon && major_grid < v + epsilon;
        }

        #region draw
        /// <summary>
        /// Draw grid
        /// </summary>
        /// <param name="gc"></param>
        /// <param name="exposed_rect"></param>
        /// <param name="scroll_position"></param>
        private void DrawGrid(Graphics gc,
                              RectangleF exposed_rect,
                              PointF scroll_position)
        {
            ECGLayoutMode layout_mode = LayoutMode;
            // With neither increment positive there is nothing to draw, and the loops below would
            // never advance.
            if (layout_mode.MinorGridIncrement_X <= 0F && 
                layout_mode.MinorGridIncrement_Y <= 0)
            {
                return;
            }
            GraphicsState gs = gc.Save();
            gc.PageUnit = GraphicsUnit.Millimeter;
            gc.Transform = StripXformer;
            // The scroll offset is prepended, so it is applied in world millimetres before the
            // strip transform. Y is negated because world Y points up.
            gc.TranslateTransform(scroll_position.X, -scroll_position.Y, MatrixOrder.Prepend);

            using (Pen minor_grid_pen = MinorGridLinePen)
            using (Pen major_grid_pen = MajorGridLinePen)
            {
                // vertical lines
                if (layout_mode.MinorGridIncrement_X > 0F)
                {
                    // The loop starts on a whole minor step at or below the exposed left edge, so
                    // lines line up with the rest of the strip when only part of it is repainted.
                    float left = MathUtil.RoundDownNice(exposed_rect.Left, layout_mode.MinorGridIncrement_X); // floor by small inc
                    // One more line to the left is added, so a line just outside the exposed area
                    // still covers the edge pixels, but only if it stays within the strip.
                    if (left - layout_mode.MinorGridIncrement_X >= mMinXmm) // add an extra grid line if it is in range
                    {
                        left -= layout_mode.MinorGridIncrement_X;
                    }

                    float right = exposed_rect.Right;
                    if (right + layout_mode.MinorGridIncrement_X <= mMaxXmm)
                    {
                        right += layout_mode.MinorGridIncrement_X; // add an extra grid line if it is in range
                    }

                    while (left <= right)
                    {
                        PointF[] points = new[]
                        {
                            new PointF(left, mMaxYmm),
                            new PointF(left, mMinYmm)
                        };

                        if (IsMajorGrid(left, layout_mode.MinorGridIncrement_X, layout_mode.MajorGridIncrement_X))
                        {
                            gc.DrawLines(major_grid_pen, points);
                        }
                        else
                        {
                            gc.DrawLines(minor_grid_pen, points);
                        }
                        left += layout_mode.MinorGridIncrement_X;
                    }
                }
                //horizontal lines
                if (layout_mode.MinorGridIncrement_Y > 0F)
                {
                    // Horizontal lines always span the full strip width and height; only vertical
                    // lines are limited to the exposed area.
                    float found = MathUtil.RoundUpNice(mMinYmm, layout_mode.MinorGridIncrement_Y);
                    float max = mMaxYmm;
                    while (found <= max)
                    {
                        PointF[] points = new[]
                        {
                            new PointF(mMinXmm, found),
                            new PointF(mMaxXmm, found),
                        };

                        if (IsMajorGrid(found, layout_mode.MinorGridIncrement_Y, layout_mode.MajorGridIncrement_Y))
                        {
                            gc.DrawLines(major_grid_pen, points);
                        }
                        else
                        {
                            gc.DrawLines(minor_grid_pen, points);
                        }

                        found += layout_mode.MinorGridIncrement_Y;
                    }
                }
            }

            gc.Restore(gs);
        }

        /// <summary>
        /// draw x axis label
        /// </summary>
        /// <param name="gc"></param>
        /// <param name="exposed_rect"></param>
        /// <param name="scroll_position"></param>
        private void DrawXLabel(Graphics gc, RectangleF exposed_rect, PointF scroll_position)
        {
            var gs = gc.Save();
            gc.PageUnit = GraphicsUnit.Millimeter;
            gc.Transform = StripXformer;
            gc.TranslateTransform(scroll_position.X, -scroll_position.Y, MatrixOrder.Prepend);

            using (Pen line_pen = MajorGridLinePen)
            using (Brush label_brush = LabelBrush)
            {
                bool fWallTime = false;
                // start_time of ms from beginning of each day.
                int start = Start_msec;
                // Wall-clock labels need both the layout option and a valid epoch. Otherwise
                // labels are relative offsets from the recording start.
                if (LayoutMode.ShowWallClockTime && !IncidentCase.TimeIsInvalid(mEpoch))
                {
                    fWallTime = true;
                    start = start + (int)(mEpoch.TimeOfDay).TotalMilliseconds;
                    // Wraps to the time of day. There are 86400000 ms in a day, so a strip that
                    // crosses midnight restarts at 00:00:00.
                    start = start % 86400000; // get ms from time of day
                }

                const int MS_PER_SEC = 1000;
                // im is the number of ms until the next whole second, and imSec is that second.
                // For example, start 2300 gives im 700 and imSec 3; start 3000 gives im 0 and
                // imSec 3.
                int im = MS_PER_SEC - (start % MS_PER_SEC);
                int imSec = start / MS_PER_SEC;
                if (im == MS_PER_SEC)
                {
                    im = 0;
                }
                else
                {
                    imSec++;
                }

                // For example, 40 ms/mm gives 25 mm per second, and the first tick sits at 700 /
                // 40 = 17.5 mm.
                float mm_per_sec = 1000F / MsecPerMM;
                float im_mm = im / MsecPerMM;

                // Since MinGridIncX is 20mm as a minor grid increment, we need to make sure we allow some number as low as 2 sec to be displayed
                int divider = Math.Max((int)(20F / mm_per_sec), 1);

                int i = 0;
                // A tick is drawn every second along the strip. Only ticks whose index is a
                // multiple of the divider get text.
                while (im_mm < mMaxXmm)
                {
                    PointF[] points = new[]
                        {
                            new PointF(im_mm, mMinYmm),
                            new PointF(im_mm, mMinYmm - 2F),
                        };

                    gc.DrawLines(line_pen, points);

                    if (i % divider == 0)
                    {
                        int min = imSec / 60;
                        int hour = min / 60;
                        min %= 60;
                        int sec = imSec % 60;
                        string text;
                        if (!fWallTime)
                        {
                            // Relative labels drop leading zero fields: "+5.000", "+1:05.000" or
                            // "+1:01:05.000".
                            text = String.Format(hour != 0 ?
                                "{0}{1:#0}:{2:00}:{3:00}.000"
                                : min != 0 ? "{0}{2:#0}:{3:00}.000" : "{0}{3:#0}.000",
                                imSec < 0 ? "-" : "+", hour, min, sec);
                        }
                        else
                        {
                            // The hour is wrapped again because the ticks can pass midnight inside
                            // one strip.
                            hour = hour % 24;
                            text = String.Format("{0:00}:{1:00}:{2:00}", hour, min, sec);
                        }
                        DrawText(gc, text, LabelFont, label_brush, points[1], StringAlignment.Center, StringAlignment.Near);
                    }

                    im_mm += mm_per_sec;
                    imSec++;
                    i++;
                }
            }

            gc.Restore(gs);
        }

        /// <summary>
        /// Draw y axis label
        /// </summary>
        /// <param name="gc"></param>
        /// <param name="exposed_rect"></param>
        /// <param name="scroll_position"></param>
        private void DrawYLabel(Graphics gc, RectangleF exposed_rect, PointF scroll_position)
        {
            var gs = gc.Save();
            gc.PageUnit = GraphicsUnit.Millimeter;
            gc.Transform = StripXformer;
            gc.TranslateTransform(scroll_position.X, -scroll_position.Y, MatrixOrder.Prepend);

            using (Pen line_pen = MajorGridLinePen)
            using (Brush label_brush = LabelBrush)
            {
                // When the voltage range spans zero, labels are stepped outward from 0 every 5 mm,
                // so 0 always gets a label. Otherwise they step up from mMinYmm.
                if ((mMaxYmm >= 0F) && (mMinYmm <= 0F))
                {
                    for (float y_mm_label = 0F; y_mm_label <= this.mMaxYmm; y_mm_label += 5F)
                    {
                        this.DrawYLabel(gc, line_pen, label_brush, y_mm_label);
                    }

                    for (float y_mm_label = -5F; y_mm_label >= this.mMinYmm; y_mm_label -= 5F)
                    {
                        this.DrawYLabel(gc, line_pen, label_brush, y_mm_label);
                    }
                }
                else
                {
                    for (float y_mm_label = this.mMinYmm; y_mm_label <= this.mMaxYmm; y_mm_label += 5F)
                    {
                        this.DrawYLabel(gc, line_pen, label_brush, y_mm_label);
                    }
                }

                PointF label_pt = new PointF(-2F, mMinYmm - 2F);
                DrawText(gc, mYUnitLabel, LabelFont, label_brush, label_pt, StringAlignment.Far, StringAlignment.Near);
            }

            gc.Restore(gs);
        }

        private void DrawYLabel(Graphics gc, Pen pen, Brush brush, float y_mm)
        {
            PointF[] temp_points = new[]
            {
                new PointF(-2F, y_mm),
                new PointF(0F, y_mm)
            };

            gc.DrawLines(pen, temp_points);

            // Converts the grid position to the signal value. For example, 10 mm at 0.1 per mm
            // gives 1.
            float mv_value = y_mm * this.MvPerMM;
            string text = String.Empty;
            // Zero is formatted on its own so it shows as "0" and not in exponent form.
            if (mv_value == 0F)
            {
                text = String.Format("{0:#0.#}", mv_value);
            }
            else if (this.MvPerMM >= 1000F)
            {
                text = String.Format("{0:0.00E0}", mv_value);
            }
            else if (this.MvPerMM >= 0.1)
            {
                text = String.Format("{0:#0.#}", mv_value);
            }
            else if (this.MvPerMM >= 0.01)
            {
                text = String.Format("{0:0.00}", mv_value);
            }
            else if (this.MvPerMM >= 0.001)
            {
                text = String.Format("{0:0.000}", mv_value);
            }
            else
            {
                text = String.Format("{0:0.00E0}", mv_value);
            }

            DrawText(gc, text, this.LabelFont, brush, temp_points[0], StringAlignment.Far, StringAlignment.Center);
        }

        private void DrawText(Graphics gc, 
                              string text, 
                              Font font, 
                              Brush brush, 
                              PointF location, 
                              StringAlignment h_alignment, 
                              StringAlignment v_alignment)
        {
            GraphicsState gs = gc.Save();

            // The world transform flips Y, so text drawn directly would come out upside down. The
            // Y scale is flipped back locally. The anchor goes into the transform and the format
            // aligns on it, since libgdiplus takes a DrawString point and a MeasureString size in
            // pixels whatever the page unit.
            gc.ScaleTransform(1, -1, MatrixOrder.Prepend); // convert the y axis back when drawing
            gc.TranslateTransform(location.X, -location.Y, MatrixOrder.Prepend);
            using (StringFormat format = new StringFormat { Alignment = h_alignment, LineAlignment = v_alignment })
            {
                gc.DrawString(text, font, brush, PointF.Empty, format);
            }

            gc.Restore(gs);
        }

        private void DrawText(Graphics gc,
                              string text, 
                              Font font, 
                              Brush brush, 
                              PointF location, 
                              StringAlignment h_alignment)
        {
            DrawText(gc, text, font, brush, location, h_alignment, StringAlignment.Near);
        }

        private void DrawText(Graphics gc, 
                              string text, 
                              Font font, 
                              Brush brush, 
                              PointF location)
        {
            DrawText(gc, text, font, brush, location, StringAlignment.Near, StringAlignment.Near);
        }

        /// <summary>
        /// draw the whole ECG strip including labels. Repeat calling this is how we scroll and refresh.
        /// </summary>
        /// <param name="gc"></param>
        /// <param name="exposed_rect"></param>
        /// <param name="scroll_position"></param>
        /// <param name="data_segments"></param>
        private void DrawData(Graphics gc, RectangleF exposed_rect, PointF scroll_position, ECGDataSegmentCollection data_segments)
        {
            // The exposed area is converted from strip mm back to absolute ms. Floor and ceiling
            // widen it, so the edge samples are always included.
            Int32 exposed_start_msec = (Int32)Math.Floor(exposed_rect.Left * MsecPerMM + Start_msec);
            Int32 exposed_end_msec = (Int32)Math.Ceiling(exposed_rect.Right * MsecPerMM + Start_msec);

            foreach (IECGDataSegment ds in data_segments)
            {
                // Only segments on this channel that overlap the exposed time window are drawn.
                if (ds.ChannelID == Channel
                   && ds.StartTime <= exposed_end_msec
                   && ds.EndTime > exposed_start_msec)
                {
                    Int32 data_segment_rate_hz = ds.SampleRate;

                    // s is the first sample offset into the segment and e is the sample count. A
                    // negative s means the window starts before the segment.
                    Int32 s = ECGDataSegment.SampleDelta((exposed_start_msec - ds.StartTime), data_segment_rate_hz);
                    Int32 e = ECGDataSegment.SampleDelta((exposed_end_msec - exposed_start_msec), data_segment_rate_hz) + 1;

                    if (s < 0)
                    {
                        // offset out of the segment, set to the beginning, reset the length so the result sync with strip view
                        e += s;
                        s = 0;
                    }
                    else if (s > 0)
                    {
                        s -= 1; // get one more sample to make the result connecting nicer
                        e += 1; // get one more sample, so that the result is sync with strip view
                    }

                    if (e == 0)
                    {
                        return; // outside of the segment
                    }
                    else if (e < 2)
                    {
                        if (s > 0)
                        {
                            s -= 1; // get one more sample
                            e += 1; // +1 for previous line.
                        }
                        e += 1; // make s<e in the getdata call.
                    }

                    // The x position in strip mm of sample s. For example, s 50 at 250 Hz is 200
                    // ms, and 200 ms at 40 ms/mm is 5 mm, plus the segment's offset from the strip
                    // start.
                    float ms_rel_schannel_start = (s * 1000F / data_segment_rate_hz) + ds.StartTime - Start_msec;
                    float x = ms_rel_schannel_start / MsecPerMM;

                    GraphicsState gs = gc.Save();

                    gc.PageUnit = GraphicsUnit.Millimeter;
                    gc.Transform = StripXformer; 
                    gc.TranslateTransform(x + scroll_position.X, -scroll_position.Y, MatrixOrder.Prepend);
                    // After this scale, one unit of x is one sample and one unit of y is one raw
                    // sample unit. For example, 1000 / (250 Hz × 40 ms/mm) gives 0.1 mm per
                    // sample; y is multiplied by LSBUnit / MvPerMM.
                    gc.ScaleTransform(1000F / (data_segment_rate_hz * MsecPerMM), ((float)ds.LSBUnit) / MvPerMM, MatrixOrder.Prepend);

                    Int32[] samples;
                    // GetData returns the number of samples it actually delivered, which can be
                    // fewer than requested at the end of a segment.
                    e = ds.GetData(s, e, out samples);
                    if (e > 0)
                    {
                        Point[] points;

                        // always draw a line even if there is only one point.
                        if (e == 1)
                        {
                            e = 2;
                            points = new[]
                            {
                                new Point(0, samples[0]),
                                new Point(1, samples[0])
                            };
                        }
                        else
                        {
                            points = new Point[e];
                            for (int i = 0; i < e; i++)
                            {
                                points[i] = new Point(i, samples[i]);
                            }
                        }


                        // The clip is expressed in raw sample units, matching the scaled
                        // transform, so values outside MinMv..MaxMv are cut off at the strip's
                        // voltage limits.
                        RectangleF clip_rect = new RectangleF(0, MinMv / (float)ds.LSBUnit, e, (MaxMv - MinMv) / (float)ds.LSBUnit);
                        gc.SetClip(clip_rect);

                        using (Pen line_pen = DataPen)
                        {
                            gc.DrawLines(line_pen, points);
                        }
                    }

                    // Restoring the state drops the per-segment transform and clip before the next
                    // data segment is drawn.
                    gc.Restore(gs);
                }
            }
        }

        /// <summary>
        /// this should only be drawn when event appear in this channel
        /// </summary>
        /// <param name="gc"></param>
        /// <param name="exposed_rect"></param>
        /// <param name="scroll_position"></param>
        private void DrawSegmentIdInfo(Graphics gc, 
                                       RectangleF exposed_rect, 
                                       PointF scroll_position, 
                                       ECGDataSegmentCollection data_segments)
        {
            // select all data segment in this view.
            var eds = data_segments.Select(mDataSegmentPredicate);
            // When more than one segment is visible, the one ending earliest is dropped if it ends
            // within 1000 ms of the strip start and overlaps the next one, so its lead name does
            // not sit on top of the next.
            if (eds.Count > 1)
            {
                eds.Sort(new ECGDataSegmentEndTimeComparer());
                var ds = eds[0];
                if (ds.EndTime - Start_msec < 1000 && ds.EndTime > eds[1].StartTime)
                {
                    // just remove the one ends early if it is <1000 ms and hides next one, and if there are more than 3, well..., just let them collide then.
                    eds.RemoveAt(0);
                }
            }

            GraphicsState gs = gc.Save();

            gc.PageUnit = GraphicsUnit.Millimeter;
            gc.Transform = StripXformer;
            gc.TranslateTransform(scroll_position.X, -scroll_position.Y, MatrixOrder.Prepend);

            // the minor grid increment is used as an approximation of the minimum interval
            float min_interval_msec = 1F;
            if (LayoutMode.MinorGridIncrement_X > 0)
            {
                min_interval_msec = LayoutMode.MinorGridIncrement_X;
            }
            // The minimum gap is one minor grid step converted to ms. For example, 5 mm at 40
            // ms/mm gives 200 ms.
            min_interval_msec *= MsecPerMM;

            if(min_interval_msec > (End_msec - Start_msec)) 
            {
                // this should never happend because there is a minimum time window which is larger than the new hard coded min gap.
                min_interval_msec = 2;
            }

            using (Brush brush = LeadIdBrush)
            {
                foreach (var ds in eds)
                {
                    int ms = ds.StartTime;
                    float left_mm = 0F;
                    // in the first case (message1 < minl < maxx ) the lead is in the plot so it will begin at its own start time
                    // but there is the hidden case where message1 is out of the scope of the plot but message2 is in it. so the plot should begin with message2 time
                    // the condition here is that message 2 must start in the scope
                    bool draw = false;
                    // A segment starting inside the strip gets its name at its own start, unless
                    // the start is too close to the right end to fit.
                    if (ms >= Start_msec && ms <= End_msec - min_interval_msec)
                    {
                        left_mm = (ms - Start_msec) / MsecPerMM + mMinXmm;
                        draw = true;
                    }
                    else if (ms < Start_msec && ds.EndTime > Start_msec)
                    {
                        left_mm = 0F;
                        draw = true;
                    }
                    // handles a non-scrolling clickstrip caused by exact same start time in channels.
                    else if (eds.Count == 1)
                    {
                        draw = true;
                    }

                    if (draw)
                    {
                        // The name is clamped to begin at least 10 mm before the right edge and
                        // not before the left edge, so it stays on the strip.
                        if (left_mm > mMaxXmm - 10F)
                        {
                            left_mm = mMaxXmm - 10F;
                        }
                        if (left_mm < mMinXmm)
                        {
                            left_mm = mMinXmm;
                        }
                        PointF location_mm = new PointF(left_mm, mMaxYmm);
                        var lead_id = ECGLeadLUT.Lookup(ds.LeadID);
                        DrawText(gc, lead_id, LeadIdFont, brush, location_mm);
                    }
                }
            }
            gc.Restore(gs);
        }

        /// <summary>
        /// Draws any event visible on this strip
        /// </summary>
        /// <param name="gc">Graphics Context.</param>
        /// <param name="exposed_rect">Exposed rectangle (MM)</param>
        /// <param name="scroll_position">Scroll position</param>
        /// <param name="monitor_events">collection of events</param>
        private void DrawEvents(Graphics gc, RectangleF exposed_rect, PointF scroll_position, MonitorEventCollection monitor_events)
        {
            if (monitor_events == null || monitor_events.Count == 0)
            {
                return;
            }

            GraphicsState gs = gc.Save();

            gc.PageUnit = GraphicsUnit.Millimeter;
            gc.Transform = StripXformer;
            gc.TranslateTransform(scroll_position.X, -scroll_position.Y, MatrixOrder.Prepend);

            // Allows us to cycle through the events and draw in different positions up the
            // strip, so that we can avoid text overlapping
            float[] yOffsets = {this.mMaxYmm - 3, this.mMinYmm + 3, this.mMaxYmm - 7, this.mMinYmm + 7, this.mMaxYmm - 11, this.mMinYmm + 11,
                                this.mMaxYmm - 5, this.mMinYmm + 5, this.mMaxYmm - 9, this.mMinYmm + 9, this.mMaxYmm - 13, this.mMinYmm + 13 };
            using (Pen line_pen = EventPen)
            {
                Brush brush = line_pen.Brush;
                for (int i = 0; i < monitor_events.Count; i++)
                {
                    IMonitorEvent monitorEvent = monitor_events[i];
                    // Only events whose time falls inside this strip's ms range are drawn.
                    int ms = monitorEvent.Milliseconds;
                    // Estimate approximately 15 mm for the caption.
                    int cutoff_length = (int)(15 * MsecPerMM);
                    
                    if (ms >= Start_msec && ms <= End_msec)
                    {
                        float yOffset;
                        // Events in the last 15 mm of caption space are right-aligned, so the
                        // caption grows leftward and stays on the strip. The second test keeps
                        // very short strips left-aligned.
                        bool rightJustify = (ms > (this.End_msec - cutoff_length) && ms > (this.Start_msec + cutoff_length));

                        if (rightJustify)
                        {
                            // Right-aligned events walk the offset lanes in reverse order, which
                            // makes neighbouring left- and right-aligned captions less likely to
                            // share a lane.
                            yOffset = yOffsets[yOffsets.Length - (i % yOffsets.Length) - 1];
                        }
                        else
                        {
                            // Captions cycle through 12 lanes alternating between the top and
                            // bottom of the strip. Event i uses lane i % 12.
                            yOffset = yOffsets[i % yOffsets.Length];
                        }

                        var left_mm = (ms - Start_msec) / MsecPerMM;

                        PointF[] points = new[]
                        {
                            new PointF(left_mm, yOffset),
                            new PointF(left_mm, 0F),
                        };
                        gc.DrawLines(line_pen, points);
                        StringAlignment h_align = rightJustify ? StringAlignment.Far : StringAlignment.Near;
                        // Captions above the baseline hang downward from the marker's end, and
                        // those below it sit upward from it, so the text stays inside the grid.
                        StringAlignment v_align = yOffset < 0F ? StringAlignment.Far : StringAlignment.Near;

                        this.DrawText(gc, monitorEvent.Caption, EventFont, brush, points[0], h_align, v_align);
                    }
                }
            }

            gc.Restore(gs);
        }

        /// <summary>
        /// Call this method to draw the segment
        /// All Drawing is in MM, so set PageUnits to MM
        /// </summary>
        /// <param name="gc"></param>
        /// <param name="clip_rect"></param>
        /// <param name="scroll_position"></param>
        /// <param name="data_segments"></param>
        /// <param name="monitor_events"></param>
        public void OnPaint(Graphics gc, RectangleF clip_rect, PointF scroll_position, ECGDataSegmentCollection data_segments, MonitorEventCollection monitor_events)
        {
            // Moves the clip into the same frame as the stored rectangles by removing the scroll
            // offset.
            DrawingUtility.Offset(ref clip_rect, -scroll_position.X, -scroll_position.Y); // normalize relative to the strip segment.

            #region draw grid
            RectangleF grid_rect = DrawingUtility.Intersect(mGridRectangle, clip_rect);
            // The grid part is rebased to the segment origin, so the draw methods receive an
            // exposed area in strip millimetres.
            DrawingUtility.Offset(ref grid_rect, -mLocation_mm.X, -mLocation_mm.Y);
            if (!grid_rect.IsEmpty)
            {
                // Order matters: the grid is drawn first so data, lead names and events paint over
                // it.
                this.DrawGrid(gc, grid_rect, scroll_position);
                this.DrawData(gc, grid_rect, scroll_position, data_segments);
                this.DrawSegmentIdInfo(gc, grid_rect, scroll_position, data_segments);
                this.DrawEvents(gc, grid_rect, scroll_position, monitor_events);
            }
            #endregion

            #region draw ylabel
            RectangleF y_label_rect = DrawingUtility.Intersect(mYLabelRectangle, clip_rect);
            if (!y_label_rect.IsEmpty)
            {
                this.DrawYLabel(gc, y_label_rect, scroll_position);
            }
            #endregion

            #region draw xlabel
            RectangleF x_label_rect = DrawingUtility.Intersect(mXLabelRectangle, clip_rect);
            if (!x_label_rect.IsEmpty)
            {
                this.DrawXLabel(gc, x_label_rect, scroll_position);
            }
            #endregion
        }

        /// <summary>
        /// This method asserts scroll position is 0, for not scrolling areas.
        /// </summary>
        /// <param name="gc"></param>
        /// <param name="clip_rect"></param>
        public void OnPaint(Graphics gc, RectangleF clip_rect, ECGDataSegmentCollection data_segments, MonitorEventCollection monitor_events)
        {
            // For areas that do not scroll.
            OnPaint(gc, clip_rect, new PointF(0F, 0F), data_segments, monitor_events);
        }
        #endregion //

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The transform and the cached fonts are released here. The pens and brushes are
                // disposed where they are created.
                if (mStripXformer != null)
                {
                    mStripXformer.Dispose();
                    mStripXformer = null;
                }
                foreach (Font font in new[] { mLabelFont, mLeadIdFont, mEventFont })
                {
                    if (font != null)
                        font.Dispose();
                }
                mLabelFont = mLeadIdFont = mEventFont = null;
            }
        }

        private bool DataSegmentSelector(IECGDataSegment seg)
        {
            // Both ends are inclusive: a segment that ends exactly at Start_msec, or starts
            // exactly at End_msec, is still selected.
            return seg.ChannelID == Channel && seg.StartTime <= End_msec && seg.EndTime >= Start_msec;
        }
    }

    internal sealed class ECGStripSegmentCollection : Collection_Disposable_CommonImpl<ECGStripSegment>
    {
    }
}
