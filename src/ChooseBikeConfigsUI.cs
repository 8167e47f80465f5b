/*
 * Fills the bike comparison panel. It shows the new bike's name and, for each of four stats,
 * passes the current and new bike's values to the matching stat bar with the inverted flag set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseBikeConfigsUI : MonoBehaviour
{
    public BikeStatsUIController TopSpeed;
    public BikeStatsUIController Grip;
    public BikeStatsUIController Acceleration;
    public BikeStatsUIController Stability;

    public Text Name;

    /// <summary>
    /// Both templates must be non-null, because their CurrentStats are read for all four stats.
    /// </summary>
    public void UpdateState(BikeTemplate CurrentBikeTpl, BikeTemplate NewBikeTpl)
    {
        Name.text = NewBikeTpl.Name;
        TopSpeed.SetLevelInverted(CurrentBikeTpl.CurrentStats.TopSpeed, NewBikeTpl.CurrentStats.TopSpeed, true);
        Grip.SetLevelInverted(CurrentBikeTpl.CurrentStats.Grip, NewBikeTpl.CurrentStats.Grip, true);
        Acceleration.SetLevelInverted(CurrentBikeTpl.CurrentStats.Acceleration, NewBikeTpl.CurrentStats.Acceleration, true);
        Stability.SetLevelInverted(CurrentBikeTpl.CurrentStats.Stability, NewBikeTpl.CurrentStats.Stability, true);

    }


}
