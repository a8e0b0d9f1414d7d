/*
 * Checks the limits and failure paths the jobs rest on: the 10000 cap on one bet, bets and doubles
 * refused for lack of balance or of an existing bet, refunds when a bet is lowered to nothing,
 * printing with no paired printer, and log-in with no server listening.
 */
using UnityEngine;
using Xunit;

// The rules and error paths that the jobs rest on.
public class Rules : Terminal
{
    [Fact]
    public void SoratBets_StopAtTenThousandAndTheBalance_AndLoweringTheLastChipRefunds()
    {
        Game("BtnSorat");
        Sorat_Manager.Inst.Selected_Bet_Amount = 5000;
        // With a 5000 chip, three clicks and a double would pass 10000, but Num1 stops at 10000,
        // so the balance is 20000 - 10000 = 10000.
        Run("send Num1 ON_CLICK_LEFT_MOUSE_BUTTON", "send Num1 ON_CLICK_LEFT_MOUSE_BUTTON", "send Num1 ON_CLICK_LEFT_MOUSE_BUTTON", "send Num1 IM_DOUBLE");
        Assert.Equal(("10000", "10000"), (T("Num1Bet"), T("TxtTotalBalance")));
        // Num2 reaches 10000 by a click and a double, leaving a balance of 0, so the click on Num3
        // places nothing and play chips stay at 20000.
        Run("send Num2 ON_CLICK_LEFT_MOUSE_BUTTON", "send Num2 IM_DOUBLE", "send Num3 ON_CLICK_LEFT_MOUSE_BUTTON");
        Assert.Equal(("10000", "0", "", "20000"), (T("Num2Bet"), T("TxtTotalBalance"), T("Num3Bet"), T("TxtPlayChips")));
        // Two lowers of 5000 take Num2 to nothing and refund all 10000.
        Run("send Num2 ON_CLICK_RIGHT_MOUSE_BUTTON", "send Num2 ON_CLICK_RIGHT_MOUSE_BUTTON");
        Assert.Equal(("", "10000", "10000"), (T("Num2Bet"), T("TxtTotalBalance"), T("TxtPlayChips")));
        // A double on a box with no bet changes nothing.
        Run("send Num4 IM_DOUBLE");
        Assert.Equal(("", "10000"), (T("Num4Bet"), T("TxtTotalBalance")));
    }

    [Fact]
    public void TierBets_StopAtTenThousand_DoubleNeedsABet_LowerTheLastChipClears()
    {
        Game("BtnRoullate_Mini");
        Roullate_Mini_Manager.Inst.Selected_Bet_Amount = 5000;
        // Tier0 is held at 10000 the same way, and doubling the empty Tier2 leaves it at 0.
        Run("send Tier0 ON_CLICK_LEFT_MOUSE_BUTTON", "send Tier0 ON_CLICK_LEFT_MOUSE_BUTTON", "send Tier0 ON_CLICK_LEFT_MOUSE_BUTTON", "send Tier0 IM_DOUBLE", "send Tier2 IM_DOUBLE");
        Assert.Equal(("10000", "10000", "0", "10000"), (T("Tier0Bet"), T("BoardTier0Bet"), T("Tier2Bet"), T("TxtTotalBalance")));
        Run("send Tier2 ON_CLICK_LEFT_MOUSE_BUTTON", "send Tier2 ON_CLICK_RIGHT_MOUSE_BUTTON");
        Assert.Equal(("0", "0", "10000", "10000", 0f), (T("Tier2Bet"), T("BoardTier2Bet"), T("TxtTotalBalance"), T("TxtPlayChips"), Scale("BoardTier2BetBox")));
    }

    [Fact]
    public void TierBets_AlertOnLowBalanceAndSmallChips_AndCloseTheScreen()
    {
        Game("BtnRoullate_Mini", "asha", "asha5678");
        // The second user can afford two chips of 10; the third is refused with the low-balance
        // alert, leaving 5, and the tier screen is at scale 0.
        Run("send Tier0 ON_CLICK_LEFT_MOUSE_BUTTON", "send Tier0 ON_CLICK_LEFT_MOUSE_BUTTON", "send Tier0 ON_CLICK_LEFT_MOUSE_BUTTON");
        Assert.Equal(("20", "5", "Your balance is low.!!!", 0f), (T("BoardTier0Bet"), T("TxtTotalBalance"), T("TxtMsg"), Scale("TierScreen")));
        Roullate_Mini_Manager.Inst.Selected_Bet_Amount = 5;
        // A 5 chip is refused with its own message, and the balance stays at 5.
        Run("send Tier0 ON_CLICK_LEFT_MOUSE_BUTTON");
        Assert.Equal(("Please select maximum amount 10.!", "5"), (T("TxtMsg"), T("TxtTotalBalance")));
    }

    [Fact]
    public void Ticket_WithNoPairedPrinter_PrintsNothing()
    {
        Game("BtnSorat");
        // Terminal clears BT_PAIRED, so no printer is found and no text is sent to print.
        string printed = Output(Ticket, "wait 2", "send TicketPrinter Check_Bluetooth");
        Assert.Contains("No paired printers", printed);
        Assert.DoesNotContain("printText", printed);
        Assert.Contains("Check_Bluetooth: True", printed);
    }

    [Fact]
    public void LogIn_WithTheServerDown_StopsTheLoaderAndSaysSo()
    {
        System.Environment.SetEnvironmentVariable("GAME_SERVER", "localhost:1");
        LogIn();
        Assert.Equal(("SERVER", 0f), (T("TxtTitle"), Scale("LoaderPanel")));
        Assert.NotNull(GameObject.Find("Login"));
    }
}
