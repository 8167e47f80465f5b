/*
 * Fills the leaderboard rows from string arrays and opens or closes the panel with the
 * "LeaderboardAnim" clip played forward or in reverse.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LeaderBoardInfo : MonoBehaviour 
{
	public List<LeaderBoardUIInfo> players = new List<LeaderBoardUIInfo>();
	public GameObject leaderboard;
	 private List<string[]> boards;
	private bool show = false;

    void Awake()
    {
		Debug.Log("Awake LeaderBoardInfo");
    }
	
	void OnDestroy()
	{
		if (Singletone<ST_GameServiceManager>.HasInstance)
		{
			show = false;
		}
	}
	
	void FixedUpdate()
	{
		// While show is set, every fixed step copies the rows again. Each row array holds name,
		// time and rank at indices 0, 1 and 2.
		if (show == true)
		{
			// Both players and boards need at least LB_PLAYERS_COUNT entries.
			for (int i = 0; i < ST_GameServiceManager.LB_PLAYERS_COUNT; i++)
			{
				players[i].Name.text = this.boards[i][0];
				players[i].time.text = this.boards[i][1];
				players[i].rank.text = this.boards[i][2];	
			}
		}	
	}
	
	private void LeaderboardsUpdate(List<string[]> leaderboards)
	{
		// Keeps the list itself and sets show, so the next FixedUpdate fills the rows.
		boards = leaderboards;
		show = true;
	}
	
	public void closeLeaderBoard()
	{
		PlayAnimationBackward(leaderboard);
	}
	
	public void FadeIn()
	{
		Debug.Log("FadeIn");
		PlayAnimationForward(leaderboard);
	}
	
	private void PlayAnimationForward(GameObject obj)
    {
        obj.animation["LeaderboardAnim"].normalizedTime = 0;
        obj.animation["LeaderboardAnim"].speed = 1.0f;
        obj.animation.Play();
    }

    private void PlayAnimationBackward(GameObject obj)
    {
        // Starting at time 1 with speed -1 plays the clip backwards to close the panel.
        obj.animation["LeaderboardAnim"].normalizedTime = 1;
        obj.animation["LeaderboardAnim"].speed = -1.0f;
        obj.animation.Play();
    }	
}
