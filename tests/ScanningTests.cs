/*
 * Drives scanning through the main form on the shared LiveConnect fixture: choosing the virtual
 * scanner, a scan whose pages become tree nodes labelled by their barcodes, and a feeder with no
 * pages. Dialog answers are set up before the click that opens the dialog, and node texts and
 * colours are read back afterwards.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BitMiracle.LibTiff.Classic;
using TorlaTro;
using Xunit;

namespace Tests
{
    public class ScanningTests : IClassFixture<LiveConnectServer>
    {
        readonly LiveConnectServer server;

        public ScanningTests(LiveConnectServer server) { this.server = server; }

        static void SelectSource(string button)
        {
            Ui.Expect<Form>(dialog => Ui.Click(dialog, button), "Select Source");
        }

        /// <summary>
        /// The text of every top-level node, in tree order.
        /// </summary>
        string[] Labels(App app) => Ui.Run(() => app.Tree.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());

        static ScanSettings Settings(App app) => app.Get<ScanSettings>("scanSettings");

        [Fact]
        public void SelectSourceChoosesTheVirtualScannerAndCancelKeepsIt()
        {
            using (var app = new App(server))
            {
                var label = app.Get<Label>("InfoLabel");
                SelectSource("Cancel");
                app.Click("selectSource_Click");
                Assert.Equal("No scan source selected", Ui.Run(() => label.Text));
                SelectSource("Select");
                app.Click("selectSource_Click");
                Assert.Equal("Scan source: TorlaTro Virtual Scanner", Ui.Run(() => label.Text));
                // A later Cancel does not clear the source that was already chosen.
                SelectSource("Cancel");
                app.Click("selectSource_Click");
                Assert.Equal("Scan source: TorlaTro Virtual Scanner", Ui.Run(() => label.Text));
                Ui.WaitForAnswers();
            }
        }

        [Fact]
        public void ScannedPagesBecomeNodesLabelledWithTheirBarcodes()
        {
            using (var app = new App(server))
            {
                app.Scan();
                // Four pages, two with readable barcodes and two without; the two without are the
                // ones counted in InfoLabel and drawn red.
                Assert.Equal(new[] { "BETA2026121400000001", "ACME2026121400000002", "Missing Barcode", "Missing Barcode" }, Labels(app));
                Assert.Equal("2 of 4 documents needs barcode correction", Ui.Run(() => app.Get<Label>("InfoLabel").Text));
                Assert.Equal(new[] { Color.Black, Color.Black, Color.Red, Color.Red }, Ui.Run(() => app.Tree.Nodes.Cast<TreeNode>().Select(n => n.ForeColor).ToArray()));

                // The second node's page file is a TIFF whose tags hold its barcode, the program's
                // name and version, BlackBorder, and 240 dpi.
                var page = Ui.Run(() => ((ScanTreeNode)app.Tree.Nodes[1]).ScannedImage);
                using (Tiff tiff = Tiff.Open(page.FileName, "r"))
                {
                    Assert.Equal("ACME2026121400000002", tiff.GetField(TiffTag.IMAGEDESCRIPTION)[0].ToString());
                    Assert.StartsWith("TorlaTro 2.4", tiff.GetField(TiffTag.COPYRIGHT)[0].ToString());
                    Assert.Equal("BlackBorder", tiff.GetField(TiffTag.SOFTWARE)[0].ToString());
                    Assert.Equal(240, tiff.GetField(TiffTag.XRESOLUTION)[0].ToFloat());
                }

                // The blank page is kept when blank pages are not discarded.
                Ui.Run(() => Settings(app).DiscardBlankPages = false);
                app.Click("scanAuto_Click");
                // A second scan adds to the batch: 4 nodes from before plus 5 pages now that the
                // blank one is kept makes 9.
                Assert.Equal(9, Labels(app).Length);
                Assert.Equal("Missing Barcode", Labels(app)[5]);
                // This missing-barcode node stays black, unlike the red pages without barcodes
                // from the first scan.
                Assert.Equal(Color.Black, Ui.Run(() => app.Tree.Nodes[5].ForeColor));
            }
        }

        [Fact]
        public void AnEmptyFeederStopsTheScanOrWaitsForPaper()
        {
            // An empty directory under the server's output directory becomes the scanner's page
            // source, so the feeder holds no paper.
            string empty = Path.Combine(server.OutDir, "empty-feeder");
            Directory.CreateDirectory(empty);
            using (var app = new App(server))
            {
                Environment.SetEnvironmentVariable("TORLATRO_SCANNER_PAGES", empty);
                SelectSource("Select");
                // Cancel at the empty-feeder message ends the scan with no nodes and just that one
                // message.
                Ui.ExpectMessage("Cancel");
                app.Click("scanAuto_Click");
                Ui.WaitForAnswers();
                Assert.Empty(Labels(app));
                Assert.Equal("Document Feeder is empty.  Scanning will start after paper is added.", Ui.Messages.Single());

                // Paper put in while the program waits is scanned.
                Ui.Expect<Form>(box =>
                {
                    File.Copy(Path.Combine(LiveConnectServer.RepoRoot, "stubs", "scanner", "page01.png"), Path.Combine(empty, "page01.png"));
                    Ui.Click(box, "OK");
                }, "No Paper");
                app.Click("scanAuto_Click");
                Ui.WaitForAnswers();
                Assert.Equal(new[] { "BETA2026121400000001" }, Labels(app));
            }
        }
    }
}
