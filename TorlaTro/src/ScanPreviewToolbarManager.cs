/*
 * Keeps a preview picture box and its zoom drop-down button in step with the chosen size option,
 * and rotates the previewed image. The constructor and SetSelectedSize run the same three steps:
 * relabel the button, check only the chosen item, then set size mode and docking. A "Fit Page"
 * option zooms the image; any other text shows it at natural size.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TorlaTro
{
    class ScanPreviewToolbarManager
    {
        private PictureBox scanPreview;
        private ToolStripDropDownButton container;
        /// <summary>
        /// Its Text alone picks the size mode, so the menu text must match the strings in
        /// GetSelectedSizeMode exactly.
        /// </summary>
        private ToolStripItem selectedSizeOption;

        public ScanPreviewToolbarManager(PictureBox scanPreview, ToolStripDropDownButton container, ToolStripItem defaultSelectedOption)
        {
            this.scanPreview = scanPreview;
            this.container = container;
            this.selectedSizeOption = defaultSelectedOption;

            this.setContainerText();
            this.updateCheck();
            this.setSizeMode();
        }

        public void SetSelectedSize(ToolStripItem newSelectedOption)
        {
            this.selectedSizeOption = newSelectedOption;

            this.setContainerText();
            this.updateCheck();
            this.setSizeMode();
        }

        /// <summary>
        /// Unknown names, and "NONE", leave the image unturned; each call turns it again, so two
        /// "ROTATE_LEFT" calls give 180 degrees in all.
        /// </summary>
        public RotateFlipType SetSelectedRotateType(string rotateOption)
        {
            RotateFlipType rotateTypeToSet = RotateFlipType.RotateNoneFlipNone;
            switch (rotateOption)
            {
                case "ROTATE_LEFT":
                    rotateTypeToSet = RotateFlipType.Rotate270FlipNone;
                    break;
                case "ROTATE_RIGHT":
                    rotateTypeToSet = RotateFlipType.Rotate90FlipNone;
                    break;
                case "ROTATE_180":
                    rotateTypeToSet = RotateFlipType.Rotate180FlipNone;
                    break;
                case "NONE":
                default:
                    rotateTypeToSet = RotateFlipType.RotateNoneFlipNone;
                    break;
            }

            // RotateFlip changes the shown bitmap itself, and Invalidate makes the box repaint it.
            this.scanPreview.Image.RotateFlip(rotateTypeToSet);
            this.scanPreview.Invalidate();

            return rotateTypeToSet;
        }

        private PictureBoxSizeMode GetSelectedSizeMode()
        {
            switch (this.selectedSizeOption.Text)
            {
                case "Fit Page":
                    return PictureBoxSizeMode.Zoom;
                case "Normal":
                default:
                    return PictureBoxSizeMode.AutoSize;
            }
        }

        private void setSizeMode()
        {
            this.scanPreview.SizeMode = this.GetSelectedSizeMode();
            if (this.scanPreview.SizeMode == PictureBoxSizeMode.Zoom)
            {
                // Zoom scales to the box's bounds, so the box fills its parent; AutoSize sizes the
                // box to the image, so it is undocked.
                this.scanPreview.Dock = DockStyle.Fill;
            }
            else
            {
                this.scanPreview.Dock = DockStyle.None;
            }
        }

        private void updateCheck()
        {
            // Each drop-down entry is cast to ToolStripMenuItem, so any other item type throws
            // here.
            foreach (ToolStripMenuItem item in container.DropDownItems)
            {
                if (item == selectedSizeOption) item.Checked = true;
                if (item != null && item != selectedSizeOption) item.Checked = false;
            }
        }

        private void setContainerText()
        {
            // For example "Zoom (Fit Page)".
            container.Text = "Zoom (" + this.selectedSizeOption.Text + ")";
        }
    }
}
