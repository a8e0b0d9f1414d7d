using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The app started as the example starts it, against a server stand-in of its own on a free port.
public abstract class Terminal
{
    /// <summary>
    /// Port 0 lets the system pick a free port, and xUnit builds a new instance for each test, so
    /// each test gets its own in-memory users.
    /// </summary>
    protected readonly GameServer Server = new GameServer(0);

    protected Terminal()
    {
        Environment.SetEnvironmentVariable("GAME_SERVER", "localhost:" + Server.Port);
        // Clearing the printer list and the saved log-in keeps one test's settings from reaching
        // the next.
        Environment.SetEnvironmentVariable("BT_PAIRED", null);
        PlayerPrefs.DeleteKey("username");
        PlayerPrefs.DeleteKey("userpass");
    }

    protected static void Run(params string[] commands)
    {
        foreach (var command in commands) Program.Run(command);
    }

    protected static string Output(params string[] commands)
    {
        var output = new StringWriter();
        var console = Console.Out;
        // Console.Out is restored in finally so a failing command does not leave later output
        // captured.
        Console.SetOut(output);
        try { Run(commands); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    protected static string T(string name) => GameObject.Find(name).GetComponent<Text>().text;
    protected static float Scale(string name) => GameObject.Find(name).transform.localScale.x;

    protected static void LogIn(string user = "ravi", string password = "ravi1234")
    {
        Program.Boot();
        Run("type Input_UserName " + user, "type Input_Password " + password, "send Login LOGIN");
    }

    protected static void Game(string button, string user = "ravi", string password = "ravi1234")
    {
        LogIn(user, password);
        Run("click " + button);
    }

    /// <summary>
    /// The total of 130 matches the three bets, 10 + 20 + 100, on items 3, 5 and 7.
    /// </summary>
    protected const string Ticket = "send TicketPrinter PrintTicket {\"createdAt\":\"2026-12-13 10:00\",\"game_id\":\"T-7\",\"ticket_id\":\"TK-42\","
        + "\"total_bet_amount\":\"130\",\"card_details\":{\"3\":\"10\",\"5\":\"20\",\"7\":\"100\"}}";
}
