using UnityEngine;

/// <summary>
/// The logged-in user's data and the withdraw access, kept across scenes, and the panels' open
/// and close scaling.
/// </summary>
public class GS : MonoBehaviour
{
    public static GS Inst;
    public string WTD_ACCESS = "0";
    public UserData _userData = new UserData();

    void Awake()
    {
        Inst = this;
        DontDestroyOnLoad(gameObject);
    }

    public void iTwin_Open(GameObject panel)
    {
        iTween.ScaleTo(panel, iTween.Hash("x", 1, "y", 1, "z", 1, "time", 0.3f, "easetype", iTween.EaseType.easeOutExpo));
    }

    public void iTwin_Close(GameObject panel, float time)
    {
        iTween.ScaleTo(panel, iTween.Hash("x", 0, "y", 0, "z", 0, "time", time, "easetype", iTween.EaseType.easeOutExpo));
    }
}

public class UserData
{
    public string Name;
    public float TotalChips;
}
