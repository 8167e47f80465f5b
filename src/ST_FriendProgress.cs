/*
 * A friend's result on one track, as the server reports it: the friend's social id, the track
 * number and the time. The friend is looked up by that id among the Facebook friends (FBPlayer)
 * and the game-service players (Player); each is null when the id is not one of its friends.
 */
public class ST_FriendProgress
{
	public string PlayerId;
	public int TrackNumber;
	public long TrackTime;

	public FacebookUserInfo FBPlayer
	{
		get
		{
			return SA_Singleton<SPFacebook>.Instance.GetFriendById(PlayerId);
		}
	}

	public UM_Player Player
	{
		get
		{
			return SA_Singleton<UM_GameServiceManager>.Instance.GetPlayer(PlayerId);
		}
	}
}
