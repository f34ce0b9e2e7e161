/*
 * Covers the first start of MainForm, the barcode rules behind scanning and typed entry, and the
 * order of saved profiles. The start-up tests set up the answers for the URL and sign-in dialogs,
 * give MainForm fresh settings with an empty or a stored URL, show it, and wait for the answers to
 * run or for the form to be disposed. The barcode tests call BarcodeScanner and BarcodeEntryForm
 * directly on sample pages from stubs/scanner. Several tests assign the static
 * BarcodeScanner.saCompanyIdentifiers before relying on it, since earlier tests may have changed
 * it.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TorlaTro;
using Xunit;

namespace Tests
{
    public class StartUpTests : IClassFixture<LiveConnectServer>
    {
        readonly LiveConnectServer server;

        public StartUpTests(LiveConnectServer server) { this.server = server; }

        [Fact]
        public void FirstStartAsksForTheUrlThenSignsIn()
        {
            // A port that was free a moment ago, so this URL reaches nothing that answers.
            string dead = "localhost:" + LiveConnectServer.FreePort();
            var errors = new System.Collections.Generic.List<string>();
            Ui.Reset();
            Ui.Expect<EditLiveConnectURLForm>(form =>
            {
                var input = Ui.Find<TextBox>(form, "LiveconnectURLInput");
                var error = Ui.Find<Label>(form, "ErrorMessage");
                // Four failing tries, the empty URL and then the dead one three times, come before
                // the fixture's URL; the fourth failure adds the support hint, so errors gets four
                // URL messages.
                foreach (string url in new[] { "", dead, dead, dead, server.Url })
                {
                    input.Text = url;
                    Ui.Click(form, "OK");
                    // Only a visible error is kept, so the successful last try adds nothing.
                    if (error.Visible) errors.Add(error.Text);
                }
            });
            Ui.Expect<LoginForm>(form =>
            {
                Ui.Find<TextBox>(form, "UserIdInput").Text = "NOBODY";
                Ui.Click(form, "OK");
                // NOBODY is refused; lower-case oper1 is then accepted and shown as OPER1.
                errors.Add(Ui.Find<Label>(form, "LoginErrorMessage").Text);
                Ui.Find<TextBox>(form, "UserIdInput").Text = "oper1";
                Ui.Click(form, "OK");
            });
            // An empty stored URL is what sends start-up to the URL dialog first.
            App.FreshSettings("");
            MainForm main = Ui.Run(() => { var f = new MainForm(); f.Show(); return f; });
            try
            {
                Ui.WaitForAnswers();
                Assert.Equal(new[] { "Error: Invalid URL. Try again.", "Error: Invalid URL. Try again.", "Error: Invalid URL. Try again.",
                    "Error: Invalid URL. Having issues? Contact EvteTo Support.", "Error: User ID not correct. Check the User ID and try again." }, errors);
                Assert.Equal(server.Url, Ui.Run(() => TorlaTro.Properties.Settings.Default.LiveconnectURL));
                Assert.Equal("OPER1", Ui.Run(() => ((RibbonPanel)Ui.Field(main, "ribbonPanelLogout")).Text));
                // Sign-in fills both static company identifier lists from the server.
                Assert.Equal(new[] { "ACME", "BETA" }, BarcodeScanner.saCompanyIdentifiers);
                Assert.Equal(new[] { "ACME", "BETA" }, BarcodeSettingsForm.saCompanyIdentifiers);
                Assert.True(Ui.Run(() => main.Visible));
            }
            finally
            {
                // Disposed in finally, so a failed assert does not leave the form open for later
                // tests.
                Ui.Run(() => main.Dispose());
            }
        }

        [Fact]
        public void LeavingTheUrlEmptyOrExitingTheSignInClosesTheProgram()
        {
            Ui.Reset();
            Ui.Expect<EditLiveConnectURLForm>(form => Ui.Click(form, "Cancel"));
            App.FreshSettings("");
            MainForm main = Ui.Run(() => { var f = new MainForm(); f.Show(); return f; });
            // Cancel on the URL dialog ends with the form disposed.
            Ui.WaitFor(() => main.IsDisposed);

            Ui.Expect<LoginForm>(form => Ui.Click(form, "Exit"));
            // With a stored URL, start-up goes straight to sign-in, where Exit disposes the form
            // too.
            App.FreshSettings(server.Url);
            main = Ui.Run(() => { var f = new MainForm(); f.Show(); return f; });
            Ui.WaitFor(() => main.IsDisposed);
        }

        static Bitmap Page(string name) => new Bitmap(Path.Combine(LiveConnectServer.RepoRoot, "stubs", "scanner", name));

        [Fact]
        public void BarcodesAreReadOfTheChosenSymbolTypes()
        {
            BarcodeScanner.saCompanyIdentifiers = new[] { "ACME", "BETA" };
            var settings = Ui.Run(() => new ScanSettings());
            // The codes read here are 20 characters long, so 19 lets them pass and 21 below turns
            // them away.
            settings.BarcodeMinLength = 19;
            settings.BarcodeCheckCompanyIdentifier = true;
            settings.BarcodeSymbolList = new[] { ZXing.BarcodeFormat.QR_CODE };
            // With only QR codes chosen, page03 gives its code, while page04 and page05 give the
            // missing-barcode text.
            Assert.Equal("ACME2026121400000002", BarcodeScanner.scan(settings, Page("page03.png"), false));
            Assert.Equal(MainForm.TEXT_MISSING_BARCODE, BarcodeScanner.scan(settings, Page("page04.png"), false));
            Assert.Equal(MainForm.TEXT_MISSING_BARCODE, BarcodeScanner.scan(settings, Page("page05.png"), false));
            settings.BarcodeSymbolList = new[] { ZXing.BarcodeFormat.CODE_128 };
            // CODE_128 reads page04's code, which the QR-only setting missed.
            Assert.Equal("ACME2026121400000003", BarcodeScanner.scan(settings, Page("page04.png"), false));
            settings.BarcodeMinLength = 21;
            Assert.Equal(MainForm.TEXT_MISSING_BARCODE, BarcodeScanner.scan(settings, Page("page04.png"), false));
        }

        [Fact]
        public void BarcodeValidityFollowsLengthCharactersAndCompanyIdentifiers()
        {
            BarcodeScanner.saCompanyIdentifiers = new[] { "ACME", "BETA" };
            // By these cases the two flags are alphanumeric-only and the company check:
            // alphanumeric-only rejects '-' and lower case, and the company check rejects ZETA,
            // which is not in the list.
            Assert.True(BarcodeScanner.isValidBarcode("ACME123", true, true, 7).IsValid);
            // ACME12 has 6 characters, one below the minimum of 7.
            Assert.False(BarcodeScanner.isValidBarcode("ACME12", false, false, 7).IsValid);
            Assert.False(BarcodeScanner.isValidBarcode("ACME-123", true, false, 7).IsValid);
            Assert.False(BarcodeScanner.isValidBarcode("acme123", true, false, 7).IsValid);
            Assert.True(BarcodeScanner.isValidBarcode("acme-123", false, false, 7).IsValid);
            Assert.False(BarcodeScanner.isValidBarcode("ZETA123", false, true, 7).IsValid);
            Assert.True(BarcodeScanner.isValidBarcode("ZETA123", false, false, 7).IsValid);
            BarcodeScanner.saCompanyIdentifiers = new string[0];
            // With no identifiers known, the company check lets any prefix through.
            Assert.True(BarcodeScanner.isValidBarcode("ZETA123", false, true, 7).IsValid);
        }

        [Fact]
        public void BarcodeEntryFormTakesTheTypedBarcodeByTheTreeEditRules()
        {
            var results = Ui.Run(() =>
            {
                var settings = new ScanSettings { BarcodeAlphaNumericOnly = true };
                var preview = new PictureBox { Image = Page("page03.png") };
                var zoom = new PictureBoxSelectZoom(preview, new ToolStripButton()) { ZoomedImagePart = Page("page03.png") };
                var pfc = new System.Drawing.Text.PrivateFontCollection();
                string Enter(string text, string button, out bool errorShown)
                {
                    // Each entry opens a new form sharing the same settings, zoom and font
                    // collection.
                    var form = new BarcodeEntryForm(settings, pfc, ref zoom, "Missing Barcode");
                    form.Show();
                    var error = Ui.Find<Label>(form, "BarcodeErrorMessage");
                    Ui.Find<TextBox>(form, "BarcodeInput").Text = text;
                    Ui.Click(form, button);
                    // An error counts only if it is visible while the form is still open.
                    errorShown = error.Visible && !form.IsDisposed;
                    string entered = form.EnteredBarcodeText;
                    form.Dispose();
                    return entered;
                }
                bool blankError, filteredError, okError, cancelError;
                return new object[] { Enter("", "OK", out blankError), blankError, Enter("- -", "OK", out filteredError), filteredError,
                    Enter("acme-2026 12", "OK", out okError), okError, Enter("ACME1", "Cancel", out cancelError) };
            });
            // Blank and '- -', which is empty after filtering, give no text and an error;
            // 'acme-2026 12' becomes ACME202612 with no error; Cancel gives null even though text
            // was typed.
            Assert.Equal(new object[] { null, true, null, true, "ACME202612", false, null }, results);
        }

        [Fact]
        public void ProfilesAreListedInTheirSavedOrder()
        {
            using (var app = new App(server))
            {
                Ui.Run(() =>
                {
                    var settings = (ScanSettings)Ui.Field(app.Form, "scanSettings");
                    // Night and Colour are created, Colour last, and then the order is saved as
                    // Colour, Default, Night.
                    settings.CreateAndSwitchToNewProfile("Night");
                    settings.CreateAndSwitchToNewProfile("Colour");
                    settings.GetProfileManager().UpdateProfileList(new[] { "Colour", "Default", "Night" }.GetEnumerator());
                    Ui.Call(app.Form, "ReloadProfileSelector");
                });
                // A setting changed in memory stays changed when a setting not yet known is read or added.
                var kept = Ui.Run(() =>
                {
                    var profiles = ((ScanSettings)Ui.Field(app.Form, "scanSettings")).GetProfileManager();
                    profiles.SetSettingValue("Resolution", "150");
                    profiles.GetSettingValue("NotYetRead");
                    // The earlier 150 must still be there after an unknown setting has been read.
                    string afterRead = profiles.GetSettingValue("Resolution");
                    profiles.SetSettingValue("Resolution", "100");
                    // Adding an unknown setting must likewise keep the 100 just set.
                    profiles.SetSettingValue("NotYetAdded", "x");
                    return new[] { afterRead, profiles.GetSettingValue("Resolution") };
                });
                Assert.Equal(new[] { "150", "100" }, kept);
                var selector = app.Get<RibbonComboBox>("ProfileSelector");
                Assert.Equal(new[] { "Colour", "Default", "Night" }, Ui.Run(() => selector.DropDownItems.Select(i => i.Text).ToArray()));
                // Colour, the profile last switched to, comes first in the saved order, so index 0
                // is selected.
                Assert.Equal(0, Ui.Run(() => selector.SelectedIndex));
            }
        }
    }
}
