/*
 * Describes one bike: its identity, price, purchase data and a list of per-level stats, where a
 * stat's position in the list is its upgrade level. Level, unlock and block state are not stored
 * here. They are read from the upgrade, unlock and track-block singletons on each access, so the
 * properties reflect the player data current at that moment.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class BikeStatsTemplate
{
    public int TopSpeed;
    public int Grip;
    public int Acceleration;
    public int Stability;
    public int UpgradeCost;
    public int MaxAvaliableTrack;
    /// <summary>
    /// Defaults to 1, which is also what an out-of-range level lookup returns.
    /// </summary>
    public int MultiplayerGroup = 1;
}

public class BikeTemplate {

    public string Id;
    public int Index;
    public string Name;
    public int VariantId;
    public string BlockId;

    public List<BikeStatsTemplate> stats = new List<BikeStatsTemplate>();

    public string ProductId;
    public string ProcutPrice;
    public int Price;

    public bool AvaliableByCoins;
    public BikePurchaseAlternative PurchaseAlternative;


    public BikeStatsTemplate GetStatsByLevel(int level)
    {
        // Levels past the last added stat return a fresh template with zero stats and cost instead
        // of throwing.
        if (level >= stats.Count)
        {
            return new BikeStatsTemplate();
        }
        return stats[level];
    }

    public int CurrentLevel
    {
        get { return Singletone<UpgradeController>.Instance.GetCurrentBikeLevel(this.Id); }
    }
    
    public BikeStatsTemplate CurrentStats
    {
        get { return this.GetStatsByLevel(CurrentLevel); }
    }

    public BikeStatsTemplate NextStats
    {
        get
        {
            int nextLevel = CurrentLevel + 1;

            // At the top level the next stats are the current ones, so current and next show no
            // difference.
            if (nextLevel > GameConfig.MAX_UPGRADE_LEVEL)
            {
                return this.CurrentStats;
            }
            return GetStatsByLevel(nextLevel);
        }
    }

    public bool IsAvaliable
    {
        get
        {
            TrackBlockTemplate block = NonMonoSingleton<TrackBlocksConfig>.Instance.GetTrackBlockTemplate(BlockId);
            // The bike counts as available if its block is unlocked, or else if the bike itself is
            // unlocked. A missing block falls back to the bike check.
            if (block != null)
            {
                if (block.IsUnlocked)
                {
                    return true;
                }
            }
            return this.IsUnlocked;
        }
    }

    public bool IsUnlocked
    {
        get { return Singletone<UnlockController>.Instance.IsBikeUnlocked(this.Id); }
    }
    
    public TrackBlockTemplate Block
    {
        get { return NonMonoSingleton<TrackBlocksConfig>.Instance.GetTrackBlockTemplate(BlockId); }
    }

    /// <summary>
    /// Each call appends one level, so the first call defines level 0 and the call order fixes
    /// every level.
    /// </summary>
    public void AddStat(int topSpeed, int grip, int acceleration, int stability, int cost, int maxTrack, int multiplayerGroup)
    {
        var levelStats = new BikeStatsTemplate();
        levelStats.TopSpeed = topSpeed;
        levelStats.Grip = grip;
        levelStats.Acceleration = acceleration;
        levelStats.Stability = stability;
        levelStats.UpgradeCost = cost;
        levelStats.MaxAvaliableTrack = maxTrack;
        levelStats.MultiplayerGroup = multiplayerGroup;
        stats.Add(levelStats);
    }
}
