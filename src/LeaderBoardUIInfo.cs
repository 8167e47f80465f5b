/*
 * Holds the name, time and rank labels of one leaderboard row.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderBoardUIInfo : MonoBehaviour 
{
	public Text Name,time,rank;
}
