using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Calls to the score server. Each answer goes back to the caller as a message with the response
/// text, or "error" when the request fails.
/// </summary>
public static class Web
{
    public static string baseURL = "http://www.promoapps.example/";

    public static string getID()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }

    public static IEnumerator WebServiceCall(string json, string page, GameObject caller, string callback)
    {
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Content-Type", "application/json");

        WWW www = new WWW(baseURL + page, Encoding.UTF8.GetBytes(json), headers);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            caller.SendMessage(callback, www.text);
        }
        else
        {
            Debug.Log(www.error);
            caller.SendMessage(callback, "error");
        }
    }
}
