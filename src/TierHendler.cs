/*
 * Closes the tier screen by scaling it to zero, leaving it active; Inst holds the last instance
 * awakened.
 */
using UnityEngine;

public class TierHendler : MonoBehaviour
{
    public static TierHendler Inst;
    [SerializeField] GameObject TierScreen;

    void Awake()
    {
        Inst = this;
    }

    public void Close_TierScreen()
    {
        TierScreen.transform.localScale = Vector3.zero;
    }
}
