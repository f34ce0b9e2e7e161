using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using TorlaTro;
using Xunit;

namespace Tests
{
    /// <summary>The Windows programs the ribbon and About hand work to, as their stand-ins in stubs/programs.</summary>
    public class HostProgramTests : IClassFixture<LiveConnectServer>
    {
        readonly LiveConnectServer server;
        /// <summary>
        /// A new temporary file for each test, since xUnit builds a new instance of the class for
        /// every test.
        /// </summary>
        readonly string seen = Path.GetTempFileName();

        public HostProgramTests(LiveConnectServer server)
        {
            this.server = server;
            string bin = Path.Combine(LiveConnectServer.RepoRoot, "stubs", "programs");
            // PATH belongs to the whole process and this constructor runs once per test, so the
            // prefix check keeps the directory from being added again and again; the ':' separator
            // is the Unix one.
            if (!Environment.GetEnvironmentVariable("PATH").StartsWith(bin))
                Environment.SetEnvironmentVariable("PATH", bin + ":" + Environment.GetEnvironmentVariable("PATH"));
            Environment.SetEnvironmentVariable("STANDIN_LOG", seen);
        }

        string Seen(string what)
        {
            // Up to 100 tries at 100 ms, about ten seconds; the log is returned either way, so a
            // miss fails in the caller's Assert.Contains.
            for (int i = 0; i < 100 && !File.ReadAllText(seen).Contains(what); i++) Thread.Sleep(100);
            return File.ReadAllText(seen);
        }

        [Fact]
        public void LogFileOpensTheLogInNotepad()
        {
            string log = Logger.getLogPath().Replace('\\', '/') + "/TorlaTro.log";
            Logger.WriteLine("log line for notepad");
            using (var app = new App(server))
            {
                app.Click("LogFileButton_Click");
                string shown = Seen("log line for notepad");
                Assert.Contains("notepad: " + log + "\n", shown);
                Assert.Contains("log line for notepad\n", shown);
            }
        }

        [Fact]
        public void SystemInfoShowsThisMachinesInformation()
        {
            var about = Ui.Run(() => new AboutDialog());
            Ui.Run(() => Ui.Call(about, "SysInfoButton_Click", about, EventArgs.Empty));
            Assert.Contains("Processors: " + Environment.ProcessorCount, Seen("Processors"));
        }

        [Fact]
        public void PrintDrawsTheSelectedPageOnThePdfPrinter()
        {
            // .ci/run starts CUPS with the cups-pdf printer "PDF" as default; it writes to ~/PDF.
            var pdfs = new DirectoryInfo(Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF"));
            // One second back, so a PDF written right at the test's start still counts.
            DateTime start = DateTime.Now.AddSeconds(-1);
            using (var app = new App(server))
            {
                app.Scan();
                Ui.Run(() => app.Tree.SelectedNode = app.Tree.Nodes[0]);
                Ui.Expect<Form>(dialog => Ui.Click(dialog, "OK"), "Print");
                app.Click("PrintButton_Click");
                Ui.WaitForAnswers();
            }
            FileInfo pdf = null;
            // Up to 300 tries at 100 ms, about thirty seconds, for any PDF newer than start; a
            // missing PDF folder counts as none written yet.
            for (int i = 0; i < 300 && pdf == null; i++, Thread.Sleep(100))
                pdf = pdfs.Exists ? pdfs.GetFiles("*.pdf").FirstOrDefault(f => f.LastWriteTime >= start) : null;
            Assert.NotNull(pdf);
        }

        [Fact]
        public void WebsiteLinkOpensTheWebsiteInTheBrowser()
        {
            var about = Ui.Run(() => new AboutDialog());
            Ui.Run(() => Ui.Call(about, "WebsiteLink_LinkClicked", about, null));
            Assert.Contains("browser: https://www.contoso.example\n", Seen("browser"));
        }
    }
}
