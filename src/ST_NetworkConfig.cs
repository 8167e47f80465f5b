/*
 * Integer tags for network data; GhostBundleData and ST_TBM_MatchDataID are both 2.
 */
using UnityEngine;

public class ST_NetworkConfig 
{
	public const int GhostReplayData = 1;
	public const int GhostBundleData = 2;		
	
	public const int ST_TBM_MatchDataID = 2;
}
