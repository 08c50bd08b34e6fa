using System;

namespace Benefits.Core
{
    /// <summary>
    /// Turns counters and sizes into display text.
    /// </summary>
    public class FormatNumbers
    {
        private static readonly string[] _byteUnits = { "B", "KB", "MB", "GB", "TB", "PB" };

        /// <summary>
        /// Groups the digits by thousands, e.g. 1234567 gives "1,234,567".
        /// </summary>
        public static string format3DigitsNumber(ulong value)
        {
            return String.Format("{0:n0}", value);
        }

        /// <summary>
        /// The value is in units of 1024^unit (0 for bytes, 2 for MB). It is shown in the largest
        /// unit where it is at least 1, with three significant digits, e.g. 16384 MB gives
        /// "16.0 GB" and 512 MB gives "512 MB".
        /// </summary>
        public static string format3DigitsBytes(ulong value, int unit = 0)
        {
            double size = value;
            while (size >= 1024 && unit < _byteUnits.Length - 1)
            {
                size /= 1024;
                unit++;
            }

            string format = "0.00";
            if (size >= 100)
            {
                format = "0";
            }
            else if (size >= 10)
            {
                format = "0.0";
            }
            return size.ToString(format) + " " + _byteUnits[unit];
        }
    }
}
