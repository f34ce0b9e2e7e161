using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EvnoTra;
using Xunit;

namespace Tests
{
    public class EvnoTraTests : IClassFixture<LiveConnectServer>
    {
        readonly LiveConnectServer server;
        /// <summary>
        /// Holds the messages the client reports; the callback returns 0 after adding each one.
        /// </summary>
        readonly List<string> log = new List<string>();

        public EvnoTraTests(LiveConnectServer server) { this.server = server; }

        EvnoTraScanning Scanning(string url = null) =>
            new EvnoTraScanning(url ?? server.Url, "1.2.3.4", m => { log.Add(m); return 0; });

        [Fact]
        public void PingAnswersOnlyWhenTheServerListens()
        {
            Assert.True(Scanning().TestPing());
            // A free port has nothing listening, so the ping returns false.
            Assert.False(Scanning("localhost:" + LiveConnectServer.FreePort()).TestPing());
        }

        [Fact]
        public void UserAuthenticateKnowsOnlyTheServersUsers()
        {
            var lc = Scanning();
            Assert.False(lc.UserAuthenticate("NOBODY"));
            // A refused user leaves sUserId empty; an accepted one stores the name.
            Assert.Equal("", lc.sUserId);
            Assert.True(lc.UserAuthenticate("OPER1"));
            Assert.Equal("OPER1", lc.sUserId);
        }

        [Fact]
        public void GetSettingsFillsTheScanningSettings()
        {
            var lc = Scanning();
            Assert.True(lc.GetSettings());
            Assert.Equal(new[] { "BETA" }, lc.saMissingBarcodeSupport);
            Assert.Equal(new[] { "ACME", "BETA" }, lc.saCompanyIdentifiers);
            Assert.Equal("import", lc.sBatchImportDirectory);
        }

        [Fact]
        public void GetNextBatchCountsUpAndThrowsWithoutAServer()
        {
            var lc = Scanning();
            // Each call returns the previous number plus one. Without a server the call throws
            // EvnoTraException instead of returning.
            int first = int.Parse(lc.GetNextBatch());
            Assert.Equal(first + 1, int.Parse(lc.GetNextBatch()));
            Assert.Throws<EvnoTraException>(() => Scanning("localhost:" + LiveConnectServer.FreePort()).GetNextBatch());
        }

        /// <summary>
        /// Builds one document per content string: barcode ACME plus its index, sequence number
        /// index plus one, and the flag "True" on the first only.
        /// </summary>
        static EvnoTraScanning.DocumentData Documents(params string[] contents)
        {
            var data = new EvnoTraScanning.DocumentData();
            for (int i = 0; i < contents.Length; i++)
                data.AddDocument("ACME" + i, i + 1, "", i == 0 ? "True" : "False", contents[i]);
            return data;
        }

        [Fact]
        public void SendDocumentDataSendsTheBatchInBatchSizedRequests()
        {
            var lc = Scanning();
            Assert.True(lc.UserAuthenticate("OPER2"));
            Assert.True(lc.GetSettings());
            var progress = new List<int>();
            string page = Convert.ToBase64String(new byte[] { 73, 73, 42, 0 });
            Assert.True(lc.SendDocumentData(Documents(page, page, page), progress.Add));
            // Progress 66 then 100 fits two requests, the first carrying two of three documents
            // (200 / 3 truncates to 66). The first document's "True" flag is stored as "Y", and
            // the page bytes come back unchanged in the .tif file.
            Assert.Equal(new[] { 66, 100 }, progress);
            // Only records naming OPER2 are counted, which leaves out records from other tests
            // sharing the fixture.
            var saved = Directory.GetFiles(server.OutDir, "*.json").Select(File.ReadAllText).Where(t => t.Contains("OPER2")).ToList();
            Assert.Equal(3, saved.Count);
            Assert.Contains(saved, t => t.Contains("\"barcodeText\": \"ACME0\"") && t.Contains("\"userManualOverwriteFlag\": \"Y\""));
            Assert.Equal(new byte[] { 73, 73, 42, 0 }, File.ReadAllBytes(Directory.GetFiles(server.OutDir, "*.tif")[0]));
        }

        [Fact]
        public void SendDocumentDataRefusesWithoutSignInOrSettingsAndReportsAFailedRequest()
        {
            var lc = Scanning();
            // Refusals come in order: first without sign-in, then without settings, each logged.
            // With both in place, the third document's content is not base64, and the failure is
            // logged for request 2.
            Assert.False(lc.SendDocumentData(Documents("AAAA")));
            Assert.Contains("not authenticated", log.Last());
            Assert.True(lc.UserAuthenticate("OPER1"));
            Assert.False(lc.SendDocumentData(Documents("AAAA")));
            Assert.Contains("has not loaded settings", log.Last());
            Assert.True(lc.GetSettings());
            Assert.False(lc.SendDocumentData(Documents("AAAA", "AAAA", "not base64!")));
            Assert.StartsWith("Save Batch Request Error! Batch Request 2 ", log.Last());
        }

        [Fact]
        public void PrintJobsAreFetchedStoredAndUpdated()
        {
            string folder = Path.Combine(server.OutDir, "print");
            Directory.CreateDirectory(folder);
            var files = new List<EvnoTraPrinting.PrintFile>();
            // A wrong key gets "Not authorized" back, while a null result means success.
            var denied = new EvnoTraPrinting(server.Url, "1.0", "wrong-key", m => 0);
            Assert.Equal("Not authorized", denied.GalviLioGetJobs("", "PRINT1", folder, ref files));

            var printing = new EvnoTraPrinting(server.Url, "1.0", "print-api-key", m => 0);
            Assert.Null(printing.GalviLioGetJobs("", "PRINT1", folder, ref files));
            Assert.Equal(new[] { "41", "42" }, files.Select(f => f.PrinterJobID));
            Assert.Equal("L", files[1].Orientation);
            // The first job's file holds that job's text.
            Assert.Equal("Print job 41: delivery note\n", File.ReadAllText(files[0].FileName));

            // An update is recorded in jobs.json under the job ID, and an unknown ID is answered
            // with an error text.
            Assert.Null(printing.GalviLioUpdatePrintJob(files[0], "PRINT1", "PRINTED", ""));
            Assert.Contains("\"41\": {\"status\": \"PRINTED\"", File.ReadAllText(Path.Combine(server.OutDir, "jobs.json")));
            Assert.Equal("Unknown print job 99", printing.GalviLioUpdatePrintJob(
                new EvnoTraPrinting.PrintFile { PrinterJobID = "99" }, "PRINT1", "FAILED", "jam"));

            // Jobs without queue or orientation, with one file name, fetched from another system.
            var other = new List<EvnoTraPrinting.PrintFile>();
            // Jobs for PRINT2 from the "archive" system have no orientation. Although they share
            // one file name, they end up as two distinct existing files, and the update records
            // the system name.
            Assert.Null(printing.GalviLioGetJobs("archive", "PRINT2", folder, ref other));
            Assert.Equal(new[] { "43", "44" }, other.Select(f => f.PrinterJobID));
            Assert.Null(other[0].Orientation);
            Assert.Equal(2, other.Select(f => f.FileName).Where(File.Exists).Distinct().Count());
            Assert.Null(printing.GalviLioUpdatePrintJob(other[0], "PRINT2", "PRINTED", ""));
            Assert.Contains("\"43\": {\"status\": \"PRINTED\", \"errorMessage\": \"\", \"system\": \"archive\"}",
                File.ReadAllText(Path.Combine(server.OutDir, "jobs.json")));
        }
    }
}
