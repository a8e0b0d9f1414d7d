/*
 * Quits the running application through Application.Quit when CLICK_EXIT is invoked.
 */
using UnityEngine;

public class Exit : MonoBehaviour
{

    public static Exit Inst;

    private void Start()
    {
        Inst = this;    
    }


    public void CLICK_EXIT()
    {
        Application.Quit();
    }

}
