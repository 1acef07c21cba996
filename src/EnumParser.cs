/*
 * Extension method that parses a string into enum T ignoring case, returning the given default for
 * null, empty or unparseable input.
 */
using System;

public static class EnumParser
{
    public static T ToEnum<T>(this string value, T defaultValue)
    {
        if (string.IsNullOrEmpty(value))
        {
            return defaultValue;
        }

        try
        {
            return (T)Enum.Parse(typeof(T), value, true);
        }
        catch (Exception)
        {
            return defaultValue;
        }
    }
}
