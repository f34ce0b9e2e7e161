/*
 * Sends JSON commands by HTTPS POST to one configured endpoint and returns the parsed JSON reply,
 * as the shared base of the printing and scanning clients. The constructor sets the URL, version
 * and log callback; headers, a system selector, debug output and certificate handling can be set
 * before sending. SendHttpsRequest stamps each request with the version, merges in a signed user
 * token once a secret and a token id are both present, and makes up to three attempts. Subclasses
 * pass the reply to IsResponseSuccess to decide pass or fail.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace EvnoTra
{
    public class EvnoTra
    {
        /// <summary>
        /// Holds the full address with the https scheme already prefixed by the constructor;
        /// assigning it directly bypasses that prefix.
        /// </summary>
        public string sLiveconnectURL { get; set; }
        
        /// <summary>
        /// Total attempts, not extra retries: 3 means one try plus two repeats, each repeat
        /// preceded by a 500 ms pause.
        /// </summary>
        const int LC_RETRY_COUNT = 3;  // Retry count on LC Connect failure
        
        /// <summary>
        /// Either empty or a JSON fragment starting with a comma, appended just before the closing
        /// brace of request strings.
        /// </summary>
        protected string sSetsys = "";
        protected string sVersionNumber = "";

        /// <summary>
        /// Rebuilt on every attempt and shared by the instance, so it is only consistent under the
        /// synchronized send.
        /// </summary>
        HttpWebRequest lcRequest;
        /// <summary>
        /// Copied onto every outgoing request; starts empty and is replaced wholesale by
        /// setAdditionalHeaders.
        /// </summary>
        Dictionary<string, string> lAdditionalHeaders;

        public EvnoTra(string url, string versionNumber, Func<string, int> logFunction)
        {
            sLiveconnectURL = "https://" + url;
            Console.WriteLine("EvnoTra using Liveconnect URL: " + sLiveconnectURL);
            
            sVersionNumber = versionNumber;

            lAdditionalHeaders = new Dictionary<string, string>();

            LogFunc = logFunction;
        }
        
        /// <summary>
        /// Stores the caller's dictionary reference rather than a copy, so later changes to it
        /// affect subsequent sends.
        /// </summary>
        public void setAdditionalHeaders(Dictionary<string, string> headers)
        {
            lAdditionalHeaders = headers;
        }

        public void SetAcceptAnyCertificate(bool bValue)
        {
            // ServicePointManager is process-wide, so this affects every request in the process;
            // repeated true calls add further handlers, and false clears the callback entirely,
            // including handlers set elsewhere.
            if (bValue) ServicePointManager.ServerCertificateValidationCallback += (sender, cert, chain, sslPolicyErrors) => true;
            else ServicePointManager.ServerCertificateValidationCallback = null;
        }

        /// <summary>
        /// Set by the constructor; the callers in these classes discard its int result.
        /// </summary>
        protected Func<string, int> LogFunc;
        protected bool bDebugMode = false;
        /// <summary>
        /// Enables console echo of requests, responses and stack traces; nothing here turns it off
        /// again.
        /// </summary>
        public void SetDebugMode()
        {
            bDebugMode = true;
        }

        /// <summary>
        /// Stores the fragment for later requests that append sSetsys; it is logged only when
        /// non-empty.
        /// </summary>
        public void SetSetsys(string system)
        {
            sSetsys = GetSetSysJSON(system);
            if (sSetsys.Length > 0) Console.WriteLine("EvnoTra using setsys: " + sSetsys);
        }

        /// <summary>
        /// For a non-empty name other than the single excluded one, returns ,'lc_options':
        /// {'setsys':"test"} for input test (JsonConvert.ToString quotes and escapes it); null,
        /// empty or the excluded name yield an empty string.
        /// </summary>
        protected string GetSetSysJSON(string system)
        {
            if(system != null && system.Length > 0 && !system.Equals("galvilio"))
            {
                system = ",'lc_options': {'setsys':" + JsonConvert.ToString(system) + "}";
            }
            else
            {
                system = "";
            }
            return system;
        }
        
        // Send a packet to the liveconnect server, and wait for a response
        // Retry request LC_RETRY_COUNT (3) times before failing
        protected string sMCSP;
        /// <summary>
        /// Synchronized locks on the instance so concurrent calls run one at a time over the shared
        /// lcRequest. Returns the parsed reply, or null when every attempt throws, when the reply
        /// is not JSON content or when it fails to parse. The caller's Request object is modified
        /// in place and reused across attempts.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        protected JObject SendHttpsRequest(JObject Request, string sTokenId)
        {
            for (int attempts = 0; attempts < LC_RETRY_COUNT; attempts++)
            {
                // Only repeats wait; the first attempt goes out immediately.
                if (attempts > 0)
                {
                    Console.WriteLine("Trying the request again...");
                    System.Threading.Thread.Sleep(500);
                }
                try
                {
                    // A fresh request object is created per attempt because an HttpWebRequest can
                    // be sent only once.
                    lcRequest = (HttpWebRequest)WebRequest.Create(sLiveconnectURL);
                    lcRequest.ContentType = "application/json";
                    
                    foreach (KeyValuePair<string, string> entry in lAdditionalHeaders)
                    {
                        // Headers.Set overwrites any existing header of the same name.
                        lcRequest.Headers.Set(entry.Key, entry.Value);
                    }
                    
                    lcRequest.Method = "POST";

                    // Written into the caller's object, so the caller sees the version field
                    // afterwards.
                    Request["version"] = sVersionNumber;

                    // Signing needs both the secret and a token id; TestPing passes null, so its
                    // request is never signed.
                    if (sMCSP != null && sTokenId != null)
                    {
                        // The nonce is the UTC time to the second, and tokenSig is the hex SHA-256
                        // of the nonce followed by the secret, which the server can recompute.
                        string sNonce = DateTime.UtcNow.ToString("yyyyMMddHHmmss");
                        string sHmac256 = ComputeSha256Hash( sNonce + sMCSP);

                        JObject joUserToken = JObject.Parse(@"{'userToken': {'nonce':'" + sNonce + "','tokenId':" + JsonConvert.ToString(sTokenId) + "," +
                                                            "'tokenSig':'" + sHmac256 + "'}}");

                        // On a repeat attempt the merge replaces the earlier userToken with one
                        // carrying a fresh nonce.
                        Request.Merge(joUserToken);
                    }

                    if (bDebugMode) Console.WriteLine("Request:" + Request.ToString());

                    // Disposing the writer closes the request stream, which must happen before
                    // GetResponse is called.
                    using (var streamWriter = new StreamWriter(lcRequest.GetRequestStream()))
                    {
                        streamWriter.Write(Request.ToString());
                    }

                    Stream LCResponseStream;
                    HttpWebResponse response = null;

                    try
                    {
                        // A non-success HTTP status throws WebException; the catch below still
                        // reads the body from e.Response so error replies are parsed too.
                        response = (HttpWebResponse)lcRequest.GetResponse();
                        LCResponseStream = response.GetResponseStream();
                    }
                    catch (WebException e)
                    {
                        // When no response arrived at all, e.Response is null and the resulting
                        // exception reaches the outer catch, which triggers another attempt.
                        response = (HttpWebResponse)e.Response;
                        LCResponseStream = e.Response.GetResponseStream();
                    }

                    string sLCResponse;
                    using (var lcResponse = new StreamReader(LCResponseStream))
                    {
                        sLCResponse = lcResponse.ReadToEnd();
                        lcResponse.Close();
                    }

                    LCResponseStream.Close();

                    JObject joLCResponse = null;

                    // Parses only JSON replies: "application/json; charset=utf-8" passes the
                    // Contains test, while "text/html" leaves the result null.
                    if(response.ContentType.Contains(lcRequest.ContentType))
                    {
                        // A parse failure leaves null, which is returned without another attempt.
                        try { joLCResponse = JObject.Parse(sLCResponse); }
                        catch (Exception) { /* Do nothing, just catch the exception */ }

                        if (bDebugMode) Console.WriteLine("Response: " + joLCResponse);
                    }
                    else if (bDebugMode) Console.WriteLine("Response: " + sLCResponse);

                    // Closed only after its content type has been read.
                    if (response != null) response.Close();

                    // Any reply that got this far ends the loop, even a null one; only thrown
                    // exceptions lead to another attempt.
                    return joLCResponse;
                }
                catch (Exception e)
                {
                    // The error is logged and the loop continues until LC_RETRY_COUNT attempts
                    // have been made.
                    Console.WriteLine("ERROR: Failure to reach liveconnect service! " + e.Message);
                    if (bDebugMode) Console.WriteLine(e.StackTrace);
                }
            }
            //All attempts at the call have failed!
            return null;
        }
        /// <summary>
        /// A null reply counts as failure, so callers can pass the raw result of SendHttpsRequest.
        /// </summary>
        protected bool IsResponseSuccess(JObject response)
        {
            return new EvnoTraResponse(response).IsSuccess;
        }

        // Computes an SHA256 hash that should match the liveconnect server output
        private static string ComputeSha256Hash(string rawData)
        {
            // Create a SHA256 
            using (SHA256 sha256Hash = SHA256.Create())
            {
                // ComputeHash - returns byte array  
                byte[] bytes = sha256Hash.ComputeHash(Encoding.UTF8.GetBytes(rawData));

                // Convert byte array to a string   
                StringBuilder builder = new StringBuilder();
                // Each byte becomes two lowercase hex digits, so the 32-byte hash yields a
                // 64-character string.
                for (int i = 0; i < bytes.Length; i++)
                {
                    builder.Append(bytes[i].ToString("x2"));
                }

                return builder.ToString();
            }
        }

        /// <summary>
        /// Sends an unsigned ping and returns true only if the reply's response field is exactly
        /// PASS; no reply gives false.
        /// </summary>
        public bool TestPing()
        {
            JObject joPing = JObject.Parse("{'command':'ping','appId':'TESTAPP'}");

            JObject joPingResponse = SendHttpsRequest(joPing, null);
            if (joPingResponse == null) return false;

            return ((String)joPingResponse["response"]).Equals("PASS");

        }

    }
}
