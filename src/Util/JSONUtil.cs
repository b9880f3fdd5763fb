/*
 * Builds JSON text by hand from dictionaries, lists and scalars. dictionaryToJSON and listToJSON
 * walk their items and pass each one to toJSONValue. That method picks a form by runtime type and
 * calls back into them for nested List<> and Dictionary<,> values, so nested structures are
 * written in a single recursive pass.
 */
using System;
using System.Web;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;
using System.Text;

namespace welsaRio.Util
{
    class JSONUtil
    {
        public static String dictionaryToJSON(Dictionary<String, Object> dictionary)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("{");
            foreach (KeyValuePair<String, Object> kvp in dictionary)
            {
                String key = kvp.Key;
                Object val = kvp.Value;
                // Length is 1 only right after the opening brace, so a comma goes before every
                // entry except the first; an empty dictionary yields {}.
                if (sb.Length > 1)
                {
                    sb.Append(",");
                }
                sb.Append(JSONUtil.toJSONKey(key));
                sb.Append(":");
                sb.Append(JSONUtil.toJSONValue(val));
            }
            sb.Append("}");
            return sb.ToString();
        }

        public static String listToJSON(IList list)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("[");
            foreach (Object obj in list)
            {
                // Same first-item test as in dictionaryToJSON; an empty list yields [].
                if (sb.Length > 1)
                {
                    sb.Append(",");
                }
                sb.Append(JSONUtil.toJSONValue(obj));
            }
            sb.Append("]");
            return sb.ToString();
        }

        private static String quote(String str)
        {
            // JavaScriptStringEncode escapes quotes, backslashes and control characters but adds
            // no surrounding quotes, so they are added here.
            return "\"" + HttpUtility.JavaScriptStringEncode(str) + "\"";
        }

        public static String toJSONKey(String key)
        {
            return quote(key);
        }

        public static String toJSONValue(Object value)
        {
            if (value == null)
            {
                return "null";
            }
            else if (value is String || value is StringBuilder)
            {
                return quote(value.ToString());
            } 
            else if (MiscUtil.IsNumeric(value.GetType()))
            {
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            else if (value is Boolean)
            {
                // Written as lowercase JSON literals; Boolean.ToString would give True/False.
                return (Boolean)value ? "true" : "false";
            }
            else if (MiscUtil.IsList(value))
            {
                return JSONUtil.listToJSON((IList)value);
            }
            else if (MiscUtil.IsDictionary(value))
            {
                return JSONUtil.dictionaryToJSON((Dictionary<String, Object>)value);
            }
            else
            {
                // Any other type, such as DateTime or an enum, is written as its ToString text in
                // quotes.
                return quote(value.ToString());
            }
        }
    }
}
