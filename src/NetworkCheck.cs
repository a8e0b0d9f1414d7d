/*
 * Keeps one NetworkCheck instance in Inst, destroying later duplicates, and offers a static
 * reachability check.
 */
using UnityEngine;
public class NetworkCheck : MonoBehaviour
{
    public static NetworkCheck Inst;

    private void Awake()
    {
        if (Inst == null)
        {
            Inst = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }
    public static bool IsInternetConnection()
    {
        // True for any state other than NotReachable, which means a network route exists, not that
        // a server will answer.
        return Application.internetReachability != NetworkReachability.NotReachable;
    }


}
