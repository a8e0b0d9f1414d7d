/*
 * Shows a titled message in one panel kept across scenes: MSG fills both texts, then opens the
 * panel through GS's scaling.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommenMSG : MonoBehaviour
{
    public static CommenMSG Inst;
    [SerializeField] GameObject MsgPanel;
    [SerializeField] Text TxtTitle, TxtMsg;

    void Awake()
    {
        Inst = this;
        DontDestroyOnLoad(gameObject);
    }

    public void MSG(string title, string msg)
    {
        TxtTitle.text = title;
        TxtMsg.text = msg;
        GS.Inst.iTwin_Open(MsgPanel);
    }
}
