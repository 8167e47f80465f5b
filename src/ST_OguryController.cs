/*
 * Survives scene loads and requests Ogury interstitial ads. When no ad is found it falls back to
 * the mediation controller's interstitial, and a closed ad is reported with WS_AdWatch.
 */
using UnityEngine;

public class ST_OguryController : SA_Singleton<ST_OguryController>
{

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
    
    public void Initialize()
    {
        Debug.Log ("ST_OguryController: Initialize");
        WPresage.Initialize();
    }

    public void LoadOguryAd()
    {
        // A new handler per request receives that ad's found, not found and closed callbacks.
        WHandlerImpl handler = new WHandlerImpl();
        WPresage.AdToServe("interstitial", handler);
    }

    class WHandlerImpl: WPresage.IADHandler {

        public void OnAdNotFound() {
            Debug.Log("Ogury onAdNotFound");
            ST_AdMediationController.Instance.ShowInterstitial();
        }

        public void OnAdFound() {
            Debug.Log("onAdFound");
        }
        
        public void OnAdClosed() {
            
            WS_AdWatch ws = new WS_AdWatch(2, "Ogury");
            ws.Send();
            
            Debug.Log("onAdClosed");
        }      
    }

}
