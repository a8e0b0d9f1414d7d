using UnityEngine;
using UnityEngine.UI;
using ZXing;

public class QRScanner : MonoBehaviour
{
    public RawImage cameraView;  // UI RawImage to display camera feed
    public Text resultText;      // Text to show decoded QR result

    private WebCamTexture camTexture;
   public GameObject QR_SC;
    /// <summary>
    /// Builds a reader and decodes the camera frame every frame; errors such as the camera not
    /// being started yet are swallowed.
    /// </summary>
    void Update()
    {
        try
        {
            // Decode QR code
            IBarcodeReader reader = new BarcodeReader();
            var result = reader.Decode(camTexture.GetPixels32(), camTexture.width, camTexture.height);

            if (result != null)
            {
                resultText.text = "QR Result: " + result.Text;
                Debug.Log("Decoded: " + result.Text);
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Opens the scanner panel and starts a 640x480 camera feed at 60 fps.
    /// </summary>
    public void Open_QR()
    {
        QR_SC.transform.localScale=Vector3.one;

        // A camera still running from an earlier opening is stopped before a new one starts.
        if (camTexture != null)
            camTexture.Stop();
        camTexture = new WebCamTexture(640, 480, 60);
        cameraView.texture = camTexture;
        cameraView.material.mainTexture = camTexture;
        camTexture.Play();
    }

    public void Clear()
    {
        QR_SC.transform.localScale=Vector3.zero;
         // Only a scanner that has been opened has a camera to stop.
         if (camTexture != null)
         { 
            resultText.text = "";
            camTexture.Stop(); // stop camera when not needed
         }

    }
}
