/*
 * Lazily creates one turn-based matchmaker on first access to Matchmaker, chosen by
 * Application.platform. Later accesses return the same instance.
 */
using UnityEngine;


public static class TBM {

	private static iTBM_Matchmaker _Matchmaker;

	public static iTBM_Matchmaker Matchmaker {
		get {
			if(_Matchmaker == null) {
				CreateMatchmaker();
			}
			return _Matchmaker;
		}
	}

	private static void CreateMatchmaker() {

		switch(Application.platform) {
		case RuntimePlatform.Android:
			// Android gets GP_TBM_Controller. Every other platform, iOS included, gets
			// GK_TBM_Controller.
			_Matchmaker = new GP_TBM_Controller();
			break;
		case RuntimePlatform.IPhonePlayer:
			_Matchmaker = new GK_TBM_Controller();
			break;
		default:
			_Matchmaker = new GK_TBM_Controller();  //make sure we have acces to stubs for all platforms
			break;

		} 
	}
}
