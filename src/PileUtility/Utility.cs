using System;

namespace PileUtility
{
    class Utility
    {
        /// <summary>
        /// Percent-encodes the UTF-8 bytes of a value as OAuth 1.0 signing needs: only A-Z a-z 0-9
        /// "-._~" stay, a space is "%20", and null gives an empty string.
        /// </summary>
        public static string UrlEncode(string value)
        {
            return Uri.EscapeDataString(value ?? "");
        }
    }
}
