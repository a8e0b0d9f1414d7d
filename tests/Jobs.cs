using System;
using System.IO;
using System.Net.NetworkInformation;
using UnityEngine;
using UnityEngine.Android;
using UnityEngine.UI;
using Xunit;

// One test a job, driven through the example's scenes and commands against the server stand-in.
public class Jobs : Terminal
{
    [Fact]
    public void LogInStart_FillsTheRememberedUserAndAsksForBluetooth()
    {
        // The saved name and password are stored before boot so the log-in screen can read them
        // when it starts, and the one-second wait lets that start run before the fields are
        // checked.
        PlayerPrefs.SetString("username", "ravi");
        PlayerPrefs.SetString("userpass", "ravi1234");
        Program.Boot();
        Run("wait 1");
        Assert.Equal(("ravi", "ravi1234", true), (GameObject.Find("Input_UserName").GetComponent<InputField>().text,
            GameObject.Find("Input_Password").GetComponent<InputField>().text, GameObject.Find("Rem_Pass_Toggle").GetComponent<Toggle>().isOn));
        Assert.True(Permission.HasUserAuthorizedPermission("android.permission.BLUETOOTH_SCAN"));
    }

    [Fact]
    public void LogIn_RightPasswordOpensHome_WrongOneShowsTheMessage_RememberSavesOrClears()
    {
        Program.Boot();
        // A wrong password with remember on gives the failure message and hides the loader again
        // (scale 0), yet the typed password is still saved.
        Run("toggle Rem_Pass_Toggle on", "type Input_UserName ravi", "type Input_Password nope", "send Login LOGIN");
        Assert.Equal(("LOGIN", "Invalid user name or password.!", 0f), (T("TxtTitle"), T("TxtMsg"), Scale("LoaderPanel")));
        Assert.Equal("nope", PlayerPrefs.GetString("userpass"));
        // Turning remember off before a good log-in removes the saved name, so the key is gone
        // afterwards.
        Run("type Input_Password ravi1234", "toggle Rem_Pass_Toggle off", "send Login LOGIN");
        Assert.Equal(("Name : Ravi Kumar", "Balance : ₹20000"), (T("TxtUserName"), T("TxtTotalChips")));
        Assert.False(PlayerPrefs.HasKey("username"));
    }

    [Fact]
    public void Quit_FromLogIn_Home_AndExit()
    {
        Program.Boot();
        Run("send Login BTNCLOSE");
        Assert.True(Engine.HasQuit);
        LogIn();
        Run("click BTN_Close");
        Assert.True(Engine.HasQuit);
        // HasQuit is still true from the earlier steps, so it is cleared here to let the exit
        // command show its own effect.
        Engine.HasQuit = false;
        Run("send Exit CLICK_EXIT");
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void HomeStart_ShowsTheUser_AndWithdrawFollowsTheAccess()
    {
        LogIn();
        Assert.Equal(("Name : Ravi Kumar", "Balance : ₹20000"), (T("TxtUserName"), T("TxtTotalChips")));
        // The default user's withdraw button is interactable and the second user's is not; the
        // EnableWithdraw test shows that access "1" leaves the button off.
        Assert.True(HomeHendler.Inst.BTN_WTD_Active.interactable);
        Assert.Null(GameObject.Find("PlayWelcomVideoFrame"));
        LogIn("asha", "asha5678");
        Assert.False(HomeHendler.Inst.BTN_WTD_Active.interactable);
    }

    [Fact]
    public void PickAGame_LoadsItsScene_OrSaysTheClubIsClosed()
    {
        Game("BtnSorat");
        Assert.Equal(("20000", "0"), (T("TxtTotalBalance"), T("TxtPlayChips")));
        Assert.NotNull(GameObject.Find("Num9"));
        // Each Game call logs in again, so the roulette game is reached from a fresh Home.
        Game("BtnRoullate_Mini");
        Assert.NotNull(GameObject.Find("BoardTier2"));
        // With the club closed, the game click stays on Home, shows the GAME title and records
        // game 13 as the one clicked.
        Server.Closed = true;
        Game("BtnSorat");
        Assert.Equal(("GAME", 13), (T("TxtTitle"), HomeHendler.Inst.Clicked_Game));
        Assert.NotNull(GameObject.Find("Home"));
    }

    [Fact]
    public void ChangePassword_ChecksTheFields_ThenTheServerChangesIt()
    {
        LogIn();
        // The checks run in order: a wrong old password, then an empty new or confirm field, then
        // a mismatch; the screen stays open (scale 1) while any of them fails.
        Run("send Home Open_ChangePass_SC", "type Input_OldPass abc", "send Home Btn_ChangePassword");
        Assert.Equal(("Please enter your current password.!", 1f), (T("TxtMsg"), Scale("PassScreen")));
        Run("type Input_OldPass ravi1234", "send Home Btn_ChangePassword");
        Assert.Equal("Please enter new or confirm password.!", T("TxtMsg"));
        Run("type Input_NewPass newpass1", "type Input_ConfPass newpass2", "send Home Btn_ChangePassword");
        Assert.Equal("New password and confirm password not match.!", T("TxtMsg"));
        Run("type Input_ConfPass newpass1", "send Home Btn_ChangePassword");
        Assert.Equal(("RESET PASSWORD", "Your password has been changed.!", 0f), (T("TxtTitle"), T("TxtMsg"), Scale("PassScreen")));
        LogIn("ravi", "newpass1");
        Assert.NotNull(GameObject.Find("Home"));
        Run("send Home Open_ChangePass_SC", "send Home Close_Changepass_SC");
        Assert.Equal(0f, Scale("PassScreen"));
    }

    [Fact]
    public void History_ShowsTheTotals_AndCloses()
    {
        LogIn();
        Run("send Home Open_History");
        // The three totals come from the user's play, win and end figures on the server.
        Assert.Equal(("1500", "900", "600", 1f), (T("Txt_TotalPlay"), T("Txt_Total_Win"), T("Txt_Total_End"), Scale("History")));
        Run("send Home Btn_Close_History");
        Assert.Equal(0f, Scale("History"));
    }

    [Fact]
    public void EnableWithdraw_TurnsTheButtonOff_AndTellsTheServer()
    {
        LogIn();
        Run("click BTN_WTD_Active");
        Assert.Equal(("1", "Withdraw is enabled.!"), (GS.Inst.WTD_ACCESS, T("TxtMsg")));
        Assert.False(HomeHendler.Inst.BTN_WTD_Active.interactable);
        // Logging in again keeps the button off because the server has stored access "1" for this
        // user.
        LogIn();
        Assert.False(HomeHendler.Inst.BTN_WTD_Active.interactable);
    }

    [Fact]
    public void Connectivity_FollowsTheMachinesNetwork()
    {
        LogIn();
        // The app's report must match what the machine itself says about network availability.
        Assert.Contains("IsInternetConnection: " + NetworkInterface.GetIsNetworkAvailable(), Output("send NetworkCheck IsInternetConnection"));
    }

    [Fact]
    public void ScanAQrCode_DecodesTheCameraFrame_AndClears()
    {
        // A PNG of a QR code for TK-9 is written to the working directory and handed to the camera
        // through WEBCAM_IMAGE, so the scan should read back the same text.
        string image = Path.GetFullPath("scan.png");
        File.WriteAllBytes(image, QRGenerator.Generate("TK-9").EncodeToPNG());
        Environment.SetEnvironmentVariable("WEBCAM_IMAGE", image);
        Game("BtnSorat");
        Run("send QRScanner Open_QR");
        Assert.Equal(("QR Result: TK-9", 1f), (T("QRResult"), Scale("QR_SC")));
        Run("send QRScanner Clear");
        Assert.Equal(("", 0f), (T("QRResult"), Scale("QR_SC")));
    }

    [Fact]
    public void SoratNumberBets_MoveBalanceAndPlayChipsTogether()
    {
        Game("BtnSorat");
        // The 10 chip is picked and Num3 is clicked twice: bet 20, balance 20000 - 20 = 19980,
        // play chips 20.
        Run("send 10 ON_Box_Click", "send Num3 ON_CLICK_LEFT_MOUSE_BUTTON", "send Num3 ON_CLICK_LEFT_MOUSE_BUTTON");
        Assert.Equal(("20", "19980", "20"), (T("Num3Bet"), T("TxtTotalBalance"), T("TxtPlayChips")));
        // Lowering and then doubling cancel out here, leaving 20, 19980 and 20.
        Run("send Num3 ON_CLICK_RIGHT_MOUSE_BUTTON", "send Num3 IM_DOUBLE");
        Assert.Equal(("20", "19980", "20"), (T("Num3Bet"), T("TxtTotalBalance"), T("TxtPlayChips")));
        // A bet placed on Num5 and taken off again leaves its box empty and returns the 10 to the
        // balance.
        Run("send Num5 ON_CLICK_LEFT_MOUSE_BUTTON", "send Num5 On_Click_Right_Mouse");
        Assert.Equal(("", "19980", "20"), (T("Num5Bet"), T("TxtTotalBalance"), T("TxtPlayChips")));
        // Clearing Num3 empties and hides its box (scale 0) while the balance stays at 19980.
        Run("send Num3 IM_CLEAR");
        Assert.Equal(("", "19980", 0f), (T("Num3Bet"), T("TxtTotalBalance"), GameObject.Find("Num3").transform.Find("BetBox").localScale.x));
        GameObject.Find("Num3").GetComponent<Sorat_0_To_9_NumberHendler>().My_Last_BetValue = "30";
        // Repeating a last bet of 30 twice still leaves 30 on Num3, not 60, so the balance falls
        // only once: 19980 - 30 = 19950, and play chips reach 50.
        Run("send Num3 REPET_LAST_BET", "send Num3 REPET_LAST_BET", "send Num3 IM_WIN");
        Assert.Equal(("30", "19950", "50"), (T("Num3Bet"), T("TxtTotalBalance"), T("TxtPlayChips")));
        Assert.True(GameObject.Find("Num3WinAnim").GetComponent<Animator>().enabled);
        Run("send Num3 Reset_WinAnim");
        Assert.False(GameObject.Find("Num3WinAnim").GetComponent<Animator>().enabled);
    }

    [Fact]
    public void SoratChips_OneStartsSelected_AClickPicksTheAmountAndPlaysTheSound()
    {
        Game("BtnSorat");
        // The 1 chip starts selected and is drawn at 1.2 scale.
        Assert.Equal((1, 1.2f), (Sorat_Manager.Inst.Selected_Bet_Amount, Scale("1")));
        Assert.Contains("PlayOneShot: chip", Output("send 100 ON_Box_Click"));
        Assert.Equal(100, Sorat_Manager.Inst.Selected_Bet_Amount);
        Run("enter 10");
        Assert.Equal(1.2f, Scale("10"));
        // Leaving a chip shrinks it back to 1 unless it is the selected one, which keeps 1.2.
        Run("leave 10", "leave 100");
        Assert.Equal((1f, 1.2f), (Scale("10"), Scale("100")));
    }

    [Fact]
    public void SoratWinnerPanel_OpensASecondAfterTheAmount_AndCloses()
    {
        Game("BtnSorat");
        // The amount text is set at once, but the panel only grows to full size after a one-second
        // wait.
        Run("send Congratulation OPEN_CONGRATS 500");
        Assert.Equal(("500", 0f), (T("TXT_WON_AMOUNT"), Scale("Congratulation")));
        Run("wait 1");
        Assert.Equal(1f, Scale("Congratulation"));
        Run("send Congratulation CLOSE_CONGRATS");
        Assert.Equal(("", 0f), (T("TXT_WON_AMOUNT"), Scale("Congratulation")));
    }

    [Fact]
    public void PrintATicket_TextTwoBetsALineAndItsQr_OnTheFirstPairedPrinter()
    {
        File.Delete("printed-qr.png");
        // Two paired printers are given as name@address pairs; the ticket must go to the first
        // one, AA:01.
        Environment.SetEnvironmentVariable("BT_PAIRED", "P1@AA:01,P2@AA:02");
        Game("BtnSorat");
        // The connect permission is not yet granted on entering the game.
        Assert.False(Permission.HasUserAuthorizedPermission("android.permission.BLUETOOTH_CONNECT"));
        // The ticket's items 3, 5 and 7 are printed as two item-point pairs a line, so item 7
        // stands alone on the second line.
        string printed = Output(Ticket, "wait 2", "send TicketPrinter Check_Bluetooth");
        Assert.Contains("connected to AA:01", printed);
        Assert.Contains("Ticket Id : TK-42\nTicket Time : 2026-12-13 10:00\nTotal Point : 130\n", printed);
        Assert.Contains("Item    Point    Item    Point\n 3        10        5        20\n 7        100\n", printed);
        Assert.Contains("Check_Bluetooth: False", printed);
        Assert.True(File.Exists("printed-qr.png"));
    }

    [Fact]
    public void RouletteTierBets_AddLowerDoubleClearRepeatReset_MirroredOnTheBoard()
    {
        Game("BtnRoullate_Mini");
        // Two clicks on Tier1 give 20, mirrored on the board tier and in the manager's Tier[1],
        // and the balance drops to 19980.
        Run("send Tier1 ON_CLICK_LEFT_MOUSE_BUTTON", "send Tier1 ON_CLICK_LEFT_MOUSE_BUTTON");
        Assert.Equal(("20", "20", "19980", "20", 20), (T("Tier1Bet"), T("BoardTier1Bet"), T("TxtTotalBalance"), T("TxtPlayChips"), Roullate_Mini_Manager.Inst.Tier[1]));
        // One lower takes 10 back: 10 on the tier and 19990 in the balance.
        Run("send Tier1 ON_CLICK_RIGHT_MOUSE_BUTTON");
        Assert.Equal(("10", "10", "19990", "10", 10), (T("Tier1Bet"), T("BoardTier1Bet"), T("TxtTotalBalance"), T("TxtPlayChips"), Roullate_Mini_Manager.Inst.Tier[1]));
        Run("send Tier1 IM_DOUBLE");
        Assert.Equal(("20", "20", "19980", "20"), (T("Tier1Bet"), T("BoardTier1Bet"), T("TxtTotalBalance"), T("TxtPlayChips")));
        // Taking the bet off refunds it in full: balance 20000, play chips 0, and the board box
        // hidden.
        Run("send Tier1 On_Click_Right_Mouse");
        Assert.Equal(("0", "20000", "0", 0, 0f), (T("Tier1Bet"), T("TxtTotalBalance"), T("TxtPlayChips"), Roullate_Mini_Manager.Inst.Tier[1], Scale("Tier1BetBox")));
        GameObject.Find("Tier1").GetComponent<Tier_HighLights>().My_Last_BetValue = "30";
        // Repeating a last bet of 30 twice costs 30 only once: 20000 - 30 = 19970.
        Run("send Tier1 REPET_LAST_BET", "send Tier1 REPET_LAST_BET");
        Assert.Equal(("30", "19970", "30", "30", 30), (T("Tier1Bet"), T("TxtTotalBalance"), T("TxtPlayChips"), T("BoardTier1Bet"), Roullate_Mini_Manager.Inst.Tier[1]));
        // Resetting from the board tier sets both the board text and Tier[1] to zero.
        Run("send BoardTier1 RESET_Tier");
        Assert.Equal(("0", 0), (T("BoardTier1Bet"), Roullate_Mini_Manager.Inst.Tier[1]));
    }
}
