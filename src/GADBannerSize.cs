/*
 * Banner ad sizes numbered from 1, so default(GADBannerSize) is 0 and matches no member.
 */
using UnityEngine;

public enum GADBannerSize {
	BANNER 				= 1,
	SMART_BANNER 		= 2,
	FULL_BANNER 		= 3, 
	LEADERBOARD 		= 4,
	MEDIUM_RECTANGLE 	= 5
}
