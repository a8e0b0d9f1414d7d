/*
 * Runs the login screen. On Start it requests the Android Bluetooth connect and scan permissions
 * if they are missing and prefills the username and password from PlayerPrefs when both saved keys
 * exist. LOGIN saves or deletes those keys according to the remember toggle, shows the preloader
 * and sends the credentials through AppLunchDetails over the socket.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Android;

public class LoginHendler : MonoBehaviour {

    public static LoginHendler Inst;
    [SerializeField] InputField Input_UserName, Input_Password;
    [SerializeField] Toggle Rem_Pass_Toggle;

    private void Start()
    {

       

        Inst = this;
        // Check if the Bluetooth permissions are granted
        if (!Permission.HasUserAuthorizedPermission("android.permission.BLUETOOTH_CONNECT"))
        {
            Permission.RequestUserPermission("android.permission.BLUETOOTH_CONNECT");
        }

        if (!Permission.HasUserAuthorizedPermission("android.permission.BLUETOOTH_SCAN"))
        {
            Permission.RequestUserPermission("android.permission.BLUETOOTH_SCAN");
        }

       
        // Prefill needs both keys; when only one exists, both are deleted so a half-saved pair
        // does not linger.
        if (PlayerPrefs.HasKey("username") && PlayerPrefs.HasKey("userpass")){

            Rem_Pass_Toggle.isOn = true;
            Input_UserName.text = PlayerPrefs.GetString("username");
            Input_Password.text = PlayerPrefs.GetString("userpass");

        } else {

            Rem_Pass_Toggle.isOn = false;
            Input_UserName.text = "";
            Input_Password.text = "";

            PlayerPrefs.DeleteKey("username");
            PlayerPrefs.DeleteKey("userpass");

        }

    }


    public void LOGIN() {

        // The toggle state at login time decides persistence, so turning it off erases previously
        // saved credentials; PlayerPrefs stores them as plain strings.
        if (Rem_Pass_Toggle.isOn)
        {

            PlayerPrefs.SetString("username", this.Input_UserName.text);
            PlayerPrefs.SetString("userpass", this.Input_Password.text);

        }
        else {

            PlayerPrefs.DeleteKey("username");
            PlayerPrefs.DeleteKey("userpass");

        }

        PreeLoader.Inst.Show();

        // The field text is sent as typed, with no check for empty values.
        SocketHandler.Inst.SendData(SocketEventManager.Inst.AppLunchDetails(this.Input_UserName.text, this.Input_Password.text));
    }

    public void BTNCLOSE() {

        Application.Quit();

    }
}
