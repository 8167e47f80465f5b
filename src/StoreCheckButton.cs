/*
 * Store tab button that broadcasts its own check through a static event and gives a localized
 * label for its section.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreCheckButton : CheckButton 
{
    public Text Label;

    public StoreSections Section;

    /// <summary>
    /// The empty default handler lets DoOnCheck raise the event with no subscribers.
    /// </summary>
    public static event System.Action<StoreCheckButton> WasCheckedEvent = (a) => { };

    void Start () 
    {
	
	}

    protected override void DoOnCheck()
    {
        WasCheckedEvent(this);
    }

    public override void Check()
    {        
        transform.SetAsLastSibling();
        base.Check();
    }

    public override void Uncheck()
    {
        base.Uncheck();
    }

    public string GetLabelString()
    {
        return LocalizationController.instance.GetLocalizedString(Section.ToString());
    }
}
