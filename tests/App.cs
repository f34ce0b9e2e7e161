using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TorlaTro;

namespace Tests
{
    /// <summary>
    /// The program as a user starts it: fresh settings pointing at the LiveConnect stand-in, the
    /// main window shown and the sign-in answered.
    /// </summary>
    public sealed class App : IDisposable
    {
        public readonly MainForm Form;

        public App(LiveConnectServer server, string user = "OPER1", Action<TorlaTro.Properties.Settings> settings = null)
        {
            Ui.Reset();
            Environment.SetEnvironmentVariable("TORLATRO_SCANNER_PAGES", null);
            FreshSettings(server.Url, settings);
            if (user != null) SignInAs(user);
            Form = Ui.Run(() => { var form = new MainForm(); form.Show(); return form; });
            Ui.WaitForAnswers();
        }

        /// <summary>Settings as on a first start (no earlier version to upgrade from), with this URL.</summary>
        public static void FreshSettings(string url, Action<TorlaTro.Properties.Settings> settings = null)
        {
            Ui.Run(() =>
            {
                // This test run's own settings file (Mono keeps it under the test assembly's name).
                string store = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                foreach (string file in Directory.GetFiles(store, "user.config", SearchOption.AllDirectories).Where(f => f.Contains("/Tests_")))
                    File.Delete(file);
                var defaults = TorlaTro.Properties.Settings.Default;
                defaults.Reload();
                defaults.Reset();
                defaults.NeedsUpgrade = false;
                defaults.LiveconnectURL = url;
                settings?.Invoke(defaults);
                defaults.Save();
            });
        }

        public static void SignInAs(string user)
        {
            Ui.Expect<LoginForm>(login =>
            {
                Ui.Find<TextBox>(login, "UserIdInput").Text = user;
                Ui.Click(login, "OK");
            });
        }

        public T Get<T>(string field) => (T)Ui.Field(Form, field);

        /// <summary>Calls a handler of the main window as the designer wires it.</summary>
        public void Click(string handler) => Ui.Run(() => Ui.Call(Form, handler, Form, EventArgs.Empty));

        public TreeView Tree => Get<TreeView>("DocumentTree");

        /// <summary>Scan: the virtual source is chosen in the Select Source dialog and its pages scanned.</summary>
        public void Scan()
        {
            Ui.Expect<Form>(dialog => Ui.Click(dialog, "Select"), "Select Source");
            Click("scanAuto_Click");
            Ui.WaitForAnswers();
        }

        /// <summary>Closes what a failed test left open, then the main window.</summary>
        public void Dispose()
        {
            Ui.Reset();
            Ui.Run(() =>
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f != Form && f.Modal).ToList()) open.Close();
            });
            Ui.Run(() => Form.Dispose());
        }
    }
}
