/*
 * Print-server client: fetches pending print jobs, writes each decoded file to a local folder and
 * reports job status back. The constructor installs the API key as an AUTHORIZATION header on
 * every request, and the one-argument send uses the machine's host name as the token id.
 * GalviLioGetJobs records on each PrintFile the system it came from, which GalviLioUpdatePrintJob
 * later reads to address the same system. Both return null on success and otherwise the server's
 * message or a communication-failure text.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace EvnoTra
{
    public class EvnoTraPrinting : EvnoTra
    {
        public EvnoTraPrinting(string url, string versionNumber, string apiKey, System.Func<string, int> logFunction)
                : base(url, versionNumber, logFunction)
        {
            Dictionary<string, string> myAdditionalHeaders = new Dictionary<string, string>();
            // Added to a new dictionary that replaces the empty one the base constructor created.
            myAdditionalHeaders.Add("AUTHORIZATION", apiKey);

            setAdditionalHeaders(myAdditionalHeaders);
        }

        /// <summary>
        /// Overload used by the methods below; the host name serves as token id, so requests are
        /// signed whenever sMCSP is set.
        /// </summary>
        protected JObject SendHttpsRequest(JObject Request)
        {
            return SendHttpsRequest(Request, Dns.GetHostName());
        }

        /// <summary>
        /// Builds an updateJob request from the job's id and system plus the given status and error
        /// text; returns null on success, otherwise the failure message.
        /// </summary>
        public string GalviLioUpdatePrintJob(PrintFile printFile, string sPrintServerId, string printJobStatus, string printJobError)
        {
            string sUPDJOBParms = "{'appId':'APIPRINT'";
            sUPDJOBParms += ",'command':'updateJob'";
            sUPDJOBParms += ",'printServerId': " + JsonConvert.ToString(sPrintServerId);
            sUPDJOBParms += ",'printJobID': " + JsonConvert.ToString(printFile.PrinterJobID);
            // Unlike the neighbouring values, status is inserted between single quotes without
            // escaping, so it must contain no quote or backslash or JObject.Parse throws.
            sUPDJOBParms += ",'status': '" + printJobStatus + "'";
            sUPDJOBParms += ",'errorMessage': " + JsonConvert.ToString(printJobError);
            // Takes the system from the PrintFile so the update reaches the system the job was
            // fetched from.
            sUPDJOBParms += GetSetSysJSON(printFile.System) + "}";

            JObject LCUPDJOBRequest = JObject.Parse(sUPDJOBParms);
            JObject LCUPDJOBResponse = SendHttpsRequest(LCUPDJOBRequest);
            EvnoTraResponse response = new EvnoTraResponse(LCUPDJOBResponse);
            // A null reply also lands here, with the message set to the communication-failure
            // text.
            if (response.IsFailure())
            {
                return response.Message;
            }

            return null;
        }

        /// <summary>
        /// Requests pending jobs for the print server, saves each file into sStorageFolder and
        /// appends a PrintFile per job to the caller's list. Returns null on success, including
        /// when no jobs exist, and the failure message otherwise, leaving the list untouched.
        /// </summary>
        public string GalviLioGetJobs(string system, string sPrintServerId, string sStorageFolder, ref List<PrintFile> printFiles)
        {
            string sGETJOBSParms = "{'appId':'APIPRINT'";
            sGETJOBSParms += ",'command':'getJobs'";
            
            sGETJOBSParms += ",'printServerId': " + JsonConvert.ToString(sPrintServerId);

            sGETJOBSParms += GetSetSysJSON(system) + "}";

            JObject LCGETJOBSRequest = JObject.Parse(sGETJOBSParms);

            JObject LCGETJOBSResponse = SendHttpsRequest(LCGETJOBSRequest);

            EvnoTraResponse lcResponse = new EvnoTraResponse(LCGETJOBSResponse);
            if (lcResponse.IsFailure())
            {
                return lcResponse.Message;
            }

            // Guarantees a trailing backslash before concatenation: C:\jobs becomes C:\jobs\.
            if (!sStorageFolder.EndsWith("\\")) sStorageFolder += "\\";

            // The responseData object is deserialized into the typed classes below, matched by
            // their JsonProperty names.
            LcResponseData printData = JsonConvert.DeserializeObject<LcResponseData>(LCGETJOBSResponse[
                    "responseData"].ToString());

            List<LcEncodedFile> arrayOfFiles = printData.lcEncodedFiles;
            // The loop runs only when recordCount is positive but iterates over the list's actual
            // Count.
            if (printData.recordCount > 0)
            {
                for (int i = 0; i < arrayOfFiles.Count; i++)
                {
                    PrintFile printFile = new PrintFile();
                    // The job is updated later on the system it was fetched from.
                    printFile.System = system;

                    // Newlines are stripped from the base64 text before decoding; the bytes are
                    // written only if a filename is present.
                    byte[] pdfBytes = System.Convert.FromBase64String(arrayOfFiles[i].content.Replace("\n", ""));

                    if (arrayOfFiles[i].filename != null)
                    {
                        // Combines local time, job id and only the file-name part of the server's
                        // name: at 14:05:09, job 42 and docs/a.pdf give 140509-Job_42_a.pdf.
                        printFile.ShortFileName = System.DateTime.Now.ToString("HHmmss") + "-Job_" + arrayOfFiles[i].printJobId + "_" + Path.GetFileName(arrayOfFiles[i].filename.ToString());
                        printFile.FileName = sStorageFolder + printFile.ShortFileName;

                        // Without a filename, FileName stays null and the decoded bytes are
                        // discarded.
                        File.WriteAllBytes(printFile.FileName, pdfBytes);
                    }
                    if (arrayOfFiles[i].printerQueue != null)
                    {
                        printFile.PrinterQueue = arrayOfFiles[i].printerQueue.ToString();
                    }
                    if (arrayOfFiles[i].printFileType != null)
                    {
                        printFile.FileType = arrayOfFiles[i].printFileType.ToString();
                    }
                    // An int's ToString never returns null, so PrinterJobID is always set.
                    if (arrayOfFiles[i].printJobId.ToString() != null)
                    {
                        printFile.PrinterJobID = arrayOfFiles[i].printJobId.ToString();
                    }
                    if (arrayOfFiles[i].pdfOrientation != null)
                    {
                        printFile.Orientation = arrayOfFiles[i].pdfOrientation.ToString();
                    }

                    printFiles.Add(printFile);
                }
            }
            return null;
        }

        /// <summary>
        /// One fetched job as handed to the caller, carrying what GalviLioUpdatePrintJob needs
        /// later.
        /// </summary>
        public class PrintFile
        {
            public string FileName { get; set; }
            public string ShortFileName { get; set; }
            public string PrinterQueue { get; set; }
            public string FileType { get; set; }
            public string PrinterJobID { get; set; }
            public string Orientation { get; set; }
            public string System { get; set; }
        }

        /// <summary>
        /// Shape of responseData's metadata object, mapped by JsonProperty.
        /// </summary>
        private class LcResponseMetadata
        {
            [JsonProperty("contentAttribute")]
            public string contentAttribute { get; set; }
        }
        /// <summary>
        /// Typed form of responseData in a getJobs reply.
        /// </summary>
        private class LcResponseData
        {
            [JsonProperty("printServerId")]
            public string printServerId { get; set; }
            [JsonProperty("recordCount")]
            public int recordCount { get; set; }
            [JsonProperty("lcEncodedFiles")]
            public List<LcEncodedFile> lcEncodedFiles { get; set; }
            [JsonProperty("lcResponseMetadata")]
            public LcResponseMetadata lcResponseMetadata { get; set; }
            [JsonProperty("version")]
            public string version { get; set; }
        }
        /// <summary>
        /// One job entry in lcEncodedFiles; content holds the file as base64 text.
        /// </summary>
        private class LcEncodedFile
        {
            [JsonProperty("filename")]
            public string filename { get; set; }
            /// <summary>
            /// Declared int, so the JSON value must be numeric (a number or numeric string) or
            /// deserialization throws.
            /// </summary>
            [JsonProperty("printJobId")]
            public int printJobId { get; set; }
            [JsonProperty("filesize")]
            public string filesize { get; set; }
            [JsonProperty("printFileType")]
            public string printFileType { get; set; }

            [JsonProperty("printerQueue")]
            public string printerQueue { get; set; }
            [JsonProperty("content")]
            public string content { get; set; }
            [JsonProperty("pdfOrientation")]
            public string pdfOrientation { get; set; }
        }
    }
}
