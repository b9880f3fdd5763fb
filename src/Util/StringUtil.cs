/*
 * String and byte helpers: Latin-1 conversion between chars and bytes, lowercase hex encoding, a
 * reversible bit-toggling hex encoding (ob and deob), "name (N)" numbering, and regex and
 * character-literal checks. ob and deob share rollingFlip, which toggles one bit per byte by
 * position, so running it twice restores the input and deob undoes ob.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace welsaRio.Util {
	public class StringUtil {

		private StringUtil() {
		}

		private readonly static char[] HEX_DIGITS = { '0', '1', '2', '3', '4', '5', '6', '7', '8',
                '9', 'a', 'b', 'c', 'd', 'e', 'f' };

		/// <summary>
		/// Maps each char to the byte with the same code; a char above 255 throws rather than being
		/// truncated.
		/// </summary>
		public static byte[] charsToBytes(char[] chars) {
			byte[] bytes = new byte[chars.Length];
			for (int i = 0; i < chars.Length; i++) {
				if (chars[i] > 0xFF) {
					throw new ApplicationException(
						"Invalid character: " + chars[i] + " (" + +chars[i] + "): "
							+ "Unicode characters above 255 cannot be encoded.");
				}
				bytes[i] = (byte)chars[i];
			}
			return bytes;
		}

		/// <summary>
		/// Widens each byte to the char with the same code, the inverse of charsToBytes.
		/// </summary>
		public static char[] bytesToChars(byte[] bytes) {
			char[] chars = new char[bytes.Length];
			for (int i = 0; i < bytes.Length; i++) {
				chars[i] = (char)bytes[i];
				if (chars[i] > 0xFF) {
					Console.Error.WriteLine("Invalid char: " + (int)chars[i] + ", " + (int)bytes[i]);
					Environment.Exit(1);
				}
			}
			return chars;
		}

		private readonly static int[] MASKS = { 1, 2, 4, 8, 16, 32, 64, 128 };

		private static Encoding encoding = Encoding.GetEncoding("iso-8859-1");

		/// <summary>
		/// A set bit is cleared by XOR and a clear bit is set by OR, so the result always equals b
		/// ^ mask.
		/// </summary>
		private static byte flip(byte b, int bit) {
			int mask = MASKS[bit];
			if ((b & mask) > 0)
				return (byte)(b ^ mask);
			return (byte)(b | mask);
		}

		/// <summary>
		/// Edits the array in place: byte i toggles bit i % 8, so 0x41 becomes 0x40 at index 0 and
		/// 0x43 at index 1.
		/// </summary>
		private static void rollingFlip(byte[] toFlip) {
			for (int i = 0; i < toFlip.Length; i++) {
				toFlip[i] = flip(toFlip[i], i % 8);
			}
		}

		/// <summary>
		/// Encodes as Latin-1, toggles bits, then writes two lowercase hex digits per byte, so "A"
		/// gives "40".
		/// </summary>
		public static string ob(string s) {
			byte[] bytes = encoding.GetBytes(s);
			rollingFlip(bytes);
			char[] chars = bytesToChars(bytes);
			StringBuilder sb = new StringBuilder(chars.Length * 2);
			for (int i = 0; i < chars.Length; i++) {
				sb.Append(((int)chars[i]).ToString("x2"));
			}
			return sb.ToString();
		}

		/// <summary>
		/// Reverses ob: the hex becomes bytes, gets the same toggling, then becomes chars.
		/// </summary>
		public static string deob(string s) {
			byte[] bytes = DecodeHex(s);
			rollingFlip(bytes);
			return new string(bytesToChars(bytes));
		}

		public static string EncodeHex(byte[] bytes) {
			StringBuilder buffer = new StringBuilder(bytes.Length * 2);
			for (int i = 0; i < bytes.Length; i++) {
				buffer.Append(bytes[i].ToString("x2"));
			}
			return buffer.ToString();
		}

		/// <summary>
		/// Reads two hex digits per byte in either case, so "0aFF" gives {0x0A, 0xFF}; an odd
		/// trailing digit is ignored and a non-hex pair throws FormatException.
		/// </summary>
		public static byte[] DecodeHex(string s) {
			char[] hex = s.ToCharArray();
			byte[] bytes = new byte[hex.Length / 2];
			for (int i = 0, j = 0; i < hex.Length - 1; i += 2, j++) {
				string byteInHex = new string(hex, i, 2);
				bytes[j] = (byte)ushort.Parse(byteInHex, System.Globalization.NumberStyles.AllowHexSpecifier);
			}
			return bytes;
		}

		public static byte[] BuildFilledArray(uint length, byte fillByte) {
			byte[] bytes = new byte[length];
			for (int i = 0; i < bytes.Length; i++) {
				bytes[i] = fillByte;
			}
			return bytes;
		}

		/// <summary>
		/// Two nulls count as a match; a null never matches a non-null string.
		/// </summary>
		public static bool ArrayContains(String[] toSearch, String searchFor, bool ignoreCase) {
			foreach (var toCompare in toSearch) {
				if ((toCompare == null && searchFor == null)
					|| (toCompare != null && searchFor != null && String.Compare(toCompare, searchFor, ignoreCase) == 0)) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Collects N from entries of exactly the form "baseString (N)" and returns the lowest
		/// missing number from 1: "a (1)" and "a (3)" give "a (2)", while "a (1)" and "a (2)" give
		/// "a (3)". An entry equal to baseString itself is not counted.
		/// </summary>
		public static string GetNextString(string baseString, List<string> strings) {
			string regexStr = "^" + Regex.Escape(baseString) + " \\((\\d+)\\)$";
			Regex regex = new Regex(regexStr);
			List<int> nums = new List<int>();
			foreach (string s in strings) {
				MatchCollection mc = regex.Matches(s);
				if (mc.Count > 0) {
					nums.Add(Int32.Parse(mc[0].Groups[1].Captures[0].Value));
				}
			}
			nums = nums.Distinct().OrderBy(x => x).ToList();
			// The first index i whose sorted value is not i + 1 marks the gap.
			var firstSkip = nums.Select((x, i) => new {x, i}).FirstOrDefault(x => x.i + 1 != x.x);
			int newVal = firstSkip != null ? firstSkip.i + 1 : nums.Count + 1;
			string nextString = baseString + " (" + newVal + ")";
			return nextString;
		}

		/// <summary>
		/// Compiles the pattern on each call; an invalid pattern throws ArgumentException.
		/// </summary>
		public static string Replace(String str, String regexStr, String replacement) {
			Regex regex = new Regex(regexStr);
			return regex.Replace(str, replacement);
		}

		private static Regex charEscapeSequence = new Regex(@"^\\[btnfr]$");
		private static Regex unicodeEscapeSequence = new Regex(@"^\\u[a-fA-F0-9]{4}$");
		private static Regex octalEscapeSequence = new Regex(@"^\\[0-3][0-7][0-7]$");
		public static bool isValidCharacterLiteral(String str) {
			if (str == null || str.Length == 0)
				return false;
			if (str.Length == 1)
				return true;
			if (charEscapeSequence.IsMatch(str))
				return true;
			if (unicodeEscapeSequence.IsMatch(str))
				return true;
			if (octalEscapeSequence.IsMatch(str))
				return true;
			return false;
		}
	}
}
