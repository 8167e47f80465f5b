/*
 * Shows a badge with the number of duels waiting on the player: every pending invitation plus each
 * match whose turn is local, refreshed on enable and on every matchmaker list update.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiplayerDuelsCounter : MonoBehaviour {

	public GameObject CounterCircle;
	public Text CounterLabel;

	void Awake () {
		TBM.Matchmaker.MatchesListUpdated += HandleMatchesListUpdated;
	}

	void OnDestroy()
	{
		TBM.Matchmaker.MatchesListUpdated -= HandleMatchesListUpdated;
	}
	
	void OnEnable () {
		HandleMatchesListUpdated();
	}

	int GetActiveMatches()
	{
		int active = TBM.Matchmaker.Invitations.Count;
		foreach(UM_TBM_Match match in TBM.Matchmaker.Matches)
		{
			if(match.IsLocalPlayerTurn)
			{
				active++;
			}
		}
		return active;
	}
	
	void HandleMatchesListUpdated ()
	{		
		Debug.Log("MultiplayerDuelsCounter:HandleMatchesListUpdated " + TBM.Matchmaker.Invitations.Count + " / " + TBM.Matchmaker.Matches.Count);
		Debug.Log(MultiplayerTutorialController.IsTutorInProgress());
		CounterCircle.SetActive (true);
		CounterLabel.text = GetActiveMatches().ToString ();
		// The tutorial always shows 1 for its fake duel; otherwise the badge hides when
		// multiplayer is locked or nothing is waiting.
		if (MultiplayerTutorialController.IsTutorInProgress ()) {
			CounterLabel.text = "1";		
		} else {
			if(MultiplayerTutorialController.IsLocked() || GetActiveMatches() == 0) { 
				CounterCircle.SetActive (false);			
			}
		}
	}
}
