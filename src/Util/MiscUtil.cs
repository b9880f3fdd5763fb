/*
 * Static helpers for the uploader. They build command lines for cmduploader, set up file dialogs,
 * read and write key=value property files, locate status and config files, and inspect the
 * installed Office and ACE setup. The Office helpers chain together: the excel.exe path comes from
 * its App Paths registry entry, the file's header gives its bitness, that bitness picks the 32- or
 * 64-bit registry view of SOFTWARE\Microsoft\Office, and the known version subkeys there are
 * matched against the exe path or searched for ACE engine settings. Several path helpers resolve
 * against the current working directory, so their results depend on it.
 */
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using log4net;
using System.Security.Cryptography;

namespace welsaRio.Util
{
    public static class MiscUtil
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(MiscUtil));
        /// <summary>
        /// A relative path, so GetProperty resolves it against the current working directory on
        /// each call.
        /// </summary>
        public static String PROPERTIES_FILE = "config/uploader.properties";

        /// <summary>
        /// Loads log4net settings from config\logconfig.xml next to the executing assembly, not the
        /// working directory. If that file is absent, nothing is configured and the call has no
        /// effect.
        /// </summary>
        public static void configureLogger()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            String filepath = assembly.Location;
            String directory = Path.GetDirectoryName(filepath);
           
            String configDir = Path.Combine(directory, "config");
            String logConfigName = Path.Combine(configDir, "logconfig.xml");

            if (File.Exists(logConfigName)) {
                log4net.Config.XmlConfigurator.Configure(new FileInfo(logConfigName));
            }
        }

        /// <summary>
        /// Builds a command line for cmduploader.exe in the current directory. The status file
        /// argument is added only when a file name is also given, so the arguments never shift
        /// position. E.g. ("a.xlsx", "s.status") gives &lt;cwd&gt;\cmduploader.exe "a.xlsx"
        /// "s.status"; the exe path itself is not quoted.
        /// </summary>
        public static String GetUploaderCmdString(String fileName = null, String statusFileName = null)
        {
            String fullFileName = Directory.GetCurrentDirectory() + "\\cmduploader.exe";
            if (fileName != null && fileName.Length > 0)
            {
                fullFileName = fullFileName + " \"" + fileName + "\"";
                if (statusFileName != null && statusFileName.Length > 0)
                {
                    fullFileName = fullFileName + " \"" + statusFileName + "\"";
                }
            }
            return fullFileName;
        }

        /// <summary>
        /// Unlike GetUploaderCmdString, the script path and every argument are quoted and all four
        /// arguments are always present. The script receives the exe path first, then the file
        /// name, the status file and the file type.
        /// </summary>
        public static String GetWScriptCmdString(String fileName, String statusFileName, String fileType = "excel")
        {
            String fullFileName = "\"" + Directory.GetCurrentDirectory() + "\\cmduploader.vbs\"";

            String binaryFileName = Directory.GetCurrentDirectory() + "\\cmduploader.exe";

            fullFileName = fullFileName + " \"" + binaryFileName + "\"";
            fullFileName = fullFileName + " \"" + fileName + "\"";
            fullFileName = fullFileName + " \"" + statusFileName + "\"";
            fullFileName = fullFileName + " \"" + fileType + "\"";
            return fullFileName;
        }

        public static String getLastDirectory() 
        {
            // GetRegistryValue returns null both when nothing was stored and when the registry is
            // inaccessible; either way C:\ is used.
            String tmpDir = (String) RegUtil.GetRegistryValue(RegUtil.RV_LAST_DIRECTORY);
            if (tmpDir == null) {
                tmpDir = @"C:\";
            }
            return tmpDir;
        }

        /// <summary>
        /// Only "excel" and "text" set a filter; any other type leaves the dialog's existing
        /// filter. A given file name also sets the start folder to that file's folder; otherwise
        /// the remembered last directory is used.
        /// </summary>
        public static void initializeFileDialog(FileDialog fileDialog, String fileType = "excel", String fileName = null)
        {
            if (fileType == "excel")
            {
                fileDialog.Filter = "Excel Files (*.xls, *.xlsx)|*.xls;*.xlsx";
            }
            else if (fileType == "text") {
                fileDialog.Filter = "Comma-Separated Values Files (*.csv)|*.csv|Text Files (*.txt)|*.txt|All Files (*.*)|*.*";
            }
            
            // RestoreDirectory makes the dialog put back the process's current directory after it
            // closes, which the cmduploader and status paths here depend on.
            fileDialog.RestoreDirectory = true;
            if (fileName != null)
            {
                fileDialog.FileName = fileName;
                fileDialog.InitialDirectory = Path.GetDirectoryName(fileName);
            }
            else
            {
                fileDialog.InitialDirectory = getLastDirectory();
            }
        }

        /// <summary>
        /// Shows a modal open dialog and returns the chosen path trimmed, or null if the user
        /// cancels. A dialog passed in is reconfigured and reused; without one a new dialog is
        /// created.
        /// </summary>
        public static string getFilePath(String fileType = "excel", OpenFileDialog fileDialog = null)
        {
            if (fileDialog == null)
            {
                fileDialog = new OpenFileDialog();
            }

            initializeFileDialog(fileDialog, fileType);
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                return fileDialog.FileName.Trim();
            }

            return null;
        }

        public static String scrubServerUrl(String baseUrl)
        {
            baseUrl = baseUrl.Replace(@"\", "/");
            if (!baseUrl.StartsWith("http")) {
                baseUrl = "https://" + baseUrl;
            }

            Uri uri = new Uri(baseUrl);
            String uriStr = StringUtil.Replace(uri.AbsoluteUri, "/?$", String.Empty);
            return uriStr;
        }

        /// <summary>
        /// Returns null when scrubServerUrl can parse the URL, otherwise the UriFormatException
        /// message for display. Other exception types are not caught.
        /// </summary>
        public static String validateUrl(String urlStr)
        {
            String msg = null;
            try
            {
                scrubServerUrl(urlStr);
            }
            catch (UriFormatException e)
            {
                msg = e.Message;
            }

            return msg;
        }

        /// <summary>
        /// An extension method that writes key:value pairs joined by ", " for logging, with values
        /// of keys in fieldsToMask replaced by asterisks. E.g. {user:u1, ep:x} with mask ["ep"]
        /// gives user:u1, ep:*********. A null value appends nothing after the colon.
        /// </summary>
        public static String ToMapString(this Dictionary<String, Object> d, string[] fieldsToMask = null)
        {
            StringBuilder sb = new StringBuilder();
            // A null mask becomes an empty list, so Contains below never runs on null.
            List<String> dfields = new List<String>(fieldsToMask == null ? new String[0] : fieldsToMask);
            foreach (KeyValuePair<String, Object> kvp in d)
            {
                if (sb.Length > 0)
                {
                    sb.Append(", ");
                }
                
                String key = kvp.Key;
                sb.Append(key).Append(":");
                if (dfields.Contains(key))
                {
                    sb.Append("*********");
                }
                else
                {
                    sb.Append(kvp.Value);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Parses a simple properties file. Blank lines, lines starting with # and lines without =
        /// are skipped, and only the first = splits, so values may contain =. Keys and values are
        /// trimmed, one pair of matching outer quotes is stripped, and a repeated key overwrites
        /// the earlier one. E.g. name = "a=b" yields name -&gt; a=b.
        /// </summary>
        public static IDictionary<String, String> ReadDictionaryFile(String fileName)
        {
            Dictionary<String, String> d = new Dictionary<String, String>();
            String[] lines = File.ReadAllLines(fileName);
            for (int i = 0; i < lines.Length; i++)
            {
                String line = lines[i];
                if (String.IsNullOrEmpty(line)) continue;
                // The # test runs before any trimming, so only a # in the first column marks a
                // comment; an indented # line is parsed like any other.
                if (line.StartsWith("#")) continue;
                String[] kvp = line.Split(new char[] { '=' }, 2);
                if (kvp.Length < 2) continue;
                String key = kvp[0].Trim();
                String value = kvp[1].Trim();
                if ((value.StartsWith("\"") && value.EndsWith("\"")) || (value.StartsWith("'") && value.EndsWith("'")))
                {
                    value = value.Substring(1, value.Length - 2);
                }
                
                d[key] = value;
            }
            return d;
        }

        /// <summary>
        /// Writes one key=value line per entry, overwriting the file. Values go through Normalize
        /// so each entry stays on one line, and a null value is written as the literal marker
        /// 0x0000.
        /// </summary>
        public static void WriteDictionaryFile(String fileName, Dictionary<String, Object> dictionary)
        {
            using (StreamWriter fileWriter = new StreamWriter(fileName)) {
                foreach (KeyValuePair<String, Object> kvp in dictionary)
                {
                    fileWriter.WriteLine(kvp.Key + "=" + Normalize((kvp.Value != null ? kvp.Value.ToString() : null)));
                }
            }
        }

        /// <summary>
        /// Escapes CR and LF as the two-character sequences \r and \n, and marks null as "0x0000".
        /// Denormalize reverses both.
        /// </summary>
        private static String Normalize(String value)
        {
           if (value == null){
              return "0x0000";
           }
           return value.Replace("\r", "\\r").Replace("\n", "\\n");
        }

        private static String Denormalize(String value)
        {
           if ("0x0000".Equals(value)) {
              return null;
           }
           return value.Replace("\\r", "\r").Replace("\\n", "\n");
        }

        /// <summary>
        /// Lists the registered OLE DB providers and keeps those whose name starts with
        /// Microsoft.ACE.OLEDB. Sorting and then reversing puts the highest name first, e.g.
        /// Microsoft.ACE.OLEDB.16.0 is chosen over Microsoft.ACE.OLEDB.12.0. Returns null when none
        /// is registered.
        /// </summary>
        public static String FindACEProvider()
        {
            ArrayList drivers = new ArrayList();
            OleDbEnumerator enumerator = new OleDbEnumerator();
            DataTable oleDBTable = enumerator.GetElements();
            foreach (DataRow r in oleDBTable.Rows)
            {
                String val = (String)r["SOURCES_NAME"];
                if (val.StartsWith("Microsoft.ACE.OLEDB"))
                {
                    drivers.Add(val);
                }
            }

            drivers.Sort();
            drivers.Reverse();
            if (drivers.Count > 0)
            {
                return (String)drivers[0];
            }
            else
            {
               return null;
            }
        }

      /// <summary>
      /// Tries to open a connection with the given provider and reports whether it opened. Only
      /// InvalidOperationException and OleDbException are mapped to false; other exceptions
      /// propagate. The using block disposes the connection on every path.
      /// </summary>
      public static bool TestACEProvider(String provider)
        {
            String connString = "Provider=" + provider + ";Data Source=file.xlsx;Extended Properties='Excel 12.0 Xml;HDR=YES;READONLY=TRUE'";
            using (OleDbConnection conn = new OleDbConnection(connString))
            {
                try
                {
                    conn.Open();
                    conn.Close();
                }
                catch (InvalidOperationException) {
                    return false;
                }
                catch (OleDbException) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// With no name given, it first finds the preferred ACE provider. It returns the
        /// SOURCES_DESCRIPTION of the row whose name matches exactly, or null if there is no
        /// provider or no matching row.
        /// </summary>
        public static String FindACEProviderDescription(String name = null)
        {

            if (name == null)
            {
                name = FindACEProvider();
            }

            if (name == null)
            {
                return null;
            }
            else
            {
                OleDbEnumerator enumerator = new OleDbEnumerator();
                DataTable oleDBTable = enumerator.GetElements();
                foreach (DataRow r in oleDBTable.Rows)
                {
                    String val = (String)r["SOURCES_NAME"];
                    if (val.Equals(name))
                    {
                        return (String)r["SOURCES_DESCRIPTION"];
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Flattens a path into one file name by replacing the directory and volume separators,
        /// e.g. on Windows C:\data\a.xlsx becomes C__data_a.xlsx.
        /// </summary>
        public static String NormalizeName(String name)
        {
            if (name == null) return null;
            return name.Replace(Path.DirectorySeparatorChar, '_').Replace(Path.VolumeSeparatorChar, '_');
        }

        public static String GetStatusFileName(String name)
        {
            if (name == null) return null;
            return NormalizeName(name) + ".status";
        }

        /// <summary>
        /// Directory.CreateDirectory returns the existing directory without error, so this is
        /// called freely on every status lookup.
        /// </summary>
        public static DirectoryInfo getStatusDir()
        {
            String dir = Path.Combine(Directory.GetCurrentDirectory(), "status");
            return Directory.CreateDirectory(dir);
        }

        /// <summary>
        /// The folder is created under CommonApplicationData if missing, so it is shared by all
        /// users of the machine.
        /// </summary>
        public static DirectoryInfo GetCommonApplicationDataDir()
        {
            String commonApplicationData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            String catchallDir = Path.Combine(commonApplicationData, "welsaRio", "welsaRio Auto Uploader");
            return Directory.CreateDirectory(catchallDir);
        }

        /// <summary>
        /// The config name uses only the bare file name plus .config, so two workbooks with the
        /// same name in different folders share one config file.
        /// </summary>
        public static String GetFullConfigFileName(String fileName)
        {
            DirectoryInfo configDir = GetCommonApplicationDataDir();
            return Path.Combine(configDir.FullName, Path.GetFileName(fileName) + ".config");
        }

        /// <summary>
        /// E.g. C:\data\a.xlsx maps to &lt;cwd&gt;\status\C__data_a.xlsx.status.
        /// </summary>
        public static String GetFullStatusFileName(String name)
        {
            DirectoryInfo dir = getStatusDir();
            return Path.Combine(dir.FullName, GetStatusFileName(name));
        }

        public static void DeleteStatusFile(String name)
        {
            String fileName = GetFullStatusFileName(name);
            // File.Delete does not throw when the file is missing, and getStatusDir has already
            // created the folder.
            File.Delete(fileName);
        }

        /// <summary>
        /// Prefers TEMP, then TMP, treating values that are unset or only whitespace as missing.
        /// The returned value is trimmed.
        /// </summary>
        public static String GetTempDirectory()
        {
            String dir = Environment.GetEnvironmentVariable("TEMP");
            if (dir == null || (dir = dir.Trim()).Length == 0)
            {
                dir = Environment.GetEnvironmentVariable("TMP");
                if (dir == null || (dir = dir.Trim()).Length == 0)
                {
                    // fall back to a "temp" folder in the current directory, creating it if needed
                    dir = Path.Combine(Environment.CurrentDirectory, "temp");
                    if (!Directory.Exists(dir))
                    {
                        Directory.CreateDirectory(dir);
                    }
                }
            }

            return dir;
        }

        /// <summary>
        /// Rereads the properties file on every call, so edits take effect without a restart. A
        /// missing file or a missing key yields defaultValue.
        /// </summary>
        public static String GetProperty(String propertyName, String defaultValue = null)
        {
            if (File.Exists(PROPERTIES_FILE))
            {
                IDictionary<String, String> p = ReadDictionaryFile(PROPERTIES_FILE);
                if (!p.ContainsKey(propertyName))
                {
                    return defaultValue;
                }
                else
                {
                    return p[propertyName];
                }
            }
            return defaultValue;
        }


        /// <summary>
        /// The values match the machine field of a PE file header. GetCompiledMachineType casts
        /// that field to this enum and returns its name, so a value not listed comes back as its
        /// decimal number in text.
        /// </summary>
        public enum MachineType {
            Unknown = 0x0,
            x86 = 0x014c,
            i64 = 0x0200,
            x64 = 0x8664,
        }

        /// <summary>
        /// Returns -1 when excel.exe is not registered. Otherwise it returns 64 for x64 or i64
        /// images and 32 for everything else, including Unknown and machine types not listed.
        /// </summary>
        private static int GetOfficeBitness()
        {
            string exeFile = GetCurrentExcelExePath();
            if (exeFile == null)
            {
                return -1;
            }

            String machineType = GetCompiledMachineType(exeFile);
            switch (machineType) {
                case "i64":
                case "x64":
                    return 64;
                default:
                    return 32;
            }
        }

        private static int GetProcessBitness()
        {
            return Environment.Is64BitProcess ? 64 : 32;
        }

        /// <summary>
        /// Maps the version subkey names under SOFTWARE\Microsoft\Office to display names.
        /// GetInstalledOfficeVersions considers only the versions listed here.
        /// </summary>
        private static Dictionary<String, String> MICROSOFT_OFFICE_VERSIONS = new Dictionary<String, String> {
            {"7.0", "Office 97"},
            {"8.0", "Office 98"},
            {"9.0", "Office 2000"},
            {"10.0", "Office XP"},
            {"11.0", "Office 2003"},
            {"12.0", "Office 2007"},
            {"14.0", "Office 2010"},
            {"15.0", "Office 2013"},
            {"16.0", "Office 2016"},
        };
        
        /// <summary>
        /// Returns null when excel.exe is not registered. Otherwise it returns the exe path and
        /// folder, 32 or 64 as read from the file header, and the matched version number and
        /// display name, both null when no version matches.
        /// </summary>
        public static Dictionary<String, Object> GetMicrosoftOfficeInfo()
        {
            string exeFile = GetCurrentExcelExePath();
            if (exeFile == null)
            {
                return null;
            }

            FileInfo fi = new FileInfo(exeFile);
            Dictionary<string, Object> d = new Dictionary<string, object>();
            d.Add("excelExe", exeFile);
            d.Add("exeDir", fi.DirectoryName);
            
            String machineType = GetCompiledMachineType(exeFile);
            int bitness;
            switch (machineType) {
                case "i64":
                case "x64":
                   bitness = 64;
                   break;
                default:
                   bitness = 32;
                   break;
            }
            d.Add("bitness", bitness);

            String currentVersion = GetCurrentOfficeVersion();
            d.Add("currentVersion", currentVersion);
            if (currentVersion != null)
            {
                // currentVersion can only be a key of MICROSOFT_OFFICE_VERSIONS, because
                // GetInstalledOfficeVersions keeps only those keys, so this lookup finds it.
                d.Add("currentVersionStr", MICROSOFT_OFFICE_VERSIONS[currentVersion]);
            }
            else
            {
                d.Add("currentVersionStr", null);
            }
            return d;
        }

        /// <summary>
        /// Reads the default (unnamed) value of the excel.exe App Paths entry in HKLM; returns null
        /// when the key is absent.
        /// </summary>
        private static String GetCurrentExcelExePath()
        {
            String path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\excel.exe";
            using (RegistryKey pathKey = Registry.LocalMachine.OpenSubKey(path))
            {
                if (pathKey == null)
                {
                    return null;
                }

                return (String)pathKey.GetValue("");
            }
        }

        public static String GetCompiledMachineType(String fileName)
        {
            // Reads the first 4096 bytes of the file into a buffer and takes the header fields
            // from there.
            byte[] data = new byte[4096];
            using (Stream s = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                s.Read(data, 0, 4096);
            }
            
            // dos header is 64 bytes, last element, long (4 bytes) is the address of the PE header
            int PE_HEADER_ADDR = BitConverter.ToInt32(data, 0x3C);
            // The PE signature takes 4 bytes at the header offset, so the 16-bit machine field
            // starts at offset + 4.
            int machineUint = BitConverter.ToUInt16(data, PE_HEADER_ADDR + 4);
            return ((MachineType) machineUint).ToString();
        }

        /// <summary>
        /// Returns null when the Office root key is missing for this bitness. Otherwise it returns
        /// the subkeys that are known version numbers, highest first, e.g. subkeys 12.0, 16.0 and
        /// Common give [16.0, 12.0].
        /// </summary>
        private static List<String> GetInstalledOfficeVersions(int bitness)
        {
            RegistryKey officeRoot = GetOfficeRoot(bitness);
            if (officeRoot == null)
            {
                return null;
            }

            List<String> versionsAvail =
                new List<String>(officeRoot.GetSubKeyNames());
            List<String> versionsToSearch =
                new List<String>(MICROSOFT_OFFICE_VERSIONS.Keys);
            List<String> versionsToUse =
                new List<String>();
            foreach (String v in versionsToSearch)
            {
                if (versionsAvail.Contains(v))
                {
                    versionsToUse.Add(v);
                }
            }

            // The versions are parsed as numbers so that 16.0 sorts above 9.0; a plain string sort
            // would put 9.0 first.
            versionsToUse.Sort(delegate(String s1, String s2) // descending sort by number
               {
                   return Single.Parse(s2).CompareTo(Single.Parse(s1));
               });

            logger.Debug("GetInstalledOfficeVersions(): Office Versions = " + String.Join(",", versionsToUse));
            return versionsToUse;
        }

        private static String OFFICE_SYSTEM_DRIVER_2010_32 =
           "https://update.example/links/accessdatabaseengine/32/2010/download";

        private static String MICROSOFT_ACCESS_DATABASE_ENGINE_2010_64 =
           "https://update.example/links/accessdatabaseengine/64/2010/download";

        private static Dictionary<String, Dictionary<String, String>> ACE_DOWNLOAD_LINKS =
            new Dictionary<String, Dictionary<String, String>>() {
                {
                    "2007_32",
                    new Dictionary<String, String>() {
                        {"name", "2010 Microsoft Office System Driver (32-bit)"},
                        {"link", OFFICE_SYSTEM_DRIVER_2010_32}
                    }
                },
                {
                    "2010_64",
                    new Dictionary<String, String>() {
                        {"name", "Microsoft Access Database Engine 2010 (64-bit)"},
                        {"link", MICROSOFT_ACCESS_DATABASE_ENGINE_2010_64}
                    }
                }
            };

        /// <summary>
        /// Finds which installed version owns the registered excel.exe. Versions are tried highest
        /// first, and for each one the Common, Excel and ClickToRun install paths are tested as
        /// prefixes of the exe path. The first match wins; if none matches, the result is null.
        /// </summary>
        public static String GetCurrentOfficeVersion()
        {
            String exeFile = GetCurrentExcelExePath();
            if (exeFile == null)
            {
                return null;
            }

            // Lowercased once here; each registry path is lowercased when compared, which makes
            // the prefix test ignore case.
            exeFile = exeFile.ToLower();
            int bitness = GetOfficeBitness();
            // A bitness of -1 would select the 64-bit view, but that case returns early above
            // because it needs the same missing exe path.
            RegistryKey officeRoot = GetOfficeRoot(bitness);
            String exeDir = null;
            List<String> versions = GetInstalledOfficeVersions(bitness);
            if (versions == null)
            {
                return null;
            }
            foreach (String v in versions)
            {
                RegistryKey officeKey = officeRoot.OpenSubKey(v + "\\Common\\InstallRoot");
                if (officeKey != null)
                {
                    exeDir = (String)officeKey.GetValue("Path");
                    if (exeDir != null)
                    {
                        if (exeFile.StartsWith(exeDir.ToLower()))
                        {
                            return v;
                        }
                    }
                } 

                officeKey = officeRoot.OpenSubKey(v + "\\Excel\\InstallRoot");
                if (officeKey != null)
                {
                    exeDir = (String)officeKey.GetValue("Path");
                    if (exeDir != null)
                    {
                        if (exeFile.StartsWith(exeDir.ToLower()))
                        {
                            return v;
                        }
                    }
                }

                officeKey = officeRoot.OpenSubKey(v + "\\ClickToRun");
                if (officeKey != null)
                {
                    exeDir = (String)officeKey.GetValue("InstallPath");
                    if (exeDir != null)
                    {
                        if (exeFile.StartsWith(exeDir.ToLower()))
                        {
                            return v;
                        }
                    }
                }
                // Reset so a path found for one version is not reused for the next.
                exeDir = null;
            }

            return null;
        }

        /// <summary>
        /// Uses this process's bitness rather than Office's. Returns the first Access Connectivity
        /// Engine\Engines\Excel key found under the installed versions, highest first, or null if
        /// none exists. The key is opened writable when SetAceExcelEngineSettings asks for it.
        /// </summary>
        private static RegistryKey GetACEExcelEngineKey(bool writable = false)
        {
            int bitness = GetProcessBitness();
            RegistryKey officeRoot = GetOfficeRoot(bitness);
            if (officeRoot == null)
            {
                return null;
            }

            List<String> versions = GetInstalledOfficeVersions(bitness);            
            if (versions == null)
            {
                return null;
            }

            String keyName = @"VERSION\Access Connectivity Engine\Engines\Excel";
            foreach (String v in versions)
            {
                RegistryKey retKey = officeRoot.OpenSubKey(keyName.Replace("VERSION", v), writable);
                if (retKey != null)
                {
                    return retKey;
                }
            }

            return null;
        }

        /// <summary>
        /// An explicit registry view reads the 32- or 64-bit hive whatever the process's own
        /// bitness; any value other than 32 selects the 64-bit view. OpenSubKey returns null when
        /// SOFTWARE\Microsoft\Office is absent.
        /// </summary>
        private static RegistryKey GetOfficeRoot(int bitness)
        {
            RegistryKey hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, 
                    bitness == 32 ?
                    RegistryView.Registry32: // 32-bit view
                    RegistryView.Registry64); // 64-bit view
            return hklm.OpenSubKey(@"SOFTWARE\Microsoft\Office");
        }

        /// <summary>
        /// Returns every value of the ACE Excel engine key under its lowercased name, or null when
        /// the key is not found.
        /// </summary>
        public static Dictionary<String, Object> GetAceExcelEngineSettings()
        {
            RegistryKey key = GetACEExcelEngineKey();
            Dictionary<String, Object> keySettings = new Dictionary<string, Object>();
            if (key == null)
            {
                return null;
            }

            string[] valueNames = key.GetValueNames();
            foreach (String vn in valueNames)
            {
                keySettings.Add(vn.ToLower(), key.GetValue(vn));
            }
            
            // Logged through the ToMapString extension with no fields masked.
            logger.Debug("GetAceExcelEngineSettings(): settings=" + keySettings.ToMapString());
            return keySettings;
        }

        /// <summary>
        /// Writes each setting under its lowercased name, matching the names
        /// GetAceExcelEngineSettings returns. Registry value names ignore case, so existing values
        /// are overwritten. Nothing happens when the key is missing or settings is null.
        /// </summary>
        public static void SetAceExcelEngineSettings(Dictionary<String, Object> settings)
        {
            RegistryKey key = GetACEExcelEngineKey(true);
            if (key == null || settings == null)
            {
                return;
            }

            foreach (KeyValuePair<string, Object> kvp in settings)
            {
                key.SetValue(kvp.Key.ToLower(), kvp.Value);
            }
        }

        public static Dictionary<String, String> GetBestACELink()
        {
            // Picks the download entry that matches this process's bitness. Each entry has a
            // "name" and a "link" key.
            return Environment.Is64BitProcess ? ACE_DOWNLOAD_LINKS["2010_64"] : ACE_DOWNLOAD_LINKS["2007_32"];
        }

        /// <summary>
        /// toMB divides by 2^20 = 1048576 and formats with digit grouping and two decimals in the
        /// current culture, e.g. 1572864 gives 1.50MB.
        /// </summary>
        private static double MB = Math.Pow(2, 20);
        public static String toMB(long num)
        {
            return (num / MB).ToString("#,##0.00") + "MB";
        }

        static readonly HashSet<Type> NumericTypes = new HashSet<Type>
        {
            typeof(int),  typeof(double),  typeof(decimal),
            typeof(long), typeof(short),   typeof(sbyte),
            typeof(byte), typeof(ulong),   typeof(ushort),
            typeof(uint), typeof(float)
        };

        public static bool IsNumeric(Type myType)
        {
            // Nullable wrappers are unwrapped first, so int? counts as numeric just as int does.
            return NumericTypes.Contains(Nullable.GetUnderlyingType(myType) ?? myType);
        }

        /// <summary>
        /// Returns null when the file is absent; otherwise it returns the dictionary that
        /// DictionaryUtil.SerializeToFile wrote.
        /// </summary>
        public static Dictionary<String, Object> readConfigFromFile(String configFileName)
        {
            if (File.Exists(configFileName))
            {
                return DictionaryUtil.DeserializeFromFile(configFileName);
            }

            return null;
        }

        /// <summary>
        /// Builds one dictionary per grid row, mapping propertyNames[j] to cell j by position.
        /// Count - 1 leaves out the last row, which is the new-row placeholder when the grid allows
        /// adding rows.
        /// </summary>
        public static List<Dictionary<String, Object>> getColumnsFromGridRows(DataGridViewRowCollection gridRows, String[] propertyNames)
        {
            List<Dictionary<String, Object>> l = new List<Dictionary<String, Object>>();
            for (int i = 0; i < gridRows.Count - 1; i++)
            {
                DataGridViewRow row = gridRows[i];
                Dictionary<String, Object> d = new Dictionary<string, object>();
                DataGridViewCellCollection cols = row.Cells;
                for (int j = 0; j < propertyNames.Length; j++)
                {
                    d.Add(propertyNames[j], cols[j].Value);
                }

                l.Add(d);
            }
            return l;
        }

        /// <summary>
        /// True only for List&lt;T&gt; instances; arrays and other IList types fail the
        /// generic-definition check.
        /// </summary>
        public static Boolean IsList(Object o)
        {
            return o is IList &&
                   o.GetType().IsGenericType &&
                   o.GetType().GetGenericTypeDefinition().IsAssignableFrom(typeof(List<>));
        }

        /// <summary>
        /// True only for Dictionary&lt;K,V&gt; instances; other IDictionary types such as Hashtable
        /// are rejected.
        /// </summary>
        public static Boolean IsDictionary(Object o)
        {
            if (o == null) return false;
            return o is IDictionary &&
                   o.GetType().IsGenericType &&
                   o.GetType().GetGenericTypeDefinition().IsAssignableFrom(typeof(Dictionary<,>));
        }

        /// <summary>
        /// Applies the pattern once with Multiline, plus IgnoreCase when asked, and returns the
        /// text of each capture group after group 0. message explains any failure and is null on
        /// success. E.g. (\w+)-(\d+) on "ab-12" returns [ab, 12]. An invalid pattern returns null
        /// with the parser's message.
        /// </summary>
        public static List<String> splitString(String regExStr, String str, Boolean ignoreCase, out String message)
        {
            RegexOptions regExOpts  = RegexOptions.Multiline;
            if (ignoreCase)
            {
                regExOpts |= RegexOptions.IgnoreCase;
            }
            Regex regEx;
            try
            {
                regEx = new Regex(regExStr, regExOpts);
            }
            catch (ArgumentException argEx)
            {
                message = argEx.Message;
                return null;
            }

            Match matcher = regEx.Match(str);
            GroupCollection groups = matcher.Groups;
            if (groups.Count == 1)
            {
                message = "To split a string using a regular expression the regular expression must contain capture groups." +
                   " Capture groups are substrings of the expression enclosed in parentheses.";
                return null;
            }

            if (!matcher.Success)
            {
                message = "The string does not contain a substring that matches the regular expression.";
                return null;
            }

            List<String> subStrings = new List<String>();
            // Group 0 is the whole match, so only the parenthesized groups are returned. A group
            // that did not take part in the match adds an empty string.
            for (int i = 1; i < groups.Count; i++) //skip the first group
            {
                subStrings.Add(groups[i].Value);
            }

            message = null;
            return subStrings;
        }

        /// <summary>
        /// Returns false if any other row shows the same formatted text in that column. The row
        /// being edited is left out by its index so its own value does not count, and the
        /// comparison is exact and case-sensitive.
        /// </summary>
        public static Boolean CheckColumnValueUniqueness(DataGridView grid, int columnIndex, int rowIndex, String value)
        {
            DataGridViewRowCollection rows = grid.Rows;
            foreach (DataGridViewRow row in rows)
            {
                String tmpValue = (String)row.Cells[columnIndex].FormattedValue;
                if (value == tmpValue && rowIndex != row.Index) return false;
            }
            return true;
        }
    }
}
