using Newtonsoft.Json;

/// <summary>
/// Turns saved objects into JSON text and back.
/// </summary>
public static class StringSerializer
{
    public static string SerializeObject(object obj)
    {
        return JsonConvert.SerializeObject(obj);
    }

    /// <summary>
    /// Null or empty text, as read for a missing key, gives default(T), so callers can test for
    /// null.
    /// </summary>
    public static T DeserializeObject<T>(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return default(T);
        }
        return JsonConvert.DeserializeObject<T>(text);
    }
}
