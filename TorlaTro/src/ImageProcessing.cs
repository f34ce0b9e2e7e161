/*
 * Cleans up scanned page images held as OpenCV Mats: deskewing, despeckling, darkening,
 * black-border removal, colour dropout and blank-page detection. Most methods take the Mat by ref
 * and write their result back into it, timing themselves and logging through Logger. Deskewing
 * runs in two steps: the one-argument DeskewImage estimates the skew from Hough line segments on a
 * thresholded copy and passes the most frequent angle to the two-argument overload, which rotates.
 * The Debug flags make each step open a preview window, and PreviewCleanup then waits for a key
 * and closes them all.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;

using OpenCvSharp;
using OpenCvSharp.Extensions;

using Size = OpenCvSharp.Size;
using Point = OpenCvSharp.Point;

namespace TorlaTro
{
    class ImageProcessing
    {
        /// <summary>
        /// Each flag turns on preview windows for the matching step, and for deskew also extra log
        /// lines and a drawn overlay; all default to false.
        /// </summary>
        public bool DebugDeskew { get; set; }
        public bool DebugDespeckle { get; set; }
        public bool DebugBlackBorder { get; set; }
        public bool DebugDarken { get; set; }
        public bool DebugColorDropOut { get; set; }

        /// <summary>
        /// Both sides are divided by scale with integer division, so a 2480x3508 page at scale 4
        /// shows as 620x877; a scale of 1 or less shows the Mat at full size.
        /// </summary>
        public void PreviewImage(Mat msrc, string title, int scale = 4)
        {
            if (scale > 1)
            {
                Mat image = new Mat();
                Cv2.Resize(msrc, image, new Size() { Width = msrc.Width / scale, Height = msrc.Height / scale });
                Cv2.ImShow(title, image);
                image.Dispose();
            }
            else
            {
                Cv2.ImShow(title, msrc);
            }
        }

        public void PreviewCleanup()
        {
            // Blocks until a key is pressed in any OpenCV window, then closes every window
            // PreviewImage opened.
            Cv2.WaitKey(0);
            Cv2.DestroyAllWindows();
        }

        /// <summary>
        /// Used three ways: the page width is divided by it to get the minimum segment length, it
        /// is the largest gap HoughLinesP bridges within a segment, and more than this many angle
        /// samples (at least 11) are needed before rotating.
        /// </summary>
        public const int DESKEW_LINE_GAP = 10;
        /// <summary>
        /// Minimum accumulator votes for HoughLinesP; it is also reused as the (50, 50) position of
        /// the debug caption.
        /// </summary>
        public const int DESKEW_THRESHOLD = 50;
        /// <summary>
        /// Segments must be longer than these pixel lengths to count as horizontal or vertical
        /// evidence.
        /// </summary>
        public const int DESKEW_MIN_HORZ_LEN = 400;
        public const int DESKEW_MIN_VERT_LEN = 200;
        /// <summary>
        /// Angles are rounded to whole degrees, so a mode of 1 or -1 is not applied; only 2 degrees
        /// or more rotates the page.
        /// </summary>
        public const double DESKEW_MIN_ANGLE_THRESHOLD = 1;

        /// <summary>
        /// Expects a single-channel 8-bit image, as the Otsu threshold inside MakeBlackAndWhite
        /// does.
        /// </summary>
        public void DeskewImage(ref Mat msrc)
        {
            DateTime t1 = DateTime.Now;

            // DESKEW_IMAGE
            Mat srcstore = new Mat();
            // All thresholding, erosion and inversion happen on this copy; msrc is changed only by
            // the final rotation.
            msrc.CopyTo(srcstore);
            
            // Before blurring the images, we make it black and white
            MakeBlackAndWhite(ref srcstore);
            // Then we harden the text just a little bit.
            Mat element = Cv2.GetStructuringElement(MorphShapes.Rect, new Size(3, 3), new Point(1, 1));
            // Erosion takes the 3x3 minimum, so dark strokes on the white page grow by a pixel on
            // each side.
            Cv2.Erode(srcstore, srcstore, element);
            element.Dispose();
            // Then invert the black and white for the Hough lines
            Cv2.BitwiseNot(srcstore, srcstore);
            
            // The minimum line length passed to HoughLinesP is a tenth of the image width, so on a
            // 2480 pixel page segments shorter than 248 pixels are not returned.
            int lineWidth = srcstore.Width / DESKEW_LINE_GAP;
            Logger.WriteLine(String.Format("Deskew threshold: {0} lineWidth: {1} lineGap: {2} ", DESKEW_THRESHOLD, lineWidth, DESKEW_LINE_GAP)
                + String.Format("minLineWidthHorz: {0} minLineWidthVert: {1}", DESKEW_MIN_HORZ_LEN, DESKEW_MIN_VERT_LEN), Logger.INFO);

            // Now we use the Hough lines function on the large image.
            LineSegmentPoint[] lines = Cv2.HoughLinesP(srcstore, 1, Math.PI / 180 * 1, DESKEW_THRESHOLD, lineWidth, DESKEW_LINE_GAP);

            // Only created when DebugDeskew is set; every later use is behind the same flag.
            Mat src_color = null;
            if (DebugDeskew)
            {
                src_color = new Mat();
                srcstore.CopyTo(src_color);
                Cv2.CvtColor(src_color, src_color, ColorConversionCodes.GRAY2BGR);
            }

            srcstore.Dispose();

            // Holds one rounded angle for each segment long enough to count.
            ArrayList deskewAngles = new ArrayList();

            foreach (LineSegmentPoint k in lines)
            {
                int y_diff = k.P2.Y - k.P1.Y;
                int x_diff = k.P2.X - k.P1.X;
                double linelength = Math.Sqrt(Math.Pow(x_diff, 2) + Math.Pow(y_diff, 2));
                // Image y grows downward, so a segment sloping down to the right gives a positive
                // angle; rounding to whole degrees lets equal tilts group together for the mode.
                double angle = Math.Round(Math.Atan2(y_diff, x_diff) * 180.0 / Math.PI, 0);
                // Lines are organized from -180 degrees to 180 degrees.  Vertical lines are about -90 or 90 degrees.
                if (Math.Abs(angle) >= 45)
                {
                    // If we're analyzing almost vertical lines, we push them to 0 and see how near 0 they are.
                    if (linelength > DESKEW_MIN_VERT_LEN)
                    {
                        // Both directions of a near-vertical line map to the same tilt: 92 becomes
                        // 2 and -88 also becomes 2.
                        if (angle < 0)
                            angle += 90;
                        else
                            angle -= 90;
                        if (DebugDeskew) Logger.WriteLine("Angle from vert: " + angle + ", length=" + linelength);
                        deskewAngles.Add(angle);
                    }
                    // Counted segments are drawn red, too-short ones dark goldenrod.
                    if (DebugDeskew) src_color.Line(k.P1, k.P2, linelength > DESKEW_MIN_VERT_LEN ? Scalar.Red : Scalar.DarkGoldenrod, 2, LineTypes.AntiAlias, 0);
                }
                else
                {
                    if (linelength > DESKEW_MIN_HORZ_LEN)
                    {
                        if (DebugDeskew) Logger.WriteLine("Angle from horz: " + angle + ", length=" + linelength);
                        deskewAngles.Add(angle);
                    }
                    if (DebugDeskew) src_color.Line(k.P1, k.P2, linelength > DESKEW_MIN_HORZ_LEN ? Scalar.Red : Scalar.DarkGoldenrod, 2, LineTypes.AntiAlias, 0);

                }

            }

            // Every element is a boxed double, so the typed ToArray succeeds.
            double[] deskewDoublesArray = (double[])deskewAngles.ToArray(typeof(double));

            // With 10 or fewer samples the page is left unrotated.
            if (deskewDoublesArray.Length > DESKEW_LINE_GAP)
            {
                // GroupBy keeps first-seen order and OrderByDescending is stable, so a tie goes to
                // the angle whose segment came first; samples {2, 2, 0, 2, 1} give 2.
                var mode = deskewDoublesArray
                            .GroupBy(v => v)
                            .OrderByDescending(g => g.Count())
                            .First()
                            .Key;

                string message = String.Format("Data points: {0}, Mode of angles: {1} degrees", deskewDoublesArray.Length, mode);
                Logger.WriteLine(message, Logger.INFO);
                if (DebugDeskew)
                {
                    Cv2.PutText(src_color, message, new Point(DESKEW_THRESHOLD, DESKEW_THRESHOLD), HersheyFonts.HersheyPlain, 4, Scalar.Magenta, 2, LineTypes.Link8, false);
                }
                // GetRotationMatrix2D treats a positive angle as counter-clockwise, which levels
                // lines that slope down to the right by that angle.
                DeskewImage(ref msrc, mode);
            }
            else
            {
                Logger.WriteLine("Deskew not enough data points.  Not deskewing image.", Logger.INFO);
                if (DebugDeskew)
                {
                    string message = String.Format("Data points: {0}, Not enough data to deskew", deskewDoublesArray.Length);
                    Cv2.PutText(src_color, message, new Point(DESKEW_THRESHOLD, DESKEW_THRESHOLD), HersheyFonts.HersheyPlain, 4, Scalar.Magenta, 2, LineTypes.Link8, false);

                }
            }
            TimeSpan ts = new TimeSpan(DateTime.Now.Ticks - t1.Ticks);
            Logger.WriteLine("Deskew took " + ts.ToString(), Logger.INFO);

            // DEBUG overlay here
            if (DebugDeskew)
            {
                PreviewImage(src_color, "HoughLines image", 4);
                src_color.Dispose();
            }

        }

        /// <summary>
        /// The page counts as blank when strictly more than dThreshold percent of pixels are white:
        /// 7,960,000 white of 8,000,000 is 99.5%, above 99, so blank; exactly 99.00 is not. A
        /// non-Bitmap Image fails the cast with InvalidCastException.
        /// </summary>
        public static bool IsBlankPage(Image img, decimal dThreshold = 99.00M)
        {
            DateTime t1 = DateTime.Now;
            Mat src = BitmapConverter.ToMat((Bitmap)img);
            Cv2.CvtColor(src, src, ColorConversionCodes.BGR2GRAY);
            // Gray levels above WHITE_PIXEL_THRESHOLD become 255 and all others 0.
            Cv2.Threshold(src, src, WHITE_PIXEL_THRESHOLD, 255, ThresholdTypes.Binary);
            // A fresh instance is needed because this method is static; its debug flags are false,
            // so no preview opens. Filling the edge-connected black keeps scanner borders from
            // counting as content.
            new ImageProcessing().RemoveBlackBorders(ref src);
            int totalPixels = src.Width * src.Height;
            int nonZero = src.CountNonZero();

            // Decimal division keeps the fraction that int division would drop.
            decimal percentWhite = ((Convert.ToDecimal(nonZero) / totalPixels) * 100.0M);

            Logger.WriteLine(String.Format("Blank page detection. {0} of {1} pixels white, or {2}%", nonZero, totalPixels, percentWhite.ToString("0.0000")));

            src.Dispose();

            TimeSpan ts = new TimeSpan(DateTime.Now.Ticks - t1.Ticks);
            string detected = percentWhite > dThreshold ? "a blank page" : "page is not blank";
            Logger.WriteLine("IsBlankPage detected " + detected + " and took " + ts.ToString(), Logger.INFO);

            return percentWhite > dThreshold;
        }

        public const int WHITE_PIXEL_THRESHOLD = 200;

        /// <summary>
        /// Rotates about the centre keeping the original size, so corners that rotate out are lost
        /// and uncovered corners are filled by replicating edge pixels.
        /// </summary>
        public void DeskewImage(ref Mat msrc, double angle)
        {
            // Now we know the angle to rotate and we do it to our document.
            if (Math.Abs(angle) > DESKEW_MIN_ANGLE_THRESHOLD)
            {
                DateTime t1 = DateTime.Now;
                Point2f center = new Point2f((float)msrc.Width / 2, (float)msrc.Height / 2);
                Mat rot_mat = Cv2.GetRotationMatrix2D(center, angle, 1.0);
                Cv2.WarpAffine(msrc, msrc, rot_mat, new Size(msrc.Width, msrc.Height), InterpolationFlags.Cubic, BorderTypes.Replicate);
                rot_mat.Dispose();
                TimeSpan ts = new TimeSpan(DateTime.Now.Ticks - t1.Ticks);
                Logger.WriteLine(String.Format("Deskew rotate {0} degrees took {1}", angle, ts.ToString()), Logger.INFO);

            }
            else
            {
                Logger.WriteLine(String.Format("Deskew rotate not performed.  Angle {0} less than threshold of {1} degrees", angle, DESKEW_MIN_ANGLE_THRESHOLD), Logger.INFO);
            }
        }

        /// <summary>
        /// A 3x3 minimum filter that thickens dark strokes by one pixel on each side.
        /// </summary>
        public void DarkenFilter(ref Mat msrc)
        {
            DateTime t1 = DateTime.Now;


            Mat element = Cv2.GetStructuringElement(MorphShapes.Rect, new Size(3, 3), new Point(1, 1));
            Cv2.Erode(msrc, msrc, element);
            element.Dispose();

            TimeSpan ts = new TimeSpan(DateTime.Now.Ticks - t1.Ticks);
            Logger.WriteLine("Darken took " + ts.ToString(), Logger.INFO);
            if (DebugDarken)
            {
                PreviewImage(msrc, "Darken");
            }

        }

        /// <summary>
        /// The one-pixel black frame makes the seed at (0, 0) black and joins every black region
        /// touching the edge; FloodFill with no tolerance turns only exact zeros joined to it
        /// white, which suits a binarised page.
        /// </summary>
        public void RemoveBlackBorders(ref Mat msrc)
        {
            DateTime t1 = DateTime.Now;

            Mat blackBorder = msrc.CopyMakeBorder(1, 1, 1, 1, BorderTypes.Constant, Scalar.Black);
            Cv2.FloodFill(blackBorder, new Point(0, 0), Scalar.White);
            // Crops back the original area by skipping the added frame at offset (1, 1).
            Mat cropBlackBorder = new Mat(blackBorder, new Rect(new Point(1, 1), new Size(msrc.Width, msrc.Height)));
            blackBorder.Dispose();
            // Same size and type, so the result is written into msrc's own data.
            cropBlackBorder.CopyTo(msrc);
            cropBlackBorder.Dispose();

            TimeSpan ts = new TimeSpan(DateTime.Now.Ticks - t1.Ticks);
            Logger.WriteLine("Remove black borders took " + ts.ToString(), Logger.INFO);
            if (DebugBlackBorder)
            {
                PreviewImage(msrc, String.Format("black border filled. width={0} height={1}", msrc.Width, msrc.Height));
            }
        }

        /// <summary>
        /// Runs a 3x3 median filter level times, and nothing at all when level is 0 or less. A lone
        /// black pixel among eight white neighbours takes the median, white, and disappears.
        /// </summary>
        public void DespeckleImage(ref Mat msrc, int level = 1)
        {
            DateTime t1 = DateTime.Now;

            const int OP_GAUSSIAN = 1;
            const int OP_BLUR = 2;
            const int OP_MEDIAN = 3;
            int opType = OP_MEDIAN;
            int kernel = 3;

            for (int i = 0; i < level; i++)
            {
                switch (opType)
                {
                    case OP_GAUSSIAN:
                        Cv2.GaussianBlur(msrc, msrc, new Size(kernel, kernel), 0, 0, BorderTypes.Default);
                        break;
                    case OP_BLUR:
                        Cv2.Blur(msrc, msrc, new Size(kernel, kernel), new OpenCvSharp.Point(-1, -1), BorderTypes.Default);
                        break;
                    case OP_MEDIAN:
                        Cv2.MedianBlur(msrc, msrc, kernel);
                        break;
                }

                if (DebugDespeckle)
                {
                    // Shown at full size after each pass.
                    PreviewImage(msrc, String.Format("Despeckle image [level {0} iteration {1}]", level, i), 1);
                }
            }
            TimeSpan ts = new TimeSpan(DateTime.Now.Ticks - t1.Ticks);
            Logger.WriteLine("Despeckle took " + ts.ToString(), Logger.INFO);

        }
        /// <summary>
        /// Turns pixels whose hue lies within dropoutSensitivity of dropoutColor's hue and whose
        /// brightness is at least dropoutBrightness to opaque white, at any saturation. img must
        /// have four channels, because of the BGRA2BGR step and because the mask it is ORed with
        /// has four.
        /// </summary>
        public void applyColorDropout(ref Mat img, Color dropoutColor, int dropoutBrightness, int dropoutSensitivity = 25)
        {
            /*
             We're using the Hue to drop out the color since it encodes the actual hue of the color.
             Colors appear at different parts of the hue spectrum and go through varying levels of brightness,
             so to completely drop out a color you need to move the hue to where that color lives
             then ramp up the brightness to get anything that may have leftover brightnesses
             */

            Mat maskImg = new Mat();
            Mat hsvImg = new Mat();

            // BGR2HSV takes three channels, so alpha is dropped first; maskImg then holds the HSV
            // image.
            Cv2.CvtColor(img, hsvImg, ColorConversionCodes.BGRA2BGR);
            Cv2.CvtColor(hsvImg, maskImg, ColorConversionCodes.BGR2HSV);
            double hue, sat, val;
            ImageProcessing.ColorToHSV(dropoutColor, out hue, out sat, out val);
            hue = hue / 2; // OpenCV range is much small hence the /2
            Scalar rangeMin = new Scalar(hue - dropoutSensitivity, 0, dropoutBrightness);
            // The bounds are clamped to OpenCV's hue range; for red (hue 0) with sensitivity 25
            // the main range becomes 0 to 25.
            if (rangeMin.Val0 < 0) rangeMin.Val0 = 0;
            if (rangeMin.Val0 > 180) rangeMin.Val0 = 180;
            Scalar rangeMax = new Scalar(hue + dropoutSensitivity, 255, 255);
            if (rangeMax.Val0 < 0) rangeMax.Val0 = 0;
            if (rangeMax.Val0 > 180) rangeMax.Val0 = 180;

            Mat mask = new Mat();
            Cv2.InRange(maskImg, rangeMin, rangeMax, mask);
            // Hue wraps around at 180: the part of the range beyond either end continues at the
            // other end, so reds near 180 are dropped with reds near 0.
            Mat wrapMask = new Mat();
            // For that red example the wrap range is 155 to 180; blue (hue 120) needs none and
            // gets only 95 to 145.
            if (hue - dropoutSensitivity < 0)
                Cv2.InRange(maskImg, new Scalar(hue - dropoutSensitivity + 180, 0, dropoutBrightness), new Scalar(180, 255, 255), wrapMask);
            else if (hue + dropoutSensitivity > 180)
                Cv2.InRange(maskImg, new Scalar(0, 0, dropoutBrightness), new Scalar(hue + dropoutSensitivity - 180, 255, 255), wrapMask);
            // wrapMask stays empty when the range fits, so it is merged only when filled.
            if (!wrapMask.Empty()) Cv2.BitwiseOr(mask, wrapMask, mask);
            wrapMask.Dispose();
            // The mask must have four channels to OR with img.
            Cv2.CvtColor(mask, mask, ColorConversionCodes.GRAY2BGRA);
            if (DebugColorDropOut) PreviewImage(mask, "Color Hue Mask");

            // Masked pixels are 255, so OR makes them white; unmasked pixels are 0 and are left
            // unchanged.
            Cv2.BitwiseOr(img, mask, img);
            if (DebugColorDropOut) PreviewImage(img, "Image after Mask applied");
            mask.Dispose();
            hsvImg.Dispose();
            maskImg.Dispose();

        }

        /// <summary>
        /// Hue comes from GetHue in degrees 0 to 360; saturation and value are 0 to 1. Pure red
        /// (255, 0, 0) gives 0, 1, 1; (128, 64, 64) gives saturation 0.5 and value about 0.502;
        /// black gives saturation 0.
        /// </summary>
        public static void ColorToHSV(Color color, out double hue, out double saturation, out double value)
        {
            int max = Math.Max(color.R, Math.Max(color.G, color.B));
            int min = Math.Min(color.R, Math.Min(color.G, color.B));

            hue = color.GetHue();
            saturation = (max == 0) ? 0 : 1d - (1d * min / max);
            value = max / 255d;
        }
        /// <summary>
        /// hi picks the 60-degree sextant. Hue 240 with saturation 1 and value 1 gives hi 4, f 0, t
        /// 0, p 0, v 255, which is pure blue; alpha is always 255.
        /// </summary>
        public static Color ColorFromHSV(double hue, double saturation, double value)
        {
            int hi = Convert.ToInt32(Math.Floor(hue / 60)) % 6;
            double f = hue / 60 - Math.Floor(hue / 60);

            value = value * 255;
            int v = Convert.ToInt32(value);
            int p = Convert.ToInt32(value * (1 - saturation));
            int q = Convert.ToInt32(value * (1 - f * saturation));
            int t = Convert.ToInt32(value * (1 - (1 - f) * saturation));

            if (hi == 0)
                return Color.FromArgb(255, v, t, p);
            else if (hi == 1)
                return Color.FromArgb(255, q, v, p);
            else if (hi == 2)
                return Color.FromArgb(255, p, v, t);
            else if (hi == 3)
                return Color.FromArgb(255, p, q, v);
            else if (hi == 4)
                return Color.FromArgb(255, t, p, v);
            else
                return Color.FromArgb(255, v, p, q);
        }
        public void MakeBlackAndWhite(ref Mat msrc)
        {
            // Otsu picks the cut-off itself, so the 0 passed is ignored and the result is binary 0
            // or 255; it needs a single-channel 8-bit input.
            Cv2.Threshold(msrc, msrc, 0, 255, ThresholdTypes.Otsu);
        }
        public void MakeGrayscale(ref Mat msrc)
        {
            // Takes three channels and leaves msrc single-channel.
            Cv2.CvtColor(msrc, msrc, ColorConversionCodes.BGR2GRAY);
        }

    }
}
