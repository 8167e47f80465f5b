/*
 * Drives the bike-selection info panel. UpdateInfo sends both the current bike and the previewed
 * menu bike to the configs UI, then resets the alternative-purchase buttons. ShowPanel and
 * HidePanel play each panel part's animation, named after the object plus "Show" or "Hide". The
 * PanelOnScreen flag turns repeated show or hide calls into no-ops, and it gates FixedUpdate,
 * which enables the ad button once a video is ready.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseBikeInfoPanelUI : MonoBehaviour {

	public ChooseBikeConfigsUI BikeConfigsUI;
	public GameObject StatsAnimaitonObject;
	public GameObject ButtonPlay;
	public GameObject AdButtonAnimaitonObject;
	public GameObject CustomizationAnimaitonObject;
	public GameObject SetBikeAnimaitonObject;
	public GameObject AlternativeButtonsAnimaitonObject;
    public GameObject AdButton;//Button
	public GameObject FBLoginButton;
	public GameObject FBLikeButton;
    public Text AdsLabel;

	/// <summary>
	/// Changes only on a real show or hide, so a second ShowPanel or HidePanel in a row returns
	/// before replaying any animation.
	/// </summary>
	bool PanelOnScreen = false;

	public void UpdateInfo() {
		// tpl is the bike currently chosen, and preview is the one browsed via MenuBikeId. They
		// can differ, so the configs UI receives both.
		BikeTemplate tpl = NonMonoSingleton<BikesConfig>.Instance.CurrentBike;
		BikeTemplate preview = NonMonoSingleton<BikesConfig>.Instance.GetBikeTemplate(Singletone<PlayerData>.Instance.MenuBikeId);
        
        BikeConfigsUI.UpdateState(tpl,preview);

		UdpateAlternativeButton(preview);
	}

	public void ShowPanel(bool isFromMultiplayer = false) {
		if (PanelOnScreen) {
			return;
		}
		PanelOnScreen = true;
        Debug.Log("+++ Set Ad Text");
        Adunion4Unity.Instance.HiddenVideoIcon();
        Adunion4Unity.Instance.ShowBikeIcon();
        // The prize comes from the AdPrize pref and defaults to 1500 when unset, giving "Watch ADS
        // 1500 " followed by the localized more_coins text. The font is then fetched for the
        // localized label.
        AdsLabel.text = "Watch ADS" + " " + PlayerPrefs.GetInt("AdPrize", 1500) + " " + SA_Singleton<LocalizationController>.instance.GetLocalizedString("more_coins");
            AdsLabel.font = SA_Singleton<LocalizationController>.instance.GetFont(AdsLabel);
		// Opened from multiplayer, the play button gets no Show clip.
		if(!isFromMultiplayer) {
			Singletone<AnimationManager>.Instance.PlayAnimationForwardAnyway(ButtonPlay, ButtonPlay.name + "Show");
		}

		Singletone<AnimationManager>.Instance.PlayAnimationForwardAnyway(StatsAnimaitonObject, StatsAnimaitonObject.name + "Show");
		Singletone<AnimationManager>.Instance.PlayAnimationForwardAnyway(AdButtonAnimaitonObject, AdButtonAnimaitonObject.name + "Show");
		Singletone<AnimationManager>.Instance.PlayAnimationForwardAnyway(SetBikeAnimaitonObject, SetBikeAnimaitonObject.name+"Show");
		Singletone<AnimationManager>.Instance.PlayAnimationForwardAnyway(AlternativeButtonsAnimaitonObject, AlternativeButtonsAnimaitonObject.name + "Show");
		Singletone<AnimationManager>.Instance.PlayAnimationForwardAnyway(CustomizationAnimaitonObject, CustomizationAnimaitonObject.name + "Show");
	}

	public void HidePanel() {
		if (!PanelOnScreen) {
			return;
		}
		PanelOnScreen = false;
		Singletone<AnimationManager>.Instance.PlayAnimationForwardAnyway(ButtonPlay, ButtonPlay.name + "Hide");
		Singletone<AnimationManager>.Instance.PlayAnimationForwardAnyway(StatsAnimaitonObject, StatsAnimaitonObject.name + "Hide");
		Singletone<AnimationManager>.Instance.PlayAnimationForwardAnyway(AdButtonAnimaitonObject, AdButtonAnimaitonObject.name + "Hide");
		Singletone<AnimationManager>.Instance.PlayAnimationForwardAnyway(SetBikeAnimaitonObject, SetBikeAnimaitonObject.name+"Hide");
		Singletone<AnimationManager>.Instance.PlayAnimationForwardAnyway(AlternativeButtonsAnimaitonObject, AlternativeButtonsAnimaitonObject.name + "Hide");
		// The customization Hide clip plays only when the previewed bike is unlocked, while
		// ShowPanel always plays its Show clip.
		if(NonMonoSingleton<BikesConfig>.Instance.GetBikeTemplate(Singletone<PlayerData>.Instance.MenuBikeId).IsUnlocked) {
			Singletone<AnimationManager>.Instance.PlayAnimationForwardAnyway(CustomizationAnimaitonObject, CustomizationAnimaitonObject.name + "Hide");
		}
	}

	void UdpateAlternativeButton(BikeTemplate tpl) {
		FBLoginButton.SetActive(false);
		FBLikeButton.SetActive(false);
		BikePurchaseAlternative alter = tpl.PurchaseAlternative;
		// An unlocked bike needs no alternative purchase, so alter becomes none and no switch case
		// matches.
		if (tpl.IsUnlocked) {
			alter = BikePurchaseAlternative.none;
		}


		switch (alter) {
			case BikePurchaseAlternative.fb_like:
				FBLikeButton.SetActive(false);
				break;

			case BikePurchaseAlternative.fb_login:
				FBLoginButton.SetActive(false);
				break;
		}


	}

    private void FixedUpdate()
    {
        if (PanelOnScreen)
        {
            // Polled every physics step while the panel is on screen. This method only ever
            // activates the button.
            if ( SA_Singleton<ST_AdMediationController>.instance.IsVideoReady)
            {
                AdButton.SetActive(true);
            }  
        }
    }
}
