/*
 * Handles one tier's bet cell for Roullate_Mini_Manager, where a text of 0 means no bet. Each
 * change moves the amount between the manager's balance and play-chip texts and stores the new
 * stake in Tier[MyTierIndex]. It also mirrors the stake to the matching
 * TierHightLight_List_ONBOARD entry through SET_OLD_DATA or RESET_Tier. Stakes stay at or below
 * 10000, and left clicks accept only chips of at least 10. Awake sets the starting texts, so it
 * must run before any handler.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Tier_HighLights : MonoBehaviour
{

    public static Tier_HighLights Inst;

    [SerializeField]
    List<Roullate_Mini_BetHightlight> TierList;
    public GameObject BetBox;
    public Text Txt_MyBet;
    [SerializeField]
    int MyTierIndex;

    public string My_Last_BetValue;

    // Use this for initialization
    void Awake()
    {
        Inst = this;
        Txt_MyBet.text = "0";
        My_Last_BetValue = "0";

    }

  

    public void ON_CLICK_LEFT_MOUSE_BUTTON()
    {
        // A low balance or a chip under 10 closes the tier screen and shows an alert. A stake that
        // would pass 10000, for example 9995 plus 10, is ignored without a message.
        if (float.Parse(Roullate_Mini_Manager.Inst.TxtTotalBalance.text) > 0 && float.Parse(Roullate_Mini_Manager.Inst.TxtTotalBalance.text) >= Roullate_Mini_Manager.Inst.Selected_Bet_Amount)
        {
            if (Roullate_Mini_Manager.Inst.Selected_Bet_Amount >= 10)
            {
                if (int.Parse(Txt_MyBet.text) + Roullate_Mini_Manager.Inst.Selected_Bet_Amount <= 10000)
                {
                    Txt_MyBet.text = (int.Parse(Txt_MyBet.text) + Roullate_Mini_Manager.Inst.Selected_Bet_Amount).ToString();
                    BetBox.transform.localScale = Vector3.one;
                    // The onboard copy and the Tier slot take the new stake text before the
                    // balance texts are updated.
                    Roullate_Mini_Manager.Inst.TierHightLight_List_ONBOARD[MyTierIndex].SET_OLD_DATA(Txt_MyBet.text);
                    Roullate_Mini_Manager.Inst.Tier[MyTierIndex] = int.Parse(Txt_MyBet.text);
                    Roullate_Mini_Manager.Inst.TxtPlayChips.text = ((int.Parse(Roullate_Mini_Manager.Inst.TxtPlayChips.text)) + Roullate_Mini_Manager.Inst.Selected_Bet_Amount).ToString();
                    Roullate_Mini_Manager.Inst.TxtTotalBalance.text = ((float.Parse(Roullate_Mini_Manager.Inst.TxtTotalBalance.text)) - Roullate_Mini_Manager.Inst.Selected_Bet_Amount).ToString();

                }
            }
            else
            {
                TierHendler.Inst.Close_TierScreen();
                CommenMSG.Inst.MSG("ALERT", "Please select maximum amount 10.!");
            }
                
        }
        else
        {
            TierHendler.Inst.Close_TierScreen();
            CommenMSG.Inst.MSG("ALERT", "Your balance is low.!!!");
        }

    }

    /// <summary>
    /// Hides the box even when there is no stake. A non-zero stake is fully refunded, and the Tier
    /// slot and onboard copy are reset.
    /// </summary>
    public void On_Click_Right_Mouse()
    {
        BetBox.transform.localScale = Vector3.zero;
        if (Txt_MyBet.text != "0")
        {
            Roullate_Mini_Manager.Inst.TxtPlayChips.text = ((int.Parse(Roullate_Mini_Manager.Inst.TxtPlayChips.text)) - (int.Parse(Txt_MyBet.text))).ToString();
            Roullate_Mini_Manager.Inst.TxtTotalBalance.text = (float.Parse(Roullate_Mini_Manager.Inst.TxtTotalBalance.text) + (int.Parse(Txt_MyBet.text))).ToString();
            Roullate_Mini_Manager.Inst.Tier[MyTierIndex] = 0;
            Txt_MyBet.text = "0";
            Roullate_Mini_Manager.Inst.TierHightLight_List_ONBOARD[MyTierIndex].RESET_Tier();
        }

    }

    public void ON_CLICK_RIGHT_MOUSE_BUTTON()
    {
        // A stake above the chip loses one chip; for example, 100 with a 10 chip becomes 90 and 10
        // is refunded. Otherwise the whole stake is refunded and the cell, Tier slot and onboard
        // copy are reset.
        if (Txt_MyBet.text != "" && int.Parse(Txt_MyBet.text) > Roullate_Mini_Manager.Inst.Selected_Bet_Amount)
        {
            Txt_MyBet.text = ((int.Parse(Txt_MyBet.text) - Roullate_Mini_Manager.Inst.Selected_Bet_Amount).ToString());
            Roullate_Mini_Manager.Inst.TierHightLight_List_ONBOARD[MyTierIndex].SET_OLD_DATA(Txt_MyBet.text);
            Roullate_Mini_Manager.Inst.Tier[MyTierIndex] = int.Parse(Txt_MyBet.text);
            if (Roullate_Mini_Manager.Inst.Play_Plus == false)
            {
                Roullate_Mini_Manager.Inst.TxtPlayChips.text = "0";
                Roullate_Mini_Manager.Inst.Play_Plus = true;
            }
                 
            Roullate_Mini_Manager.Inst.TxtPlayChips.text = ((int.Parse(Roullate_Mini_Manager.Inst.TxtPlayChips.text)) - Roullate_Mini_Manager.Inst.Selected_Bet_Amount).ToString();
            Roullate_Mini_Manager.Inst.TxtTotalBalance.text = ((float.Parse(Roullate_Mini_Manager.Inst.TxtTotalBalance.text)) + Roullate_Mini_Manager.Inst.Selected_Bet_Amount).ToString();
        }
        else
        {
            BetBox.transform.localScale = Vector3.zero;
            if (Txt_MyBet.text != "")
            {
                Roullate_Mini_Manager.Inst.TxtPlayChips.text = ((int.Parse(Roullate_Mini_Manager.Inst.TxtPlayChips.text)) - (int.Parse(Txt_MyBet.text))).ToString();
                Roullate_Mini_Manager.Inst.TxtTotalBalance.text = (float.Parse(Roullate_Mini_Manager.Inst.TxtTotalBalance.text) + (int.Parse(Txt_MyBet.text))).ToString();
            }
            Txt_MyBet.text = "0";
            Roullate_Mini_Manager.Inst.Tier[MyTierIndex] = 0;
            Roullate_Mini_Manager.Inst.TierHightLight_List_ONBOARD[MyTierIndex].RESET_Tier();
            Roullate_Mini_Manager.Inst.Play_Plus = true;
        }
           
            
     }

    public void IM_DOUBLE()
    {
        int BetChipValue = 0;
        if (Txt_MyBet.text != "")
        {
            BetChipValue =int.Parse(Txt_MyBet.text);
        } 
        // Doubling needs a non-zero stake, a balance covering one chip and the stake, and both the
        // doubled stake and the stake plus one chip within 10000. For example, 400 becomes 800
        // with 400 taken from the balance.
        if (Txt_MyBet.text != "" && Txt_MyBet.text != "0" && float.Parse(Roullate_Mini_Manager.Inst.TxtTotalBalance.text) >= Roullate_Mini_Manager.Inst.Selected_Bet_Amount && float.Parse(Roullate_Mini_Manager.Inst.TxtTotalBalance.text) >= BetChipValue && int.Parse(Txt_MyBet.text) + int.Parse(Txt_MyBet.text) <= 10000 && (int.Parse(Txt_MyBet.text) + Roullate_Mini_Manager.Inst.Selected_Bet_Amount) <= 10000)
        {
            Txt_MyBet.text = (int.Parse(Txt_MyBet.text) + BetChipValue).ToString();
            Roullate_Mini_Manager.Inst.TierHightLight_List_ONBOARD[MyTierIndex].SET_OLD_DATA(Txt_MyBet.text);
            Roullate_Mini_Manager.Inst.Tier[MyTierIndex] = int.Parse(Txt_MyBet.text);
            Roullate_Mini_Manager.Inst.TxtTotalBalance.text =( float.Parse(Roullate_Mini_Manager.Inst.TxtTotalBalance.text) - BetChipValue).ToString();
            Roullate_Mini_Manager.Inst.TxtPlayChips.text =( (int.Parse(Roullate_Mini_Manager.Inst.TxtPlayChips.text)) + BetChipValue).ToString();



        }

    }

    /// <summary>
    /// Replaces this tier's bet with the last bet amount, refunding the bet it held first, without
    /// checking the 10000 cap.
    /// </summary>
    public void REPET_LAST_BET()
    {
        if (My_Last_BetValue != string.Empty && float.Parse(Roullate_Mini_Manager.Inst.TxtTotalBalance.text) >= int.Parse(My_Last_BetValue))
        {
                // Refunds and resets the current stake first; the balance check above compared the
                // last bet against the balance from before that refund.
                On_Click_Right_Mouse();
                BetBox.transform.localScale = Vector3.one;
                Txt_MyBet.text = My_Last_BetValue;
                Roullate_Mini_Manager.Inst.TxtPlayChips.text =( (int.Parse(Roullate_Mini_Manager.Inst.TxtPlayChips.text)) + (int.Parse(Txt_MyBet.text))).ToString();
              Roullate_Mini_Manager.Inst.TxtTotalBalance.text =( (float.Parse(Roullate_Mini_Manager.Inst.TxtTotalBalance.text)) - (int.Parse(My_Last_BetValue))).ToString();
                // The onboard copy and the Tier slot receive the repeated value after both balance
                // texts are updated.
                Roullate_Mini_Manager.Inst.TierHightLight_List_ONBOARD[MyTierIndex].SET_OLD_DATA(Txt_MyBet.text);
                Roullate_Mini_Manager.Inst.Tier[MyTierIndex] = int.Parse(Txt_MyBet.text);
            


        }
    }

    /// <summary>
    /// Clears only this cell and its Tier slot; the balance, play chips and onboard list are left
    /// unchanged.
    /// </summary>
    public void RESET_Tier()
    {
        BetBox.transform.localScale = Vector3.zero;
        Roullate_Mini_Manager.Inst.Tier[MyTierIndex] = 0;
        Txt_MyBet.text = "0";
    }

    /// <summary>
    /// Shows the box with the given stake text but leaves Tier and both balance texts unchanged.
    /// </summary>
    public void SET_OLD_DATA(string txt)
    {
        Txt_MyBet.text = txt;
        BetBox.transform.localScale= Vector3.one;

    }
}
