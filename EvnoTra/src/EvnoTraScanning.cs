/*
 * Scanning client whose calls must run in order: UserAuthenticate stores the user id and signing
 * secret, GetSettings loads batch size, import directory and lookup lists, and SendDocumentData
 * uploads documents gathered in a DocumentData. SendDocumentData obtains a batch number through
 * GetNextBatch when none is held and sends the documents in chunks of the batch size. Requests use
 * the stored user id as token id and are signed once the secret is known. Every request appends
 * sSetsys, so SetSetsys must precede these calls to target a system.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;

namespace EvnoTra
{
    public class EvnoTraScanning : EvnoTra
    {
        /// <summary>
        /// Filled from MBCS by GetSettings; null until then.
        /// </summary>
        public string[] saMissingBarcodeSupport;
        /// <summary>
        /// Empty until GetSettings, and left unchanged when the reply has no IDS list.
        /// </summary>
        public string[] saCompanyIdentifiers = new string[0];

        // keep these two set to "" since they are returned from the
        // GalviLio server
        public string sUserId = "";
        public string sBatchImportDirectory = "";

        /// <summary>
        /// Zero until GetSettings runs; SendDocumentData refuses to send while it is zero.
        /// </summary>
        private int iBatchSize;
        /// <summary>
        /// Empty means no batch held: GetNextBatch sets it, a fully successful upload clears it,
        /// and a failed upload keeps it so the next attempt reuses the same number.
        /// </summary>
        private string sNextBatchNumber = "";

        public EvnoTraScanning(string url, string versionNumber, Func<string, int> logFunction)
                : base(url, versionNumber, logFunction)
        {
        }

        /// <summary>
        /// Uses the stored id, an empty string before authentication; requests are unsigned until
        /// sMCSP is set.
        /// </summary>
        protected JObject SendHttpsRequest(JObject Request)
        {
            return SendHttpsRequest(Request, sUserId);
        }

        /// <summary>
        /// The parameter shadows the field, which is assigned only when AUTH is Y; the secret is
        /// stored whenever the reply supplies one. Returns false on a failed request.
        /// </summary>
        public bool UserAuthenticate(string sUserId)
        {
            JObject LCUSERAUTHRequest = JObject.Parse("{'appId':'SCANNING'," +
                "'command':'userAuthenticate'," +
                "'userId':" + JsonConvert.ToString(sUserId) + sSetsys + "}");

            JObject LCUSERAUTHResponse = SendHttpsRequest(LCUSERAUTHRequest);
            if (!IsResponseSuccess(LCUSERAUTHResponse)) return false;

            JToken LCUSERAUTHResponseData = LCUSERAUTHResponse["responseData"];
            // A reply without mcsp leaves any earlier secret in place.
            if (LCUSERAUTHResponseData.Value<string>("mcsp") != null) sMCSP = LCUSERAUTHResponseData.Value<string>("mcsp");

            if (LCUSERAUTHResponseData.Value<string>("AUTH").Equals("Y")) this.sUserId = sUserId;

            return LCUSERAUTHResponseData.Value<string>("AUTH").Equals("Y");

        }
        /// <summary>
        /// Returns false on a failed request without changing any stored setting.
        /// </summary>
        public bool GetSettings()
        {
            JObject LCGETSETTINGSRequest = JObject.Parse("{'appId':'SCANNING'," +
                "'command':'getSettings'" + sSetsys + "}");

            JObject LCGETSETTINGSResponse = SendHttpsRequest(LCGETSETTINGSRequest);
            if (!IsResponseSuccess(LCGETSETTINGSResponse)) return false;

            JToken LCGETSETTINGSResponseData = LCGETSETTINGSResponse["responseData"];

            // MBCS must be present; the array is sized to its element count and filled in order.
            saMissingBarcodeSupport = new string[LCGETSETTINGSResponseData["MBCS"].Count()];
            int i = 0;
            foreach (JToken sMissingBarcodeSupport in LCGETSETTINGSResponseData["MBCS"])
            {
                saMissingBarcodeSupport[i++] = (String)sMissingBarcodeSupport;
            }

            sBatchImportDirectory = LCGETSETTINGSResponseData.Value<string>("BDIR");
            // The batch size that later controls how many documents go into each saveBatch
            // request.
            iBatchSize = LCGETSETTINGSResponseData.Value<int>("BSIZ");
            if (LCGETSETTINGSResponseData["IDS"] != null)
            {
                saCompanyIdentifiers = new string[LCGETSETTINGSResponseData["IDS"].Count()];
                i = 0;
                foreach (JToken sCompanyIdentifier in LCGETSETTINGSResponseData["IDS"])
                {
                    saCompanyIdentifiers[i++] = (String)sCompanyIdentifier;
                }
            }

            return true;
        }

        /// <summary>
        /// Stores and returns a new batch number; throws EvnoTraException when the request fails or
        /// BTCH is blank.
        /// </summary>
        public string GetNextBatch()
        {
            JObject LCGETNBRequest = JObject.Parse("{'appId':'SCANNING'," +
                "'command':'getNextBatch'" + sSetsys + "}");

            JObject LCGETNBResponse = SendHttpsRequest(LCGETNBRequest);
            if (!IsResponseSuccess(LCGETNBResponse)) throw new EvnoTraException("GetNextBatch failed or did not return a batch number");
            JToken LCGETNBResponseData = LCGETNBResponse["responseData"];

            sNextBatchNumber = LCGETNBResponseData.Value<string>("BTCH");
            if (string.IsNullOrWhiteSpace(sNextBatchNumber)) throw new EvnoTraException("GetNextBatch did not return a batch number");

            return sNextBatchNumber;
        }

        /// <summary>
        /// Collects documents as two parallel arrays in which index i of each describes the same
        /// document.
        /// </summary>
        public class DocumentData
        {
            public JArray DocumentMetaData;
            public JArray DocumentImageData;
            public int DocumentCount;

            public DocumentData()
            {
                this.DocumentMetaData = new JArray();
                this.DocumentImageData = new JArray();
            }

            public void AddDocument(String BarcodeText, int DocumentSequenceNumber, String DuplexingBarcodeText, String UserManualOverrideFlag, String sBase64EncodedImageData)
            {
                // The sequence number is written as a string, and the flag becomes Y only for the
                // exact text True (case-sensitive), N otherwise.
                JObject MetaData = JObject.Parse("{'barcodeText':" + JsonConvert.ToString(BarcodeText) +
                    ",'duplexingBarcodeText':" + JsonConvert.ToString(DuplexingBarcodeText) +
                    ",'documentSequenceNumber':'" + DocumentSequenceNumber + "'" +
                    ",'userManualOverwriteFlag':'" + (UserManualOverrideFlag.Equals("True") ? "Y" : "N") + "'}");
                // The image text goes between quotes unescaped; valid base64 contains no quote
                // characters.
                JObject ImageData = JObject.Parse("{'content':'" + sBase64EncodedImageData + "'}");

                DocumentMetaData.Add(MetaData);
                DocumentImageData.Add(ImageData);
                DocumentCount++;
            }
        }

        /// <summary>
        /// Uploads all collected documents under one batch number, reporting progress per chunk.
        /// Returns false, after logging, if not authenticated, settings are missing, no batch
        /// number can be had, or any chunk fails.
        /// </summary>
        public bool SendDocumentData(DocumentData ddDocumentData, Action<int> progressUpdateFunction = null)
        {
            // sUserId stays empty until a successful UserAuthenticate.
            if (sUserId.Equals(""))
            {
                LogFunc("EvnoTraion.SendDocumentData() Error: GalviLio Connection is not authenticated!");
                return false;
            }
            if (iBatchSize == 0)
            {
                LogFunc("EvnoTraion.SendDocumentData() Error: GalviLio Connection has not loaded settings!");
                return false;
            }
            // A number kept from an earlier failed upload is reused here instead of requesting a
            // new one.
            if (sNextBatchNumber.Equals(""))
            {
                try
                {
                    sNextBatchNumber = GetNextBatch();
                }
                catch (EvnoTraException e)
                {
                    LogFunc("EvnoTraion.SendDocumentData(): " + e.ToString());
                    return false;
                }
            }

            // 25 documents with a batch size of 10 give 3 chunks; 0 documents give 0 chunks, so
            // the method returns true and clears the batch number without sending anything.
            int iBatches = (int)Math.Ceiling((double)ddDocumentData.DocumentCount / iBatchSize);
            int i;
            for (i = 0; i < iBatches; i++)
            {
                //Figure out how many files we have to batch in this batch, usually iBatchSize but could be fewer for the last batch.
                int iDocumentsInBatch = ddDocumentData.DocumentCount - (i * iBatchSize);
                // Caps each chunk at the batch size: 25 documents give chunks of 10, 10 and 5.
                if (iDocumentsInBatch >= iBatchSize) iDocumentsInBatch = iBatchSize;

                //Create the arrays of document meta data and images.
                JArray jaDocumentMetaData = new JArray();
                JArray jaDocumentImageData = new JArray();
                for (int j = 0; j < iDocumentsInBatch; j++)
                {
                    // Documents are taken from the offset where this chunk starts, i * iBatchSize.
                    jaDocumentMetaData.Add(ddDocumentData.DocumentMetaData[(i * iBatchSize) + j]);
                    jaDocumentImageData.Add(ddDocumentData.DocumentImageData[(i * iBatchSize) + j]);
                }

                if (progressUpdateFunction != null)
                {
                    // Progress is reported before the chunk is sent and counts up to the end of
                    // this chunk: 10/25 gives 40, then 80, then 100.
                    float iFilesDone = (i * iBatchSize) + iDocumentsInBatch;
                    float iFileCount = ddDocumentData.DocumentCount;
                    int iPercentComplete = (int)((iFilesDone / iFileCount) * 100);
                    progressUpdateFunction(iPercentComplete);
                }

                // Every chunk carries the same scanBatch, while date and time are taken fresh for
                // each chunk.
                JObject LCSVERequest = JObject.Parse("{'appId':'SCANNING'" +
                    ",'command':'saveBatch'" +
                    ",'createOperator':" + JsonConvert.ToString(sUserId) +
                    ",'scanningAppVersionNumber':'" + sVersionNumber + "'" +
                    ",'documentData':" + jaDocumentMetaData.ToString() +
                    ",'scanBatch':'" + sNextBatchNumber + "'" +
                    ",'scanDate':'" + System.DateTime.Now.ToString("yyyyMMdd") + "'" +
                    ",'scanTime':'" + System.DateTime.Now.ToString("HHmmss") + "'" +
                    ",'lcFilesToDecode':" + jaDocumentImageData +
                    sSetsys + "}");

                JObject LCSVEResponse = SendHttpsRequest(LCSVERequest);
                if (!IsResponseSuccess(LCSVEResponse))
                {
                    // Breaking leaves i at the failed chunk's index, which is how the check below
                    // detects the failure.
                    break;
                }
            }
            if (i != iBatches)
            {
                //The request failed mid-batch.
                LogFunc("Save Batch Request Error! Batch Request " + (i + 1) + " for scan batch " + sNextBatchNumber + " failed.");
                return false;
            }
            else
            {
                // Cleared so the next upload obtains a new batch number.
                sNextBatchNumber = "";
                return true;
            }
        }
    }
}
