/*
 * Thin wrapper over Newtonsoft Json.NET for saving objects as text.
 */
using Newtonsoft.Json;

public static class StringSerializer
{
    public static string SerializeObject(object obj)
    {
        return JsonConvert.SerializeObject(obj);
    }

    public static T DeserializeObject<T>(string text)
    {
        // Null or empty text gives default(T), null for classes, instead of a parse error.
        if (string.IsNullOrEmpty(text))
        {
            return default(T);
        }
        return JsonConvert.DeserializeObject<T>(text);
    }
}
