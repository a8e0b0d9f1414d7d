/*
 * Shows and hides the loading panel, kept across scenes, by scaling it to one or zero while it
 * stays active.
 */
using UnityEngine;

public class PreeLoader : MonoBehaviour
{
    public static PreeLoader Inst;
    [SerializeField] GameObject LoaderPanel;

    void Awake()
    {
        Inst = this;
        DontDestroyOnLoad(gameObject);
    }

    public void Show()
    {
        LoaderPanel.transform.localScale = Vector3.one;
    }

    public void Stop_Loader()
    {
        LoaderPanel.transform.localScale = Vector3.zero;
    }
}
