/*
 * Builds the text of each server request without sending it. Each public method fills a data
 * object from its arguments, or leaves it empty, and Request wraps it with the event name; sending
 * is left to the caller.
 */
using UnityEngine;

/// <summary>
/// Builds each request to the game server as JSON text: {"en":NAME,"data":{...}}.
/// </summary>
public class SocketEventManager : MonoBehaviour
{
    public static SocketEventManager Inst;

    void Awake()
    {
        Inst = this;
        DontDestroyOnLoad(gameObject);
    }

    public string AppLunchDetails(string user_name, string password)
    {
        JSONObject data = new JSONObject();
        data.AddField("user_name", user_name);
        data.AddField("password", password);
        return Request("AppLunchDetails", data);
    }

    public string GAME_STOP()
    {
        return Request("GAME_STOP", new JSONObject());
    }

    public string ResetPassword(string password)
    {
        JSONObject data = new JSONObject();
        data.AddField("password", password);
        return Request("ResetPassword", data);
    }

    public string GAME_HISTORY()
    {
        return Request("GAME_HISTORY", new JSONObject());
    }

    public string SET_WITHDRAW_ENABLE()
    {
        return Request("SET_WITHDRAW_ENABLE", new JSONObject());
    }

    /// <summary>
    /// For example, AppLunchDetails("a", "b") gives
    /// {"en":"AppLunchDetails","data":{"user_name":"a","password":"b"}}, and an empty data object
    /// gives "data":{}.
    /// </summary>
    string Request(string en, JSONObject data)
    {
        JSONObject request = new JSONObject();
        request.AddField("en", en);
        request.AddField("data", data);
        return request.ToString();
    }
}
