// Stand-in for the game server: TCP on loopback, one JSON object a line each way, the users from
// users.json. It checks the log-in, keeps who is logged in on the connection, changes the password
// and the withdraw access in memory and answers history from the user's figures.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using System.Threading;

public class GameServer
{
    readonly TcpListener listener;
    readonly JsonNode data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "users.json")));

    public static void Main(string[] args)
    {
        var server = new GameServer(args.Length > 0 ? int.Parse(args[0]) : 5055);
        Console.WriteLine("Game server stand-in listening on localhost:" + server.Port);
        Thread.Sleep(Timeout.Infinite);
    }

    // Port 0 takes a free one.
    public GameServer(int port)
    {
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        new Thread(Accept) { IsBackground = true }.Start();
    }

    public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

    // The club is closed: GAME_STOP answers flag true.
    public bool Closed
    {
        get => (bool)data["closed"];
        set { lock (data) data["closed"] = value; }
    }

    void Accept()
    {
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => Serve(client)) { IsBackground = true }.Start();
        }
    }

    void Serve(TcpClient client)
    {
        using var stream = client.GetStream();
        var reader = new StreamReader(stream);
        var writer = new StreamWriter(stream) { AutoFlush = true };
        JsonNode user = null;
        string line;
        try
        {
            while ((line = reader.ReadLine()) != null)
            {
                var request = JsonNode.Parse(line);
                string en = (string)request["en"];
                JsonObject reply;
                lock (data) reply = Answer(en, request["data"], ref user);
                Console.WriteLine("> " + line + "\n< " + reply.ToJsonString());
                writer.WriteLine(new JsonObject { ["en"] = en, ["data"] = reply }.ToJsonString());
            }
        }
        catch (IOException)
        {
            // The app went away.
        }
    }

    JsonObject Answer(string en, JsonNode request, ref JsonNode user)
    {
        if (en == "AppLunchDetails")
        {
            user = data["users"].AsArray().FirstOrDefault(u =>
                (string)u["user_name"] == (string)request["user_name"] && (string)u["password"] == (string)request["password"]);
            if (user == null) return Message(false, "Invalid user name or password.!");
            return new JsonObject
            {
                ["status"] = true, ["name"] = user["name"].DeepClone(),
                ["total_chips"] = user["total_chips"].DeepClone(), ["wtd_access"] = user["wtd_access"].DeepClone()
            };
        }
        if (en == "GAME_STOP") return new JsonObject { ["flag"] = Closed };
        if (user == null) return Message(false, "Please log in first.!");
        switch (en)
        {
            case "ResetPassword":
                user["password"] = (string)request["password"];
                return Message(true, "Your password has been changed.!");
            case "GAME_HISTORY":
                return new JsonObject
                {
                    ["game_lists"] = new JsonObject
                    {
                        ["play_amount"] = user["play_amount"].DeepClone(),
                        ["win_amount"] = user["win_amount"].DeepClone(),
                        ["end_amount"] = user["end_amount"].DeepClone()
                    }
                };
            case "SET_WITHDRAW_ENABLE":
                user["wtd_access"] = "1";
                return Message(true, "Withdraw is enabled.!");
        }
        return Message(false, "Unknown request " + en);
    }

    static JsonObject Message(bool status, string msg) => new JsonObject { ["status"] = status, ["msg"] = msg };
}
