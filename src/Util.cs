using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Logging for FBHolder, and the Graph "me" profile turned into strings.
/// </summary>
public static class Util
{
    public static void Log(string message)
    {
        Debug.Log(message);
    }

    public static void LogError(string message)
    {
        Debug.LogError(message);
    }

    public static Dictionary<string, string> DeserializeJSONProfile(Dictionary<string, object> profile)
    {
        Dictionary<string, string> result = new Dictionary<string, string>();
        object value;
        if (profile.TryGetValue("id", out value))
        {
            result["id"] = value.ToString();
        }
        if (profile.TryGetValue("name", out value))
        {
            result["name"] = value.ToString();
        }
        return result;
    }
}
