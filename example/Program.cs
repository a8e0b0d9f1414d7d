// The engine's part: builds each scene's objects with the fields an inspector would hold, runs the
// frames and passes on the user's commands, one a line from standard input (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Turns each text command into a call on the built objects and then advances the engine one frame,
/// so a script's effects show up in later commands.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Scene 0 is built, awakened and started before the first line is read.
        Boot();
        string line;
        // Ends when standard input runs out or when Application.Quit sets HasQuit during a command
        // or a frame.
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
            Run(line);
    }

    // Starts the app afresh: no objects, then the log-in scene.
    public static void Boot()
    {
        // Reset comes first, so objects left from an earlier boot, persistent ones included, are
        // gone before scene 0 is built.
        Engine.Reset();
        // Must be set before LoadScene, because the engine's Load calls this builder to make the
        // scene's objects before it calls their Awake and Start.
        Engine.SceneBuilder = Build;
        SceneManager.LoadScene(0);
    }

    static void Build(int scene)
    {
        // An index with no case builds nothing, so that scene holds only the objects kept from
        // earlier scenes.
        switch (scene)
        {
            case 0: LogIn(); break;
            case 1: Home(); break;
            case 9: Roulette(); break;
            case 13: Sorat(); break;
        }
    }

    public static void Run(string line)
    {
        // The line splits into at most three parts: the command, the object name and the rest left
        // whole. For example, "send Login AppLunchDetails a b" gives ["send", "Login",
        // "AppLunchDetails a b"].
        string[] words = line.Trim().Split(' ', 3);
        // Find skips inactive objects but still finds objects hidden by zero scale. A name that is
        // not found throws, and the catch below prints the error.
        GameObject Target() => GameObject.Find(words[1]) ?? throw new ArgumentException("no object " + words[1]);
        try
        {
            switch (words[0])
            {
                // With no third word the field is cleared.
                case "type": Target().GetComponent<InputField>().text = words.Length > 2 ? words[2] : ""; break;
                // Any third word other than "on" turns the toggle off; with no third word, the
                // index error is printed by the catch below.
                case "toggle": Target().GetComponent<Toggle>().isOn = words[2] == "on"; break;
                case "click": Click(Target().GetComponent<Button>()); break;
                case "send": Send(Target(), words[2].Split(' ', 2)); break;
                // The handler is looked up by interface among the object's components; if there is
                // none, GetComponent gives null and the call fails into the catch.
                case "enter": Target().GetComponent<IPointerEnterHandler>().OnPointerEnter(new PointerEventData()); break;
                case "leave": Target().GetComponent<IPointerExitHandler>().OnPointerExit(new PointerEventData()); break;
                // Seconds become frames of Engine.FrameTime (0.1 s): "wait 1" runs 10 frames here,
                // and the frame after the switch makes 11. The invariant culture makes "1.5" parse
                // the same under any locale.
                case "wait": for (int i = 0; i < Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Engine.FrameTime); i++) Engine.Frame(); break;
                case "show": Show(); break;
                case "": break;
                default: Console.WriteLine("unknown command: " + line); break;
            }
        }
        catch (Exception e)
        {
            // Methods called through reflection in Send wrap their errors in a
            // TargetInvocationException, so the inner exception's message is the one printed.
            Console.WriteLine("error: " + (e.InnerException ?? e).Message);
        }
        // Runs after every line, including empty, unknown and failed ones, so each command costs
        // one frame beyond any wait.
        Engine.Frame();
    }

    static void Click(Button button)
    {
        // A button that is not interactable gets no listener call, only a printed notice.
        if (button.interactable) button.onClick.Invoke();
        else Console.WriteLine(button.name + " is not interactable");
    }

    // Calls the method on the first component that has it, as a Button's OnClick or an
    // EventTrigger would, and prints what it returns.
    static void Send(GameObject target, string[] call)
    {
        // Components are tried in the order they were added, and the first whose type has a public
        // method of that name is used. A name with several overloads throws
        // AmbiguousMatchException.
        foreach (var component in target.GetComponents<MonoBehaviour>())
        {
            MethodInfo method = component.GetType().GetMethod(call[0]);
            if (method == null) continue;
            var parameters = method.GetParameters();
            // Every parameter gets the same argument text: a JSONObject parameter parses it as
            // JSON, and any other type is converted from it, so "send X Foo 5" passes 5 to an int
            // parameter. A method with no parameters never reads call[1], so it needs no argument.
            object[] args = parameters.Select(p => p.ParameterType == typeof(JSONObject) ? new JSONObject(call[1])
                : Convert.ChangeType(call[1], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            // Static methods are invoked without an instance.
            object result = method.Invoke(method.IsStatic ? null : component, args);
            // Results print as "name: value"; void methods print nothing.
            if (method.ReturnType != typeof(void)) Console.WriteLine(call[0] + ": " + result);
            return;
        }
        // Also reached when the object has no MonoBehaviour at all.
        Console.WriteLine("no method " + call[0] + " on " + target.name);
    }

    // Every text whose object and parents are active and not scaled to zero.
    static void Show()
    {
        // Objects come in creation order, so the output follows the order in which the builders
        // made them.
        foreach (var go in Engine.Objects.Where(Visible))
        {
            // The first of Text, InputField and TextMeshProUGUI found on the object gives the
            // text; an object with none of them prints nothing.
            string text = go.GetComponent<Text>()?.text ?? go.GetComponent<InputField>()?.text ?? go.GetComponent<TextMeshProUGUI>()?.text;
            if (text != null) Console.WriteLine(go.name + ": " + text);
        }
    }

    static bool Visible(GameObject go)
    {
        // Walks from the object up to its root. Only the x scale is checked, so a zero on x alone
        // hides the object.
        for (var t = go.transform; t != null; t = t.parent)
            if (!t.gameObject.activeSelf || t.localScale.x == 0) return false;
        return true;
    }

    /// <summary>
    /// Hidden means scaled to zero, not inactive: GameObject.Find still finds the object, while
    /// Show treats it as unseen until something scales it up.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool hidden = false)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        if (hidden) go.transform.localScale = Vector3.zero;
        return go;
    }

    /// <summary>
    /// Each call makes a new object named after the component, holding that component next to its
    /// Transform.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool hidden = false) where T : Component, new()
    {
        return Obj(name, parent, hidden).AddComponent<T>();
    }

    static Text Txt(string name, GameObject parent, string text = "")
    {
        var t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    // Sets a serialized field, private ones too.
    static void Set(object target, string field, object value)
    {
        // A private field declared in a base class is not found this way, nor is a misspelt name;
        // in either case GetField gives null and the SetValue call throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    // Scene 0: the log-in screen, with the objects that last across scenes.
    static void LogIn()
    {
        // The objects from here down to the sound manager mark themselves persistent in Awake.
        // Later loads remove only non-persistent root objects, so these objects and their children
        // survive.
        Add<GS>("GS");
        var loader = Add<PreeLoader>("PreeLoader");
        // Fields are set during the build, before Load calls Awake, just as inspector values would
        // be.
        var loaderPanel = Obj("LoaderPanel", loader.gameObject, true);
        Txt("TxtLoading", loaderPanel, "Loading...");
        Set(loader, "LoaderPanel", loaderPanel);
        var msg = Add<CommenMSG>("CommenMSG");
        var msgPanel = Obj("MsgPanel", msg.gameObject, true);
        Set(msg, "MsgPanel", msgPanel);
        Set(msg, "TxtTitle", Txt("TxtTitle", msgPanel));
        Set(msg, "TxtMsg", Txt("TxtMsg", msgPanel));
        var socket = Add<SocketHandler>("SocketHandler");
        string[] server = (Environment.GetEnvironmentVariable("GAME_SERVER") ?? "localhost:5055").Split(':');
        socket.ServerHost = server[0];
        socket.ServerPort = int.Parse(server[1]);
        Add<SocketEventManager>("SocketEventManager");
        var sound = Add<Lucky12_SoundManager>("SoundManager");
        Set(sound, "SFX_Source", sound.gameObject.AddComponent<AudioSource>());
        // There is a single clip, so 0 is the only index PlaySFX can take.
        Set(sound, "SFX_Clips", new[] { new AudioClip { name = "chip" } });
        var login = Add<LoginHendler>("Login");
        Set(login, "Input_UserName", Add<InputField>("Input_UserName", login.gameObject));
        Set(login, "Input_Password", Add<InputField>("Input_Password", login.gameObject));
        Set(login, "Rem_Pass_Toggle", Add<Toggle>("Rem_Pass_Toggle", login.gameObject));
    }

    static void Home()
    {
        var home = Add<HomeHendler>("Home");
        var root = home.gameObject;
        Set(home, "TxtUserName", Txt("TxtUserName", root));
        Set(home, "TxtTotalChips", Txt("TxtTotalChips", root));
        // The password screen and the history panel start at zero scale. SocketHandler finds
        // History by name to open it.
        var passScreen = Obj("PassScreen", root, true);
        Set(home, "PassScreen", passScreen);
        // These fields are public, so they are assigned directly instead of through Set.
        home.Input_OldPass = Add<InputField>("Input_OldPass", passScreen);
        home.Input_NewPass = Add<InputField>("Input_NewPass", passScreen);
        home.Input_ConfPass = Add<InputField>("Input_ConfPass", passScreen);
        var history = Obj("History", root, true);
        Set(home, "Txt_TotalPlay", Txt("Txt_TotalPlay", history));
        Set(home, "Txt_Total_Win", Txt("Txt_Total_Win", history));
        Set(home, "Txt_Total_End", Txt("Txt_Total_End", history));
        home.BTN_WTD_Active = Add<Button>("BTN_WTD_Active", root);
        // Wired as an inspector OnClick would be. The other buttons below get no listener, so
        // clicking them does nothing.
        home.BTN_WTD_Active.onClick.AddListener(home.BTN_WDT_ACTIVE_NOW);
        foreach (var name in new[] { "BtnLuckyCard_16", "BtnTripleChanse", "BtnRoullate00", "BtnRoullate0", "BtnSpintoWin", "BtnRoullate_Mini",
            "BtnRoullate_Mini_Green", "BtnFunTarget", "BtnUnderBahar", "BtnEuropianRoullate", "BtnSorat", "BTN_Close" })
            Add<Button>(name, root);
        Obj("PlayWelcomVideoFrame", root);
        Add<Exit>("Exit");
        Add<NetworkCheck>("NetworkCheck");
    }

    // Scene 9: the roulette's three tiers, each with a box on the tier screen and one on the board.
    static void Roulette()
    {
        var manager = Add<Roullate_Mini_Manager>("RoullateManager");
        manager.TxtTotalBalance = Txt("TxtTotalBalance", manager.gameObject);
        manager.TxtPlayChips = Txt("TxtPlayChips", manager.gameObject);
        manager.Selected_Bet_Amount = 10;
        // One bet slot per tier, indexed 0 to 2 like MyTierIndex.
        manager.Tier = new int[3];
        manager.TierHightLight_List_ONBOARD = new List<Tier_HighLights>();
        var tierHendler = Add<TierHendler>("TierHendler");
        var screen = Obj("TierScreen", tierHendler.gameObject);
        Set(tierHendler, "TierScreen", screen);
        var board = Obj("Board");
        // Each tier index gets two boxes: Tier0 to Tier2 under the tier screen and BoardTier0 to
        // BoardTier2 on the board. Only the board boxes go into the manager's list.
        for (int i = 0; i < 3; i++)
        {
            TierBox("Tier" + i, screen, i);
            manager.TierHightLight_List_ONBOARD.Add(TierBox("BoardTier" + i, board, i));
        }
    }

    static Tier_HighLights TierBox(string name, GameObject parent, int index)
    {
        var tier = Add<Tier_HighLights>(name, parent);
        // The bet box starts hidden and holds the bet text, which is named after the box, such as
        // "Tier1Bet".
        tier.BetBox = Obj(name + "BetBox", tier.gameObject, true);
        tier.Txt_MyBet = Txt(name + "Bet", tier.BetBox);
        Set(tier, "MyTierIndex", index);
        return tier;
    }

    // Scene 13: Sorat's numbers 0 to 9, its chips, the winner panel, the ticket printer and the QR scanner.
    static void Sorat()
    {
        var manager = Add<Sorat_Manager>("SoratManager");
        manager.TxtTotalBalance = Txt("TxtTotalBalance", manager.gameObject);
        manager.TxtPlayChips = Txt("TxtPlayChips", manager.gameObject);
        for (int i = 0; i < 10; i++)
        {
            // Each number is its own root object, Num0 to Num9. Every bet box is named "BetBox",
            // so GameObject.Find("BetBox") returns Num0's, while the texts inside have unique
            // names such as "Num3Bet".
            var box = Add<Sorat_0_To_9_NumberHendler>("Num" + i).gameObject;
            Txt("Num" + i + "Bet", Obj("BetBox", box, true));
            Obj("Num" + i + "WinAnim", box, true).AddComponent<Animator>();
        }
        var chips = Obj("Chips");
        foreach (int value in new[] { 1, 10, 100 })
            Set(Add<Sorat_Betselection>(value.ToString(), chips), "MyValue", value);
        // Starts hidden, as a root object.
        var congrats = Add<Sorat_Congratulation>("Congratulation", null, true);
        Set(congrats, "TXT_WON_AMOUNT", Txt("TXT_WON_AMOUNT", congrats.gameObject));
        var printer = Add<TicketPrinter>("TicketPrinter");
        printer.TicketText = Add<TextMeshProUGUI>("TicketText", printer.gameObject);
        // Ten slots in each array, all left null.
        printer.betsPositionsKeys = new string[10];
        printer.betsPositionsBets = new string[10];
        var scanner = Add<QRScanner>("QRScanner");
        // The scanner panel starts hidden, and its camera view and result text live inside it.
        scanner.QR_SC = Obj("QR_SC", scanner.gameObject, true);
        scanner.cameraView = Add<RawImage>("CameraView", scanner.QR_SC);
        scanner.resultText = Txt("QRResult", scanner.QR_SC);
    }
}
