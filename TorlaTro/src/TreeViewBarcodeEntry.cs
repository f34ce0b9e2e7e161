using System;
using Microsoft.Toolkit.Uwp.Notifications;


namespace TorlaTro
{
    /// <summary>
    /// Drives in-place barcode editing of tree nodes; one instance owns the edit state of one tree,
    /// and LabelEdit stays off outside an active edit.
    /// </summary>
    class TreeViewBarcodeEntry
    {
        private ScanSettings Settings { get; set; }
        private System.Windows.Forms.TreeView DocumentTree { get; set; }


        public TreeViewBarcodeEntry(ScanSettings settings, System.Windows.Forms.TreeView documentTree) 
        {
            Settings = settings;
            DocumentTree = documentTree;
            // Clearing LastBarcodeEntered means reuse never carries a value in from an earlier
            // session through this object.
            settings.LastBarcodeEntered = null;
            savedBarcodeText = null;
            loadingSavedBarcode = false;
        }

        private string savedBarcodeText;
        private bool loadingSavedBarcode;

        public void NodeMouseDoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            if (e.Node == null)
            {
                return;
            }

            // Captured before any preload so a cancelled edit can restore the node's original
            // label.
            savedBarcodeText = e.Node.Text;

            if (Settings.BarcodeEntryReuseLastEntered  &&  Settings.LastBarcodeEntered != null) {
                // If BarcodeEntryReuseLastEntered is enabled, go ahead "accept" the LastBarcodeEntered 
                // value by starting edit, resetting the text, and cancelling edit.  This prevents 
                // a user from clicking on the node then selecting the node a second time to change 
                // the barcode.  Instead, the barcode text box will be preloaded with the last 
                // barcode value and allow the user to go ahead and replace it with the current barcode
                // on the page.

                loadingSavedBarcode = true;

                startEdit(e);
                e.Node.Text = Settings.LastBarcodeEntered;
                e.Node.EndEdit(true);

                loadingSavedBarcode = false;
            }

            startEdit(e);
        }

        public void AfterLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
        {
            // A null Label means no new text was committed, including the cancel raised by the
            // preload in NodeMouseDoubleClick.
            string userSubmittedBarcode = e.Label == null ? null : FilterBarcode(e.Label, Settings);
            if (e.Label == null)
            {
                // The edit was cancelled; when reusing the last entered barcode,
                // revert the node to the text it had before the edit.

                if (!loadingSavedBarcode && Settings.BarcodeEntryReuseLastEntered)
                {
                    Logger.WriteLine("Barcode edit cancelled, revert " + e.Node.Text + " to " + savedBarcodeText, Logger.INFO);
                    e.Node.Text = savedBarcodeText;
                    savedBarcodeText = null;
                }

                // It always seems to get here when we cancelEdit in a double-click on node.
                stopEdit(e);
            }

            else if (userSubmittedBarcode.Length == 0)
            {
                // Prevents the barcode from being blank
                invalidEdit(e, "The barcode text cannot be blank");
            }

            else
            {
                Logger.WriteLine("Final barcode: " + userSubmittedBarcode, Logger.INFO);

                ScanTreeNode node = (ScanTreeNode) e.Node;
                node.ScannedImage.BarcodeText = userSubmittedBarcode;
                node.ScannedImage.UserManualOverrideFlag = true;
                e.Node.Text = userSubmittedBarcode;
                // Set only on a committed edit, so cancelled or blank edits never change the value
                // offered next time.
                Settings.LastBarcodeEntered = userSubmittedBarcode;
                savedBarcodeText = null;
                // Cancelling the default commit keeps the control from overwriting the filtered
                // text set above with the raw label.
                stopEdit(e);
            }
        }

        /// <summary>
        /// Upper case, and with alphanumeric only set, only A-Z and 0-9 kept. Used by the tree edit
        /// and by BarcodeEntryForm.
        /// </summary>
        internal static string FilterBarcode(string label, ScanSettings settings)
        {
            string userSubmittedBarcode = label.ToUpper();

            // Just in case remove any edge case special characters the backing OS may allow
            // like '\n' '\t' or similar. Keeping only alpha (A-Z) and numeric (0-9).

            if (settings.BarcodeAlphaNumericOnly)
            {
                userSubmittedBarcode = "";
                string erroredBarcode = label.ToUpper();
                for (int i = 0; i < erroredBarcode.Length; i++)
                {
                    // Get char we want to filter:
                    char c = erroredBarcode[i];
                    // Filtering runs after ToUpper, so only 65-90 (A-Z) and 48-57 (0-9)
                    // survive; "ab-1\n" becomes "AB1".
                    int charCode = c;

                    // If it's within bounds of alpha num, fall through to add it to output 
                    if ((charCode >= 65 && charCode <= 90) || (charCode >= 48 && charCode <= 57))
                    {   
                    }
                    else
                    {   
                        Logger.WriteLine("Special char filtered: " + c + " - " + charCode, Logger.INFO);
                        // the char we don't want, therefor skip concat and continue.
                        continue;
                    }

                    // Else it's a char we want to concat to output.
                    userSubmittedBarcode += c;
                }
            }

            return userSubmittedBarcode;
        }

        private void startEdit(System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            DocumentTree.LabelEdit = true;
            if (!e.Node.IsEditing)
                e.Node.BeginEdit();
        }

        private void invalidEdit(System.Windows.Forms.NodeLabelEditEventArgs e, string msg)
        {
            // The bad label is discarded and editing restarts at once, so the user cannot leave
            // the node with a blank barcode.
            e.CancelEdit = true;
            Logger.WriteLine("Invalid edit: " + msg, Logger.INFO);

            if (msg != null)
            {
                new ToastContentBuilder()
                    .AddText("Barcode Error")
                    .AddText(msg)
                    .Show();
            }

            e.Node.BeginEdit();
        }

        /// <summary>
        /// Turning LabelEdit off again stops a plain click on a selected node from starting an
        /// edit.
        /// </summary>
        private void stopEdit(System.Windows.Forms.NodeLabelEditEventArgs e)
        {
            e.CancelEdit = true;
            DocumentTree.LabelEdit = false;
        }
    }
}
