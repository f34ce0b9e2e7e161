using BitMiracle.LibTiff.Classic;
using OpenCvSharp.Extensions;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace TorlaTro
{
    /// <summary>
    /// One scanned page kept as temporary TIFF files on disk, one processed and one unprocessed,
    /// instead of in memory. Clear deletes both.
    /// </summary>
    public class ScannedImage
    {
        public string BarcodeText { get => barcodeText; set => barcodeText = value; }
        public string FileName { get => fileName; set => fileName = value; }
        public string UnprocessedFileName { get => unprocessedFileName; set => unprocessedFileName = value; }
        public bool UserManualOverrideFlag { get => userManualOverrideFlag; set => userManualOverrideFlag = value; }

        public ScanSettings Settings { get; set; }

        private string barcodeText;
        private string fileName = null;
        private string unprocessedFileName = null;
        private bool userManualOverrideFlag = false;

        public ScannedImage(ScanSettings settingsParam)
        {
            //Default constructor
            Settings = settingsParam;
        }
         
        public void setImage(Image image)
        {
            //sets the image file to the data passed in. Archives the file by default
            saveToDisk(image, true);
        }

        public void setUnprocessedImage(Image image)
        {
            //sets the unprocessed image file to the data passed in
            saveToDisk(image, false);
        }

        public Image getImage()
        {
            //Loads the file from disk and provides it back to the caller
            return loadFromDisk(fileName);
        }

        public Image getUnprocessedImage()
        {
            return loadFromDisk(unprocessedFileName);
        }

        public void Clear()
        {
            if (fileName != null)
                File.Delete(fileName);

            if (unprocessedFileName != null)
                File.Delete(unprocessedFileName);
        }

        public void StoreMetaData()
        {
            // Opens the saved TIFF in append mode, so the tags are added to page 0 in place
            // without re-encoding the image.
            using (Tiff image = Tiff.Open(fileName, "a"))
            {
                //Write software info into the Tiff copyright tag
                image.SetDirectory(0);
                image.SetField(TiffTag.COPYRIGHT, "TorlaTro " + GetType().Assembly.GetName().Version.ToString());

                //Write the scanned barcode, if it exists, into the Tiff image description
                image.SetField(TiffTag.IMAGEDESCRIPTION, barcodeText);

                // Processing tags are written only for 1-bit or 8-bit output with at least one
                // option on, since those options run only for grayscale or black-and-white output.
                if ((Settings.TiffColorDepth == ScanSettings.TIFFCOLORDEPTH_BW || Settings.TiffColorDepth == ScanSettings.TIFFCOLORDEPTH_GRAY)
                    && (Settings.BlackBorderRemoval || Settings.Despeckle || Settings.DarkenPage || Settings.DeskewPage))
                { 
                    //Write which processing options were used in the Tiff software tag
                    string procOptions = (Settings.BlackBorderRemoval ? ",BlackBorder" : "")
                                       + (Settings.Despeckle          ? ",Despeckle"   : "")
                                       + (Settings.DarkenPage         ? ",Darken"      : "")
                                       + (Settings.DeskewPage         ? ",Deskew"      : "");
                    // Each part starts with a comma, so Substring(1) drops the leading one. For
                    // example ",Despeckle,Deskew" becomes "Despeckle,Deskew".
                    image.SetField(TiffTag.SOFTWARE, procOptions.Substring(1));
                }

                //Store and commit the new values
                image.CheckpointDirectory();
            }
        }

        /// <summary>
        /// The temp file name is made on first save and reused after, so saving again overwrites
        /// the same file.
        /// </summary>
        private void saveToDisk(Image image, bool bProcessedImage = true)
        {
            //function that archives the image to Temporary files folder
            Bitmap img = (Bitmap)image;

            ImageCodecInfo info = GetEncoderInfo("image/tiff");
            if (info == null)
                throw new Exception("Image Encoder not found. Fatal error");

            if (bProcessedImage)
            {
                if (fileName == null)
                    fileName = Path.GetTempFileName();

                using (EncoderParameters encParams = GetEncoderParameters(img, bProcessedImage))
                    img.Save(fileName, info, encParams);
            }
            else
            {
                if (unprocessedFileName == null)
                    unprocessedFileName = Path.GetTempFileName();

                using (EncoderParameters encParams = GetEncoderParameters(img, bProcessedImage))
                    img.Save(unprocessedFileName, info, encParams);
            }

            // Mono's libgdiplus writes no resolution into the TIFF, so it is added here; otherwise a
            // reloaded page has no DPI.
            using (Tiff tiff = Tiff.Open(bProcessedImage ? fileName : unprocessedFileName, "a"))
            {
                tiff.SetDirectory(0);
                tiff.SetField(TiffTag.XRESOLUTION, img.HorizontalResolution);
                tiff.SetField(TiffTag.YRESOLUTION, img.VerticalResolution);
                tiff.SetField(TiffTag.RESOLUTIONUNIT, ResUnit.INCH);
                tiff.CheckpointDirectory();
            }
        }

        private Image loadFromDisk(string loadFromDiskFileName)
        {
            //loads the image from disk
            if (loadFromDiskFileName == null)
                return null;

            // The loaded image is copied into a new Bitmap and the original is disposed, so the
            // file is not kept locked.
            using (Image img = Image.FromFile(loadFromDiskFileName))
            {
                Bitmap bmp = new Bitmap(img);

                // Make sure we use DPI form original image. Sometimes getting
                // img created Tiff or fax images turn lead to dpi loss
                bmp.SetResolution(img.HorizontalResolution, img.VerticalResolution);

                return bmp;
            }
        }

        /// <summary>
        /// Processed pages use the configured depth, LZW for 24 or 8 bit and CCITT4 for anything
        /// else. Unprocessed pages keep their own pixel depth with LZW.
        /// </summary>
        private EncoderParameters GetEncoderParameters(Bitmap image, bool bProcessedImage)
        {
            EncoderParameters encParams = new EncoderParameters(3);

            // 1. JPEG / jpg compression quality to highest
            encParams.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 100L);

            // 2. set color depth base on image object user sets
            if (bProcessedImage)
            {
                encParams.Param[1] = new EncoderParameter(System.Drawing.Imaging.Encoder.ColorDepth, (long)this.Settings.TiffColorDepth);

                // set compression, 2 for rest and 4 for Black & White
                if (this.Settings.TiffColorDepth == ScanSettings.TIFFCOLORDEPTH_COLOR || this.Settings.TiffColorDepth == ScanSettings.TIFFCOLORDEPTH_GRAY)
                {
                    encParams.Param[2] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (long)EncoderValue.CompressionLZW);
                }
                else
                {
                    encParams.Param[2] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (long)EncoderValue.CompressionCCITT4);
                }
            }
            else
            {
                encParams.Param[1] = new EncoderParameter(System.Drawing.Imaging.Encoder.ColorDepth, (long)Image.GetPixelFormatSize(image.PixelFormat));
                encParams.Param[2] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (long)EncoderValue.CompressionLZW);
            }

            // return the parameters
            return encParams;
        } //End of function GetEncoderParameters

        public Bitmap applyImageProcessing(Bitmap img)
        {
            DateTime dtStartTime = DateTime.Now;

            ImageProcessing imgProc = new ImageProcessing();
            var image = BitmapConverter.ToMat(img);

            // Debug preview windows are opened only when one of the processor's debug flags is
            // set, and are closed at the end.
            bool previewEnabled = (imgProc.DebugBlackBorder || imgProc.DebugDarken || imgProc.DebugDeskew || imgProc.DebugDespeckle || imgProc.DebugColorDropOut);
            if (previewEnabled)
                imgProc.PreviewImage(image, "Original image", 4);

            Bitmap result;

            // An empty colour string turns that dropout pass off. Brightness is inverted, so 0 is
            // passed on as 255.
            if (!Settings.DropoutColor1.Equals(""))
            {
                Color myColor1 = ColorTranslator.FromHtml(Settings.DropoutColor1);
                Logger.WriteLine("Applying Color Dropout 1 " + Settings.DropoutColor1, Logger.INFO);
                imgProc.applyColorDropout(ref image, myColor1, 255 - Settings.DropoutColor1Brightness, Settings.Dropout1Sensitivity);
            }

            if (!Settings.DropoutColor2.Equals(""))
            {
                Color myColor2 = ColorTranslator.FromHtml(Settings.DropoutColor2);
                Logger.WriteLine("Applying Color Dropout 2 " + Settings.DropoutColor2, Logger.INFO);
                imgProc.applyColorDropout(ref image, myColor2, 255 - Settings.DropoutColor2Brightness, Settings.Dropout2Sensitivity);
            }

            // 24-bit output gets only colour dropout. All other processing needs the grayscale
            // image.
            if ((Settings.TiffColorDepth == ScanSettings.TIFFCOLORDEPTH_BW || Settings.TiffColorDepth == ScanSettings.TIFFCOLORDEPTH_GRAY))
            {
                // Apply grayscale only if color or B&W is needed
                imgProc.MakeGrayscale(ref image);

                // 8-bit grayscale need all image processing options
                if (Settings.BlackBorderRemoval)
                    imgProc.RemoveBlackBorders(ref image);

                if (Settings.DeskewPage)
                    imgProc.DeskewImage(ref image);

                if (Settings.Despeckle)
                    imgProc.DespeckleImage(ref image, Settings.DespeckleLevel + 1); //changed to 1-based by end-users

                if (Settings.DarkenPage)
                    imgProc.DarkenFilter(ref image);

                if (Settings.TiffColorDepth == ScanSettings.TIFFCOLORDEPTH_BW) // if black and white convert to 1 bit
                {
                    //Apply Black & White only if necessary
                    imgProc.MakeBlackAndWhite(ref image);
                    Logger.WriteLine("Converted image to black and white for storage", Logger.INFO);
                }
            }

            using (MemoryStream bitmapStream = image.ToMemoryStream())
            using (Bitmap streamBitmap = new Bitmap(bitmapStream))
            {
                // Converting through the stream loses the DPI, so it is copied back from the input
                // bitmap before resizing.
                // Make sure we use DPI form original image. Sometimes getting
                // img created Tiff or fax images turn lead to dpi loss
                streamBitmap.SetResolution(img.HorizontalResolution, img.VerticalResolution);

                //Upscale page to match DPI setting
                result = ResizeImageBasedOnResolution(streamBitmap, Settings.TiffResolution);
                // A bitmap read from a stream needs that stream for its whole life, so a page
                // already at the configured DPI is copied before the stream is closed.
                if (result == streamBitmap)
                {
                    result = new Bitmap(streamBitmap);
                    result.SetResolution(img.HorizontalResolution, img.VerticalResolution);
                }
            }

            if (previewEnabled)
                imgProc.PreviewCleanup();

            image.Dispose();
            TimeSpan diffTime = new TimeSpan(DateTime.Now.Ticks - dtStartTime.Ticks);
            Logger.WriteLine("Image processing and storage operations took " + diffTime.ToString(), Logger.INFO);

            return result;
        }

        private Bitmap ResizeImageBasedOnResolution(Image image, int resolution)
        {
            // Resolutions are compared after rounding, so 299.7 counts as 300 and returns the same
            // bitmap without a copy.
            if (Math.Round(image.HorizontalResolution) == resolution)
            {
                // no need to resize image if same requirement
                return (Bitmap)image;
            }

            // VS2012 does not give right horizontal resolution
            // if received image is 8.5 X 11. It always returns 72
            // so computing this way as well.
            float oldResolution = image.HorizontalResolution;
            // A reported 72 DPI is treated as unreliable and worked out from the short side as 8.5
            // inches. For example, a short side of 2550 px gives 300 DPI.
            if (oldResolution == 72)
            {
                oldResolution = (float)(Math.Min(image.Width, image.Height) / 8.5);
            }

            // For example, 2550 px at 200 DPI taken to 300 DPI gives 3825 px.
            int width = (int)(resolution * image.Width / oldResolution);
            int height = (int)(resolution * image.Height / oldResolution);

            Logger.WriteLine(string.Format("DPI change from {0} to {1}. Resizing image from {2}x{3} to {4}x{5}",
                oldResolution, resolution, image.Width, image.Height, width, height), 2);

            Rectangle destRec = new Rectangle(0, 0, width, height);
            Bitmap result = new Bitmap(width, height);
            result.SetResolution(resolution, resolution);

            using (Graphics graphics = Graphics.FromImage(result))
            {
                graphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                using (var wrapMode = new ImageAttributes())
                {
                    // TileFlipXY stops the bicubic filter from blending in transparent edge pixels
                    // along the borders.
                    wrapMode.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
                    graphics.DrawImage(image, destRec, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, wrapMode);
                }
            }

            return result;
        }

        //function that gets encoder info for image formats
        private static ImageCodecInfo GetEncoderInfo(string mimeType)
        {
            //getting all of the image encoders/decoders
            int j;
            ImageCodecInfo[] encoders;
            encoders = ImageCodecInfo.GetImageEncoders();
            for (j = 0; j < encoders.Length; ++j)
            {
                if (encoders[j].MimeType == mimeType)
                    return encoders[j];
            }
            return null;
        }

        public string GetBase64EncodedImage()
        {
            byte[] image = File.ReadAllBytes(fileName);
            return Convert.ToBase64String(image);
        }
    }
}
