// Stand-in for OpenCvSharp.Extensions.BitmapConverter (the OpenCvSharp4.Extensions package is not served here).
// Only ToMat(Bitmap), which TorlaTro calls: the bitmap's pixels as an 8-bit, 4-channel Mat in B,G,R,A order.
using System.Drawing;
using System.Drawing.Imaging;

namespace OpenCvSharp.Extensions
{
    public static class BitmapConverter
    {
        public static Mat ToMat(Bitmap src)
        {
            var rect = new Rectangle(0, 0, src.Width, src.Height);
            // Locking as 32bppArgb converts any pixel format; GDI+ keeps that format as B,G,R,A bytes.
            BitmapData data = src.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            try
            {
                using (Mat view = Mat.FromPixelData(src.Height, src.Width, MatType.CV_8UC4, data.Scan0, data.Stride))
                {
                    return view.Clone();
                }
            }
            finally
            {
                src.UnlockBits(data);
            }
        }
    }
}
