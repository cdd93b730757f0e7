/*
 * Handles store menu buttons: an "ok" message plays the menu tweens named InsufficientPopUp and
 * Store, and any other message is ignored. Enabling and disabling only call the base class.
 */
using UnityEngine;
using UnityEngine.UI;

// to use Ace.cs 
public class StoreMenuScript : Ace
{
    public GameObject Mainmenu;
    public GameObject NoCurrenPopUp;
    public GameObject StoreObj;

    public override void OnEnable()
    {
        base.OnEnable();
    }

    public override void OnDisable()
    {
        base.OnDisable();
    }

    public override void OnButtonClick(object obj, System.EventArgs args)
    {
        string message = obj.ToString();
        switch (message)
        {
            case "ok":
                AceEvents.PlayMenuTween("InsufficientPopUp", null);
                AceEvents.PlayMenuTween("Store" , null);
                break;
            default:
                break;
        }
    }
}
