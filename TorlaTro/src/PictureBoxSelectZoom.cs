/*
 * Lets the user drag a rectangle over a PictureBox image and replaces the shown image with that
 * region cropped at full image resolution. The owner wires OnMouseDown, OnMouseMove, OnMouseUp and
 * OnPaint to the box's events. Mouse-down records the start point. Mouse-move updates
 * selectionRect and repaints, and paint fills it with a translucent brush. Mouse-up maps the
 * box-space rectangle into image pixels, crops, and swaps the image in. RectStartPoint doubles as
 * the "drag in progress" flag, and clearSelection resets it at the end of every mouse-up, whether
 * or not a zoom happened.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TorlaTro
{
    /// <summary>
    /// Each successful zoom disposes the image the box held before. That includes whatever image
    /// was placed in the box before the first zoom, so that image must not be used after a zoom.
    /// </summary>
    public class PictureBoxSelectZoom
    {
        // Shape variables
        private Rectangle selectionRect;
        /// <summary>
        /// An alpha of 128 out of 255 makes the fill half transparent, so the image under the
        /// selection stays visible while dragging.
        /// </summary>
        private Brush selectionColor;

        // Bounds
        private Size deadZone = new System.Drawing.Size(5, 5);

        private PictureBox PictureBox { get; set; }
        private ToolStripButton ResetZoomButton { get; set; }
        /// <summary>
        /// Point.Empty, that is (0,0), means no drag is in progress. A press exactly at the box's
        /// top-left corner therefore counts as no press at all.
        /// </summary>
        private Point RectStartPoint { get; set; }
        private Point RectEndPoint { get; set; }

        /// <summary>
        /// Holds the last crop made by OnMouseUp. It is also assigned to PictureBox.Image, so the
        /// next zoom disposes it as the replaced image.
        /// </summary>
        public Bitmap ZoomedImagePart { get; set; }

        public PictureBoxSelectZoom(PictureBox pictureBox, ToolStripButton resetZoomButton)
        {
            PictureBox = pictureBox;
            ResetZoomButton = resetZoomButton;
            selectionRect = new Rectangle();
            selectionColor = new SolidBrush(Color.FromArgb(128, 72, 145, 220));
        }

        /*
         * Perform zoom into image when mouse up, with a border delimeter
         */
        public void OnMouseUp(object sender, MouseEventArgs e)
        {
            // With no image, or with no mouse-down recorded since the last clear, there is nothing
            // to crop.
            if (PictureBox.Image == null || RectStartPoint == Point.Empty)
            {
                clearSelection();
                return;
            }

            RectEndPoint = e.Location;

            /* Get width & height of the Picturebox */
            float pictureBoxWidth = PictureBox.Width, pictureBoxHeight = PictureBox.Height;

            // The absolute differences, together with the Math.Min corner below, handle drags in
            // any direction. For example, a drag from (300,200) to (100,50) gives corner (100,50)
            // and size 200x150.
            int selectionWidth = Math.Abs(RectStartPoint.X - RectEndPoint.X);
            int selectionHeight = Math.Abs(RectStartPoint.Y - RectEndPoint.Y);

            Point selectionUpperLeft = new System.Drawing.Point(Math.Min(RectStartPoint.X, RectEndPoint.X), Math.Min(RectStartPoint.Y, RectEndPoint.Y));
            Size selectionSize = new System.Drawing.Size(selectionWidth, selectionHeight);
            // A drag is ignored as a click only when both sides are at most 5 px. A 3x40 drag
            // still zooms.
            if (deadZone.Width >= selectionSize.Width && deadZone.Height >= selectionSize.Height)
            {
                clearSelection();
                return;
            }

            /* Get width & height of the picture inside the PictureBox */
            float imageWidth = PictureBox.Image.Width, imageHeight = PictureBox.Image.Height;
            // These are the image pixels per box pixel on each axis. Only Zoom mode uses them.
            float imageXScale = imageWidth / pictureBoxWidth, imageYScale = imageHeight / pictureBoxHeight;

            // Both start empty. In any SizeMode other than Zoom or AutoSize they stay empty, so
            // the zero-size rectangle fails the intersection test below and the drag is simply
            // cleared.
            Size selectionRelativeToImageSize = new System.Drawing.Size();
            Point selectionRelativeToImageLocation = new System.Drawing.Point();
            if (PictureBox.SizeMode == PictureBoxSizeMode.Zoom)
            {
                // In Zoom mode the image side with the larger image-to-box ratio fills the box, so
                // one scale factor converts both axes; e.g. a 2000x1000 image in a 500x400 box
                // gives scale 4.
                string fixedDim = imageXScale > imageYScale ? "X" : "Y";
                // On equal ratios Y is chosen, and its margin then works out to zero, so either
                // choice gives the same mapping.
                float relativeScale = fixedDim.Equals("X") ? imageXScale : imageYScale;

                // Set selection width & width
                selectionRelativeToImageSize.Width = (int)(selectionSize.Width * relativeScale);
                // The casts truncate, so the crop can come out up to one image pixel smaller on
                // each axis.
                selectionRelativeToImageSize.Height = (int)(selectionSize.Height * relativeScale);

                // Set position of selection Point(Upper Left Corner)
                if (fixedDim.Equals("Y"))
                {
                    // When Y is fixed the image is centred horizontally, so the left band, half of
                    // the unused width, is removed before scaling. The fixed axis needs no offset
                    // because the image touches the box edges there.
                    float scaledImageWidth = imageWidth / relativeScale;
                    float emptyWidth = pictureBoxWidth - scaledImageWidth;
                    float margin = Math.Abs(emptyWidth / 2);
                    // A selection that starts inside the band gives a negative X here. The
                    // intersection with the image rectangle below clips it back to the image.
                    selectionRelativeToImageLocation.X = (int)((selectionUpperLeft.X - margin) * relativeScale);
                }
                else
                {
                    selectionRelativeToImageLocation.X = (int)(selectionUpperLeft.X * relativeScale);
                }
                // Continuing the 2000x1000 example: the drawn height is 1000/4 = 250 and the
                // margin is (400-250)/2 = 75. A box point at Y 125 therefore maps to image Y
                // (125-75)*4 = 200.
                if (fixedDim.Equals("X"))
                {
                    float scaledImageHeight = imageHeight / relativeScale;
                    float emptyHeight = pictureBoxHeight - scaledImageHeight;
                    float margin = Math.Abs(emptyHeight / 2);
                    selectionRelativeToImageLocation.Y = (int)((selectionUpperLeft.Y - margin) * relativeScale);
                }
                else
                {
                    selectionRelativeToImageLocation.Y = (int)(selectionUpperLeft.Y * relativeScale);
                }
            }
            else if (PictureBox.SizeMode == PictureBoxSizeMode.AutoSize)
            {
                // AutoSize makes the box match the image, so box coordinates are already image
                // pixels.
                selectionRelativeToImageSize = selectionSize;
                selectionRelativeToImageLocation = selectionUpperLeft;
            }

            // Get selected Image coordinate
            Rectangle selectedRect = new Rectangle(selectionRelativeToImageLocation, selectionRelativeToImageSize);

            // Get Image coordinate
            Rectangle imageRect = new Rectangle(0, 0, (int)imageWidth, (int)imageHeight);

            // Check if selection within image boundary, if not, just clear the selection
            if (!selectedRect.IntersectsWith(imageRect))
            {
                clearSelection();
                return;
            }

            // Calculate intersection of selected part and image part
            Rectangle intersectionRect = Rectangle.Intersect(selectedRect, imageRect);
            if (intersectionRect.IsEmpty)
            {
                clearSelection();
                return;
            }
            // This guarantees that Clone receives at least one pixel on each axis.
            intersectionRect.Width = Math.Max(1, intersectionRect.Width);
            intersectionRect.Height = Math.Max(1, intersectionRect.Height);

            Logger.WriteLine("Selection rect " + selectionUpperLeft.ToString() + " " + selectionSize.ToString(), Logger.INFO);
            Logger.WriteLine("True image rect " + selectedRect.Location.ToString() + " " + selectedRect.Size.ToString(), Logger.INFO);
            Logger.WriteLine("Final intersected " + intersectionRect.Location.ToString() + " " + intersectionRect.Size.ToString(), Logger.INFO);

            // A full copy is made first so the crop never shares state with the image being
            // replaced; both are disposed once the crop is shown.
            Image replacedImage = PictureBox.Image;
            using (Bitmap fullCopy = new Bitmap(PictureBox.Image))
                ZoomedImagePart = fullCopy.Clone(intersectionRect, System.Drawing.Imaging.PixelFormat.Undefined);

            // Display the zoomed part into the PictureBox
            PictureBox.Image = ZoomedImagePart;
            // Disposal happens only after the box holds the new image, so the box is never left
            // pointing at a disposed image.
            replacedImage.Dispose();
            // The reset button is enabled only after a successful crop. Ignored or out-of-image
            // drags leave it as it was.
            ResetZoomButton.Enabled = true;

            clearSelection();
        }

        /// <summary>
        /// Resetting RectStartPoint ends the drag, so later mouse moves without a new mouse-down
        /// draw nothing. Invalidate repaints the box to erase the translucent rectangle.
        /// </summary>
        private void clearSelection()
        {
            RectStartPoint = Point.Empty;
            RectEndPoint = Point.Empty;
            selectionRect.Location = Point.Empty;
            selectionRect.Size = Size.Empty;
            PictureBox.Invalidate();
        }

        public void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (PictureBox.Image == null) return;
            // Any mouse button starts a selection, while OnMouseMove only tracks moves with the
            // left button held.
            RectStartPoint = e.Location;
            PictureBox.Invalidate();
        }

        public void OnMouseMove(object sender, MouseEventArgs e)
        {
            // A move with no button or another button held leaves the last drawn rectangle in
            // place.
            if (PictureBox.Image == null || RectStartPoint == Point.Empty
                || e.Button != MouseButtons.Left) return;

            Point tempEndPoint = e.Location;
            selectionRect.Location = new System.Drawing.Point(Math.Min(RectStartPoint.X, tempEndPoint.X), Math.Min(RectStartPoint.Y, tempEndPoint.Y));
            selectionRect.Size = new System.Drawing.Size(Math.Abs(RectStartPoint.X - tempEndPoint.X), Math.Abs(RectStartPoint.Y - tempEndPoint.Y));
            PictureBox.Invalidate();
        }

        public void OnPaint(object sender, PaintEventArgs e)
        {
            if (PictureBox.Image != null)
            {
                Rectangle rect = selectionRect;
                // A zero width or height, as left by clearSelection, draws nothing.
                if (rect.Width > 0 && rect.Height > 0)
                {
                    e.Graphics.FillRectangle(selectionColor, selectionRect);
                }
            }
        }
    }
}
