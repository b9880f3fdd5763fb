/*
 * Runs cmduploader.exe through TestEnvironment against a ServerStandIn started per test, with the
 * URL and credentials saved by TestEnvironment.SaveSettings, and then checks both the status file
 * the program writes and what lands in the server's upload folder. Upload is the shared path for
 * this: it starts the program with the file, a status file path and the file type, reads the
 * status back and ties it to the exit code. The options given to ServerStandIn's constructor, such
 * as an empty wbextract-versions or a small max-workbook-size, pick which uploader branch a test
 * reaches. One test calls FileUploaderHelper.uploadFile directly against a bare HttpListener, and
 * the last checks JSON number output under a German culture.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using welsaRio.uploader;
using welsaRio.Util;
using Xunit;

namespace welsaRio.Tests
{
    /// <summary>
    /// cmduploader.exe as the scheduled task's action runs it, against the server stand-in, with
    /// the URL and credentials saved as the settings screen saves them.
    /// </summary>
    public class CmdUploaderTests
    {
        /// <summary>
        /// Each test gets its own folder for its workbooks and status files, because xUnit builds a
        /// new instance of the class for every test.
        /// </summary>
        private readonly string folder;

        public CmdUploaderTests()
        {
            TestEnvironment.Init();
            folder = TestEnvironment.NewFolder("cmduploader");
        }

        /// <summary>
        /// Runs cmduploader and returns its status file; the exit code is the status's low byte.
        /// </summary>
        private IDictionary<string, string> Upload(string file, string fileType)
        {
            // The status file sits in the test folder and is named after the uploaded file, so
            // sales.xlsx gives sales.xlsx.status; since only Path.GetFileName is used, a file that
            // does not exist still gets a status path.
            string statusFile = Path.Combine(folder, Path.GetFileName(file) + ".status");
            string output;
            int exitCode = TestEnvironment.Run("cmduploader.exe", out output, null, file, statusFile, fileType);
            IDictionary<string, string> status = MiscUtil.ReadDictionaryFile(statusFile);
            // Masking keeps the check true for statuses above 255, where only the low byte reaches
            // the exit code: 300 & 0xFF is 44. The program's output is the assertion message, so a
            // failing run shows what it printed.
            Assert.True((Int32.Parse(status["status"]) & 0xFF) == exitCode, output);
            return status;
        }

        [Fact]
        public void WorkbookUploadEndsWithStatusZero()
        {
            // With wbextract-versions empty, the workbook must go up as the .xlsx itself and be
            // stored byte for byte; the next test keeps the default and expects an extract
            // instead.
            using (ServerStandIn server = new ServerStandIn("--wbextract-versions", ""))
            {
                TestEnvironment.SaveSettings(server.Url, ServerStandIn.USER, ServerStandIn.PASSWORD);
                string book = ImmediateUploadTests.MakeWorkbook(folder, "sales.xlsx");

                IDictionary<string, string> status = Upload(book, "excel");

                Assert.Equal("0", status["status"]);
                Assert.Equal("The Excel workbook sales.xlsx has been uploaded.", status["message"]);
                Assert.Equal(File.ReadAllBytes(book), File.ReadAllBytes(server.Uploaded("sales.xlsx")));
            }
        }

        [Fact]
        public void WorkbookGoesUpAsAnExtractWhenTheServerTakesThem()
        {
            using (ServerStandIn server = new ServerStandIn())
            {
                TestEnvironment.SaveSettings(server.Url, ServerStandIn.USER, ServerStandIn.PASSWORD);
                string book = ImmediateUploadTests.MakeWorkbook(folder, "extract.xlsx");

                IDictionary<string, string> status = Upload(book, "excel");

                Assert.Equal("0", status["status"]);
                // The extract is stored under MiscUtil.NormalizeName of the workbook path plus
                // ".wbx". It must begin with the extract magic number, and no plain .xlsx copy may
                // be stored beside it.
                string extract = server.Uploaded(MiscUtil.NormalizeName(book) + ".wbx");
                Assert.Equal(new byte[] { 0xBA, 0xBE, 0xCA, 0xFE }, File.ReadAllBytes(extract).Take(4));
                Assert.False(File.Exists(server.Uploaded("extract.xlsx")));
            }
        }

        [Fact]
        public void TextFileGoesUpWithItsConfigAsJson()
        {
            using (ServerStandIn server = new ServerStandIn())
            {
                TestEnvironment.SaveSettings(server.Url, ServerStandIn.USER, ServerStandIn.PASSWORD);
                // The GUID makes the file name unique to this run, and with it the config path
                // that MiscUtil.GetFullConfigFileName derives from the file; the finally block
                // below deletes that config file whatever the outcome.
                string text = Path.Combine(folder, "people-" + Guid.NewGuid().ToString("N") + ".csv");
                File.WriteAllText(text, "name;age\nann;31\n");
                string configFile = MiscUtil.GetFullConfigFileName(text);
                // The config includes a nested list of column dictionaries, so the asserts below
                // can check that the uploaded JSON keeps both flat values and nesting in compact
                // form, with no spaces after colons or commas.
                DictionaryUtil.SerializeToFile(new Dictionary<string, object>() {
                    { "splitType", "delimited" }, { "delimiter", ";" }, { "fileType", "text" },
                    { "columns", new List<Dictionary<string, object>>() { new Dictionary<string, object>() { { "columnName", "name" }, { "dataType", "String" } } } } },
                    configFile);
                try
                {
                    IDictionary<string, string> status = Upload(text, "text");

                    Assert.Equal("0", status["status"]);
                    // The text file is stored under its own name, and its config is stored beside
                    // it under the same name with ".config.json" appended.
                    Assert.Equal(File.ReadAllText(text), File.ReadAllText(server.Uploaded(Path.GetFileName(text))));
                    string json = File.ReadAllText(server.Uploaded(Path.GetFileName(text) + ".config.json"));
                    Assert.Contains("\"delimiter\":\";\"", json);
                    Assert.Contains("\"columns\":[{\"columnName\":\"name\",\"dataType\":\"String\"}]", json);
                }
                finally
                {
                    File.Delete(configFile);
                }
            }
        }

        [Fact]
        public void CredentialAndFileFailuresAreReported()
        {
            using (ServerStandIn server = new ServerStandIn())
            {
                string book = ImmediateUploadTests.MakeWorkbook(folder, "book.xlsx");
                // The order matters. A wrong password must fail at login with LOGIN_FAILURE and
                // the server's message. Only after that are valid credentials saved, so the next
                // failure can come from the file alone.
                TestEnvironment.SaveSettings(server.Url, ServerStandIn.USER, "wrong");
                IDictionary<string, string> status = Upload(book, "excel");
                Assert.Equal(((int)ErrorNum.LOGIN_FAILURE).ToString(), status["status"]);
                Assert.Equal("Invalid username or password.", status["message"]);

                TestEnvironment.SaveSettings(server.Url, ServerStandIn.USER, ServerStandIn.PASSWORD);
                // missing.xlsx is never created, so the program must report
                // FILE_NOT_ACCESSIBLE_FAILURE and store nothing. The upload folder may not exist
                // at all, which is why Directory.Exists guards the check.
                status = Upload(Path.Combine(folder, "missing.xlsx"), "excel");
                Assert.Equal(((int)ErrorNum.FILE_NOT_ACCESSIBLE_FAILURE).ToString(), status["status"]);
                Assert.Empty(Directory.Exists(server.UploadDir) ? Directory.GetFiles(server.UploadDir) : new string[0]);
            }
        }

        [Fact]
        public void ServerLimitsAreReported()
        {
            // One workbook is made and reused against three servers, each changing a single limit.
            string book = ImmediateUploadTests.MakeWorkbook(folder, "big.xlsx");
            // With extracts off and a 1024-byte workbook limit, the status must be 40, and the
            // message must give both the file's size and the limit in MiscUtil.toMB's format.
            using (ServerStandIn server = new ServerStandIn("--wbextract-versions", "", "--max-workbook-size", "1024"))
            {
                TestEnvironment.SaveSettings(server.Url, ServerStandIn.USER, ServerStandIn.PASSWORD);
                IDictionary<string, string> status = Upload(book, "excel");
                Assert.Equal("40", status["status"]);
                Assert.Contains(MiscUtil.toMB(new FileInfo(book).Length), status["message"]);
                Assert.Contains(MiscUtil.toMB(1024), status["message"]);
            }
            using (ServerStandIn server = new ServerStandIn("--autoupload", "false"))
            {
                TestEnvironment.SaveSettings(server.Url, ServerStandIn.USER, ServerStandIn.PASSWORD);
                Assert.Equal("30", Upload(book, "excel")["status"]);
            }
            // With imported files refused, a text upload must end with UNKNOWN_CONTENT_FAILURE.
            using (ServerStandIn server = new ServerStandIn("--imported-files", "false"))
            {
                TestEnvironment.SaveSettings(server.Url, ServerStandIn.USER, ServerStandIn.PASSWORD);
                string text = Path.Combine(folder, "rows.txt");
                File.WriteAllText(text, "a\n");
                Assert.Equal(((int)ErrorNum.UNKNOWN_CONTENT_FAILURE).ToString(), Upload(text, "text")["status"]);
            }
        }

        [Fact]
        public void FailingUploadGivesUploadFailure()
        {
            using (ServerStandIn server = new ServerStandIn("--wbextract-versions", ""))
            {
                // The server cannot store the upload where its upload folder should be: HTTP 500.
                File.WriteAllText(server.UploadDir, "not a folder");
                TestEnvironment.SaveSettings(server.Url, ServerStandIn.USER, ServerStandIn.PASSWORD);
                string book = ImmediateUploadTests.MakeWorkbook(folder, "refused.xlsx");

                IDictionary<string, string> status = Upload(book, "excel");

                // A server error must end as UPLOAD_FAILURE, and the message must be ErrorUtil's
                // text for that code.
                Assert.Equal(((int)ErrorNum.UPLOAD_FAILURE).ToString(), status["status"]);
                Assert.Equal(ErrorUtil.GetRunResultMessage((int)ErrorNum.UPLOAD_FAILURE), status["message"]);
            }

            // An answer that is not the server's XML, such as a proxy's page, fails the upload too.
            string url = "http://127.0.0.1:" + TestEnvironment.FreePort() + "/";
            // This listener serves exactly one request and answers it with a plain-text page that
            // holds no datapacket XML. It runs on a background thread so that it cannot keep the
            // test process alive.
            HttpListener proxy = new HttpListener();
            proxy.Prefixes.Add(url);
            proxy.Start();
            try
            {
                new Thread(() =>
                {
                    HttpListenerContext context = proxy.GetContext();
                    byte[] page = Encoding.ASCII.GetBytes("Service temporarily unavailable");
                    context.Response.OutputStream.Write(page, 0, page.Length);
                    context.Response.Close();
                }) { IsBackground = true }.Start();
                TestEnvironment.SaveSettings(url, ServerStandIn.USER, ServerStandIn.PASSWORD);

                // uploadFile is called directly with a JSESSIONID cookie, so the single request
                // the listener serves is the upload itself.
                Dictionary<string, object> results = FileUploaderHelper.uploadFile("JSESSIONID=1", ImmediateUploadTests.MakeWorkbook(folder, "proxied.xlsx"));

                // Assert.Equal compares these as objects here, so the test passes only if
                // results["status"] holds the ErrorNum value itself and not its int.
                Assert.Equal(ErrorNum.UPLOAD_FAILURE, results["status"]);
            }
            finally
            {
                // Closing in finally frees the port even when the assertion fails.
                proxy.Close();
            }
        }

        [Fact]
        public void ConfigNumbersAreJsonWhateverTheCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // de-DE writes 0.5 as "0,5" by default, so the expected text holds only if
            // dictionaryToJSON formats numbers without regard to culture. The previous culture is
            // restored in finally, because the thread goes on to run other tests.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal("{\"ratio\":0.5}", JSONUtil.dictionaryToJSON(new Dictionary<string, object>() { { "ratio", 0.5 } }));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
