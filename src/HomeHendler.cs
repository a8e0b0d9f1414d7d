/*
 * Drives the home screen. On Start it registers itself in Inst, stops the preloader and sets the
 * withdraw button from GS.Inst.WTD_ACCESS. It also shows the user's name and balance and wires
 * game buttons it finds by object name. A game button stores a scene build index in Clicked_Game
 * and sends GAME_STOP over the socket; LoadGames later loads that scene when passed false, or
 * shows an unavailable message when passed true. Password change, history and withdraw enabling
 * check or update the UI locally and then send a socket request, while SET_HOME_HISTORY_DATA fills
 * the totals from a JSON object handed to it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;


public class HomeHendler : MonoBehaviour
{

    /// <summary>
    /// Assigned in Start, so other objects can reach this screen through Inst only after Start has
    /// run.
    /// </summary>
    public static HomeHendler Inst;
    public bool _Is_RouletteCasino;

    [SerializeField] VideoPlayer WelCome_Roulette_Video, WelCome_Diamond_Video;
    [SerializeField] AudioSource WelCome_Roulette_Audio, WelCome_Diamond_Audio;

    [SerializeField] Text TxtUserName;
    [SerializeField] Text TxtTotalChips;
    public InputField Input_OldPass, Input_NewPass, Input_ConfPass;
    [SerializeField] GameObject PassScreen;
    [SerializeField] Text Txt_TotalPlay, Txt_Total_Win, Txt_Total_End;
    public Button BTN_WTD_Active;


    /// <summary>
    /// Scene build index picked by the last game button and passed to SceneManager.LoadScene by
    /// LoadGames, so each value must match a scene in the build settings; for example BtnRoullate00
    /// sets 6. It stays 0 until a button is pressed.
    /// </summary>
    public int Clicked_Game;


    void Start()
    {

        Inst = this;

        PreeLoader.Inst.Stop_Loader();        

        // A value of "0" leaves the withdraw button clickable; any other value, including the "1"
        // written by BTN_WDT_ACTIVE_NOW, disables it.
        if (GS.Inst.WTD_ACCESS.Equals("0")) {

            BTN_WTD_Active.interactable = true;
        
        } else {

            BTN_WTD_Active.interactable = false;

        }

        stop_welcomAnim();

        TxtUserName.text = "Name : " + GS.Inst._userData.Name;
        TxtTotalChips.text = "Balance : ₹" + GS.Inst._userData.TotalChips.ToString();


        // Buttons are found by their scene object names, so renaming one in the scene makes this
        // lookup return null; each listener only records a scene index and sends GAME_STOP.
        GameObject.Find("BtnLuckyCard_16").GetComponent<Button>().onClick.AddListener(BTN_LuckyCard_16);
        GameObject.Find("BtnTripleChanse").GetComponent<Button>().onClick.AddListener(BTN_TripleChanse);
        GameObject.Find("BtnRoullate00").GetComponent<Button>().onClick.AddListener(BTN_Roullate);
        GameObject.Find("BtnRoullate0").GetComponent<Button>().onClick.AddListener(BTN_Roullate0);
        GameObject.Find("BtnSpintoWin").GetComponent<Button>().onClick.AddListener(BTN_SpinToWin);
        GameObject.Find("BtnRoullate_Mini").GetComponent<Button>().onClick.AddListener(BTN_Roullate_mini);
        GameObject.Find("BtnRoullate_Mini_Green").GetComponent<Button>().onClick.AddListener(BTN_Roullate_mini_Green);
        GameObject.Find("BtnFunTarget").GetComponent<Button>().onClick.AddListener(BTN_Fun_target);
        GameObject.Find("BtnUnderBahar").GetComponent<Button>().onClick.AddListener(BTN_Under_Bahar);
        GameObject.Find("BtnEuropianRoullate").GetComponent<Button>().onClick.AddListener(BTN_EU_Roullate);
        GameObject.Find("BtnSorat").GetComponent<Button>().onClick.AddListener(BTN_SORAT);

        GameObject.Find("BTN_Close").GetComponent<Button>().onClick.AddListener(BTN_Close);
    }


    void stop_welcomAnim() {

        // GameObject.Find returns only active objects, so the frame must be active in the scene
        // when Start runs.
        GameObject.Find("PlayWelcomVideoFrame").SetActive(false);

    }


    void BTN_LuckyCard_16()
    {


        Clicked_Game = 4;
        // The scene is not loaded here; LoadGames loads it afterward using the Clicked_Game value
        // set on the previous line.
        SocketHandler.Inst.SendData(SocketEventManager.Inst.GAME_STOP());
       

    }

    void BTN_LuckyCard_12()
    {


        Clicked_Game = 5;
        SocketHandler.Inst.SendData(SocketEventManager.Inst.GAME_STOP());
        

    }

    void BTN_TripleChanse()
    {

        Clicked_Game = 3;
        SocketHandler.Inst.SendData(SocketEventManager.Inst.GAME_STOP());
        

    }

    void BTN_Roullate()
    {

        Clicked_Game = 6;
        SocketHandler.Inst.SendData(SocketEventManager.Inst.GAME_STOP());
        

    }

    void BTN_Roullate0()
    {


        Clicked_Game = 7;
        SocketHandler.Inst.SendData(SocketEventManager.Inst.GAME_STOP());

    }

    void BTN_SpinToWin()
    {

        Clicked_Game = 8;
        SocketHandler.Inst.SendData(SocketEventManager.Inst.GAME_STOP());
        

    }

    void BTN_Roullate_mini()
    {


        Clicked_Game = 9;
        SocketHandler.Inst.SendData(SocketEventManager.Inst.GAME_STOP());


    }

    void BTN_Roullate_mini_Green()
    {


        Clicked_Game = 14;
        SocketHandler.Inst.SendData(SocketEventManager.Inst.GAME_STOP());


    }

    void BTN_Fun_target()
    {

        Clicked_Game = 10;
        SocketHandler.Inst.SendData(SocketEventManager.Inst.GAME_STOP());

    }

    void BTN_Under_Bahar()
    {

        Clicked_Game = 11;
        SocketHandler.Inst.SendData(SocketEventManager.Inst.GAME_STOP());

    }

    void BTN_EU_Roullate()
    {

        Clicked_Game = 12;
        SocketHandler.Inst.SendData(SocketEventManager.Inst.GAME_STOP());
    }

    void BTN_SORAT()
    {

        Clicked_Game = 13;
        SocketHandler.Inst.SendData(SocketEventManager.Inst.GAME_STOP());


    }

    public void LoadGames(bool flag)
    {

        // With false, the scene numbered Clicked_Game is loaded; with true, the player stays on
        // the home screen and only the message is shown.
        if (flag == false)
            SceneManager.LoadScene(Clicked_Game);
        else
            CommenMSG.Inst.MSG("GAME", "KING CLUB is currently unavailable please try again later.!");


    }

    public void BTN_Close()
    {

        // Application.Quit has no effect while running inside the Unity Editor.
        Application.Quit();

    }

    public void Open_ChangePass_SC()
    {

        // Fields are cleared on both open and close so a previous entry does not reappear when the
        // screen opens again.
        this.Input_OldPass.text = "";
        this.Input_NewPass.text = "";
        this.Input_ConfPass.text = "";

        // The password screen is shown and hidden by scaling, one to show and zero to hide, rather
        // than by deactivating it.
        this.PassScreen.transform.localScale = Vector3.one;

    }

    public void Close_Changepass_SC()
    {

        this.Input_OldPass.text = "";
        this.Input_NewPass.text = "";
        this.Input_ConfPass.text = "";

        this.PassScreen.transform.localScale = Vector3.zero;

    }

    public void Btn_ChangePassword()
    {

        // Checks run in order: current password longer than three characters, new and confirm both
        // filled, then equal; the first failing check shows its message and nothing is sent. Only
        // the new password is passed to ResetPassword.
        if (this.Input_OldPass.text != "" && this.Input_OldPass.text.Length > 3)
        {
            if (this.Input_NewPass.text != "" && this.Input_ConfPass.text != "")
            {
                if (this.Input_NewPass.text == this.Input_ConfPass.text)
                {

                    PreeLoader.Inst.Show();

                    SocketHandler.Inst.SendData(SocketEventManager.Inst.ResetPassword(this.Input_NewPass.text));

                }
                else
                {
                    CommenMSG.Inst.MSG("RESET PASSWORD ERROR", "New password and confirm password not match.!");
                }
            }
            else
            {
                CommenMSG.Inst.MSG("RESET PASSWORD ERROR", "Please enter new or confirm password.!");
            }
        }
        else
        {
            CommenMSG.Inst.MSG("RESET PASSWORD ERROR", "Please enter your current password.!");
        }
    }


    public void SET_HOME_HISTORY_DATA(JSONObject data)
    {

        // A JSON string value's ToString can include its surrounding double quotes; trimming with
        // the shared set turns "500" into 500, and numeric values pass through unchanged.
        Txt_TotalPlay.text = "" + data.GetField("game_lists").GetField("play_amount").ToString().Trim(BasicStuff.trim_char_arry);
        Txt_Total_Win.text = "" + data.GetField("game_lists").GetField("win_amount").ToString().Trim(BasicStuff.trim_char_arry);
        Txt_Total_End.text = "" + data.GetField("game_lists").GetField("end_amount").ToString().Trim(BasicStuff.trim_char_arry);

    }

    public void Open_History() {


        // Only sends the request; the totals are filled later by SET_HOME_HISTORY_DATA.
        SocketHandler.Inst.SendData(SocketEventManager.Inst.GAME_HISTORY());

    }

    public void Btn_Close_History() {

        // History is looked up by name, so it must be active in the scene when this runs.
        GS.Inst.iTwin_Close(GameObject.Find("History"), .3f);

    }


    //buttons

    public void BTN_WDT_ACTIVE_NOW() {

        // Disabling the button and setting WTD_ACCESS to "1" before the request means Start keeps
        // the button disabled when the home screen loads again.
        BTN_WTD_Active.interactable = false;
        GS.Inst.WTD_ACCESS = "1";

        SocketHandler.Inst.SendData(SocketEventManager.Inst.SET_WITHDRAW_ENABLE());
    
    }


}
