/*
 * Saves a dictionary with string keys and object values in binary form and loads it back, either
 * through a stream the caller passes in or through a named file. The file methods open the file
 * and hand the stream to Serialize or Deserialize, so a file written by SerializeToFile is read
 * back by DeserializeFromFile with the same value types.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace welsaRio.Util
{
    class DictionaryUtil
    {
        public static void Serialize(Dictionary<string, object> dictionary, Stream stream)
        {
            BinaryFormatter bformatter = new BinaryFormatter();
            bformatter.Serialize(stream, dictionary);
        }

        public static Dictionary<string, object> Deserialize(Stream stream)
        {
            BinaryFormatter bformatter = new BinaryFormatter();
            // The cast throws InvalidCastException if the stream's root object is not a
            // Dictionary<string, object>.
            Dictionary<string, object> result = (Dictionary<string, object>) bformatter.Deserialize(stream);
            return result;
        }

        public static void SerializeToFile(Dictionary<string, object> dictionary, string fileName)
        {
            // FileMode.Create truncates an existing file, so each call replaces the earlier
            // contents completely.
            using (Stream stream = File.Open(fileName, FileMode.Create))
            {
                DictionaryUtil.Serialize(dictionary, stream);
            }
        }

        public static Dictionary<string, object> DeserializeFromFile(string fileName)
        {
            using (Stream stream = File.OpenRead(fileName))
            {
                Dictionary<string, object> result = DictionaryUtil.Deserialize(stream);
                return result;
            }
        }
    }
}
