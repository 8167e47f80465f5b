/*
 * Shows and hides the top panel of the menus as other screens open and close. It also opens the
 * coin store from that panel. Handlers are attached to events from PlayerData, the store and the
 * settings panel in Awake, and removed in OnDestroy. Those are C# events outside this object, so a
 * panel hidden with SetActive(false) still receives the event that shows it again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TopPanelController : MonoBehaviour {

	public GameObject CoinsClickableZone;
	public GameObject StoreButton;

	void Awake(){

        Singletone<PlayerData>.Instance.GarageStateChanged += UpdateTopPanel;
		
		StoreUIController.ActionStoreShow += HidePanel;
		StoreUIController.ActionStoreHide += ShowPanel;
        SettingsPanelController.SettingsOnScreen += HidePanel;
        SettingsPanelController.SettingsOutOFScreen += ShowPanel;

	}
	
	void OnDestroy(){

        // PlayerData is unsubscribed only when an instance exists. The static store and settings
        // events are always unsubscribed.
        if (Singletone<PlayerData>.HasInstance){
            Singletone<PlayerData>.Instance.GarageStateChanged -= UpdateTopPanel;
        }

        
        StoreUIController.ActionStoreShow-= HidePanel;
        StoreUIController.ActionStoreHide-= ShowPanel;
        SettingsPanelController.SettingsOnScreen -= HidePanel;
        SettingsPanelController.SettingsOutOFScreen -= ShowPanel;

	}

	public void ShowStore(){

        // Opens the store on its coins section, plays the click sound, and logs a StoreOpen
        // analytics event with Reason "click".
        SingletonePrefab<StoreUIController>.Instance.ShowStore(StoreSections.coins);

        ESoundManager.PlaySound(GameConfig.CLICK_SOUND);

		Dictionary<string, object> eventValues = new Dictionary<string, object>();

		eventValues.Add("Reason", "click");
		ST_AnalyticManager.SendEvent(EventName.StoreOpen, eventValues);

	}

	public void UpdateTopPanel(){

        // Only the sofa and bike-choice garage states show the panel. Any other state leaves its
        // visibility as it was.
        switch (Singletone<PlayerData>.Instance.GarageState){

		case GarageStates.SofaScreen:
			ShowPanel();

			break;

		case GarageStates.ChooseBikeScreen:
			ShowPanel();

			break;

		}

	}
    void ShowPanel() {
        gameObject.SetActive(true);
    }
    void HidePanel() {
        gameObject.SetActive(false);
    }

	public void ShowStoreButton(){
        StoreButton.SetActive(true);
    }

	public void HideStoreButton(){
        StoreButton.SetActive(false);
    }

	public void CoinsClickableZoneState(bool st){
		CoinsClickableZone.SetActive(st);
	}

}
