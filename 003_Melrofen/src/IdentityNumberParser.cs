/*
 * Checks that a digit string holds a plausible date and a region prefix that fits the current
 * culture. TryParseDate reads a month-day-year date at a fixed offset from the end and hands the
 * leading characters to IsCurrentRegionAllowed. Any exception, such as non-digit text or an
 * impossible date, ends in false.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

    internal class IdentityNumberParser
    {
        private const int PaddedLength = 11;
        private const int MaxYearsAhead = 3;

        private IdentityNumberParser()
        {
        }

        /// <summary>
        /// For example, "US" + "01152024" + "123" is 13 characters long. The date is read from
        /// index 2 as January 15, 2024, the last three characters are never examined, and "US"
        /// becomes the prefix.
        /// </summary>
        public static bool TryParseDate(string x, out DateTime y)
        {
            bool flag = false;
            y = DateTime.MinValue;
            try
            {
                x = x.PadLeft(11, '0');
                int length = x.Length;
                int dateStart = length - 11;
                string dateText = x.Substring(dateStart, 8);
                DateTime dateTime = IdentityNumberParser.ParseDate(dateText);
                if (bf.aum(dateTime))
                    return false;
                if (IdentityNumberParser.IsTooFarAhead(dateTime))
                    return false;
                // At least two characters must come before the date, so input shorter than 13
                // characters fails here, including anything padded up from fewer than 11.
                if (length < 13)
                    return false;
                string str = x.Substring(0, length - 11);
                flag = IdentityNumberParser.IsCurrentRegionAllowed(str);
                if (flag)
                    y = dateTime;
            }
            catch
            {
            }

            return flag;
        }

        /// <summary>
        /// The limit is three years after the current UTC time, so a date on or before that moment
        /// still passes.
        /// </summary>
        private static bool IsTooFarAhead(DateTime x)
        {
            DateTime now = DateTime.UtcNow;
            DateTime limit = now.AddYears(3);
            return x > limit;
        }

        private static DateTime ParseDate(string x)
        {
            int month = int.Parse(x.Substring(0, 2));
            int day = int.Parse(x.Substring(2, 2));
            int year = int.Parse(x.Substring(4, 4));
            return new DateTime(year, month, day);
        }

        private static bool IsCurrentRegionAllowed(string x)
        {
            bool flag = false;
            try
            {
                CultureInfo currentCulture = Application.CurrentCulture;
                string cultureName = currentCulture.Name;
                int nameLength = cultureName.Length;
                // The region is the last two characters of the culture name, so "en-US" gives
                // "US". A name shorter than two characters makes Substring throw, and the result
                // is false.
                string region = cultureName.Substring(nameLength - 2, 2);
                region = region.ToUpper();
                int length = x.Length;
                if (length % 2 != 0)
                    return false;
                // The prefix is read as two-character codes in order. The first code that matches
                // a resource code or the current region decides the result, and if none matches
                // the result is false.
                for (int index = 0; index < length; index += 2)
                {
                    string code = x.Substring(index, 2);
                    if (code.CompareTo(ResourceText.bxq(16114)) == 0)
                        return true;
                    if (code.CompareTo(ResourceText.bxq(16119)) == 0)
                    {
                        if (region.CompareTo(ResourceText.bxq(16116)) == 0)
                            return false;
                        return true;
                    }

                    if (code.CompareTo(region) == 0)
                        return true;
                }
            }
            catch
            {
            }

            return flag;
        }
    }
