using System;

namespace RalriLio.Office.WordAddin
{
    public static class StringExtensions
    {
        /// <param name="value">The value.</param>
        /// <param name="separator">The separator.</param>
        /// <param name="reverse">if set to <c>true</c> [reverse].</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value before the separator or default value if not found</returns>
        public static string Before(this string value, string separator, bool reverse, string defaultValue)
        {
            int sepPosition;

            if (reverse)
                sepPosition = value.LastIndexOf(separator);
            else
                sepPosition = value.IndexOf(separator);

            if (sepPosition < 0)
                return defaultValue;

            return value.Substring(0, sepPosition);
        }

        /// <summary>
        /// Returns value before the separator or original value if not found
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="separator">The separator.</param>
        /// <param name="reverse">if set to <c>true</c> [reverse].</param>
        /// <returns></returns>
        public static string Before(this string value, string separator, bool reverse)
        {
            return Before(value, separator, reverse, value);
        }

        /// <summary>
        /// Returns value before the separator or default value if not found
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="separator">The separator.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        public static string Before(this string value, string separator, string defaultValue)
        {
            return Before(value, separator, false, defaultValue);
        }

        /// <summary>
        /// Returns value before the separator or original value if not found
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="separator">The separator.</param>
        /// <returns></returns>
        public static string Before(this string value, string separator)
        {
            return Before(value, separator, false, value);
        }

        /// <summary>
        /// Returns value after the separator, specifying if to reverse the string and default value
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="separator">The separator.</param>
        /// <param name="reverse">if set to <c>true</c> [reverse].</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        public static string After(this string value, string separator, bool reverse, string defaultValue)
        {
            int sepPosition;
            if (reverse)
                sepPosition = value.LastIndexOf(separator);
            else
                sepPosition = value.IndexOf(separator);

            if (sepPosition < 0)
                return defaultValue;

            return value.Substring(sepPosition + separator.Length, value.Length - sepPosition - separator.Length);
        }

        /// <summary>
        /// Returns value after the separator, specifying if to reverse the string
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="separator">The separator.</param>
        /// <param name="reverse">if set to <c>true</c> [reverse].</param>
        /// <returns></returns>
        public static string After(this string value, string separator, bool reverse)
        {
            return After(value, separator, reverse, "");
        }

        /// <summary>
        /// Returns value after the separator and default value
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="separator">The separator.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        public static string After(this string value, string separator, string defaultValue)
        {
            return After(value, separator, false, defaultValue);
        }

        /// <summary>
        /// Returns value after the separator and original value if not found
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="separator">The separator.</param>
        /// <returns></returns>
        public static string After(this string value, string separator)
        {
            return After(value, separator, false, value);
        }

    }
}
