using System;
using System.Data.OleDb;
using System.IO; 
using Microsoft.Win32;
using welsaRio.Util;

/// <summary>
///  v2.0 Changed to use OLEDB and will no be dependent on PIA Excel Object Library
/// </summary>
namespace welsaRio.WbExtract
{
    /// <summary>
    /// Base for spreadsheet readers; the constructor rejects a path that does not exist.
    /// </summary>
    abstract class WbReader
    {
        protected internal String path;

        public abstract Results Read();
        internal abstract void SetLogWriter(Action<String> logWriter);

        public WbReader(String path)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("The file " + path + " cannot be read.", path);
            }
            this.path = path;
        }

        /// <summary>
        /// Only the type "OLEDB" is known, and any other type gives null.
        /// </summary>
        public static WbReader GetReader(String type, String path)
        {
            if ("OLEDB".Equals(type))
            {
                return new OLEDbWbReader(path);
            }
            return null; 
        }

    }
}
