/*
 * Queues popup templates by priority and shows the highest one in a single shared PopUpUI instance
 * loaded from a prefab. Callers use the public ShowPopUp overloads. Templates sit in a linked list
 * sorted by ascending Priority, and the last node is the one displayed. A button press in PopUpUI
 * reaches ButtonClicked through the static OnClick event, which runs the template's OnClose
 * callback and may dismiss it. DismissPopUp then shows the next template or hides the window.
 * CurrentPopUp and CurrentButtonsList record what is on screen between these calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopUpController : Singletone<PopUpController>
{
	/// <summary>
	/// Single popup view, created once in Init and reused for every template.
	/// </summary>
	private PopUpUI popik;
	
	/// <summary>
	/// Sorted by ascending Priority; the last node is the popup being shown.
	/// </summary>
	private LinkedList< PopUpTemplate > PopUpsCollection = new LinkedList< PopUpTemplate >();

	/// <summary>
	/// Button widgets of the layout chosen for the current button count; UpdateButtonsSprite
	/// indexes it in step with the template's Buttons.
	/// </summary>
	private List< PopUpButtonUI > CurrentButtonsList;
	
	private PopUpTemplate CurrentPopUp;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        Init();
        // Static event; PopUpUI raises it with the index of the clicked button.
        PopUpUI.OnClick += ButtonClicked;
    }


    public List<PopUpButtonUI> ButtonsList
    {
        get { return CurrentButtonsList; }
    }

    public void ShowNote( string str )
    {
        // Notes are shown only while at least one popup is queued.
        if (PopUpsCollection.Count > 0)
        {
            popik.ShowNote(str);
        }
    }
	
	/// <summary>
	/// Queues a ready-made template; Act receives the clicked button index.
	/// </summary>
	public void ShowPopUp( PopUpTemplate popup, System.Action< int > Act = null )

    {
        popup.OnClose = Act;
        // When popups are already queued, InsertPopUpToCollection alone decides whether this one
        // replaces the one on screen. Into an empty queue it is added and then shown directly.
        if (PopUpsCollection.Count > 0)
        {
            InsertPopUpToCollection(popup);

        }
        else
        {
            InsertPopUpToCollection(popup);
            ShowPopUp();
        }

    }

    public void ShowPopUp( PopUp TypeName, System.Action< int > Act = null )
    {
        // OnClose, ItemId and Img are overwritten on every call, because ShowPopUp() later reads
        // ItemId and Img from the template itself when it reaches the front.
        PopUpTemplate tpl = SA_Singleton<PopUpConfig>.instance.GetPopUpTemplate(TypeName);
        tpl.OnClose = Act;
        tpl.ItemId = null;
        tpl.Img = null;
        if (PopUpsCollection.Count > 0)
        {
            InsertPopUpToCollection(tpl);
        }
        else
        {
            InsertPopUpToCollection(tpl);
            ShowPopUp();
        }
    }

    /// <summary>
    /// Same as the type-only overload, except that ItemId selects an icon from the Customization
    /// atlas for a reward_popup image.
    /// </summary>
    public void ShowPopUp(PopUp TypeName, string ItemId, System.Action<int> Act = null)
    {
        PopUpTemplate tpl = SA_Singleton<PopUpConfig>.instance.GetPopUpTemplate(TypeName);
        tpl.OnClose = Act;
        tpl.ItemId = ItemId;
        tpl.Img = null;
        if (PopUpsCollection.Count > 0)
        {
            InsertPopUpToCollection(tpl);
        }
        else
        {
            InsertPopUpToCollection(tpl);
            ShowPopUp(ItemId);
        }
    }

    /// <summary>
    /// Same as the type-only overload, except that the given sprite fills the main image slot and
    /// is stretched by ShowPopUp(Sprite).
    /// </summary>
    public void ShowPopUp(PopUp TypeName, Sprite img, System.Action<int> Act = null)
    {
        PopUpTemplate tpl = SA_Singleton<PopUpConfig>.instance.GetPopUpTemplate(TypeName);
        tpl.OnClose = Act;
        tpl.ItemId = null;
        tpl.Img = img;
        if (PopUpsCollection.Count > 0)
        {
            InsertPopUpToCollection(tpl);
        }
        else
        {
            InsertPopUpToCollection(tpl);
            ShowPopUp(img);
        }
    }

    /// <summary>
    /// Removes the popup on screen, then shows the new last node, or hides the window when the
    /// queue is empty.
    /// </summary>
    public void DismissPopUp()
    {
        if(CurrentPopUp != null)
        {
            PopUpsCollection.Remove(CurrentPopUp);
            CurrentPopUp = null;
        }

        
        
        if (PopUpsCollection.Count > 0)
        {
            ShowPopUp();
        }
        else
        {
            HidePopUp();
        }
    }

    private void Init()
    {
		// This guard keeps repeated calls from loading a second prefab.
		if( popik == null )
		{
			GameObject prefab = Instantiate(Resources.Load("Prefabs/PopUp")) as GameObject;
			// The PopUpUI is found among the instance's children; its own GameObject is the one
			// kept across scene loads and toggled by show and hide.
			popik = prefab.GetComponentInChildren<PopUpUI>();
			DontDestroyOnLoad(popik.gameObject);
		}
    }

    /// <summary>
    /// Inserts before the first node whose Priority is greater than or equal to the new one.
    /// Example: with priorities 1 and 3 queued and 3 on screen, a new 3 or a new 2 goes between
    /// them, so the older 3 stays on screen. A new 5 matches no node, so it is appended and
    /// replaces the window at once.
    /// </summary>
    private void InsertPopUpToCollection(PopUpTemplate tpl)
    {
        LinkedListNode<PopUpTemplate> target = null;

        if (PopUpsCollection.Count == 0)
        {
            PopUpsCollection.AddLast(tpl);
        }
        else
        {
            // Last.Next is null, so this walks every node.
            for (var node = PopUpsCollection.First; node != PopUpsCollection.Last.Next; node = node.Next)
            {
                if (node.Value.Priority >= tpl.Priority)
                {
                    target = node;
                    break;
                }
            }

            if (target != null)
            {
                PopUpsCollection.AddBefore(target, tpl);
            }
            else
            {
                PopUpsCollection.AddLast(tpl);
                // The popup that was on screen stays queued below the new one and comes back after
                // DismissPopUp.
                HidePopUp();
                CurrentPopUp = tpl;
                ShowPopUp();
            }

        }
    }

    private Sprite GetImage(string ImgName)
    {

        return Resources.Load<Sprite>("PopUpImages/" + ImgName);
    }

	/// <summary>
	/// Runs the on-screen popup's callback with the button index first. The popup is then dismissed
	/// only when its template has CloseByAnyClick; otherwise it stays until DismissPopUp is called.
	/// </summary>
	void ButtonClicked(int button)
	{
		if(CurrentPopUp != null && CurrentPopUp.OnClose != null)
			CurrentPopUp.OnClose(button);
		
		if(CurrentPopUp == null)
			return;
		
		if(CurrentPopUp.CloseByAnyClick) {
            DismissPopUp();
		}
	}
	
	PopUpTemplate GetNextPopUp()
	{
        // The highest priority sits last. Every caller reaches this with at least one popup
        // queued.
        return PopUpsCollection.Last.Value;
	}

    /// <summary>
    /// Hides the window. When the static Adunion4Unity.iconName contains "p24", it also calls
    /// ShowBikeIcon.
    /// </summary>
    private void HidePopUp()
    {
        Debug.Log("+++++++ PopUpController.HidePopUp");
        popik.gameObject.SetActive(false);
        if (Adunion4Unity.iconName.Contains("p24"))
        {
            Adunion4Unity.Instance.ShowBikeIcon();
        }
    }


    /// <summary>
    /// Shows the last template with a caller-supplied sprite in the Content1 layout, keeping the
    /// sprite's proportions.
    /// </summary>
    private void ShowPopUp( Sprite sprite )
    {
        CurrentPopUp = GetNextPopUp();
        // Camera depth rises with priority: priority 2 draws at depth 8.
        popik.PopUpCamera.depth = 6 + CurrentPopUp.Priority;
        popik.gameObject.SetActive(true);

        
        
        // The reward icon slot is always off in this layout.
        popik.Content2Img.enabled = false;

        popik.SetCornerImage(CurrentPopUp.CornerImgName);

        popik.Content1.gameObject.SetActive(true);
        popik.Content2.gameObject.SetActive(false);

        popik.Content1Title.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString(CurrentPopUp.Title);
        popik.Content1Text.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString(CurrentPopUp.Text);


        // This reduces to rect height over sprite height, the factor that fits the sprite's height
        // into the image rect.
        float height_aspect = popik.Content1Img.rectTransform.rect.height / (sprite.rect.height / 100) / 100f;
        // This reduces to sprite width times height_aspect over rect width, and only X is scaled.
        // Example: a 200x100 rect and a 400x100 sprite give height_aspect 1 and width_aspect
        // 400*1/2/100 = 2, doubling the image width.
        float width_aspect = sprite.rect.width * height_aspect / (popik.Content1Img.rectTransform.rect.width / 100) / 100f;
        popik.Content1Img.rectTransform.localScale = new Vector3(width_aspect, 1, 1);
        popik.Content1Img.sprite = sprite;

        // There are layouts for one, two and three buttons; any other count falls back to the
        // one-button layout. A two-button popup with the listed ID uses the Facebook button layout
        // instead.
        switch (CurrentPopUp.Buttons.Count)
        {
            case 1:
                popik.Button1.gameObject.SetActive(true);
                popik.Button2.gameObject.SetActive(false);
                popik.Button3.gameObject.SetActive(false);
                popik.Button2Facebook.gameObject.SetActive(false);

                CurrentButtonsList = popik.Buttons1List;
                break;
            case 2:
                if(CurrentPopUp.ID.Equals("mopedka_fb_test"))
                {
                    popik.Button1.gameObject.SetActive(false);
                    popik.Button2.gameObject.SetActive(false);
                    popik.Button3.gameObject.SetActive(false);
                    popik.Button2Facebook.gameObject.SetActive(true);

                    CurrentButtonsList = popik.Buttons2FacebookList;
                }
                else
                {
                    popik.Button1.gameObject.SetActive(false);
                    popik.Button2.gameObject.SetActive(true);
                    popik.Button3.gameObject.SetActive(false);
                    popik.Button2Facebook.gameObject.SetActive(false);

                    CurrentButtonsList = popik.Buttons2List;
                }
                break;
            case 3:
                popik.Button1.gameObject.SetActive(false);
                popik.Button2.gameObject.SetActive(false);
                popik.Button3.gameObject.SetActive(true);
                popik.Button2Facebook.gameObject.SetActive(false);

                CurrentButtonsList = popik.Buttons3List;
                break;
            default:
                popik.Button1.gameObject.SetActive(true);
                popik.Button2.gameObject.SetActive(false);
                popik.Button3.gameObject.SetActive(false);
                popik.Button2Facebook.gameObject.SetActive(false);

                CurrentButtonsList = popik.Buttons1List;
                break;
        }
        // Must run after CurrentButtonsList is chosen, because it styles that list's widgets.
        UpdateButtonsSprite();
    }

    /// <summary>
    /// Shows the last queued template. A null itemId is taken from the template, and a template
    /// carrying Img is handed to the sprite overload instead.
    /// </summary>
    private void ShowPopUp(string itemId = null)
    {
        CurrentPopUp = GetNextPopUp();
        if (CurrentPopUp.Img != null)
        {
            ShowPopUp(CurrentPopUp.Img);
            return;
        }
        itemId = itemId ?? CurrentPopUp.ItemId;
        popik.PopUpCamera.depth = 6 + CurrentPopUp.Priority;
        popik.gameObject.SetActive(true);
        // Resets any X stretch that ShowPopUp(Sprite) applied to the shared image.
        popik.Content1Img.rectTransform.localScale = Vector3.one;

        popik.SetCornerImage(CurrentPopUp.CornerImgName);

        switch (CurrentPopUp.ImgName)
        {
            // ImgName "empty" selects the text-only Content2 layout.
            case "empty":
                popik.Content2.gameObject.SetActive(true);
                popik.Content1.gameObject.SetActive(false);

                popik.Content2Title.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString(CurrentPopUp.Title);
                popik.Content2Text.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString(CurrentPopUp.Text);
                break;
            default:
                popik.Content1.gameObject.SetActive(true);
                popik.Content2.gameObject.SetActive(false);

                // A reward_popup with an item ID also shows that item's sprite from the
                // Customization atlas in Content2Img. Otherwise the slot is hidden, so a previous
                // item icon does not linger.
                if (CurrentPopUp.ImgName.Equals("reward_popup") && itemId != null)
                {
                    Sprite sp = ResourcesManager.LoadAtlasSprite("Customization", itemId);
                    popik.Content2Img.enabled = true;
                    popik.Content2Img.sprite = sp;
                }
                else
                {
                    popik.Content2Img.enabled = false;
                }

                popik.Content1Title.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString(CurrentPopUp.Title);
                popik.Content1Text.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString(CurrentPopUp.Text);

                // The main image is loaded by name from Resources/PopUpImages through GetImage.
                popik.Content1Img.sprite = GetImage(CurrentPopUp.ImgName);
                break;
        }


        // Same layout choice as in the sprite overload, keyed on its own Facebook ID string.
        switch (CurrentPopUp.Buttons.Count)
        {
            case 1:
                popik.Button1.gameObject.SetActive(true);
                popik.Button2.gameObject.SetActive(false);
                popik.Button3.gameObject.SetActive(false);
                popik.Button2Facebook.gameObject.SetActive(false);

                CurrentButtonsList = popik.Buttons1List;
                break;
            case 2:
                if (CurrentPopUp.ID.Equals("mopedka_fb"))
                {
                    popik.Button1.gameObject.SetActive(false);
                    popik.Button2.gameObject.SetActive(false);
                    popik.Button3.gameObject.SetActive(false);
                    popik.Button2Facebook.gameObject.SetActive(true);

                    CurrentButtonsList = popik.Buttons2FacebookList;
                }
                else
                {
                    popik.Button1.gameObject.SetActive(false);
                    popik.Button2.gameObject.SetActive(true);
                    popik.Button3.gameObject.SetActive(false);
                    popik.Button2Facebook.gameObject.SetActive(false);

                    CurrentButtonsList = popik.Buttons2List;
                }
                break;
            case 3:
                popik.Button1.gameObject.SetActive(false);
                popik.Button2.gameObject.SetActive(false);
                popik.Button3.gameObject.SetActive(true);
                popik.Button2Facebook.gameObject.SetActive(false);

                CurrentButtonsList = popik.Buttons3List;
                break;
            default:
                popik.Button1.gameObject.SetActive(true);
                popik.Button2.gameObject.SetActive(false);
                popik.Button3.gameObject.SetActive(false);
                popik.Button2Facebook.gameObject.SetActive(false);

                CurrentButtonsList = popik.Buttons1List;
                break;
        }
        UpdateButtonsSprite();
    }

    /// <summary>
    /// For each of the template's buttons, clears the glow and maps Color to a sprite; unknown
    /// colors fall back to green, and gold also turns the glow on. It then applies AdditiveText and
    /// Text to the widget at the same index.
    /// </summary>
    private void UpdateButtonsSprite()
    {
        for(int i = 0; i < CurrentPopUp.Buttons.Count; i++)
        {
            // The glow is cleared first because the widgets are shared between popups, and an
            // earlier gold button would leave it on.
            CurrentButtonsList[i].SetGlowAnimationState(false);
            Sprite btnSprite;
            switch (CurrentPopUp.Buttons[i].Color)
            {
                case "pink":
                    btnSprite = popik.ButtonPinkSprite;
                    break;
                case "green":
                    btnSprite = popik.ButtonGreenSprite;
                    break;
                case "blue":
                    btnSprite = popik.ButtonBlueSprite;
                    break;
                case "darkblue":
                    btnSprite = popik.ButtonDarkBlueSprite;
                    break;
                case "orange":
                    btnSprite = popik.ButtonOrangeSprite;
                    break;
                case "grey":
                    btnSprite = popik.ButtonGreySprite;
                    break;
                case "gold":
                    btnSprite = popik.ButtonGoldSprite;
                    CurrentButtonsList[i].SetGlowAnimationState(true);
                    break;
                default:
                    btnSprite = popik.ButtonGreenSprite;
                    break;
            }

            string added_text = CurrentPopUp.Buttons[i].AdditiveText;
            CurrentButtonsList[i].SetAdditiveText(added_text);
            CurrentButtonsList[i].SetSpriteAndText(btnSprite, CurrentPopUp.Buttons[i].Text);
        }
    }
}
