/*
 * Acts as a bet-amount chip button. Clicking it plays a sound, marks it selected, writes MyValue
 * into Sorat_Manager.Inst.Selected_Bet_Amount and scales it to 1.2. The object named 1 selects
 * itself in Start. Hovering grows any chip, leaving shrinks it only when unselected, and
 * IM_NOT_SELECTED restores normal size.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class Sorat_Betselection : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler
{
    /// <summary>
    /// Each instance assigns itself in Start, so Inst refers to whichever instance ran Start last.
    /// </summary>
    public static Sorat_Betselection Inst;
    public string MyBetSelected;

    public bool Selected;


    [SerializeField]
    int MyValue;
    // Use this for initialization

    void Start()
    {

        Inst = this;
        MyBetSelected = this.name;
        if (MyBetSelected.Equals("1"))
        {
            Selected = true;
            Sorat_Manager.Inst.Selected_Bet_Amount = MyValue;
            transform.localScale = new Vector3(1.2f, 1.2f, 1f);
        }
       
    }



    public void ON_Box_Click()
    {
        Lucky12_SoundManager.Inst.PlaySFX(0);
        Selected = true;
        Sorat_Manager.Inst.Selected_Bet_Amount = MyValue;
        transform.localScale=new Vector3(1.2f,1.2f,1f);
    }

    public void IM_NOT_SELECTED()
    {
        Selected = false;
        transform.localScale=Vector3.one;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        iTween.ScaleTo(gameObject, iTween.Hash("x",1.2f, "y", 1.2f, "z", 1, "time", 0.2f, "easetype", iTween.EaseType.easeOutExpo));
    }
    public void OnPointerExit(PointerEventData eventData)
    {
       
        if (!Selected)
        {
             iTween.ScaleTo(gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "time", 1f, "easetype", iTween.EaseType.easeOutExpo));
        }
    }
    
}
