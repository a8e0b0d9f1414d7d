using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The roulette board's balance and play chips, the bet on each tier and the tiers' boxes on the
/// board.
/// </summary>
public class Roullate_Mini_Manager : MonoBehaviour
{
    public static Roullate_Mini_Manager Inst;
    public Text TxtTotalBalance, TxtPlayChips;
    public int Selected_Bet_Amount;
    public bool Play_Plus;
    public int[] Tier;
    public List<Tier_HighLights> TierHightLight_List_ONBOARD;

    void Awake()
    {
        Inst = this;
    }

    void Start()
    {
        TxtTotalBalance.text = GS.Inst._userData.TotalChips.ToString();
        // The play total starts at 0, so the first bet adds to it.
        TxtPlayChips.text = "0";
        Play_Plus = true;
    }
}
