/*
 * Fills a scroll list with one duel panel for each pending invitation and then for each match from
 * TBM.Matchmaker. The list is rebuilt from scratch on every list update, or shows a single fake
 * duel while the multiplayer tutorial runs. Panels are stacked top to bottom by index, the scroll
 * content is sized to fit them, and a custom slider is kept in step with the scroll position.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using DataModels;

public class MultiplayerDuelList : MonoBehaviour {

	public MyVerticalSlider DuelsListSlider;
	public ScrollRect DuelsListScroll;
	public GameObject WaitLabel;
	
	List<MultiplayerDuelPanel> DuelList = new List<MultiplayerDuelPanel>();
	
	void Awake () {
		TBM.Matchmaker.MatchesListUpdated += HandleMatchesListUpdated;
		TBM.Matchmaker.LoadMatchesInfo();
		ResetToDefault();
	}

	void Start()
	{
		DuelsListSlider.OnValueChanged += SliderValueChanged;
		DuelsListScroll.onValueChanged.AddListener(ScrollValueChanged);
	}

	void OnEnable()
	{
		if(MultiplayerTutorialController.IsTutorInProgress())
		{
			CreateFakeDuel();
		}
		else
		{
			TBM.Matchmaker.LoadMatchesInfo();
		}
	}

	void OnDestroy()
	{
		DuelsListSlider.OnValueChanged -= SliderValueChanged;
		DuelsListScroll.onValueChanged.RemoveListener(ScrollValueChanged);
		TBM.Matchmaker.MatchesListUpdated -= HandleMatchesListUpdated;
	}

	private void SliderValueChanged(float obj)
	{
		// Slider value 0 maps to the top (normalized position 1) and 1 to the bottom;
		// ScrollValueChanged applies the same inversion in reverse.
		DuelsListScroll.verticalNormalizedPosition = Mathf.Lerp(1, 0, obj);
	}
	
	public void ScrollValueChanged(Vector2 obj)
	{
		DuelsListSlider.MoveHandlerByValue(Mathf.Lerp(1, 0, obj.y));
		DuelsListSlider.MoveBGByValue(Mathf.Lerp(1, 0, obj.y));
	}

	private void CreateFakeDuel()
	{
		ResetToDefault();
		HidePreloader();
		MultiplayerDuelPanel fakeDuel = CreateContent(0);
		fakeDuel.InitWithFake();
		SetPositionAndResize();
	}

	void HandleMatchesListUpdated()
	{
		// Live updates are ignored during the tutorial, so the fake duel stays the only entry.
		if(MultiplayerTutorialController.IsTutorInProgress()) return;
		ResetToDefault();
		HidePreloader();
		int index = 0;
		// Invitations take the first indices and matches follow, so invites appear above matches.
		foreach(UM_TBM_Invite invite in TBM.Matchmaker.Invitations)
		{
			MultiplayerDuelPanel duel = CreateContent(index);
			duel.InitWithInvite(invite);
			index++;
		}
		
		foreach(UM_TBM_Match match in TBM.Matchmaker.Matches)
		{
			MultiplayerDuelPanel duel = CreateContent(index);
			duel.InitWithMatch(match);
			index++;
		}
		SetPositionAndResize();
	}
	
	private void ResetToDefault()
	{
		CheckScroll();
		DestroyContent();
		DiscardPositions();
		ShowPreloader();
	}
	
	private void ShowPreloader()
	{
		WaitLabel.SetActive(true);
	}
	
	private void HidePreloader()
	{
		WaitLabel.SetActive(false);
	}
	
	private void DestroyContent()
	{
		foreach(MultiplayerDuelPanel duel in DuelList)
		{
			GameObject.Destroy(duel.gameObject);
		}
		DuelList.Clear();
	}
	
	private void DiscardPositions()
	{
		RectTransform scrollContent = DuelsListScroll.content;
		// The content shrinks back to the viewport height until SetPositionAndResize sizes it for
		// the new panels.
		scrollContent.sizeDelta = new Vector2(0, DuelsListScroll.GetComponent<RectTransform>().rect.height);
	}
	
	private void SetPositionAndResize()
	{
		int numDuels = DuelList.Count;
		if(numDuels > 0)
		{
			foreach(MultiplayerDuelPanel duel in DuelList)
			{
				// Panels are moved out of the content while it is resized and then put back;
				// SetParent keeps world positions by default, so the resize does not shift them.
				duel.transform.SetParent(transform);
			}
			RectTransform scrollContent = DuelsListScroll.content;
			// All panels are taken to share the first panel's height; for example, 6 panels of 120
			// give content 720 high.
			float panelHeight = DuelList[0].GetComponent<RectTransform>().rect.height;
			float totalHeight =  panelHeight * numDuels;
			scrollContent.sizeDelta = new Vector2(scrollContent.sizeDelta.x, totalHeight);
			foreach(MultiplayerDuelPanel duel in DuelList)
			{
				duel.transform.SetParent(scrollContent.transform);
			}
		}
		CheckScroll();
	}
	
	private void CheckScroll()
	{
		// Scrolling and the slider are enabled only with five or more panels.
		if(DuelList.Count < 5)
		{
			DuelsListSlider.gameObject.SetActive(false);
			DuelsListScroll.enabled = false;
		}
		else
		{
			DuelsListSlider.gameObject.SetActive(true);
			DuelsListScroll.enabled = true;
		}
	}
	
	private MultiplayerDuelPanel CreateContent(int index)
	{
		MultiplayerDuelPanel newDuel = ResourcesManager.LoadMultiplayerDuelPanel();
		newDuel.transform.SetParent(DuelsListScroll.content.transform);
		newDuel.transform.localScale = Vector3.one;
		RectTransform newDuelRT = newDuel.GetComponent<RectTransform>();
		newDuelRT.localPosition = new Vector3(newDuelRT.localPosition.x, newDuelRT.localPosition.y, -100);
		newDuelRT.sizeDelta = new Vector2(newDuelRT.rect.width, newDuelRT.rect.height);
		// Stacks downward: with a height of 120, index 2 sits at y = -240.
		newDuelRT.anchoredPosition = new Vector2(0, index * (-newDuelRT.rect.height));
		DuelList.Add(newDuel);
		return newDuel;
	}
}
