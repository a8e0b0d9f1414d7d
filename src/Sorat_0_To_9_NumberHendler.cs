/*
 * Handles one bet cell: a bet box whose Text holds the cell's stake, where an empty string means
 * no bet. Each change to the stake moves the same amount between the balance and play-chip texts
 * on Sorat_Manager.Inst. Those texts are parsed on every use, the balance as float and stakes and
 * chips as int. Adding and doubling keep a stake at or below 10000. Start locates the child
 * objects the handlers use, so it must run before any of them.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sorat_0_To_9_NumberHendler : MonoBehaviour
{
    public static Sorat_0_To_9_NumberHendler Inst;

    public GameObject BetBox;
    public Text Txt_MyBet;
    public string My_Last_BetValue;
    public Animator WinAnimator;
    public GameObject WinBox;

    // Use this for initialization
    void Start()
    {
        Inst = this;
        My_Last_BetValue = "";


        // Children are found by name: BetBox, and a child named after this object plus WinAnim,
        // which supplies both the Animator and the win box.
        BetBox=this.transform.Find("BetBox").gameObject;
        WinAnimator=this.transform.Find(this.name+"WinAnim").GetComponent<Animator>();
        WinBox=this.transform.Find(this.name+"WinAnim").gameObject;
        Txt_MyBet = BetBox.transform.GetChild(0).GetComponent<Text>();
        Txt_MyBet.text = "";
    }

    public void ON_CLICK_LEFT_MOUSE_BUTTON()
    {
        // A hidden box (x scale 0) starts a fresh stake of one chip. A shown box goes to the else
        // branch, which adds a chip unless that passes 10000; for example, 9980 plus a 50 chip is
        // ignored. Both branches need a positive balance that covers one chip, and
        // short-circuiting skips parsing the stake when it doesn't.
        if (BetBox.transform.localScale.x == 0 && float.Parse(Sorat_Manager.Inst.TxtTotalBalance.text) > 0 && float.Parse(Sorat_Manager.Inst.TxtTotalBalance.text) >= Sorat_Manager.Inst.Selected_Bet_Amount)
        {
            BetBox.transform.localScale = Vector3.one;
          Txt_MyBet.text = Sorat_Manager.Inst.Selected_Bet_Amount.ToString();
            // While Play_Plus is false, the play-chip total restarts at zero before this chip is
            // added, and the flag is then set so later chips accumulate.
            if (Sorat_Manager.Inst.Play_Plus == false)
            {
                Sorat_Manager.Inst.TxtPlayChips.text = "0";
                Sorat_Manager.Inst.Play_Plus = true;
            }

            Sorat_Manager.Inst.TxtPlayChips.text = ((int.Parse(Sorat_Manager.Inst.TxtPlayChips.text)) + Sorat_Manager.Inst.Selected_Bet_Amount).ToString();
            Sorat_Manager.Inst.TxtTotalBalance.text = ((float.Parse(Sorat_Manager.Inst.TxtTotalBalance.text)) - Sorat_Manager.Inst.Selected_Bet_Amount).ToString();
        }
        else if (float.Parse(Sorat_Manager.Inst.TxtTotalBalance.text) > 0 && float.Parse(Sorat_Manager.Inst.TxtTotalBalance.text) >= Sorat_Manager.Inst.Selected_Bet_Amount
                 && int.Parse(Txt_MyBet.text) + Sorat_Manager.Inst.Selected_Bet_Amount <= 10000)
        {
            Txt_MyBet.text = (int.Parse(Txt_MyBet.text) + Sorat_Manager.Inst.Selected_Bet_Amount).ToString();
            if (Sorat_Manager.Inst.Play_Plus == false)
            {
                Sorat_Manager.Inst.TxtPlayChips.text = "0";
                Sorat_Manager.Inst.Play_Plus = true;
            }

            Sorat_Manager.Inst.TxtPlayChips.text = ((int.Parse(Sorat_Manager.Inst.TxtPlayChips.text)) + Sorat_Manager.Inst.Selected_Bet_Amount).ToString();
           Sorat_Manager.Inst.TxtTotalBalance.text = ((float.Parse(Sorat_Manager.Inst.TxtTotalBalance.text)) - Sorat_Manager.Inst.Selected_Bet_Amount).ToString();
        }
    }

    /// <summary>
    /// Withdraws the whole stake, then hides and empties the box; for example, a stake of 300 goes
    /// back to the balance and comes off play chips. With no stake it only hides the box.
    /// </summary>
    public void On_Click_Right_Mouse()
    {
        if (Txt_MyBet.text != "")
        {
            BetBox.transform.localScale = Vector3.zero;
            Sorat_Manager.Inst.TxtPlayChips.text = ((int.Parse(Sorat_Manager.Inst.TxtPlayChips.text)) - (int.Parse(Txt_MyBet.text))).ToString();
            Sorat_Manager.Inst.TxtTotalBalance.text = (float.Parse(Sorat_Manager.Inst.TxtTotalBalance.text) + (int.Parse(Txt_MyBet.text))).ToString();
            Txt_MyBet.text = "";
            Sorat_Manager.Inst.Play_Plus = true;


        }
        else
        {
            BetBox.transform.localScale = Vector3.zero;
            Txt_MyBet.text = "";
            Sorat_Manager.Inst.Play_Plus = true;
        }


    }

    public void ON_CLICK_RIGHT_MOUSE_BUTTON()
    {
        // Removes one chip while the stake exceeds the chip; for example, 100 with a 50 chip
        // becomes 50 and 50 is refunded. At or below the chip, the else branch refunds and clears
        // the whole stake.
        if (Txt_MyBet.text != "" && int.Parse(Txt_MyBet.text) > Sorat_Manager.Inst.Selected_Bet_Amount)
        {
            Txt_MyBet.text = ((int.Parse(Txt_MyBet.text) - Sorat_Manager.Inst.Selected_Bet_Amount).ToString());
            if (Sorat_Manager.Inst.Play_Plus == false)
            {
                Sorat_Manager.Inst.TxtPlayChips.text = "0";
                Sorat_Manager.Inst.Play_Plus = true;
            }
            Sorat_Manager.Inst.TxtPlayChips.text = ((int.Parse(Sorat_Manager.Inst.TxtPlayChips.text)) - Sorat_Manager.Inst.Selected_Bet_Amount).ToString();

            Sorat_Manager.Inst.TxtTotalBalance.text = ((float.Parse(Sorat_Manager.Inst.TxtTotalBalance.text)) + Sorat_Manager.Inst.Selected_Bet_Amount).ToString();
        }
        else
        {

            BetBox.transform.localScale = Vector3.zero;
            if (Txt_MyBet.text != "")
            {
                Sorat_Manager.Inst.TxtPlayChips.text = ((int.Parse(Sorat_Manager.Inst.TxtPlayChips.text)) - (int.Parse(Txt_MyBet.text))).ToString();
                Sorat_Manager.Inst.TxtTotalBalance.text = (float.Parse(Sorat_Manager.Inst.TxtTotalBalance.text) + (int.Parse(Txt_MyBet.text))).ToString();
            }
            Txt_MyBet.text = "";
            Sorat_Manager.Inst.Play_Plus = true;

        }
    }

    public void IM_DOUBLE()
    {
        int BetChipValue = 0;
        if (Txt_MyBet.text != "")
        {
            BetChipValue = int.Parse(Txt_MyBet.text);
        }
        // Doubling needs a stake, a balance covering both one chip and the current stake, and a
        // doubled stake within 10000. For example, 3000 becomes 6000 with 3000 taken from the
        // balance, while 6000 cannot double.
        if (Txt_MyBet.text != "" && float.Parse(Sorat_Manager.Inst.TxtTotalBalance.text) >= Sorat_Manager.Inst.Selected_Bet_Amount && float.Parse(Sorat_Manager.Inst.TxtTotalBalance.text) >= BetChipValue && int.Parse(Txt_MyBet.text) + int.Parse(Txt_MyBet.text) <= 10000)
        {
            int C1 = int.Parse(Txt_MyBet.text);
            Debug.Log("C1 :" + C1);
            Debug.Log("C2 :" + BetChipValue);
            int SUM = C1 + BetChipValue;
            Debug.Log("SUM :" + SUM);
            Txt_MyBet.text = SUM.ToString();

            Sorat_Manager.Inst.TxtTotalBalance.text = (float.Parse(Sorat_Manager.Inst.TxtTotalBalance.text) - BetChipValue).ToString();
            Sorat_Manager.Inst.TxtPlayChips.text = ((int.Parse(Sorat_Manager.Inst.TxtPlayChips.text)) + BetChipValue).ToString();

        }

    }

    /// <summary>
    /// Hides and empties the cell without changing the balance or play chips.
    /// </summary>
    public void IM_CLEAR()
    {
        BetBox.transform.localScale = Vector3.zero;
        Txt_MyBet.text = "";
        Sorat_Manager.Inst.Play_Plus = true;

    }


    /// <summary>
    /// Shows the stored last bet and adds it to play chips; the balance is only checked to cover it
    /// and is not reduced here.
    /// </summary>
    public void REPET_LAST_BET_Start()
    {
        if (My_Last_BetValue != string.Empty && float.Parse(Sorat_Manager.Inst.TxtTotalBalance.text) >= int.Parse(My_Last_BetValue))
        {
            BetBox.transform.localScale = Vector3.one;
            Txt_MyBet.text = My_Last_BetValue;
            Sorat_Manager.Inst.TxtPlayChips.text = ((int.Parse(Sorat_Manager.Inst.TxtPlayChips.text)) + (int.Parse(Txt_MyBet.text))).ToString();



        }
    }


    public void REPET_LAST_BET()
    {
        // Any current stake is refunded before the last bet is staked, so the stake is replaced.
        // For example, with 200 staked, a 500 last bet and a 1000 balance, the balance ends at 700
        // and play chips rise by 300. This check uses the balance from before the refund.
        if (My_Last_BetValue != string.Empty && float.Parse(Sorat_Manager.Inst.TxtTotalBalance.text) >= int.Parse(My_Last_BetValue))
        {
            BetBox.transform.localScale = Vector3.one;
            if (Txt_MyBet.text != "")
            {
                Sorat_Manager.Inst.TxtPlayChips.text = ((int.Parse(Sorat_Manager.Inst.TxtPlayChips.text)) - (int.Parse(Txt_MyBet.text))).ToString();
                Sorat_Manager.Inst.TxtTotalBalance.text = (float.Parse(Sorat_Manager.Inst.TxtTotalBalance.text) + (int.Parse(Txt_MyBet.text))).ToString();
            }
            Txt_MyBet.text = My_Last_BetValue;
            Sorat_Manager.Inst.TxtPlayChips.text = ((int.Parse(Sorat_Manager.Inst.TxtPlayChips.text)) + (int.Parse(Txt_MyBet.text))).ToString();
            Sorat_Manager.Inst.TxtTotalBalance.text = ((float.Parse(Sorat_Manager.Inst.TxtTotalBalance.text)) - (int.Parse(My_Last_BetValue))).ToString();



        }
    }

    /// <summary>
    /// Enabling the Animator runs the win animation; Reset_WinAnim hides the win box and disables
    /// the Animator again.
    /// </summary>
    public void IM_WIN()
    {
        WinAnimator.enabled=true;
    }

    public void Reset_WinAnim()
    {
        WinBox.transform.localScale=Vector3.zero;
        WinAnimator.enabled=false;
    }
}
