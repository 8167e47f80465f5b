/*
 * Fills the multiplayer stats labels from PlayerData each time the panel is enabled: wins, losses,
 * coins earned, best win streak and favourite bike name. The values are read once per enable, so
 * changes made while the panel is open do not show.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiplayerStatsPanel : MonoBehaviour
{
    public      Text            Wins;
    public      Text            Losses;
    public      Text            CoinsEarned;
    public      Text            WinStreak;
    public      Text            FavouriteBike;
	
    private void OnEnable()
    {
        Wins.text           = Singletone<PlayerData>.Instance.MultiplpayerWins.ToString();
        Losses.text         = Singletone<PlayerData>.Instance.MultiplpayerLosses.ToString();
        CoinsEarned.text    = Singletone<PlayerData>.Instance.MultiplpayerCoinsEarned.ToString();
        WinStreak.text      = Singletone<PlayerData>.Instance.MultiplpayerBestWinStreak.ToString();
        FavouriteBike.text  = Singletone<PlayerData>.Instance.GetFavouriteMultiplayerBikeName();
    }
}
