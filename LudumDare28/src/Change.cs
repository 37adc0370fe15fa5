/*
 * Converts values to float and string using the invariant culture, so decimal points read and
 * write the same under any locale.
 */
namespace LudumDare28
{
    using System;
    using System.Globalization;

    class Change
    {
        public static float ToSingle(Object value)
        {
            return Convert.ToSingle(value, CultureInfo.InvariantCulture);
        }

        public static String ToString(Object value)
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
