/*
 * Shows a won amount: OPEN_CONGRATS writes the amount and, one second later through Invoke, passes
 * this object to GS.Inst.iTwin_Open. CLOSE_CONGRATS clears the text and calls iTwin_Close with
 * 0.3.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sorat_Congratulation : MonoBehaviour
{
    public static Sorat_Congratulation Inst;
    [SerializeField]
    Text TXT_WON_AMOUNT;
    // Use this for initialization
    void Start()
    {
        Inst = this;
    }



    public void OPEN_CONGRATS(string amount)
    {
        TXT_WON_AMOUNT.text = amount;
        Invoke("OPEN_CONGO", 1f);

    }

    void OPEN_CONGO()
    {
        GS.Inst.iTwin_Open(this.gameObject);

    }

    public void CLOSE_CONGRATS()
    {
        TXT_WON_AMOUNT.text = "";
        GS.Inst.iTwin_Close(this.gameObject, 0.3f);


    }


}
