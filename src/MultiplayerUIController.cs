/*
 * Runs the multiplayer menu by showing one section panel at a time, marking its matching check
 * button, and starting a race once the matchmaker reports a match. Awake gathers the child panels
 * and buttons keyed by section and picks NewGame as the current one. Start then subscribes to the
 * button and matchmaker events, and OnDestroy removes the same subscriptions. All section changes
 * go through SetSection, which also updates the info label and obeys tutorial limits. On a
 * successful match the menu hides, player data and analytics are set up and the track loads; a
 * failed match shows a bad-connection popup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class MultiplayerUIController : SingletonePrefab<MultiplayerUIController>
{
    /// <summary>
    /// Both static events start with an empty delegate, so raising them never hits a null even when
    /// nothing has subscribed.
    /// </summary>
    public static event Action ActionMultiplayerHide = () => { };
    public static event Action ActionMultipleyerShow = () => { };

    /// <summary>
    /// Buttons are keyed by the section they open; if two buttons share a section, only the first
    /// one found is kept.
    /// </summary>
    Dictionary<MultiplayerSections, MultiplayerCheckButton> CheckButtonsCollection = new Dictionary<MultiplayerSections, MultiplayerCheckButton>();

    Dictionary<MultiplayerSections, MultiplayerSectionUI> SectionsCollection = new Dictionary<MultiplayerSections, MultiplayerSectionUI>();

    /// <summary>
    /// Holds the currently checked button and open panel, so SetSection can uncheck and deactivate
    /// them before switching.
    /// </summary>
    MultiplayerCheckButton CurrentButton;
    MultiplayerSectionUI CurrentSection;

    
    /// <summary>
    /// Any value set in the inspector is replaced in Start by the Animator on this same object.
    /// </summary>
    public Animator MultiplayerAnimator;
    public Text Infolabel;
    
    /// <summary>
    /// Awake runs before Start, so the collections and the NewGame defaults exist before Start
    /// calls UpdateButtons.
    /// </summary>
    void Awake()
    {
        GetMultiplayerUIParts();
    }

    // Use this for initialization
    void Start()
    {
        MultiplayerCheckButton.WasCheckedEvent += UpdateButtons;
        TBM.Matchmaker.MatchFoundEvent += HandleMatchFoundEvent;
        TBM.Matchmaker.MatchLoadedEvent += HandleMatchFoundEvent;
        TBM.Matchmaker.InvitationAccepted += HandleMatchFoundEvent;
        // Opens the default NewGame section and checks its button through the normal SetSection
        // path.
        UpdateButtons(CurrentButton);
        MultiplayerAnimator = GetComponent<Animator>();
    }

    

    void OnDestroy()
    {
        MultiplayerCheckButton.WasCheckedEvent -= UpdateButtons;
        TBM.Matchmaker.MatchFoundEvent -= HandleMatchFoundEvent;
        TBM.Matchmaker.MatchLoadedEvent -= HandleMatchFoundEvent;
        TBM.Matchmaker.InvitationAccepted -= HandleMatchFoundEvent;
    }

    /// <summary>
    /// One handler serves three events (match found, match loaded, invitation accepted), because
    /// all three deliver a match result that should start a race.
    /// </summary>
    void HandleMatchFoundEvent(UM_TBM_MatchResult res)
    {
        // The preloader is hidden on both success and failure, so it never stays on screen after a
        // result arrives.
        MultiplayerGameController.HidePreloader();

        if (res.IsSucceeded)
        {
            HideMultiplayer();

            ST_TBM_MatchData matchData = MultiplayerGameController.InitMatchData(res.Match);
            Singletone<PlayerData>.Instance.MultiplayerGame = true;
            // Each new match resets the attempts counter to 3 and bumps the bike usage counter
            // before the track loads.
            Singletone<PlayerData>.Instance.CurrentMultiplayerEfforts = 3;
            Singletone<PlayerData>.Instance.IncreaseCurrentMultiplayerBikeCounter();

            var analyticsParameters = new Dictionary<string, object> {
                    {"Bike", Singletone<PlayerData>.Instance.CurrentBikeId},
                    {"Source", MultiplayerPotWindow.LastSource.ToString()},
                    {"Bet", MultiplayerPotWindow.PotValue},
                    {"EarnedCoins", Singletone<PlayerData>.Instance.MultiplpayerCoinsEarned}
            };
            ST_AnalyticManager.SendEvent(EventName.MultiplayerStart, analyticsParameters);

            LevelLoader.Instance.LoadTrack(matchData.Track);
        }
        else
        {
            Singletone<PopUpController>.Instance.ShowPopUp(PopUp.multiplayer_bad_connection, null);
        }
    }

    /// <summary>
    /// Passing true to GetComponentsInChildren also finds inactive objects, which matters because
    /// every section except the open one is kept disabled.
    /// </summary>
    void GetMultiplayerUIParts()
    {
        var panels = GetComponentsInChildren<MultiplayerSectionUI>(true);
        foreach (var panel in panels)
        {
            if (!SectionsCollection.ContainsKey(panel.Section))
                SectionsCollection.Add(panel.Section, panel);
        }

        var btns = GetComponentsInChildren<MultiplayerCheckButton>(true);
        foreach (var item in btns)
        {
            if (!CheckButtonsCollection.ContainsKey(item.Section))
                CheckButtonsCollection.Add(item.Section, item);
        }

        // The indexers throw KeyNotFoundException if no NewGame panel or button exists under this
        // object.
        CurrentButton = CheckButtonsCollection[MultiplayerSections.NewGame];
        CurrentSection = SectionsCollection[MultiplayerSections.NewGame];
    }

    public void ShowMultiplayer()
    {
        ActionMultipleyerShow();

        // While the tutorial runs, the menu is forced to Duels and the MultiplayerOpen analytics
        // event is not sent.
        if (MultiplayerTutorialController.IsTutorInProgress())
        {
            SetSection(MultiplayerSections.Duels);
        }
        else
        {
            var analyticsParameters = new Dictionary<string, object>
            { };
            ST_AnalyticManager.SendEvent(EventName.MultiplayerOpen, analyticsParameters);
        }

        // Reactivates whichever section was open when the menu was last hidden, so the player
        // returns to the same place.
        if (CurrentSection != null)
        {
            CurrentSection.gameObject.SetActive(true);
        }

        
        MultiplayerAnimator.SetBool("IsVisible", true);




    }

    public void HideMultiplayer()
    {
        ActionMultiplayerHide();

        if (CurrentSection != null)
        {
            CurrentSection.gameObject.SetActive(false);
        }
        MultiplayerAnimator.SetBool("IsVisible", false);
    }

    public void ButtonBackHandler()
    {
        HideMultiplayer();
    }

    public void ButtonGarageHandler()
    {
        // The garage button does nothing during the tutorial, so the player can't leave the guided
        // flow.
        if (MultiplayerTutorialController.IsTutorInProgress())
            return;

        GarageUIController.Instance.GoGarageFromMultiplayer();
        HideMultiplayer();
    }

    public void PlayClickSound()
    {
        ESoundManager.PlaySound(GameConfig.CLICK_SOUND);
    }

    public void UpdateButtons(MultiplayerCheckButton btn)
    {
        SetSection(btn.Section);
    }

    

    /// <summary>
    /// Every overload switches to PotPanel first, so CurrentSection is the pot panel when its
    /// MultiplayerPotWindow component is fetched.
    /// </summary>
    public void ShowPotPanel(string enemyName, MultiplayerMatchSource source)
    {
        SetSection(MultiplayerSections.PotPanel);
        CurrentSection.GetComponent<MultiplayerPotWindow>().SetWindow(enemyName,source);
    }

    public void ShowPotPanel(UM_Player enemy, MultiplayerMatchSource source)
    {
        SetSection(MultiplayerSections.PotPanel);
        CurrentSection.GetComponent<MultiplayerPotWindow>().SetWindow(enemy, source);
    }

    public void ShowPotPanel(UM_TBM_Match match, MultiplayerMatchSource source)
    {
        SetSection(MultiplayerSections.PotPanel);
        CurrentSection.GetComponent<MultiplayerPotWindow>().SetWindow(match, source);
    }

    public void ShowPotPanel(UM_TBM_Invite invite, MultiplayerMatchSource source)
    {
        SetSection(MultiplayerSections.PotPanel);
        CurrentSection.GetComponent<MultiplayerPotWindow>().SetWindow(invite, source);
    }

    public void ShowInvitePanel()
    {
        SetSection(MultiplayerSections.InvitePanel);
    }

    public void ShowFriendsPanel()
    {
        SetSection(MultiplayerSections.Friends);
    }

   

    /// <summary>
    /// The info label changes even when the tutorial then blocks the switch; for example, asking
    /// for Friends during the tutorial shows the "info_Friends" text but leaves the current panel
    /// open.
    /// </summary>
    public void SetSection(MultiplayerSections sect)
    {
        Infolabel.text = LocalizationController.Instance.GetLocalizedString("info_" + sect);

        if (MultiplayerTutorialController.IsTutorInProgress())
        {
            if (sect == MultiplayerSections.Duels)
            {
                MultiplayerTutorialUI.Instance.ShowDuelPointer();
            }

            else if (sect == MultiplayerSections.PotPanel)
            {
                MultiplayerTutorialUI.Instance.ShowPotPlayPointer();
            }

            else
                return;
        }


        if (CurrentSection != null)
        {
            CurrentSection.gameObject.SetActive(false);
        }

        // Throws KeyNotFoundException for a section that has no panel.
        CurrentSection = SectionsCollection[sect];
        CurrentSection.gameObject.SetActive(true);

        if (CurrentButton != null)
        {
            CurrentButton.Uncheck();
        }

        // Some sections, such as the pot panel, may have no button. In that case the old button is
        // still unchecked, but CurrentButton keeps pointing to it.
        if (CheckButtonsCollection.ContainsKey(sect))
        {
            CurrentButton = CheckButtonsCollection[sect];
            CurrentButton.Check();
        }
    }
}
