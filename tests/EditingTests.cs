using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TorlaTro;
using Xunit;

namespace Tests
{
    /// <summary>Preview, barcode edits, reordering, deleting and uploading a scanned batch.</summary>
    public class EditingTests : IClassFixture<LiveConnectServer>
    {
        readonly LiveConnectServer server;

        public EditingTests(LiveConnectServer server) { this.server = server; }

        /// <summary>The program signed in with the sample pages scanned (the blank page kept when asked).</summary>
        App Scanned(bool keepBlank = false)
        {
            var app = new App(server);
            // Set before scanning so the scan sees it; with keepBlank the blank page stays as an
            // extra node, giving five nodes instead of four (see the upload-size test).
            Ui.Run(() => app.Get<ScanSettings>("scanSettings").DiscardBlankPages = !keepBlank);
            app.Scan();
            return app;
        }

        /// <summary>
        /// Ui.Run returns the lambda's value, so the node texts come back as an array in tree
        /// order.
        /// </summary>
        static string[] Labels(App app) => Ui.Run(() => app.Tree.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());

        /// <summary>
        /// Pages are reached through the tree by casting each node to ScanTreeNode, so the index is
        /// a position in the current order, which changes after drags and deletions.
        /// </summary>
        static ScannedImage Page(App app, int index) => Ui.Run(() => ((ScanTreeNode)app.Tree.Nodes[index]).ScannedImage);

        static void Select(App app, int index) => Ui.Run(() => app.Tree.SelectedNode = app.Tree.Nodes[index]);

        static void Handle(App app, string handler, EventArgs e) => Ui.Run(() => Ui.Call(app.Form, handler, app.Form, e));

        /// <summary>Types a label into the tree's edit box, as a user edits a node.</summary>
        static void EditLabel(App app, TreeNode node, string text) => Ui.Run(() =>
        {
            // BeginEdit needs LabelEdit switched on. A node still editing after a refused label is
            // not restarted, and the first TextBox found under the tree is taken as the edit box.
            // EndEdit(false) commits the typed text rather than cancelling it.
            app.Tree.LabelEdit = true;
            if (!node.IsEditing) node.BeginEdit();
            Ui.Find<TextBox>(app.Tree, box => true).Text = text;
            node.EndEdit(false);
        });

        static Size Stored(App app, int index)
        {
            // Measures the stored page, not the preview; the image is disposed as soon as its size
            // is read.
            using (Image image = Page(app, index).getImage()) return image.Size;
        }

        [Fact]
        public void PreviewShowsZoomsAndRotatesTheSelectedPage()
        {
            // All preview checks use node 1, and the preview starts at the stored page's own size.
            using (var app = Scanned())
            {
                var preview = app.Get<PictureBox>("ScanPreview");
                var resetZoom = app.Get<ToolStripButton>("ResetZoomButton");
                Select(app, 1);
                Size page = Stored(app, 1);
                Assert.Equal(page, Ui.Run(() => preview.Image.Size));

                // The size menu handler is given the clicked item directly: Normal puts the box in
                // AutoSize mode, Zoom in Zoom mode.
                Handle(app, "previewImageSize_DropDownItemClicked", new ToolStripItemClickedEventArgs(app.Get<ToolStripMenuItem>("NormalToolStripMenuItem")));
                Assert.Equal(PictureBoxSizeMode.AutoSize, Ui.Run(() => preview.SizeMode));
                Handle(app, "previewImageSize_DropDownItemClicked", new ToolStripItemClickedEventArgs(app.Get<ToolStripMenuItem>("ZoomToolStripMenuItem")));
                Assert.Equal(PictureBoxSizeMode.Zoom, Ui.Run(() => preview.SizeMode));

                // Left-drags from (150,10) to (300,60), a 150 by 50 box in preview coordinates,
                // which zooms into that part of the page.
                void DragBox()
                {
                    Handle(app, "ScanPreview_MouseDown", new MouseEventArgs(MouseButtons.Left, 1, 150, 10, 0));
                    Handle(app, "ScanPreview_MouseMove", new MouseEventArgs(MouseButtons.Left, 0, 300, 60, 0));
                    Handle(app, "ScanPreview_MouseUp", new MouseEventArgs(MouseButtons.Left, 1, 300, 60, 0));
                }
                DragBox();
                Assert.NotNull(app.Get<PictureBoxSelectZoom>("pictureBoxSelectZoom").ZoomedImagePart);
                // The zoomed part is narrower than the page and reset is enabled; reset then shows
                // the whole page and disables itself, and a double-click after a second drag also
                // brings back the whole page.
                Assert.True(Ui.Run(() => resetZoom.Enabled && preview.Image.Width < page.Width));
                app.Click("ResetZoomButton_Click");
                Assert.Equal(page, Ui.Run(() => preview.Image.Size));
                Assert.False(Ui.Run(() => resetZoom.Enabled));
                DragBox();
                Handle(app, "ScanPreview_MouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
                Assert.Equal(page, Ui.Run(() => preview.Image.Size));

                // In a box narrower than the page, the page's width fills the box and sets the scale.
                Ui.Run(() => { preview.Dock = DockStyle.None; preview.Size = new Size(300, 600); });
                Handle(app, "ScanPreview_MouseDown", new MouseEventArgs(MouseButtons.Left, 1, 100, 250, 0));
                Handle(app, "ScanPreview_MouseUp", new MouseEventArgs(MouseButtons.Left, 1, 250, 300, 0));
                // The box from (100,250) to (250,300) is 150 by 50 control pixels, scaled by page
                // width over box width. For a 1200-pixel-wide page the scale is 4 and the part 600
                // by 200, truncated by the int casts. Only MouseUp follows MouseDown here, with no
                // MouseMove.
                Assert.Equal(new Size((int)(150 * (page.Width / 300f)), (int)(50 * (page.Width / 300f))), Ui.Run(() => preview.Image.Size));
                Handle(app, "ScanPreview_MouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
                // Docking is restored so the remaining steps use the full preview again.
                Ui.Run(() => preview.Dock = DockStyle.Fill);

                // Right turns the stored page a quarter, swapping width and height. The degrees
                // item and the Left key then bring the stored size back to the original.
                Handle(app, "PreviewRotateButton_DropDownItemClicked", new ToolStripItemClickedEventArgs(app.Get<ToolStripMenuItem>("rightToolStripMenuItem")));
                Assert.Equal(new Size(page.Height, page.Width), Stored(app, 1));
                Handle(app, "PreviewRotateButton_DropDownItemClicked", new ToolStripItemClickedEventArgs(app.Get<ToolStripMenuItem>("degreesToolStripMenuItem")));
                // KeyDown and KeyUp are both sent, as a real key press would send them.
                Handle(app, "MainForm_KeyDown", new KeyEventArgs(Keys.Left));
                Handle(app, "MainForm_KeyUp", new KeyEventArgs(Keys.Left));
                Assert.Equal(page, Stored(app, 1));
                // The unprocessed image must still read as this page's barcode. Only then does the
                // expected value equal the actual one; any other result yields "upside down" and
                // fails.
                using (var unprocessed = Page(app, 1).getUnprocessedImage())
                    Assert.Equal(MainForm.TEXT_MISSING_BARCODE, BarcodeScanner.scan(app.Get<ScanSettings>("scanSettings"), (Bitmap)unprocessed, false) == "ACME2026121400000002" ? MainForm.TEXT_MISSING_BARCODE : "upside down");

                // No shortcut while a node's label is edited (Mono sends the edit box's keys to the form).
                Handle(app, "DocumentTree_NodeMouseDoubleClick", new TreeNodeMouseClickEventArgs(Ui.Run(() => app.Tree.Nodes[1]), MouseButtons.Left, 2, 0, 0));
                // The double-click above puts node 1 into label editing, so the Left key here must
                // leave the stored size as it was.
                Handle(app, "MainForm_KeyDown", new KeyEventArgs(Keys.Left));
                Handle(app, "MainForm_KeyUp", new KeyEventArgs(Keys.Left));
                Assert.Equal(page, Stored(app, 1));
            }
        }

        [Fact]
        public void BarcodesAreEditedInTheTreeCorrectedAndCleared()
        {
            using (var app = Scanned())
            {
                var settings = app.Get<ScanSettings>("scanSettings");
                var info = app.Get<Label>("InfoLabel");
                // Node 2 is the one edited. An empty label is refused, and the node stays in edit
                // mode showing the missing-barcode text.
                var node = Ui.Run(() => app.Tree.Nodes[2]);

                EditLabel(app, node, "");
                Assert.True(Ui.Run(() => node.IsEditing));
                Assert.Equal(MainForm.TEXT_MISSING_BARCODE, Labels(app)[2]);

                // With alphanumeric-only barcodes, "- -" strips to nothing and is refused like an
                // empty label. The next text is uppercased with its hyphens and spaces dropped,
                // and it marks the page as manually overridden.
                Ui.Run(() => settings.BarcodeAlphaNumericOnly = true);
                EditLabel(app, node, "- -");
                Assert.True(Ui.Run(() => node.IsEditing));
                Assert.Equal(MainForm.TEXT_MISSING_BARCODE, Labels(app)[2]);
                EditLabel(app, node, "acme-2026 1214 0000 0009");
                Assert.Equal("ACME2026121400000009", Labels(app)[2]);
                Assert.True(Page(app, 2).UserManualOverrideFlag);
                // After this edit, one document still needs its barcode corrected.
                Assert.Equal("1 of 4 documents needs barcode correction", Ui.Run(() => info.Text));

                // The last entered barcode is offered when the next node is edited.
                Ui.Run(() => settings.BarcodeEntryReuseLastEntered = true);
                var last = Ui.Run(() => app.Tree.Nodes[3]);
                // With reuse on, the double-click alone puts the last entered barcode into node
                // 3's label, before any typing.
                Handle(app, "DocumentTree_NodeMouseDoubleClick", new TreeNodeMouseClickEventArgs(last, MouseButtons.Left, 2, 0, 0));
                Assert.Equal("ACME2026121400000009", Labels(app)[3]);
                EditLabel(app, last, "acme2026121400000010");
                Assert.Equal("ACME2026121400000010", Labels(app)[3]);

                // Correct needs a box drawn first.
                Select(app, 3);
                // Without a drawn box, Correct shows a message instead of the entry form. The
                // queued OK closes it, and Messages keeps its text.
                Ui.ExpectMessage("OK");
                app.Click("CorrectBarcodeButton_Click");
                Ui.WaitForAnswers();
                Assert.StartsWith("Please right click and draw a box", Ui.Messages.Single());
                // After the same 150 by 50 box is drawn, a second Correct opens BarcodeEntryForm.
                // Its answer is queued first, and the typed lower-case barcode ends up uppercased
                // on node 3.
                Handle(app, "ScanPreview_MouseDown", new MouseEventArgs(MouseButtons.Left, 1, 150, 10, 0));
                Handle(app, "ScanPreview_MouseMove", new MouseEventArgs(MouseButtons.Left, 0, 300, 60, 0));
                Handle(app, "ScanPreview_MouseUp", new MouseEventArgs(MouseButtons.Left, 1, 300, 60, 0));
                Ui.Expect<BarcodeEntryForm>(form =>
                {
                    Ui.Find<TextBox>(form, "BarcodeInput").Text = "acme2026121400000077";
                    Ui.Click(form, "OK");
                });
                app.Click("CorrectBarcodeButton_Click");
                Ui.WaitForAnswers();
                Assert.Equal("ACME2026121400000077", Labels(app)[3]);
                Assert.True(Page(app, 3).UserManualOverrideFlag);
                // No document needs correction now, so the label shows only the count.
                Assert.Equal("4 documents", Ui.Run(() => info.Text));

                // Clear asks for confirmation. After Yes the node shows the missing-barcode text
                // in red, and the count of documents to correct goes back to one.
                Ui.ExpectMessage("Yes");
                app.Click("ClearBarcodeButton_Click");
                Ui.WaitForAnswers();
                Assert.Equal(MainForm.TEXT_MISSING_BARCODE, Labels(app)[3]);
                Assert.Equal("1 of 4 documents needs barcode correction", Ui.Run(() => info.Text));
                Assert.Equal(Color.Red, Ui.Run(() => app.Tree.Nodes[3].ForeColor));
            }
        }

        [Fact]
        public void PagesAreReorderedAndDeletedAndTheBatchIsDeleted()
        {
            using (var app = Scanned())
            {
                // The first node itself is the dragged data. It is dropped at a point inside node
                // 2, converted with PointToScreen because DragEventArgs carries screen positions.
                var first = Ui.Run(() => app.Tree.Nodes[0]);
                Ui.Run(() =>
                {
                    Rectangle target = app.Tree.Nodes[2].Bounds;
                    Point drop = app.Tree.PointToScreen(new Point(target.X + 5, target.Y + target.Height / 2));
                    Ui.Call(app.Form, "DocumentTree_DragDrop", app.Tree, new DragEventArgs(new DataObject(first), 0, drop.X, drop.Y, DragDropEffects.Move, DragDropEffects.Move));
                });
                Assert.Equal(new[] { "ACME2026121400000002", "Missing Barcode", "BETA2026121400000001", "Missing Barcode" }, Labels(app));

                // The page's file name is kept to check that deleting the node also deletes its
                // file.
                string file = Page(app, 1).FileName;
                Select(app, 1);
                // Two deletes, with answers queued in order: No keeps the page and Yes removes it,
                // so exactly one node goes.
                Ui.ExpectMessage("No");
                app.Click("DeletePageButton_Click");
                Ui.ExpectMessage("Yes");
                app.Click("DeletePageButton_Click");
                Ui.WaitForAnswers();
                Assert.Equal(new[] { "ACME2026121400000002", "BETA2026121400000001", "Missing Barcode" }, Labels(app));
                Assert.False(File.Exists(file));

                // Deleting the batch removes every node and the files behind them. WaitFor polls
                // until the tree is empty and the ribbon is enabled before the file and status are
                // checked.
                file = Page(app, 0).FileName;
                Ui.ExpectMessage("Yes");
                app.Click("DeleteBatchButton_Click");
                Ui.WaitFor(() => app.Tree.Nodes.Count == 0 && app.Get<Ribbon>("MainRibbon").Enabled);
                Assert.False(File.Exists(file));
                Assert.Equal("Cleared batch", Ui.Run(() => app.Get<Label>("InfoLabel").Text));
            }
        }

        [Fact]
        public void ImportedTifPagesBecomeNodesAndTheFilesGoAfterUpload()
        {
            // Two copies of a two-page TIFF go into a folder under the server's output directory.
            string folder = Path.Combine(server.OutDir, "import");
            Directory.CreateDirectory(folder);
            string[] files = { Path.Combine(folder, "a.tif"), Path.Combine(folder, "b.tif") };
            foreach (string file in files) File.Copy(Path.Combine(LiveConnectServer.RepoRoot, "tests", "data", "two-pages.tif"), file);
            using (var app = new App(server))
            {
                // The Open dialog is answered before the import click. Both paths, each quoted and
                // separated by a space, go into the editable combo box that holds the file name.
                Ui.Expect<Form>(dialog =>
                {
                    Ui.Find<ComboBox>(dialog, box => box.DropDownStyle != ComboBoxStyle.DropDownList).Text = string.Join(" ", files.Select(f => "\"" + f + "\""));
                    Ui.Click(dialog, "Open");
                }, "Open");
                app.Click("importBatch_Click");
                Ui.WaitForAnswers();
                // Two files of two pages each give four nodes.
                Ui.WaitFor(() => app.Tree.Nodes.Count == 4 && app.Get<Ribbon>("MainRibbon").Enabled);
                Assert.Equal(new[] { "ACME2026121400000002", "Missing Barcode", "ACME2026121400000002", "Missing Barcode" }, Labels(app));
                Assert.Equal("2 of 4 documents needs barcode correction", Ui.Run(() => app.Get<Label>("InfoLabel").Text));

                // One page is uploaded (Mono stores pages as uncompressed TIFFs, so uploads are large).
                Ui.Run(() => { app.Tree.Nodes.RemoveAt(3); app.Tree.Nodes.RemoveAt(2); app.Tree.Nodes.RemoveAt(1); });
                // Yes answers the upload question, and the sign-in is answered as OPER2 before the
                // click. The longer wait allows for the large upload. Afterwards both imported
                // files are gone, though only one page was uploaded.
                Ui.ExpectMessage("Yes");
                App.SignInAs("OPER2");
                app.Click("UploadBatchButton_Click");
                Ui.WaitForAnswers(300);
                Ui.WaitFor(() => app.Tree.Nodes.Count == 0 && app.Get<Ribbon>("MainRibbon").Enabled);
                Assert.False(files.Any(File.Exists));
            }
        }

        [Fact]
        public void TheBatchIsUploadedInRequestsOfTheServersBatchSize()
        {
            using (var app = Scanned(keepBlank: true))
            {
                // With the blank page kept there are five nodes. Upload is refused with a message
                // counting two erroneous missing barcodes.
                Assert.Equal(new[] { "BETA2026121400000001", "Missing Barcode", "ACME2026121400000002", "Missing Barcode", "Missing Barcode" }, Labels(app));
                Ui.ExpectMessage("OK");
                app.Click("UploadBatchButton_Click");
                Ui.WaitForAnswers();
                Assert.StartsWith("Found 2 images with erroneous missing barcodes!", Ui.Messages.Last());

                // Removing the last two nodes leaves one missing barcode. An invalid label on node
                // 1 is still refused, counted as one.
                Ui.Run(() => { app.Tree.Nodes.RemoveAt(4); app.Tree.Nodes.RemoveAt(3); });
                // An invalid barcode is refused also when no barcode is missing.
                Ui.Run(() => app.Tree.Nodes[1].Text = "ACME1");
                Ui.ExpectMessage("OK");
                app.Click("UploadBatchButton_Click");
                Ui.WaitForAnswers();
                Assert.StartsWith("Found 1 images with erroneous missing barcodes!", Ui.Messages.Last());
                // Node 1 goes back to the missing-barcode text so the batch passes the check.
                Ui.Run(() => app.Tree.Nodes[1].Text = MainForm.TEXT_MISSING_BARCODE);
                // The connection is pointed at a free local port where nothing listens, so the
                // upload fails after the Yes. The two OK answers close the failure messages, which
                // follow the two earlier ones as entries 2 to 4. All three pages stay in the tree.
                var evnoTra = app.Get<EvnoTra.EvnoTraScanning>("connection");
                string url = evnoTra.sLiveconnectURL;
                evnoTra.sLiveconnectURL = "https://localhost:" + LiveConnectServer.FreePort();
                Ui.ExpectMessage("Yes");
                Ui.ExpectMessage("OK");
                Ui.ExpectMessage("OK");
                app.Click("UploadBatchButton_Click");
                Ui.WaitForAnswers();
                Ui.WaitFor(() => app.Get<Ribbon>("MainRibbon").Enabled);
                Assert.Equal("Found 1 documents of 3 with missing barcodes.\nUpload batch?", Ui.Messages[2]);
                Assert.Equal("Failure uploading batch.  Check LiveConnect logs.", Ui.Messages[3]);
                Assert.StartsWith("There was a problem uploading the current batch.", Ui.Messages[4]);
                Assert.Equal(3, Labels(app).Length);

                // With the URL restored, the JSON files already present are noted so only this
                // upload's three records are compared. The blank-label page is sent with an empty
                // barcode and sequence number 0, and the signed-in operator is recorded.
                evnoTra.sLiveconnectURL = url;
                var before = Directory.GetFiles(server.OutDir, "*.json");
                Ui.ExpectMessage("Yes");
                App.SignInAs("OPER1");
                app.Click("UploadBatchButton_Click");
                Ui.WaitForAnswers();
                Ui.WaitFor(() => app.Tree.Nodes.Count == 0 && app.Get<Ribbon>("MainRibbon").Enabled);
                var saved = Directory.GetFiles(server.OutDir, "*.json").Except(before).Select(File.ReadAllText).ToList();
                Assert.Equal(3, saved.Count);
                Assert.Contains(saved, s => s.Contains("\"barcodeText\": \"\"") && s.Contains("\"documentSequenceNumber\": \"0\""));
                Assert.Contains(saved, s => s.Contains("\"barcodeText\": \"ACME2026121400000002\"") && s.Contains("\"createOperator\": \"OPER1\""));
                // The logout panel shows the user signed in for the upload.
                Assert.Equal("OPER1", Ui.Run(() => app.Get<RibbonPanel>("ribbonPanelLogout").Text));
            }
        }

        [Fact]
        public void OverOneHundredPagesAScanFirstOffersToUploadTheBatch()
        {
            // 101 small pages, each with a valid barcode, in the virtual scanner's feeder.
            string feeder = Path.Combine(server.OutDir, "feeder");
            Directory.CreateDirectory(feeder);
            // A 240 by 240 QR code is written once and copied a hundred times, page000 to page100,
            // making 101 pages.
            using (var page = new ZXing.BarcodeWriter { Format = ZXing.BarcodeFormat.QR_CODE, Options = { Width = 240, Height = 240 } }.Write("ACME2026121400000101"))
                page.Save(Path.Combine(feeder, "page000.png"));
            for (int i = 1; i <= 100; i++) File.Copy(Path.Combine(feeder, "page000.png"), Path.Combine(feeder, "page" + i.ToString("000") + ".png"));
            using (var app = new App(server))
            {
                // Set after the App constructor, which clears this variable, so the scanner feeds
                // from this folder.
                Environment.SetEnvironmentVariable("TORLATRO_SCANNER_PAGES", feeder);
                app.Scan();
                Ui.WaitFor(() => app.Tree.Nodes.Count == 101 && app.Get<Ribbon>("MainRibbon").Enabled);

                // The next scan offers to save the batch first; Yes uploads it and scans nothing.
                var before = Directory.GetFiles(server.OutDir, "*.json");
                // The next scan's only question is answered Yes, and the sign-in as OPER1. The
                // batch is uploaded and the tree emptied, and each of the 101 pages adds one new
                // JSON file.
                Ui.ExpectMessage("Yes");
                App.SignInAs("OPER1");
                app.Click("scanAuto_Click");
                Ui.WaitForAnswers(300);
                Ui.WaitFor(() => app.Tree.Nodes.Count == 0 && app.Get<Ribbon>("MainRibbon").Enabled);
                Assert.Equal("Batch size greater than 100 images. Would you like to save your work?", Ui.Messages.Single());
                Assert.Equal(101, Directory.GetFiles(server.OutDir, "*.json").Except(before).Count());
            }
        }
    }
}
