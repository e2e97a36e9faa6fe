/*
 * Extension methods that parse a string, or return the caller's fallback when the string is blank
 * or cannot be parsed, without letting an exception escape. For example, "12".ToInt(1) gives 12
 * and "abc".ToInt(1) gives 1.
 */
using System;
using System.Globalization;

namespace Service.Core
{
    static class TypeConverter
    {
        internal static DateTime ToDateTime(this string str, DateTime dValue)
        {
            if (!String.IsNullOrWhiteSpace(str))
                try
                {
                    // Uses the invariant culture, so machine locale does not change how dates
                    // parse.
                    dValue = Convert.ToDateTime(str, CultureInfo.InvariantCulture);
                }
                catch
                {
                }
            return dValue;
        }

        internal static int ToInt(this string str, int iValue)
        {
            int parsed;
            if (!String.IsNullOrWhiteSpace(str) && Int32.TryParse(str, out parsed))
                iValue = parsed;
            return iValue;
        }

        internal static bool ToBool(this string str, bool bValue)
        {
            if (!String.IsNullOrWhiteSpace(str))
                try
                {
                    // Convert.ToBoolean accepts only true or false, ignoring case.
                    bValue = Convert.ToBoolean(str);
                }
                catch
                {

                }
            return bValue;
        }
    }
}
