namespace Zentevik.LanmeBex.DataSDK.Xml
{
	using System;

	/// <summary>
	/// Utility methods for dealing with Xml NCName
	/// </summary>
	static class  NCNameUtil
	{
		/// <summary>
		/// Check to see if the passed in string is an NCName
		/// </summary>
		/// <param name="s">string to check</param>
		/// <returns>true/false on NCName</returns>
		public static bool IsValidNCName(string s)
		{
			// Null or empty strings are never valid names.
			if (string.IsNullOrEmpty(s)) return false;
			
			// Only a letter may start the name; underscore is rejected here even though it is
			// accepted after the first character.
			if (!Char.IsLetter(s[0]))
			{
				return false;
			}

			for (int i = 1; i < s.Length; i++)
			{
				char c = s[i];

				// Besides letters and digits only '_', '-' and '.' are allowed.
				if (c != '_' && c != '-' && c != '.' &&
					!Char.IsLetter(c) && !Char.IsDigit(c))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Prefix the string with the prefix iff its first character is not a letter
		/// </summary>
		/// <param name="s"></param>
		/// <param name="prefix"></param>
		/// <returns>the prefixed string</returns>
		public static string PrefixWithIff(string s, string prefix)
		{
			if (s == null)
			{
				return null;
			}
			
			if (s.Length == 0)
			{
				// An empty string becomes just the prefix.
				return prefix;
			}
			
			// Example: "3lead" with prefix "x" gives "x3lead".
			if (!char.IsLetter(s[0]))
			{
				return s.Insert(0, prefix);
			}

			return s;
		}

		public static string SqueezeOutIllegalChars(string s)
		{
			// Returns null or empty input unchanged.
			if (string.IsNullOrEmpty(s)) return s;

			System.Text.StringBuilder sb = new System.Text.StringBuilder(s.Length);
		
			foreach(char c in s)
			{
				if (c == '_' || c == '-' || c == '.' || Char.IsLetter(c) || Char.IsDigit(c))
				{
					sb.Append(c);
				}
			}

			return sb.ToString();
		}
		/// <summary>
		/// Replace any illegal chars with a supplied replacement char.
		/// </summary>
		/// <param name="s"></param>
		/// <param name="repl_char"></param>
		/// <returns>the string with illegal chars replaced</returns>
		public static string ReplaceIllegalChars(string s, char repl_char)
		{
			if (string.IsNullOrEmpty(s)) return s;

			System.Text.StringBuilder sb = new System.Text.StringBuilder(s.Length);
		
			foreach(char c in s)
			{
				if (c == '_' || c == '-' || c == '.' || Char.IsLetter(c) || Char.IsDigit(c))
				{
					sb.Append(c);
				}
				else
				{
					// Output keeps the input length, since each rejected character is swapped one
					// for one.
					sb.Append(repl_char);
				}

			}

			return sb.ToString();
		}
		public static string SqueezeIllegalCharsAndPrefixIff(string s, string prefix)
		{
			// Squeezing first means the prefix test looks at the first character that survives,
			// e.g. " 12" with prefix "n" becomes "n12".
			s = SqueezeOutIllegalChars(s);
			return PrefixWithIff(s,prefix);
		}
	}
}
