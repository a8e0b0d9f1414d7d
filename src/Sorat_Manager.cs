using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Sorat board's balance and play chips, and the chip amount that each bet click moves.
/// </summary>
public class Sorat_Manager : MonoBehaviour
{
    public static Sorat_Manager Inst;
    public Text TxtTotalBalance, TxtPlayChips;
    public int Selected_Bet_Amount;
    public bool Play_Plus;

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
