/*
 * Builds a scrollable list of friend rows each time the object is enabled, with one row for each
 * friend ID the game service has a player for. Rows are placed top-down by index, and the scroll
 * content is sized to fit them. A custom vertical slider and the ScrollRect are kept in step in
 * both directions. With no rows, a friends button shows instead, and scrolling turns on only from
 * five rows up.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using UnityEngine.UI;

public class MultiplayerFriendsList : MonoBehaviour
{
    public          MyVerticalSlider   FriendsListSlider;
    public          ScrollRect         FriendsListScroll;
    public          GameObject         WaitLabel;
    public          GameObject         FriendsButton;

    /// <summary>
    /// Rows now on screen; all are destroyed and the list is emptied before every rebuild.
    /// </summary>
    private List<MultiplayerFriendPanel>    FriendList = new List<MultiplayerFriendPanel>();
    
    private void Start()
    {
        // OnEnable runs before Start on the first enable, so the first list is built before these
        // handlers are attached.
        FriendsListSlider.OnValueChanged += SliderValueChanged;
        FriendsListScroll.onValueChanged.AddListener(ScrollValueChanged);
    }

    private void OnEnable()
    {
        UpdateList();
    }

    private void OnDestroy()
    {
        FriendsListSlider.OnValueChanged -= SliderValueChanged;
        FriendsListScroll.onValueChanged.RemoveListener(ScrollValueChanged);
    }

    private void SliderValueChanged(float obj)
    {
        // Slider value 0 maps to the top of the list (normalized position 1) and 1 maps to the
        // bottom, since Lerp(1, 0, t) is 1 - t; e.g. 0.25 gives 0.75.
        FriendsListScroll.verticalNormalizedPosition = Mathf.Lerp(1, 0, obj);
    }

    public void ScrollValueChanged(Vector2 obj)
    {
        // This is the inverse of SliderValueChanged, so both controls show the same place; a
        // scroll y of 1 (the top) puts the handle at 0.
        FriendsListSlider.MoveHandlerByValue(Mathf.Lerp(1f, 0f, obj.y));
        FriendsListSlider.MoveBGByValue(Mathf.Lerp(1f, 0f, obj.y));
    }

    private void UpdateList()
    {

        WaitLabel.SetActive(false);
        FriendsButton.SetActive(false);

        // Old rows are removed first, and the content is reset to the viewport height so a shorter
        // list does not keep the old size.
        DestroyContent();
        DiscardPositions();

        int Index = 0;
        // CreateContent skips friend IDs with no player record, so FriendList.Count can be lower
        // than the number of IDs.
        foreach (var pl_id in SA_Singleton<UM_GameServiceManager>.Instance.FriendsList)
        {
            CreateContent(Index, pl_id);
            Index = FriendList.Count;
        }
        if (FriendList.Count > 0)
        {
            SetPositionAndResize(FriendList.Count);
        }
        else
        {
            FriendsButton.SetActive(true);
        }
        
        CheckScroll();
    }

    private void CheckScroll()
    {
        // Four rows or fewer fit without scrolling, so the slider is hidden and the ScrollRect
        // stops taking drags.
        if (FriendList.Count < 5)
        {         
            FriendsListSlider.gameObject.SetActive(false);
            FriendsListScroll.enabled          = false;
        }
        else
        {
            FriendsListSlider.gameObject.SetActive(true);
            FriendsListScroll.enabled          = true;
        }
    }

    private void DiscardPositions()
    {
        RectTransform SrollContent = FriendsListScroll.content;
        // Width 0 and the scroll view's own height, so an empty list fills exactly the visible
        // area.
        SrollContent.sizeDelta = new Vector2(0, FriendsListScroll.GetComponent<RectTransform>().rect.height);
    }

    private void SetPositionAndResize(int quantity)
    {
        // Rows are taken out of the content first. SetParent keeps world positions, so resizing
        // the content does not move the rows, and putting them back leaves them where they were.
        foreach (var panel in FriendList)
        {
            panel.transform.SetParent(transform);
        }
        RectTransform StrollContent = FriendsListScroll.content;
        float         PanelHeight   = FriendList[0].GetComponent<RectTransform>().rect.height;
        // Every row is assumed to have the first row's height; e.g. 6 rows of 120 units give
        // content 720 units tall.
        float         NewContentHeight = PanelHeight * quantity;
        StrollContent.sizeDelta = new Vector2(StrollContent.sizeDelta.x,
                                              NewContentHeight);

        foreach (var panel in FriendList)
        {
            panel.transform.SetParent(StrollContent.transform);
        }

        CheckScroll();
    }

    private void DestroyContent()
    {
        foreach (var panel in FriendList)
            Destroy(panel.gameObject);
        FriendList.Clear();
    }

    private void CreateContent(int index, string pl_id)
    {
        UM_Player CurrPlayer = SA_Singleton<UM_GameServiceManager>.Instance.GetPlayer(pl_id);
        if(CurrPlayer == null)
            return;
        

        // The loaded panel is used directly as the row instance, and DestroyContent destroys it
        // later.
        MultiplayerFriendPanel prefab = ResourcesManager.LoadMultiplayerFriendPanel();
        prefab.transform.SetParent(FriendsListScroll.content.transform);
        prefab.transform.localScale = Vector3.one;
        prefab.InitPlayer(CurrPlayer);


        RectTransform rc = prefab.GetComponent<RectTransform>();
        // Z is set to -100 while X and Y stay as they are.
        rc.localPosition  = new Vector3(rc.localPosition.x, rc.localPosition.y, -100);
        rc.sizeDelta       = new Vector2(rc.rect.width, rc.rect.height);
        // Rows stack downward from the top: with a row height of 120, index 0 sits at 0 and index
        // 2 sits at -240.
        rc.anchoredPosition = new Vector2(0, index * -rc.rect.height);

        FriendList.Add(prefab);
    }
}
