/*
 * Talks to the game server over one TCP connection, opened on the first SendData call and reused
 * after that. Each call writes a JSON line, blocks until the reply line arrives, then dispatches
 * the reply by its "en" name to update the user data, the loader, the message panel or the home
 * screen. A socket or I/O error closes the connection, so the next call opens a new one, and the
 * user sees a server message.
 */
using System;
using System.IO;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Sends each request to the game server as one JSON line over TCP, reads the reply line and
/// hands it on. The connection stays open, as the server keeps who is logged in on it.
/// </summary>
public class SocketHandler : MonoBehaviour
{
    public static SocketHandler Inst;
    public string ServerHost = "localhost";
    public int ServerPort = 5055;

    TcpClient client;
    StreamReader reader;
    StreamWriter writer;

    void Awake()
    {
        Inst = this;
        DontDestroyOnLoad(gameObject);
    }

    public void SendData(string data)
    {
        string reply;
        try
        {
            if (client == null)
            {
                // ReceiveTimeout is 10,000 ms, so a reply slower than 10 s makes ReadLine throw an
                // IOException, which is handled like a lost connection.
                client = new TcpClient(ServerHost, ServerPort) { ReceiveTimeout = 10000 };
                reader = new StreamReader(client.GetStream());
                writer = new StreamWriter(client.GetStream()) { AutoFlush = true };
            }
            writer.WriteLine(data);
            // A null line means the server closed the stream; turning it into an IOException sends
            // it down the same error path.
            reply = reader.ReadLine() ?? throw new IOException("The server closed the connection.");
        }
        catch (Exception e) when (e is SocketException || e is IOException)
        {
            client?.Close();
            // Cleared so the next SendData reconnects instead of reusing a dead stream.
            client = null;
            PreeLoader.Inst.Stop_Loader();
            CommenMSG.Inst.MSG("SERVER", "Unable to connect to the server.!");
            return;
        }
        // This is outside the try, so a malformed reply or an error inside a handler is not caught
        // here and reaches the caller.
        OnReply(new JSONObject(reply));
    }

    void OnReply(JSONObject reply)
    {
        JSONObject data = reply.GetField("data");
        // An "en" value that is not listed is ignored.
        switch (Field(reply, "en"))
        {
            case "AppLunchDetails":
                if (Field(data, "status") == "true")
                {
                    GS.Inst._userData.Name = Field(data, "name");
                    // float.Parse uses the current culture, so the expected decimal mark depends
                    // on the machine's settings.
                    GS.Inst._userData.TotalChips = float.Parse(Field(data, "total_chips"));
                    GS.Inst.WTD_ACCESS = Field(data, "wtd_access");
                    // The user data is stored in GS, which persists, before scene 1 is loaded.
                    SceneManager.LoadScene(1);
                }
                else
                {
                    PreeLoader.Inst.Stop_Loader();
                    CommenMSG.Inst.MSG("LOGIN", Field(data, "msg"));
                }
                break;
            case "GAME_STOP":
                HomeHendler.Inst.LoadGames(Field(data, "flag") == "true");
                break;
            case "ResetPassword":
                PreeLoader.Inst.Stop_Loader();
                CommenMSG.Inst.MSG("RESET PASSWORD", Field(data, "msg"));
                if (Field(data, "status") == "true")
                    HomeHendler.Inst.Close_Changepass_SC();
                break;
            case "GAME_HISTORY":
                HomeHendler.Inst.SET_HOME_HISTORY_DATA(data);
                // History is scaled to zero but still active, so Find returns it and the tween
                // scales it open.
                GS.Inst.iTwin_Open(GameObject.Find("History"));
                break;
            case "SET_WITHDRAW_ENABLE":
                CommenMSG.Inst.MSG("WITHDRAW", Field(data, "msg"));
                break;
        }
    }

    static string Field(JSONObject data, string name)
    {
        // Works on the member's JSON text, so a string keeps its quotes unless they are among the
        // characters in BasicStuff.trim_char_arry. A missing member makes GetField return null,
        // and ToString then throws a NullReferenceException.
        return data.GetField(name).ToString().Trim(BasicStuff.trim_char_arry);
    }
}
