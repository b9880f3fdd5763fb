/*
 * Uploads a file to a server through a command interface and handles the login, logout, ping and
 * credential commands around it. Main turns command-line arguments into an UploadFile call and
 * returns its status as the exit code. FileUploaderHelper builds every request against the base
 * URL kept in the registry, sends it with HttpWebRequest or WebClientWithTimeout, and parses the
 * XML reply under a datapacket root into a dictionary of status, message, raw contents and, for
 * commands, the session cookie. The session cookie from login is sent back as a cookie header on
 * later calls and is ended with logout. Network and XML failures are returned as ErrorNum statuses
 * in the same dictionary shape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using log4net;
using welsaRio.Util;
using System.IO;
using System.Net;
using welsaRio.Properties;
using System.Xml;
using System.Web;
using System.Collections.Specialized;
using System.Xml.XPath;
using Microsoft.Win32.TaskScheduler;
using System.Diagnostics;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using log4net.Config;
using System.Diagnostics.CodeAnalysis;
using welsaRio.WbExtract;


namespace welsaRio.uploader
{
    public partial class FileUploader
    {
        private static readonly ILog logger;
        private static readonly long RELOGIN_THRESHOLD_MINUTES = 4;

        /// <summary>
        /// Configures log4net before the static logger is fetched, so everything logged in this
        /// process uses that setup.
        /// </summary>
        static FileUploader()
        {
            MiscUtil.configureLogger();
            logger = LogManager.GetLogger(typeof(FileUploader));
        }

        public static int Main(string[] args)
        {
            // Restricts HTTPS to TLS 1.1 and 1.2 for every request the process makes afterwards,
            // which is why it runs before any upload.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;

            // With no file name the program exits with -1 without contacting the server.
            if (args == null || args.Length < 1)
            {
                return -1;
            }

            // The arguments are the file path, an optional status file name and an optional file
            // type. Only the file type has a default, "excel".
            string fileName = args[0];
            string statusFileName = null;
            string fileType = "excel";

            if (args.Length > 1)
            {
                statusFileName = args[1];
            }

            if (args.Length > 2)
            {
                fileType = args[2];
            }

            Dictionary<string, object> results = UploadFile(fileName, statusFileName, fileType);
            // The status entry becomes the process exit code, so callers read the outcome from it.
            return (int) results["status"];
        }
    }

    class FileUploaderHelper
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(FileUploaderHelper));

        private const String ROOT_URL_FORMAT = "{0}/console/uploader";
        public const String POST = "POST";
        public const String GET = "GET";

        /// <summary>
        /// These are compared with the integer parsed from the reply's status element; login and
        /// loginAndLogout test only OK_STATUS.
        /// </summary>
        public const int OK_STATUS = 0;
        public const int DISABLED_STATUS = 30;
        public const int MAX_SIZE_EXCEEDED = 40;

        private const String LOGIN = "login";
        private const String LOGOUT = "logout";
        private const String UPLOAD_EXCEL = "uploadExcel";
        private const String UPLOAD_WBEXTRACT = "uploadWbExtract";
        private const String UPLOAD_IMPORTED_FILE = "uploadImportedFile";
        public const String VERIFY_CREDENTIALS = "verifyCredentials";
        public const String PING = "ping";

        /// <summary>
        /// Timeout in milliseconds for uploads whose size is at or below TIMEOUT_THRESHOLD.
        /// </summary>
        public const int TIMEOUT = 180000;
        private static readonly String BASE_URL = "";
        /// <summary>
        /// 2^29 = 536,870,912 bytes; getTimeoutFromSize compares the file length against this
        /// value.
        /// </summary>
        private static long TIMEOUT_THRESHOLD = Convert.ToInt64(Math.Pow(2, 29)); // .5 GB, was .1 GB before 
        /// <summary>
        /// Timeout in milliseconds, ten minutes, for files larger than TIMEOUT_THRESHOLD.
        /// </summary>
        private static int BIG_TIMEOUT = 600000;

        /// <summary>
        /// Runs once before the class is first used, so the server URL is in the registry before
        /// any command reads RV_URL.
        /// </summary>
        static FileUploaderHelper()
        {
            InitializeRegistryEntries();
        }

        public static void InitializeRegistryEntries()
        {
            String serverUrl = (String)RegUtil.GetRegistryValue(RegUtil.RV_URL);

            // The value is seeded only when absent; an existing registry URL is never overwritten
            // here.
            if (serverUrl == null)
            {
                serverUrl = MiscUtil.GetProperty("baseURL", BASE_URL);
                RegUtil.SetRegistryValue(RegUtil.RV_URL, serverUrl);
            }
        }

        // fileType has to define what to do with the file under the cover.
        public static Dictionary<String, Object> uploadFile(String sessionId, String fileName, String fileType = "excel", bool isWbExtract = false)
        {
            Dictionary<String, Object> results = null;

            // The file is checked twice before the server is contacted: first for existence, then
            // by opening it for reading, which throws IOException when another process holds it
            // locked. Both failures give FILE_NOT_ACCESSIBLE_FAILURE, each with its own message.
            if (!File.Exists(fileName))
            {
                String error = "File " + fileName + " is not accessible.";
                results = new Dictionary<String, Object>();
                results.Add("status", ErrorNum.FILE_NOT_ACCESSIBLE_FAILURE);
                results.Add("message", error);
                return results;
            }

            try
            {
                // The file is opened only to probe access and is closed at once; the upload opens
                // it again.
                using (var fileStream = File.OpenRead(fileName))
                {
                }
            }
            catch (IOException ioe)
            {
                String error = "File " + fileName + " is not accessible; it may be in use.";
                logger.Error("uploadFile(): " + ioe.Message);
                results = new Dictionary<String, Object>();
                results.Add("status", ErrorNum.FILE_NOT_ACCESSIBLE_FAILURE);
                results.Add("message", error);
                return results;
            }

            // The base URL is read from the registry on each call rather than cached, so a changed
            // setting applies to the next upload.
            var serverUrlBase = (String)RegUtil.GetRegistryValue(RegUtil.RV_URL);
            var serverUrl = getServerUrl(serverUrlBase);
            // A 600 MB file exceeds the 536,870,912-byte threshold and gets 600000 ms, while a 10
            // MB file gets 180000 ms.
            var timeout = getTimeoutFromSize(fileName);
            var client = new WebClientWithTimeout(timeout);
            // sessionId is the whole JSESSIONID=value pair taken from login, sent as the cookie
            // header.
            client.Headers.Add("cookie", sessionId);

            // All three upload kinds carry the command in the query string.
            var url = serverUrl + "?CMD=";
            byte[] response;

            try
            {
                // An Excel file is sent either gzip-streamed as uploadWbExtract or through
                // WebClient's standard file upload as uploadExcel. Any other file type is sent as
                // uploadImportedFile with extra form fields.
                if (fileType == "excel") // Currently only Excel and imported files are supported
                {
                    url += isWbExtract ? UPLOAD_WBEXTRACT : UPLOAD_EXCEL;

                    if (isWbExtract)
                    {
                        response = client.UploadFileAsStream(url, fileName);
                    }
                    else
                    {
                        response = client.UploadFile(url, fileName);
                    }
                }
                else
                {
                    // The config is read from a file name derived from the upload's path; when
                    // none is found, only the fileType field is sent.
                    var updatedConfigFullFileName = MiscUtil.GetFullConfigFileName(fileName);
                    var config = MiscUtil.readConfigFromFile(updatedConfigFullFileName);

                    url += UPLOAD_IMPORTED_FILE;
                    NameValueCollection parameters = new NameValueCollection();
                    parameters.Add("fileType", fileType);
                    if (config != null)
                    {
                        var configString = JSONUtil.dictionaryToJSON(config);
                        logger.Debug("uploadFile(): Config for file = " + fileName + " = " + configString);
                        parameters.Add("config", configString);
                    }

                    // Parameters must be set before UploadFileWithParameters is called, because it
                    // writes each entry as its own form part.
                    client.Parameters = parameters;

                    response = client.UploadFileWithParameters(url, fileName);
                }

                logger.Debug("uploadFile(): url=" + url);

                // The reply is decoded as ASCII and parsed as XML; a reply that cannot be parsed
                // raises XmlException, which is caught below.
                var msg = Encoding.ASCII.GetString(response);
                logger.Debug("uploadFile(): " + msg);
                results = createResults(msg);
            }
            catch (Exception we) when (we is WebException || we is XmlException)
            {
                // Only WebException and XmlException become UPLOAD_FAILURE. Any other exception
                // propagates to the caller after the finally block has disposed the client.
                logger.Error("uploadFile(): " + we.Message);
                results = new Dictionary<String, Object>();
                results.Add("status", ErrorNum.UPLOAD_FAILURE);
                results.Add("message", ErrorUtil.GetRunResultMessage((int)ErrorNum.UPLOAD_FAILURE));
            }
            finally
            {
                client.Dispose();
            }

            return results;
        }

        public static Dictionary<string, object> login(List<String> credentials)
        {
            // Index 0 is the user name and index 1 the password, the order that
            // GetCredentialsFromRegistry returns. The keys match CredentialUtil.USER_NAME and
            // PASSWORD.
            return login(new Dictionary<String, Object>() { { "USER_NAME", credentials[0] }, { "PASSWORD", credentials[1] } });
        }

        public static Dictionary<string, object> login(Dictionary<string, object> credentials)
        {
            // login is posted, so the credentials travel in the request body and not in the URL.
            var results = FileUploaderHelper.executeCmd(null, FileUploaderHelper.POST, FileUploaderHelper.LOGIN, credentials);
            var status = (int)results["status"];
            object sessionId = null;
            // TryGetValue leaves sessionId null when executeCmd failed before any response
            // arrived, because error results have no sessionId entry.
            results.TryGetValue("sessionId", out sessionId);
            var sessionIdString = (String)sessionId;

            // On a non-OK status a logout is sent with whatever session the server set, and the
            // raw results are returned without the parsed extras below.
            if (status != FileUploaderHelper.OK_STATUS)
            {
                FileUploaderHelper.executeCmd(sessionIdString, FileUploaderHelper.LOGOUT, null);
                return results;
            }

            var contents = (String)results["contents"];
            // getText returns an empty string for a missing element, so the length check skips an
            // absent list.
            var versions = FileUploaderHelper.getText(contents, "wbExtractVersionsSupported");

            if (versions != null && versions.Trim().Length > 0)
            {
                // A list such as "1 2 3" becomes [1, 2, 3].
                List<int> versionList = new List<String>(versions.Split(' ')).ConvertAll(str => int.Parse(str));
                results.Add("wbExtractVersionsSupported", versionList);
            }
            // The defaults differ: auto upload is assumed on when the element is missing, while
            // importedFilesSupported below defaults to false.
            var autoUploadEnabled = true;
            var result = FileUploaderHelper.getText(contents, "autouploadEnabled");
            if (!String.IsNullOrWhiteSpace(result))
            {
                autoUploadEnabled = Boolean.Parse(result);
            }
            results.Add("autouploadEnabled", autoUploadEnabled);

            result = FileUploaderHelper.getText(contents, "serverVersion");
            if (!String.IsNullOrWhiteSpace(result))
            {
                // The version is cached in the registry, so GetServerVersion can return it without
                // a new login.
                RegUtil.SetRegistryValue(RegUtil.RV_SERVER_VERSION, result);
                results.Add("serverVersion", result);
            }

            result = FileUploaderHelper.getText(contents, "maxWbExtractSize");
            if (!String.IsNullOrWhiteSpace(result))
            {
                // Sizes are kept as long, so values beyond the int range fit.
                results.Add("maxWbExtractSize", Convert.ToInt64(result));
            }

            result = FileUploaderHelper.getText(contents, "maxWorkbookSize");
            if (!String.IsNullOrWhiteSpace(result))
            {
                results.Add("maxWorkbookSize", Convert.ToInt64(result));
            }

            var importedFilesSupported = false;
            result = FileUploaderHelper.getText(contents, "importedFilesSupported");
            if (!String.IsNullOrWhiteSpace(result))
            {
                importedFilesSupported = Boolean.Parse(result);
            }
            results.Add("importedFilesSupported", importedFilesSupported);

            return results;
        }

        public static void logout(String sessionId)
        {
            executeCmd(sessionId, LOGOUT, null);
        }

        private static int getStatus(String contents)
        {
            String statusString = getText(contents, "status");
            return Int32.Parse(statusString);
        }

        /// <summary>
        /// The whole reply is parsed again for every element read. XPath string() yields an empty
        /// string, not null, when the element is missing; e.g. asking for message on a reply that
        /// has no message element gives "".
        /// </summary>
        private static string getText(String contents, String elementName)
        {
            var xpathDoc = new XPathDocument(new StringReader(contents));
            var nav = xpathDoc.CreateNavigator();
            return (string)nav.Evaluate("string(/datapacket/" + elementName + ")");
        }

        private static Dictionary<string, object> createResults(String contents)
        {
            // Every parsed reply carries the same three keys: the status as an int, the message
            // text, and the raw XML that later getText calls, such as those in login, read.
            var results = new Dictionary<string, object>() {{"status", getStatus(contents)}, {"message", getText(contents, "message")}, {"contents", contents}};
            return results;
        }

        private static string getSessionIdString(HttpWebResponse resp)
        {
            string sessionIdString = null;

            // For example, "JSESSIONID=abc; Path=/" yields "JSESSIONID=abc". The prefix match
            // ignores case, but the trimmed piece keeps its original case. The result is null when
            // the header or cookie is absent.
            string cookies = resp.Headers.Get("Set-Cookie");
            if (cookies != null)
            {
                string[] split = cookies.Split(';');
                foreach (string cookie in split)
                {
                    var cookieString= cookie.Trim().ToUpper();
                    if (cookieString.StartsWith("JSESSIONID"))
                    {
                        sessionIdString = cookie.Trim();
                        break;
                    }
                }
            }

            return sessionIdString;
        }

        private static int getTimeoutFromSize(String fileName)
        {
            var fileInfo = new FileInfo(fileName);
            // The comparison is strictly greater, so a file of exactly 2^29 bytes keeps TIMEOUT.
            return fileInfo.Length > TIMEOUT_THRESHOLD ? BIG_TIMEOUT : TIMEOUT;
        }

        /// <summary>
        /// This form always uses GET; login's failure path and logout go through it.
        /// </summary>
        public static Dictionary<string, object> executeCmd(string sessionId, string cmd, Dictionary<string, object> parameters)
        {
            var serverUrlBase = (String)RegUtil.GetRegistryValue(RegUtil.RV_URL);
            return executeCmd(serverUrlBase, sessionId, GET, cmd, parameters);
        }

        /// <summary>
        /// Both short forms read the base URL from the registry on each call and pass it to the
        /// full form below.
        /// </summary>
        public static Dictionary<string, object> executeCmd(string sessionId, string method, string cmd, Dictionary<string, object> parameters)
        {
            var serverUrlBase = (String)RegUtil.GetRegistryValue(RegUtil.RV_URL);
            return executeCmd(serverUrlBase, sessionId, method, cmd, parameters);
        }

        /// <summary>
        /// Logs in with the credentials from the registry only to read the login results, then
        /// logs out again. A failed login has already logged out.
        /// </summary>
        private static Dictionary<string, object> loginAndLogout()
        {
            var credentialsList = CredentialUtil.GetCredentialsFromRegistry();
            var loginResults = login(credentialsList);
            // Only a successful login leaves a session to end here. Failure results are still
            // returned, so callers can read their status.
            if ((int)loginResults["status"] == OK_STATUS)
            {
                logout((String)loginResults["sessionId"]);
            }
            return loginResults;
        }

        public static bool wbExtractUploadSupported()
        {
            // Each call costs a full login and logout against the server.
            return wbExtractUploadSupported(loginAndLogout());
        }

        public static bool wbExtractUploadSupported(Dictionary<string, object> loginResults)
        {
            // The key is present only after a successful login whose reply listed at least one
            // version.
            if (loginResults.ContainsKey("wbExtractVersionsSupported"))
            {
                var serverSupportedVersions = (List<int>)loginResults["wbExtractVersionsSupported"];
                logger.Debug("UploadFile(): Server versions = " + String.Join(",", serverSupportedVersions) + "; client versions = "
                    + String.Join(",", WbExtractor.GetSupportedWbExtractVersions()));
                return wbExtractUploadSupported(serverSupportedVersions);
            }
            return false;
        }

        public static bool wbExtractUploadSupported(List<int> serverSupportedVersions)
        {
            // Only want max client version...
            var maxClientVersion = WbExtractor.GetMaxSupportedWbExtractVersion(serverSupportedVersions);
            // 0 means the client and server share no version, and only then is the debug line
            // written. Any value that is not positive returns false.
            if (maxClientVersion == 0)
            {
                logger.Debug("UploadFile(): No client WbExtract version is supported by the server.");
            }
            if (maxClientVersion > 0)
            {
                // A shared version is needed but is not enough on its own; the wb.extract property
                // can still switch extraction off.
                return UseWbExtract();
            }

            return false;
        }

        public static Dictionary<string, object> executeCmd(string baseUrl, String sessionId, String method, String cmd, Dictionary<string, object> parameters)
        {
            // The endpoint is built from the base URL passed in, so VerifyServerUrl can test a
            // base URL other than the one in the registry.
            var serverUrl = getServerUrl(baseUrl);

            logger.Debug("executeCmd(): cmd = " + cmd);
            if (parameters != null)
            {
                // ToMapString receives the PASSWORD key as its second argument, the same key that
                // VerifyCredentials and login use for the password value.
                logger.Debug("executeCmd(): parameters=" + MiscUtil.ToMapString(parameters, new String[] { CredentialUtil.PASSWORD }));
            }
            logger.Debug("executeCmd(): serverUrl=" + serverUrl);

            Dictionary<string, object> results = null;

            try
            {
                HttpWebRequest request = createHttpRequest(serverUrl, sessionId, method, cmd, parameters);

                using (HttpWebResponse resp = (HttpWebResponse)request.GetResponse())
                {
                    // newSessionId is null when the reply sets no JSESSIONID cookie, so the
                    // sessionId key is still added, holding null.
                    String newSessionId = getSessionIdString(resp);
                    Stream data = resp.GetResponseStream();
                    StreamReader sr = new StreamReader(data);
                    String msg = sr.ReadToEnd();

                    logger.Debug("executeCmd(): Executed cmd " + cmd + " with results:\n" + msg);
                    results = createResults(msg);
                    results.Add("sessionId", newSessionId);
                }
            }
            catch (WebException we)
            {
                // GetResponse also throws WebException for HTTP error statuses, so those land here
                // too, with the exception's message as the result message.
                results = new Dictionary<String, Object>() { { "status", ErrorNum.NETWORK_FAILURE }, { "message", we.Message } };

                logger.Error("executeCmd(): Server failure:" + we.Message);
            }
            catch (XmlException xe)
            {
                // A reply that cannot be parsed as XML maps to UNKNOWN_CONTENT_FAILURE.
                results = new Dictionary<String, Object>() { { "status", ErrorNum.UNKNOWN_CONTENT_FAILURE }, { "message", xe.Message } };
                logger.Error("executeCmd(): Unable to parse response:" + xe.Message);
            }
            catch (Exception e)
            {
                // Any other exception lands here, e.g. a malformed URL from WebRequest.Create or a
                // status element that Int32.Parse rejects. The result gets a fixed message, and
                // the exception text goes only to the log.
                results = new Dictionary<String, Object>() { { "status", ErrorNum.UNKNOWN_FAILURE }, { "message", "Unable to contact the indicated welsaRio server." } };
                logger.Error("executeCmd(): Unable to process results:" + e.Message);
            }

            return results;
        }

        private static HttpWebRequest createHttpRequest(String serverUrl, String sessionId, String method, String cmd, Dictionary<string, object> parameters)
        {
            // For GET the query string is appended to the URL; for POST the same string becomes
            // the form body.
            String queryString = buildQueryString(cmd, parameters);
            String url = serverUrl;
            if (method != POST)
            {
                url = url + "?" + queryString;
            }

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            // The cookie is added before addPostData, because HttpWebRequest no longer accepts
            // header changes once the request stream is open.
            if (sessionId != null)
            {
                request.Headers.Add("cookie", sessionId);
            }

            if (method == POST)
            {
                addPostData(request, queryString);
            }

            return request;
        }

        private static void addPostData(HttpWebRequest req, String postData)
        {
            // The query string is already URL-encoded and therefore pure ASCII, so ASCII encoding
            // loses nothing. ContentLength must equal the number of bytes written.
            var encoding = new System.Text.ASCIIEncoding();
            byte[] postBytes = encoding.GetBytes(postData);
            req.ContentType = "application/x-www-form-urlencoded";
            req.ContentLength = postBytes.Length;

            using (Stream requestStrm = req.GetRequestStream())
            {
                requestStrm.Write(postBytes, 0, postBytes.Length);
            }
        }

        private static String buildQueryString(String cmd, Dictionary<string, object> parameters)
        {
            // CMD always comes first, e.g. cmd "login" with {USER_NAME: "a b"} gives
            // "CMD=login&USER_NAME=a+b", since UrlEncode turns spaces into '+'. Each value is
            // converted to text with ToString.
            String queryString = "CMD=" + HttpUtility.UrlEncode(cmd);

            if (parameters != null)
            {
                ICollection<String> keys = parameters.Keys;

                foreach (String key in keys)
                {
                    queryString = queryString + "&" + HttpUtility.UrlEncode(key) + "=" + HttpUtility.UrlEncode(parameters[key].ToString());
                }
            }

            return queryString;
        }

        public static String getServerUrl(String baseUrl) {
            // After MiscUtil.scrubServerUrl processes the base, the uploader path is appended: a
            // base B becomes B/console/uploader.
            return String.Format(ROOT_URL_FORMAT, MiscUtil.scrubServerUrl(baseUrl));
        }

        public static Dictionary<String, Object> VerifyServerUrl(String baseUrl)
        {
            // ping is sent with no session and no parameters; the returned status shows whether
            // the base URL answers with a reply that can be parsed.
            var results = executeCmd(baseUrl, null, GET, FileUploaderHelper.PING, null);
            return results;
        }

        public static bool UseWbExtract()
        {
            // The comparison ignores case: "TRUE" enables extraction, any other value disables it,
            // and a missing property counts as "true".
            return MiscUtil.GetProperty("wb.extract", "true").ToLower().Equals("true");
        }

        /// <summary>
        /// Returns the server version from the registry or from the server. Note that from the server
        /// it doesn't just take the credentials from the registry, it processes a full-blown login
        /// and logout.
        /// </summary>
        /// <param name="refresh"></param>
        /// <returns></returns>
        public static String GetServerVersion(bool refresh)
        {
            var serverVersion = (String)RegUtil.GetRegistryValue(RegUtil.RV_SERVER_VERSION);
            // refresh forces a round trip even when a cached version exists; an empty or
            // whitespace registry value also forces one.
            if (!refresh && !string.IsNullOrWhiteSpace(serverVersion))
            {
                return serverVersion;
            }

            // Login result would have stored it in the registry but if getting the server version from 
            // the registry returns null there's a problem  with the registry so just keep the serverversion 
            // in a variable.

            var credentialsResults = loginAndLogout();
            object serverVersionValue = null;
            // TryGetValue leaves null when the login failed or the reply had no serverVersion, so
            // callers must handle a null result.
            credentialsResults.TryGetValue("serverVersion", out serverVersionValue);
            serverVersion = (String)serverVersionValue;
            return serverVersion;
        }
    }

    /// <summary>
    /// WebClient that applies one timeout to every request it creates and adds two upload methods
    /// built on the same request factory.
    /// </summary>
    class WebClientWithTimeout : WebClient
    {
        private int timeout;
        public int Timeout
        {
            get
            {
                return timeout;
            }
            set
            {
                timeout = value;
            }
        }

        /// <summary>
        /// These form fields are used only by UploadFileWithParameters; the other upload methods
        /// ignore them.
        /// </summary>
        public NameValueCollection Parameters
        {
            get
            {
                return parameters;
            }
            set
            {
                parameters = value;
            }
        }

        NameValueCollection parameters = new NameValueCollection();

        /// <summary>
        /// Uses a default timeout of 100000 ms.
        /// </summary>
        public WebClientWithTimeout()
            : this(100000)
        {
        }

        public WebClientWithTimeout(int timeout)
            : base()
        {
            this.timeout = timeout;
        }

        /// <summary>
        /// Every request passes through here, including those from WebClient.UploadFile and from
        /// the two custom methods, so the timeout applies to all of them.
        /// </summary>
        protected override WebRequest GetWebRequest(Uri address)
        {
            var result = base.GetWebRequest(address);
            result.Timeout = timeout;
            return result;
        }

        /// <summary>
        /// The body is gzip-compressed and holds a length number and the file name written with
        /// DataSetWriter, followed by the raw file bytes.
        /// </summary>
        public byte[] UploadFileAsStream(string url, string fileName) {
            var webRequest = GetWebRequest(new System.Uri(url));
            webRequest.Method = "POST";
            // Tells the server that the body must be decompressed.
            webRequest.Headers.Add("content-encoding", "gzip");

            using (var requestStream = webRequest.GetRequestStream())
            {
                using (var gzipStream = new System.IO.Compression.GZipStream(requestStream, System.IO.Compression.CompressionMode.Compress))
                {
                    using (var writer = new BinaryWriter(gzipStream))
                    {
                        using (var inFile = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                        {
                            var fileInfo = new FileInfo(fileName);
                            DataSetWriter.WriteNumber(writer, fileInfo.Length);
                            DataSetWriter.WriteString(writer, fileInfo.Name);
                            inFile.CopyTo(gzipStream);
                        }
                    }
                }
            }

            // GetResponse is called only after the nested usings have closed, which completes the
            // gzip trailer and the request body.
            using (var response = webRequest.GetResponse())
            {
                using (var ms = new MemoryStream())
                {
                    response.GetResponseStream().CopyTo(ms);
                    return ms.ToArray();
                }
            }
        }

        /* sample payload:
        ----------------------------34735766692673781536847334880
        Content-Disposition: form-data; name="file"; filename="Class_Week_3_May_29.xlsx"
        Content-Type: text/plain

        <FILE_CONTENT_HERE>
        ----------------------------34735766692673781536847334880
        Content-Disposition: form-data; name="config"

        {"fileSource":"SuccessFactors",...}
        ----------------------------34735766692673781536847334880--
        */

        public byte[] UploadFileWithParameters(string url, string fileName)
        {
            var webRequest = GetWebRequest(new System.Uri(url));
            webRequest.Method = "POST";
            // The boundary is the current tick count in hex. The Content-Type header uses it bare,
            // while the delimiter lines add the leading "--".
            var boundary = "---------------------------" + DateTime.Now.Ticks.ToString("x", System.Globalization.NumberFormatInfo.InvariantInfo);
            webRequest.ContentType = "multipart/form-data; boundary=" + boundary;
            boundary = "--" + boundary;

            using (var requestStream = webRequest.GetRequestStream())
            {
                byte[] newLineAsBytes;
                using (var inFile = System.IO.File.OpenRead(fileName))
                {
                    newLineAsBytes = Encoding.ASCII.GetBytes(boundary + Environment.NewLine);
                    requestStream.Write(newLineAsBytes, 0, newLineAsBytes.Length);

                    // UTF-8 is used here because the file name, sent as passed including its
                    // directory, may contain non-ASCII characters.
                    newLineAsBytes = Encoding.UTF8.GetBytes(string.Format("Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"{2}", "file", fileName, Environment.NewLine));
                    requestStream.Write(newLineAsBytes, 0, newLineAsBytes.Length);
                    // The doubled newline ends the part headers; the file bytes follow unchanged.
                    newLineAsBytes = Encoding.ASCII.GetBytes(string.Format("Content-Type: {0}{1}{1}", "text/plain", Environment.NewLine));
                    requestStream.Write(newLineAsBytes, 0, newLineAsBytes.Length);
                    inFile.CopyTo(requestStream);
                    newLineAsBytes = Encoding.ASCII.GetBytes(Environment.NewLine);
                    requestStream.Write(newLineAsBytes, 0, newLineAsBytes.Length);
                }

                // Each parameter gets its own part: a delimiter, a name header, a blank line and
                // the value encoded as UTF-8.
                foreach (string key in parameters.Keys)
                {
                    newLineAsBytes = Encoding.ASCII.GetBytes(boundary + System.Environment.NewLine);
                    requestStream.Write(newLineAsBytes, 0, newLineAsBytes.Length);

                    newLineAsBytes = Encoding.ASCII.GetBytes(String.Format("Content-Disposition: form-data; name=\"{0}\"{1}{1}", key, Environment.NewLine));
                    requestStream.Write(newLineAsBytes, 0, newLineAsBytes.Length);
                    newLineAsBytes = Encoding.UTF8.GetBytes(parameters[key] + Environment.NewLine);
                    requestStream.Write(newLineAsBytes, 0, newLineAsBytes.Length);
                }

                // The closing delimiter is the boundary followed by "--", with no trailing
                // newline.
                var endBytes = Encoding.ASCII.GetBytes(boundary + "--");
                requestStream.Write(endBytes, 0, endBytes.Length);
            }

            // The response is read only after the request stream has closed, which completes the
            // body.
            using (var response = webRequest.GetResponse())
            {
                using (var responseStream = response.GetResponseStream())
                {
                    using (var ms = new MemoryStream())
                    {
                        responseStream.CopyTo(ms);
                        return ms.ToArray();
                    }
                }
            }
        }
    }
}
