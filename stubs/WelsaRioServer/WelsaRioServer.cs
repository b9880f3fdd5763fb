// Stand-in for the welsaRio server, which cannot be had here. A small HTTP program on 127.0.0.1 that
// answers <base>/console/uploader?CMD= ping, login, verifyCredentials, logout, uploadExcel,
// uploadWbExtract and uploadImportedFile the way the uploader sends them, with the <datapacket> XML
// the uploader reads. It checks the credentials, the session cookie of each upload and the content
// of what is uploaded, stores what it accepts in the upload folder, and answers failures with the
// uploader's ErrorNum codes; an upload it cannot store gets an HTTP 500.
//
// mono WelsaRioServer.exe --port 8090 --user NAME:PASSWORD [--user ...] --uploads DIR
//     [--server-version V] [--autoupload true|false] [--imported-files true|false]
//     [--wbextract-versions "1"] [--max-workbook-size BYTES] [--max-wbextract-size BYTES]
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Xml.Linq;

namespace welsaRio.Stubs
{
    public class WelsaRioServer
    {
        private const int OK = 0;
        private const int LOGIN_FAILURE = 2;
        private const int UPLOADEXCEL_FAILURE = 3;
        private const int UNKNOWN_FAILURE = 5;
        private const uint WBX_MAGIC = 0xBABECAFE;
        private static readonly Encoding LATIN1 = Encoding.GetEncoding(28591);

        private readonly Dictionary<string, string> settings = new Dictionary<string, string>() {
            { "port", "8090" }, { "uploads", "uploads" }, { "server-version", "7.1.0" }, { "autoupload", "true" },
            { "imported-files", "true" }, { "wbextract-versions", "1" }, { "max-workbook-size", "104857600" },
            { "max-wbextract-size", "104857600" } };
        private readonly Dictionary<string, string> users = new Dictionary<string, string>();
        private readonly HashSet<string> sessions = new HashSet<string>();

        public static void Main(string[] args)
        {
            WelsaRioServer server = new WelsaRioServer();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                string name = args[i].TrimStart('-');
                if (name == "user")
                {
                    string[] user = args[i + 1].Split(new char[] { ':' }, 2);
                    server.users[user[0]] = user[1];
                }
                else
                {
                    server.settings[name] = args[i + 1];
                }
            }
            server.Run();
        }

        private void Run()
        {
            HttpListener listener = new HttpListener();
            string prefix = "http://127.0.0.1:" + settings["port"] + "/";
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("Listening on " + prefix);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Handle(context);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        private void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            if (request.Url.AbsolutePath.TrimEnd('/') != "/console/uploader")
            {
                context.Response.StatusCode = 404;
                return;
            }
            byte[] body;
            using (MemoryStream ms = new MemoryStream())
            {
                request.InputStream.CopyTo(ms);
                body = ms.ToArray();
            }
            NameValueCollection parameters = request.QueryString;
            if ((request.ContentType ?? "").StartsWith("application/x-www-form-urlencoded"))
            {
                parameters = HttpUtility.ParseQueryString(Encoding.ASCII.GetString(body));
            }
            string cmd = request.QueryString["CMD"] ?? parameters["CMD"];
            Console.WriteLine(request.HttpMethod + " CMD=" + cmd);

            XElement packet;
            switch (cmd)
            {
                case "ping":
                    packet = Packet(OK, "welsaRio server " + settings["server-version"]);
                    break;
                case "login":
                    packet = Login(context, parameters);
                    break;
                case "verifyCredentials":
                    packet = ValidUser(parameters) ? Packet(OK, "The credentials are valid.") : Packet(LOGIN_FAILURE, "Invalid username or password.");
                    break;
                case "logout":
                    packet = sessions.Remove(Session(request) ?? "") ? Packet(OK, "Logged out.") : Packet(LOGIN_FAILURE, "Not logged in.");
                    break;
                case "uploadExcel":
                case "uploadWbExtract":
                case "uploadImportedFile":
                    packet = !sessions.Contains(Session(request) ?? "") ? Packet(LOGIN_FAILURE, "Not logged in.") : Upload(cmd, request, body);
                    break;
                default:
                    packet = Packet(UNKNOWN_FAILURE, "Unknown command " + cmd + ".");
                    break;
            }
            byte[] answer = Encoding.UTF8.GetBytes(packet.ToString());
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(answer, 0, answer.Length);
        }

        private static XElement Packet(int status, string message)
        {
            return new XElement("datapacket", new XElement("status", status), new XElement("message", message));
        }

        private bool ValidUser(NameValueCollection parameters)
        {
            string password;
            return parameters["USER_NAME"] != null && users.TryGetValue(parameters["USER_NAME"], out password) && password == parameters["PASSWORD"];
        }

        private XElement Login(HttpListenerContext context, NameValueCollection parameters)
        {
            if (!ValidUser(parameters))
            {
                return Packet(LOGIN_FAILURE, "Invalid username or password.");
            }
            string session = Guid.NewGuid().ToString("N");
            sessions.Add(session);
            context.Response.Headers.Add("Set-Cookie", "JSESSIONID=" + session + "; Path=/; HttpOnly");
            XElement packet = Packet(OK, "Logged in.");
            packet.Add(new XElement("wbExtractVersionsSupported", settings["wbextract-versions"]),
                new XElement("autouploadEnabled", settings["autoupload"]),
                new XElement("serverVersion", settings["server-version"]),
                new XElement("maxWbExtractSize", settings["max-wbextract-size"]),
                new XElement("maxWorkbookSize", settings["max-workbook-size"]),
                new XElement("importedFilesSupported", settings["imported-files"]));
            return packet;
        }

        private static string Session(HttpListenerRequest request)
        {
            foreach (string cookie in (request.Headers["Cookie"] ?? "").Split(';'))
            {
                string[] pair = cookie.Trim().Split(new char[] { '=' }, 2);
                if (pair.Length == 2 && pair[0].Equals("JSESSIONID", StringComparison.OrdinalIgnoreCase))
                {
                    return pair[1];
                }
            }
            return null;
        }

        private XElement Upload(string cmd, HttpListenerRequest request, byte[] body)
        {
            if (cmd == "uploadWbExtract")
            {
                return UploadWbExtract(request, body);
            }
            Dictionary<string, Part> parts = ParseMultipart(request.ContentType, body);
            Part file;
            if (!parts.TryGetValue("file", out file) || file.FileName == null)
            {
                return Packet(UPLOADEXCEL_FAILURE, "The request holds no file.");
            }
            string name = file.FileName.Substring(Math.Max(file.FileName.LastIndexOf('/'), file.FileName.LastIndexOf('\\')) + 1);
            if (cmd == "uploadExcel")
            {
                byte[] zip = { 0x50, 0x4B, 0x03, 0x04 };
                byte[] ole = { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 };
                if (!StartsWith(file.Content, zip) && !StartsWith(file.Content, ole))
                {
                    return Packet(UPLOADEXCEL_FAILURE, name + " is not an Excel workbook.");
                }
                Store(name, file.Content);
                return Packet(OK, "The Excel workbook " + name + " has been uploaded.");
            }

            if (settings["imported-files"] != "true")
            {
                return Packet(UPLOADEXCEL_FAILURE, "Imported files are not supported.");
            }
            Part fileType, config;
            if (!parts.TryGetValue("fileType", out fileType) || fileType.Text.Length == 0)
            {
                return Packet(UPLOADEXCEL_FAILURE, "The upload of " + name + " has no file type.");
            }
            if (!parts.TryGetValue("config", out config))
            {
                return Packet(UPLOADEXCEL_FAILURE, "The upload of " + name + " has no configuration.");
            }
            try
            {
                if (!(new JavaScriptSerializer().DeserializeObject(config.Text) is Dictionary<string, object>))
                {
                    throw new ArgumentException("not a JSON object");
                }
            }
            catch (ArgumentException e)
            {
                return Packet(UPLOADEXCEL_FAILURE, "The configuration of " + name + " is not valid JSON: " + e.Message);
            }
            Store(name, file.Content);
            Store(name + ".config.json", Encoding.UTF8.GetBytes(config.Text));
            return Packet(OK, "The " + fileType.Text + " file " + name + " has been uploaded.");
        }

        /// <summary>
        /// The body is gzip of: the file's length (8 bytes), its name (byte count and character
        /// count, 4 bytes each, then UTF-8), then the extract, which starts with its magic number;
        /// all numbers big-endian.
        /// </summary>
        private XElement UploadWbExtract(HttpListenerRequest request, byte[] body)
        {
            string name;
            byte[] content;
            try
            {
                Stream input = new MemoryStream(body);
                if ((request.Headers["Content-Encoding"] ?? "").Contains("gzip"))
                {
                    input = new GZipStream(input, CompressionMode.Decompress);
                }
                BinaryReader reader = new BinaryReader(input);
                long length = BitConverter.ToInt64(BigEndian(reader.ReadBytes(8)), 0);
                int nameBytes = BitConverter.ToInt32(BigEndian(reader.ReadBytes(4)), 0);
                reader.ReadBytes(4);
                name = Encoding.UTF8.GetString(reader.ReadBytes(nameBytes));
                MemoryStream rest = new MemoryStream();
                input.CopyTo(rest);
                content = rest.ToArray();
                if (content.Length != length || content.Length < 4 || BitConverter.ToUInt32(BigEndian(content.Take(4).ToArray()), 0) != WBX_MAGIC)
                {
                    return Packet(UPLOADEXCEL_FAILURE, name + " is not a workbook extract.");
                }
            }
            catch (Exception e)
            {
                return Packet(UPLOADEXCEL_FAILURE, "The workbook extract could not be read: " + e.Message);
            }
            Store(Path.GetFileName(name), content);
            return Packet(OK, "The workbook extract " + name + " has been uploaded.");
        }

        private void Store(string name, byte[] content)
        {
            Directory.CreateDirectory(settings["uploads"]);
            File.WriteAllBytes(Path.Combine(settings["uploads"], name), content);
        }

        private static byte[] BigEndian(byte[] bytes)
        {
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            return bytes;
        }

        private static bool StartsWith(byte[] content, byte[] prefix)
        {
            return content.Length >= prefix.Length && content.Take(prefix.Length).SequenceEqual(prefix);
        }

        private class Part
        {
            public string FileName;
            public byte[] Content;
            public string Text { get { return Encoding.UTF8.GetString(Content).Trim(); } }
        }

        /// <summary>
        /// Reads multipart/form-data whose lines end in CRLF or, as the uploader's text upload
        /// writes them, in the platform's newline.
        /// </summary>
        private static Dictionary<string, Part> ParseMultipart(string contentType, byte[] body)
        {
            Dictionary<string, Part> parts = new Dictionary<string, Part>();
            int at = (contentType ?? "").IndexOf("boundary=");
            if (at < 0)
            {
                return parts;
            }
            string boundary = "--" + contentType.Substring(at + "boundary=".Length).Trim('"');
            string text = LATIN1.GetString(body);
            foreach (string section in text.Split(new string[] { boundary }, StringSplitOptions.None).Skip(1))
            {
                if (section.StartsWith("--"))
                {
                    break;
                }
                string raw = section.StartsWith("\r\n") ? section.Substring(2) : section.TrimStart('\n');
                int headerEnd = raw.IndexOf("\r\n\r\n");
                int separator = 4;
                if (headerEnd < 0 || (raw.IndexOf("\n\n") >= 0 && raw.IndexOf("\n\n") < headerEnd))
                {
                    headerEnd = raw.IndexOf("\n\n");
                    separator = 2;
                }
                if (headerEnd < 0)
                {
                    continue;
                }
                string headers = raw.Substring(0, headerEnd);
                string content = raw.Substring(headerEnd + separator);
                content = content.EndsWith("\r\n") ? content.Substring(0, content.Length - 2) : content.EndsWith("\n") ? content.Substring(0, content.Length - 1) : content;
                string name = HeaderParameter(headers, "name");
                if (name != null)
                {
                    string fileName = HeaderParameter(headers, "filename");
                    parts[name] = new Part() { FileName = fileName == null ? null : Encoding.UTF8.GetString(LATIN1.GetBytes(fileName)), Content = LATIN1.GetBytes(content) };
                }
            }
            return parts;
        }

        private static string HeaderParameter(string headers, string parameter)
        {
            System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(headers, "[; ]" + parameter + "=\"([^\"]*)\"");
            return match.Success ? match.Groups[1].Value : null;
        }
    }
}
