/*
 * Exercises the settings side of the main form: the About lock that gates the settings buttons,
 * the barcode and scan settings dialogs, profiles, the LiveConnect URL, and log out and closing
 * with an unsaved batch. Each test opens an App on the shared server fixture, sets up an answer
 * for every dialog a click will raise, invokes the ribbon handler by name, waits for the answers,
 * and only then asserts. Saved values are checked through a new ScanSettings or the reloaded
 * settings, so OK is shown to persist and Cancel to keep the old values.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TorlaTro;
using Xunit;

namespace Tests
{
    /// <summary>About, barcode settings, profiles, the LiveConnect URL, log out and closing.</summary>
    public class SettingsTests : IClassFixture<LiveConnectServer>
    {
        readonly LiveConnectServer server;

        public SettingsTests(LiveConnectServer server) { this.server = server; }

        /// <summary>
        /// Reads Enabled at the time of the call, so the result reflects the most recent toggle.
        /// </summary>
        static bool Enabled(App app, string button) => Ui.Run(() => app.Get<RibbonButton>(button).Enabled);

        /// <summary>
        /// Each call presses About's lock once and closes with OK, so two calls return the buttons
        /// to where they started.
        /// </summary>
        static void ToggleLock(App app)
        {
            Ui.Expect<AboutDialog>(about =>
            {
                Ui.Find<Button>(about, "LockButton").PerformClick();
                Ui.Click(about, "OK");
            });
            app.Click("AboutButton_Click");
            Ui.WaitForAnswers();
        }

        [Fact]
        public void AboutShowsTheVersionAndItsLockUnlocksTheSettingsButtons()
        {
            using (var app = new App(server))
            {
                // The About dialog held by the main form is read without opening it.
                Assert.Equal("Version 2.4.0.0", Ui.Run(() => Ui.Find<Label>(app.Get<AboutDialog>("AboutDialog"), "VersionLabel").Text));
                Assert.False(Enabled(app, "ScanSettingsButton"));
                ToggleLock(app);
                Assert.True(Enabled(app, "ScanSettingsButton") && Enabled(app, "BarcodeSettingsButton") && Enabled(app, "ChangeLiveConnectURLButton"));
                ToggleLock(app);
                Assert.False(Enabled(app, "ScanSettingsButton") || Enabled(app, "BarcodeSettingsButton") || Enabled(app, "ChangeLiveConnectURLButton"));
            }
        }

        [Fact]
        public void BarcodeSettingsShowAndSaveTheBarcodeRules()
        {
            using (var app = new App(server))
            {
                // Values seen inside the dialog are captured in locals and asserted only after
                // WaitForAnswers, once the dialog has been handled.
                bool checkEnabled = false;
                Ui.Expect<BarcodeSettingsForm>(form =>
                {
                    // Read before any change: with company identifiers known, the check box is
                    // offered.
                    checkEnabled = Ui.Find<CheckBox>(form, "CheckBoxCheckCompanyIdentifier").Enabled;
                    // Choosing both symbol types saves them as QR_CODE followed by CODE_128, the
                    // order asserted below.
                    Ui.Find<RadioButton>(form, "RadioButtonSymbolBoth").Checked = true;
                    Ui.Find<NumericUpDown>(form, "BarcodeMinLen").Value = 12;
                    Ui.Find<CheckBox>(form, "CheckboxAlphaNumericOnly").Checked = true;
                    Ui.Find<CheckBox>(form, "CheckBoxCheckCompanyIdentifier").Checked = false;
                    Ui.Find<CheckBox>(form, "CheckboxUseLastEnteredText").Checked = true;
                    Ui.Click(form, "OK");
                });
                app.Click("BarcodeSettingsButton_Click");
                Ui.WaitForAnswers();
                Assert.True(checkEnabled);
                // A new ScanSettings shows what OK saved, not just the form's state.
                var saved = Ui.Run(() => new ScanSettings());
                Assert.Equal(new[] { ZXing.BarcodeFormat.QR_CODE, ZXing.BarcodeFormat.CODE_128 }, saved.BarcodeSymbolList);
                Assert.Equal(12, saved.BarcodeMinLength);
                Assert.True(saved.BarcodeAlphaNumericOnly && saved.BarcodeEntryReuseLastEntered && !saved.BarcodeCheckCompanyIdentifier);

                // Without company identifiers the check cannot be chosen; Cancel saves nothing.
                BarcodeSettingsForm.saCompanyIdentifiers = new string[0];
                bool? checkOffered = null;
                Ui.Expect<BarcodeSettingsForm>(form =>
                {
                    var check = Ui.Find<CheckBox>(form, "CheckBoxCheckCompanyIdentifier");
                    // False only when the box is both disabled and unticked; if the dialog never
                    // opens the value stays null, which Assert.False also fails.
                    checkOffered = check.Enabled || check.Checked;
                    Ui.Find<NumericUpDown>(form, "BarcodeMinLen").Value = 5;
                    Ui.Click(form, "Cancel");
                });
                app.Click("BarcodeSettingsButton_Click");
                Ui.WaitForAnswers();
                Assert.False(checkOffered);
                // Still 12, so the 5 typed before Cancel was not saved.
                Assert.Equal(12, Ui.Run(() => new ScanSettings()).BarcodeMinLength);
            }
        }

        [Fact]
        public void ScanSettingsComeFromTheSourceAndSaveOnOk()
        {
            using (var app = new App(server))
            {
                // A source is chosen first so that the settings form can list the colour modes the
                // virtual source offers, 4 of them.
                Ui.Expect<Form>(dialog => Ui.Click(dialog, "Select"), "Select Source");
                app.Click("selectSource_Click");
                Ui.WaitForAnswers();
                int colourModes = 0;
                // The DTWAIN log sits in the program's log directory; it is deleted first so the
                // check below sees only this test's scan, and File.Delete does nothing when the
                // file is absent.
                string twainLog = Logger.getLogPath().Replace('\\', '/') + "/DTWAIN.log";
                File.Delete(twainLog);
                Ui.Expect<SettingsForm>(form =>
                {
                    colourModes = Ui.Find<ComboBox>(form, "ColorModeComboBox").Items.Count;
                    Ui.Find<ComboBox>(form, "ResolutionComboBox").Text = "200";
                    Ui.Find<CheckBox>(form, "ScannerDTWAINLoggingCheckbox").Checked = true;
                    // The dropout colour comes from the colour dialog (storage tab).
                    Ui.Find<TabControl>(form, "SettingsTabControl").SelectedIndex = 1;
                    Ui.Find<CheckBox>(form, "DropoutColor1").Checked = true;
                    ((ColorDialog)Ui.Field(form, "colorDialog")).Color = System.Drawing.Color.FromArgb(255, 0, 128);
                    Ui.Find<Button>(form, "DropoutColor1ColorPicker").PerformClick();
                    Ui.Click(form, "OK");
                });
                // Answers the dialog titled Color that the picker opens.
                Ui.Expect<Form>(dialog => Ui.Click(dialog, "OK"), "Color");
                app.Click("ScanSettingsButton_Click");
                Ui.WaitForAnswers();
                Assert.Equal(4, colourModes);
                // Read back from the settings file, as on the next start.
                var saved = Ui.Run(() => { TorlaTro.Properties.Settings.Default.Reload(); return new ScanSettings(); });
                Assert.Equal("200", saved.Resolution);
                Assert.Equal("#FF0080", saved.DropoutColor1);
                // The pink's hue range runs past the end of the hue circle on to red ink just above 0.
                saved.TiffColorDepth = 24;
                using (var ink = new System.Drawing.Bitmap(20, 20))
                {
                    // #FF0080 has a hue near 330 degrees and this ink, red 255, green 40, blue 0,
                    // a hue of about 9; a white centre pixel shows the ink fell inside the pink's
                    // range.
                    using (var g = System.Drawing.Graphics.FromImage(ink)) g.Clear(System.Drawing.Color.FromArgb(255, 40, 0));
                    ink.SetResolution(saved.TiffResolution, saved.TiffResolution);
                    using (var result = new ScannedImage(saved).applyImageProcessing(ink))
                        Assert.Equal(System.Drawing.Color.White.ToArgb(), result.GetPixel(10, 10).ToArgb());
                }
                // With DTWAIN logging on, the scanner calls are logged beside the program's log.
                app.Click("scanAuto_Click");
                // ReadAllText throws if the scan wrote no log at all, which also fails the test.
                Assert.Contains("DTWAIN_AcquireBufferedEx", File.ReadAllText(twainLog));

                // Cancel keeps the saved settings.
                Ui.Expect<SettingsForm>(form =>
                {
                    // 300 is typed but Cancel discards it, so the 200 saved by the earlier OK
                    // remains.
                    Ui.Find<ComboBox>(form, "ResolutionComboBox").Text = "300";
                    Ui.Click(form, "Cancel");
                });
                app.Click("ScanSettingsButton_Click");
                Ui.WaitForAnswers();
                Assert.Equal("200", Ui.Run(() => new ScanSettings()).Resolution);
            }
        }

        [Fact]
        public void TestSettingsScansOnePageOrReprocessesThePreview()
        {
            using (var app = new App(server))
            {
                // The preview (and its Test Settings button) shows when a page is selected.
                app.Scan();
                // Node 2 is one of the pages without a barcode from the standard scan.
                Ui.Run(() => app.Tree.SelectedNode = app.Tree.Nodes[2]);
                bool scanned = false, reprocessed = false;
                Ui.Expect<SettingsForm>(form =>
                {
                    var preview = Ui.Find<PictureBox>(form, "settingsImagePreview");
                    var test = (ToolStripButton)Ui.Field(form, "toolStripTestSettingsButton");
                    // The preview before any test run, kept to tell a fresh scan apart from the
                    // selected page.
                    var selected = form.previewImage;
                    // The brightness on screen (all white at its highest) reaches the source.
                    Ui.Find<NumericUpDown>(form, "BrightnessSetting").Value = 5;
                    test.PerformClick();
                    var first = form.previewImage;
                    // The unprocessed image is tested against 99.99, so the brightness must have
                    // changed the scan itself rather than only its processing.
                    using (var raw = first.getUnprocessedImage())
                        scanned = first != selected && preview.Image != null && ImageProcessing.IsBlankPage(raw, 99.99m);
                    // On the second tab Test Settings works on the current preview, and a new
                    // previewImage object shows it ran again.
                    Ui.Find<TabControl>(form, "SettingsTabControl").SelectedIndex = 1;
                    test.PerformClick();
                    reprocessed = form.previewImage != first && preview.Image != null;
                    Ui.Click(form, "Cancel");
                });
                app.Click("ScanSettingsButton_Click");
                Ui.WaitForAnswers();
                Assert.True(scanned);
                Assert.True(reprocessed);
            }
        }

        [Fact]
        public void ProfilesAreAddedOrderedDeletedAndSwitchedFromTheRibbon()
        {
            using (var app = new App(server))
            {
                Ui.Expect<ProfileManagerForm>(form =>
                {
                    // Add.. leads to the name dialog and then back to the manager, which is why
                    // the manager is expected a second time.
                    Ui.Click(form, "Add..");
                });
                string nameBox = null;
                Ui.Expect<InputModal>(modal =>
                {
                    var input = Ui.Find<TextBox>(modal, "Input");
                    var question = Ui.Find<Label>(modal, "Question");
                    // Set to 'shown' when the box is wider than 200 and the question label is at
                    // least its preferred height; otherwise it holds both bounds, so a failed
                    // assert prints the layout.
                    nameBox = input.Width > 200 && question.Height >= question.PreferredHeight ? "shown" : input.Bounds + " " + question.Bounds;
                    input.Text = "Night";
                    Ui.Click(modal, "OK");
                });
                Ui.Expect<ProfileManagerForm>(form =>
                {
                    var list = Ui.Find<ListBox>(form, "ProfileListBox");
                    list.SelectedItem = "Night";
                    // Moving Night up puts it before Default, the order the ribbon selector then
                    // lists.
                    Ui.Click(form, "Move up");
                    Ui.Click(form, "Save");
                });
                app.Click("ManageProfileButton_Click");
                Ui.WaitForAnswers();
                var selector = app.Get<RibbonComboBox>("ProfileSelector");
                Assert.Equal(new[] { "Night", "Default" }, Ui.Run(() => selector.DropDownItems.Select(i => i.Text).ToArray()));
                // The question and the name box span the dialog, above its buttons.
                Assert.Equal("shown", nameBox);

                var settings = app.Get<ScanSettings>("scanSettings");
                // The added profile is the current one here, so 200 goes to Night, while Default,
                // at index 1, still has 300.
                Ui.Run(() => { settings.Resolution = "200"; settings.SaveSettings(); });
                // Calls the form's drop-down handler with the item at that index, as a ribbon
                // click would.
                void Choose(int index) => Ui.Run(() => Ui.Call(app.Form, "ProfileSelector_DropDownItemClicked", selector, new RibbonItemEventArgs(selector.DropDownItems[index])));
                Choose(1);
                Assert.Equal("300", Ui.Run(() => settings.Resolution));
                Choose(0);
                Assert.Equal("200", Ui.Run(() => settings.Resolution));

                void Delete(string profile)
                {
                    Ui.Expect<ProfileManagerForm>(form =>
                    {
                        Ui.Find<ListBox>(form, "ProfileListBox").SelectedItem = profile;
                        Ui.Click(form, "Delete...");
                        Ui.Click(form, "Save");
                    });
                    // Yes answers the confirmation that Delete brings up.
                    Ui.ExpectMessage("Yes");
                    app.Click("ManageProfileButton_Click");
                    Ui.WaitForAnswers();
                }
                Delete("Night");
                Assert.Equal(new[] { "Default" }, Ui.Run(() => selector.DropDownItems.Select(i => i.Text).ToArray()));

                // With every profile deleted, the manager opens again with only Add enabled.
                Delete("Default");
                bool deleteEnabled = true;
                Ui.Expect<ProfileManagerForm>(form =>
                {
                    // Read in the reopened manager, which has no profile left to delete.
                    deleteEnabled = Ui.Find<Button>(form, "DeleteButton").Enabled;
                    Ui.Click(form, "Cancel");
                });
                app.Click("ManageProfileButton_Click");
                Ui.WaitForAnswers();
                Assert.False(deleteEnabled);
            }
        }

        [Fact]
        public void ChangingTheUrlReconnectsAndSignsOutAndABadUrlKeepsTheOldOne()
        {
            // A second server gives a working URL other than the fixture's; the first try uses a
            // free port where nothing listens.
            using (var second = new LiveConnectServer())
            using (var app = new App(server))
            {
                string error = null;
                Ui.Expect<EditLiveConnectURLForm>(form =>
                {
                    Ui.Find<TextBox>(form, "LiveconnectURLInput").Text = "localhost:" + LiveConnectServer.FreePort();
                    Ui.Click(form, "OK");
                    // The error is read after OK while the form stays open on the bad URL; Cancel
                    // then closes it with nothing changed.
                    error = Ui.Find<Label>(form, "ErrorMessage").Text;
                    Ui.Click(form, "Cancel");
                });
                app.Click("ChangeLiveConnectURLButton_Click");
                Ui.WaitForAnswers();
                Assert.Equal("Error: Invalid URL. Try again.", error);
                Assert.Equal("https://" + server.Url, app.Get<EvnoTra.EvnoTraScanning>("connection").sLiveconnectURL);

                Ui.Expect<EditLiveConnectURLForm>(form =>
                {
                    Ui.Find<TextBox>(form, "LiveconnectURLInput").Text = second.Url;
                    Ui.Click(form, "OK");
                });
                // Changing the URL signs in again, this time as OPER2.
                App.SignInAs("OPER2");
                app.Click("ChangeLiveConnectURLButton_Click");
                Ui.WaitForAnswers();
                var connection = app.Get<EvnoTra.EvnoTraScanning>("connection");
                Assert.Equal("https://" + second.Url, connection.sLiveconnectURL);
                Assert.Equal(second.Url, Ui.Run(() => TorlaTro.Properties.Settings.Default.LiveconnectURL));
                Assert.Equal("OPER2", connection.sUserId);
                // The missing-barcode list now comes from the second server.
                Assert.Equal(new[] { "BETA" }, connection.saMissingBarcodeSupport);
            }
        }

        [Fact]
        public void LogOutAndClosingAskAboutAnUnsavedBatchAndClearItsFiles()
        {
            using (var app = new App(server))
            {
                app.Scan();
                // Both the processed and the unprocessed file of every page, so the test can check
                // below that they are removed.
                string[] files = Ui.Run(() => app.Tree.Nodes.Cast<ScanTreeNode>().SelectMany(n => new[] { n.ScannedImage.FileName, n.ScannedImage.UnprocessedFileName }).ToArray());

                // No at the unsaved-batch question cancels log out, so the four pages and OPER1
                // stay.
                Ui.ExpectMessage("No");
                app.Click("LogoutButton_Click");
                Ui.WaitForAnswers();
                Assert.Equal(4, Ui.Run(() => app.Tree.Nodes.Count));
                Assert.Equal("OPER1", Ui.Run(() => app.Get<RibbonPanel>("ribbonPanelLogout").Text));

                Ui.ExpectMessage("No");
                // Closing gets the same question, and No keeps the form open and undisposed.
                Ui.Run(() => app.Form.Close());
                Ui.WaitForAnswers();
                Assert.False(Ui.Run(() => app.Form.IsDisposed));

                Ui.ExpectMessage("Yes");
                // Yes discards the batch: no nodes, none of its files left, and OPER2 signed in.
                App.SignInAs("OPER2");
                app.Click("LogoutButton_Click");
                Ui.WaitForAnswers();
                Assert.Equal(0, Ui.Run(() => app.Tree.Nodes.Count));
                Assert.False(files.Any(File.Exists));
                Assert.Equal("OPER2", Ui.Run(() => app.Get<RibbonPanel>("ribbonPanelLogout").Text));

                // A Windows shutdown closes without asking and clears the batch.
                Ui.Expect<Form>(dialog => Ui.Click(dialog, "Select"), "Select Source");
                app.Click("scanAuto_Click");
                files = Ui.Run(() => app.Tree.Nodes.Cast<ScanTreeNode>().Select(n => n.ScannedImage.FileName).ToArray());
                // Cancel starts false; a shutdown must leave it false and still delete the new
                // batch's files.
                var shutdown = new FormClosingEventArgs(CloseReason.WindowsShutDown, false);
                Ui.Run(() => Ui.Call(app.Form, "ClosingFormHandler", app.Form, shutdown));
                Assert.False(shutdown.Cancel);
                Assert.False(files.Any(File.Exists));
            }
        }
    }
}
