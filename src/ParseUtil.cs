using System;
using System.Globalization;

/// <summary>
/// Turns the loosely typed values of parsed JSON (double, string, bool or null) into numbers and
/// flags; anything missing or unreadable gives the default.
/// </summary>
public static class ParseUtil
{
    public static int ConvertInt(object value, int defaultValue = 0)
    {
        if (value is string)
        {
            return ParseInt((string)value, defaultValue);
        }

        if (value is bool)
        {
            return (bool)value ? 1 : 0;
        }

        if (value is IConvertible)
        {
            try
            {
                return Convert.ToInt32(value, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        return defaultValue;
    }

    public static float ConvertFloat(object value, float defaultValue = 0f)
    {
        if (value is string)
        {
            float result;
            if (float.TryParse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }
            return defaultValue;
        }

        if (value is bool)
        {
            return (bool)value ? 1f : 0f;
        }

        if (value is IConvertible)
        {
            try
            {
                return Convert.ToSingle(value, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        return defaultValue;
    }

    /// <summary>
    /// A number is true when it is not zero; a string when it reads "true" or a non-zero number.
    /// </summary>
    public static bool ConvertBool(object value, bool defaultValue = false)
    {
        if (value is bool)
        {
            return (bool)value;
        }

        if (value is string)
        {
            bool result;
            if (bool.TryParse(((string)value).Trim(), out result))
            {
                return result;
            }

            double number;
            if (double.TryParse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return number != 0;
            }
            return defaultValue;
        }

        if (value is IConvertible)
        {
            try
            {
                return Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0;
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        return defaultValue;
    }

    /// <summary>
    /// Reads a whole number; a decimal text such as "2.0" gives its whole part.
    /// </summary>
    public static int ParseInt(string text, int defaultValue)
    {
        if (string.IsNullOrEmpty(text))
        {
            return defaultValue;
        }

        int result;
        if (int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
        {
            return result;
        }

        double number;
        if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number) && number >= int.MinValue && number <= int.MaxValue)
        {
            return (int)number;
        }

        return defaultValue;
    }
}
