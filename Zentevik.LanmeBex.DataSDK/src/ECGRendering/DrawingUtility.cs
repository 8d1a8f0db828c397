/*
 * Converts between pixels, millimetres and hundredths of an inch for System.Drawing output. It
 * builds scale-only Matrix objects from a Graphics object's DPI, then applies such a matrix or a
 * Graphics coordinate-space transform to points, sizes and rectangles. Rectangles go through their
 * two opposite corners and are rebuilt from them, so Normalize and Intersect accept rectangles
 * whose width or height came out negative. Each returned Matrix is a new disposable GDI+ object
 * owned by the caller.
 */
namespace Zentevik.LanmeBex.DataSDK.ECGRendering
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    internal static class DrawingUtility
    {
        #region Members
        /// <summary>
        /// 100 / 25.4 hundredths of an inch per millimetre; the next constant is its reciprocal,
        /// 25.4 / 100.
        /// </summary>
        public const float Inch100thPerMM = 3.937008f;
        public const float MMperInch100th = 0.254f;
        #endregion

        /// <summary>
        /// Return a Matrix object that transforms coordinates in pixels to [mm].
        /// </summary>
        /// <param name="gc"></param>
        /// <returns></returns>
        public static Matrix Pixel2mmXformer(Graphics gc) {
            // Pixels per millimetre: at 96 DPI, 96 / 25.4 ≈ 3.78, so the matrix scales by about
            // 0.2646 to turn pixels into millimetres.
            double scalex = gc.DpiX / 25.4;
            double scaley = gc.DpiY / 25.4;
            return new Matrix((float)(1.0 / scalex), 0, 0, (float)(1.0 / scaley), 0, 0);
        }

        /// <summary>
        /// Return a Matrix object that transforms coordinates in [mm] to pixels.
        /// </summary>
        /// <param name="gc"></param>
        /// <returns></returns>
        public static Matrix Mm2PixelXformer(Graphics gc) {
            double scalex = gc.DpiX / 25.4;
            double scaley = gc.DpiY / 25.4;
            // Inverse of Pixel2mmXformer for the same Graphics; at 96 DPI it scales by about 3.78.
            return new Matrix((float)scalex, 0, 0, (float)scaley, 0, 0);
        }

        /// <summary>
        /// Return a Matrix object that transforms coordinates in pixels to Inch100th [0.01 in].
        /// </summary>
        /// <param name="gc"></param>
        /// <returns></returns>
        public static Matrix Pixel2Inch100thXformer(Graphics gc) {
            // Pixels per 0.01 in: at 96 DPI this is 0.96, so one pixel becomes about 1.042
            // hundredths of an inch.
            double scalex = gc.DpiX / 100.0;
            double scaley = gc.DpiY / 100.0;
            return new Matrix((float)(1 / scalex), 0, 0, (float)(1 / scaley), 0, 0);
        }

        /// <summary>
        /// Return a Matrix object that transforms coordinates in Inch100th [0.01 in] to pixels.
        /// </summary>
        /// <param name="gc"></param>
        /// <returns></returns>
        public static Matrix Inch100th2PixelXformer(Graphics gc) {
            double scalex = gc.DpiX / 100.0;
            double scaley = gc.DpiY / 100.0;
            return new Matrix((float)scalex, 0, 0, (float)scaley, 0, 0);
        }

        /// <summary>
        /// Return a Matrix object that transforms coordinates in Inch100th [0.01 in] to [mm].
        /// </summary>
        /// <returns></returns>
        public static Matrix Inch100th2mmXformer() {
            // No DPI is involved, since both units are physical lengths.
            return new Matrix(MMperInch100th, 0, 0, MMperInch100th, 0, 0);
        }

        /// <summary>
        /// Return a Matrix object that transforms coordinates in [mm] to Inch100th [0.01 in].
        /// </summary>
        /// <returns></returns>
        public static Matrix Mm2Inch100thXformer() {
            return new Matrix(Inch100thPerMM, 0, 0, Inch100thPerMM, 0, 0);
        }

        public static void Xform(Graphics gc, CoordinateSpace dest, CoordinateSpace src, ref RectangleF r) {
            // Only the top-left and bottom-right corners are transformed, which is exact for
            // scaling and translation. Width and height are rebuilt as corner differences and come
            // out negative if the transform flips an axis.
            PointF[] pts = new PointF[] { new PointF(r.X, r.Y), new PointF(r.X + r.Width, r.Y + r.Height) };
            gc.TransformPoints(dest, src, pts);
            r.X = pts[0].X;
            r.Y = pts[0].Y;
            r.Width = pts[1].X - pts[0].X;
            r.Height = pts[1].Y - pts[0].Y;
        }

        public static void Xform(Graphics gc, CoordinateSpace dest, CoordinateSpace src, ref Rectangle r) {
            // Integer points, so the transformed corners and the rebuilt size are whole numbers.
            Point[] pts = new Point[] { r.Location, new Point(r.X + r.Width, r.Y + r.Height) };
            gc.TransformPoints(dest, src, pts);
            r.Location = pts[0];
            r.Width = pts[1].X - pts[0].X;
            r.Height = pts[1].Y - pts[0].Y;
        }

        public static void Xform(Matrix xformer, ref RectangleF r) {
            PointF[] pts = new PointF[] { new PointF(r.X, r.Y), new PointF(r.X + r.Width, r.Y + r.Height) };
            xformer.TransformPoints(pts);
            r.X = pts[0].X;
            r.Y = pts[0].Y;
            r.Width = pts[1].X - pts[0].X;
            r.Height = pts[1].Y - pts[0].Y;
        }

        public static void Xform(Matrix xformer, ref Rectangle r) {
            Point[] pts = new Point[] { r.Location, new Point(r.X + r.Width, r.Y + r.Height) };
            xformer.TransformPoints(pts);
            r.Location = pts[0];
            r.Width = pts[1].X - pts[0].X;
            r.Height = pts[1].Y - pts[0].Y;
        }

        public static void Xform(Matrix xformer, ref PointF p) {
            PointF[] pts = new PointF[] { p };
            xformer.TransformPoints(pts);
            p = pts[0];
        }

        public static void Xform(Matrix xformer, ref Point p) {
            Point[] pts = new Point[] { p };
            xformer.TransformPoints(pts);
            p = pts[0];
        }

        public static void Xform(Matrix xformer, ref SizeF sz) {
            // Treated as a rectangle at the origin; because the size is a difference of corners,
            // any translation in the matrix cancels and only the scale applies.
            RectangleF r = new RectangleF(0, 0, sz.Width, sz.Height);
            Xform(xformer, ref r);
            sz.Width = r.Width;
            sz.Height = r.Height;
        }
        public static void Xform(Matrix xformer, ref Size sz) {
            Rectangle r = new Rectangle(0, 0, sz.Width, sz.Height);
            Xform(xformer, ref r);
            sz = r.Size;
        }

        public static RectangleF Intersect(RectangleF r1, RectangleF r2) {
            // Normalizing first lets rectangles with negative width or height intersect correctly.
            RectangleF a = Normalize(r1);
            RectangleF b = Normalize(r2);
            float left = Math.Max(a.Left, b.Left);
            float right = Math.Min(a.Right, b.Right);
            // Edges that only touch (right == left) pass this test and give a zero-width rectangle
            // rather than Empty. E.g. (0,0,10,10) with (5,5,10,10) gives (5,5,5,5).
            if (right < left) {
                return RectangleF.Empty;
            }
            float top = Math.Max(a.Top, b.Top);
            float bottom = Math.Min(a.Bottom, b.Bottom);
            if (bottom < top) {
                return RectangleF.Empty;
            }
            return new RectangleF(left, top, right - left, bottom - top);
        }

        public static void Offset(ref RectangleF r, float x, float y) {
            r.X += x;
            r.Y += y;
        }

        /// <summary>
        /// Normalize the given RectangleF so that both width and height are non-negative.
        /// Note that the left top coordinate is adjusted accordingly.
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static RectangleF Normalize(RectangleF r) {
            // E.g. X 10 with width -4 has Right 6, so the result starts at 6 with width 4.
            float width = Math.Abs(r.Right - r.Left);
            float height = Math.Abs(r.Bottom - r.Top);
            float left = Math.Min(r.Left, r.Right);
            float top = Math.Min(r.Top, r.Bottom);
            return new RectangleF(left, top, width, height);
        }

        public static string ToString(Matrix m) {
            // Elements holds the six affine values in the order m11, m12, m21, m22, dx, dy.
            float[] e = m.Elements;
            return string.Format("[{0},{1},{2},{3},{4},{5}]", e[0], e[1], e[2], e[3], e[4], e[5]);
        }
        public static string ToString(RectangleF r) {
            return string.Format("[({0},{1}),{2},{3}]", r.X, r.Y, r.Width, r.Height);
        }
    }
}
