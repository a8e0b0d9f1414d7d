/*
 * Prints a bet ticket over Bluetooth on Android. AndroidBtPrinter forwards each call by method
 * name to a Java plugin object, and TicketPrinter drives it from a coroutine. PrintTicket requests
 * the Bluetooth connect and scan permissions, waits for an answer, then runs PrintRoutine.
 * PrintRoutine connects to a paired device, builds the ticket text in TicketText from the JSON
 * fields, and prints it followed by a QR image of the ticket id made by QRGenerator. It
 * disconnects in a finally block.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.Android;
using MiniJSON;
using ZXing;
using ZXing.Common;
using ZXing.Rendering;
using System.Linq;




  public class AndroidBtPrinter
{
    private AndroidJavaObject _plugin;

    public AndroidBtPrinter()
    {
        // create plugin instance from the Java class
        // com.example.btprinter.BtPrinter
        using (var cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            cls.GetStatic<AndroidJavaObject>("currentActivity");
        }
        _plugin = new AndroidJavaObject("com.example.btprinter.BtPrinter");
    }

    /// <summary>
    /// Both checks return false rather than throwing when the plugin object is null.
    /// </summary>
    public bool IsAvailable() => _plugin?.Call<bool>("isAvailable") ?? false;
    public bool IsEnabled() => _plugin?.Call<bool>("isEnabled") ?? false;

    // Returns list of (name, address)
    public List<(string name, string address)> ListPaired()
    {
        // The plugin returns a JSON array of objects with name and address. Malformed JSON or a
        // missing key is swallowed by the empty catch, which returns the entries read so far,
        // possibly none.
        string json = _plugin.Call<string>("listPaired");
        var list = new List<(string, string)>();
        try
        {
            var arr = Json.Deserialize(json) as List<object>;
            if (arr != null)
            {
                foreach (var item in arr)
                {
                    var dict = item as Dictionary<string, object>;
                    if (dict != null) list.Add((dict["name"].ToString(), dict["address"].ToString()));
                }
            }
        }
        catch { }
        return list;
    }

    public bool Connect(string address) => _plugin.Call<bool>("connect", address);
    public void Disconnect() => _plugin.Call("disconnect");

    public bool SetAlign(int align) => _plugin.Call<bool>("setAlign", align);
    public bool Feed(int lines) => _plugin.Call<bool>("feed", lines);

    public bool PrintText(string text)
        => _plugin.Call<bool>("printText", text);

    public bool PrintImage(Texture2D texture)
    {
        var pngBytes = texture.EncodeToPNG();
        // send as byte[]
        return _plugin.Call<bool>("printImage", pngBytes);
    }
}


public class TicketPrinter : MonoBehaviour
{
    public static TicketPrinter Inst;

    private AndroidBtPrinter printer;
    [Header("Ticket")]
    public string header = "My Event";
    public string ticketNo = "TCK-123456";
    public string payload = "TCK-123456|2025-08-14|John Doe";           // QR content
    public int qrSize = 256;                      // QR target pixels
    string currticketId="";
    public TextMeshProUGUI TicketText;
    public string[] betsPositionsKeys;
    public string[] betsPositionsBets;
    

    void Awake()
    {
        Inst= this;
        printer = new AndroidBtPrinter();
    }

    public void PrintTicket(JSONObject ticketData)
    {
        StartCoroutine(RequestBtPermissionsAndPrint(ticketData));
    }

        System.Collections.IEnumerator RequestBtPermissionsAndPrint(JSONObject ticketData)
        {
            // Android 12+ runtime permission for BT connect/scan
            bool denied = false;
            // Both requests share one callback object, so a denial of either permission sets
            // denied.
            var answer = new PermissionCallbacks();
            answer.PermissionDenied += permission => denied = true;
            answer.PermissionDeniedAndDontAskAgain += permission => denied = true;
            if (!Permission.HasUserAuthorizedPermission("android.permission.BLUETOOTH_CONNECT"))
                Permission.RequestUserPermission("android.permission.BLUETOOTH_CONNECT", answer);
            if (!Permission.HasUserAuthorizedPermission("android.permission.BLUETOOTH_SCAN"))
                Permission.RequestUserPermission("android.permission.BLUETOOTH_SCAN", answer);

            // Printing waits until the user has answered the dialog.
            yield return new WaitUntil(() => denied || Permission.HasUserAuthorizedPermission("android.permission.BLUETOOTH_CONNECT") && Permission.HasUserAuthorizedPermission("android.permission.BLUETOOTH_SCAN"));

            // Yielding the routine runs PrintRoutine as a nested coroutine and resumes here after
            // it finishes.
            yield return PrintRoutine(ticketData);
        }

        /// <summary>
        /// Returns true when any check fails: no Bluetooth, Bluetooth switched off, or no paired
        /// device.
        /// </summary>
        public bool Check_Bluetooth()
        {
            bool Error=false;
            if (!printer.IsAvailable())
                Error=true;
            

            if (!printer.IsEnabled())
            {
                Error=true;
            }

            var paired = printer.ListPaired();
            if (paired.Count == 0)
            {
                   Error=true;
            }
            return Error;
        }

    System.Collections.IEnumerator PrintRoutine(JSONObject ticketData)
{
        if (!printer.IsAvailable())
    {
        Debug.LogError("Bluetooth not available on this device.");
        yield break;
    }
    if (!printer.IsEnabled())
    {
        Debug.LogError("Bluetooth is disabled. Ask user to enable it.");
        yield break;
    }

    var paired = printer.ListPaired();
    if (paired.Count == 0)
    {
        Debug.LogError("No paired printers. Pair in system settings first.");
        yield break;
    }

    // Only the first paired device is tried.
    var target = paired.First();
    Debug.Log($"Connecting to {target.name} ({target.address})...");
    if (!printer.Connect(target.address))
    {
        Debug.LogError("Failed to connect.");
        yield break;
    }

    // Header / text
    try
    {
        // Yield is allowed inside this try because it has a finally and no catch. The finally
        // disconnects whether printing completes or throws.
        string ticketTime=ticketData.GetField("createdAt").ToString().Trim(BasicStuff.trim_char_arry);
        string terminal=ticketData.GetField("game_id").ToString().Trim(BasicStuff.trim_char_arry);
        string ticketId=ticketData.GetField("ticket_id").ToString().Trim(BasicStuff.trim_char_arry);
        // The total is parsed as float and printed through Mathf.Round; for example, 149.6 prints
        // as 150.
        float betPoints=float.Parse(ticketData.GetField("total_bet_amount").ToString().Trim(BasicStuff.trim_char_arry));


        // Slots from an earlier ticket are blanked so their bets are not printed again. The loop
        // uses the keys length for both arrays, so the bets array must be at least as long.
        for(int i=0;i<betsPositionsKeys.Length;i++)
        {
            betsPositionsKeys[i]="";
            betsPositionsBets[i]="";
        }

        
        // card_details entries are stored by index, so both arrays need at least as many slots as
        // card_details has keys.
        for (int i = 0; i < ticketData.GetField("card_details").keys.Count; i++)
        {

        string fieldName= ticketData.GetField("card_details").keys[i];

        betsPositionsKeys[i]=fieldName;

        betsPositionsBets[i]=ticketData.GetField("card_details")[i].ToString().Trim(BasicStuff.trim_char_arry);

      
        }
        
     
     
            
    // QR bitmap

    var qr = QRGenerator.Generate(ticketId, 8);
    yield return null;


    
    // TicketText doubles as the print buffer, so the visible text shows the same ticket.
    TicketText.text="";

         TicketText.text=TicketText.text+($"    For Amusement Only\n\n");
         TicketText.text=TicketText.text+($"   GRAND CHANSE\n\n");
    

         TicketText.text=TicketText.text+($"Terminal : {terminal+"\n"}");
         TicketText.text=TicketText.text+($"Ticket Id : {ticketId+"\n"}");
         TicketText.text=TicketText.text+($"Ticket Time : {ticketTime+ "\n"}");
        TicketText.text=TicketText.text+($"Total Point : {Mathf.Round(betPoints)+"\n\n"}");
     TicketText.text=TicketText.text+($"   **Ticket Not For Sale**\n\n");


          TicketText.text=TicketText.text+($"Item    Point    Item    Point\n");
         int j=0;

        
            
         for(int i=0;i<betsPositionsKeys.Length;i++)
        {
            if(betsPositionsKeys[i]!="")
            {
                j=j+1;

                // Non-empty slots are laid out two per row: an odd count starts a row, and an even
                // count completes it with a newline. For example, three bets give one full row and
                // a second row holding only the third bet, with no trailing newline.
                if(j%2==1)
                {
                    
                     TicketText.text=TicketText.text+($" {betsPositionsKeys[i]+"        "+ betsPositionsBets[i]}");
                }
                else
                {
                     TicketText.text=TicketText.text+($"        {betsPositionsKeys[i]+"        "+ betsPositionsBets[i]+"\n"}");
                   
                }
                 
            }
        }


      

     
       

    printer.PrintText(TicketText.text);
    // The text is sent before the QR image, and the texture is destroyed after it has been handed
    // to the plugin.
    printer.PrintImage(qr);
    Destroy(qr);

    // Keeps the connection open one more second before the finally block disconnects.
    yield return new WaitForSeconds(1.0f);
    }
    finally
    {
        printer.Disconnect();
    }
}
}

public static class QRGenerator
{
    /// <summary>
    /// Encodes payload as a QR code with Width and Height set to 256 and quietZone as the margin.
    /// It returns a new RGBA32 texture that the caller owns and must destroy.
    /// </summary>
    public static Texture2D Generate(string payload, int pixelsPerModule = 8, int quietZone = 4)
    {
        // Build bit matrix
        var writer = new BarcodeWriterPixelData
        {   
            Format = BarcodeFormat.QR_CODE,
            Options = new EncodingOptions
            {
                Height = 256,
                Width = 256,
                Margin = quietZone, // quiet zone in modules
                PureBarcode = true
            }
        };

        PixelData pixels = writer.Write(payload);
        // Convert bitmap to texture
        // pixels.Pixels is byte[] RGBA

        Texture2D tex = new Texture2D(pixels.Width, pixels.Height, TextureFormat.RGBA32, false);
        tex.SetPixels32(ToColor32(pixels.Pixels)); // helper below
        tex.Apply();

        return tex;
    }

    static Color32[] ToColor32(byte[] raw)
    {
        // Every 4 bytes become one Color32 in R, G, B, A order; for example, 1024 bytes give 256
        // colors. Any bytes left over beyond a multiple of 4 are ignored.
        int count = raw.Length / 4;
        var colors = new Color32[count];
        for (int i = 0, j = 0; i < count; i++, j += 4)
            colors[i] = new Color32(raw[j], raw[j + 1], raw[j + 2], raw[j + 3]);
        return colors;
    }
}
