/*
 * Tracks one item's quantity, persisted through PlayerData's DataLoader under "item_" plus the
 * enum name. The constructor loads it and defaults to 0, and ChangeCount applies a delta and saves
 * at once.
 */
using UnityEngine;

public class Item
{
    private ST_Item _Id;
    public ST_Item Id
    {
        get { return _Id; }
    }

    private int _count;
    public int Quantity
    {
        get { return _count; }
    }

    private static string PREFIX = "item_";

    public void ChangeCount(int val)
    {
        _count += val;
        // Negative results clamp to zero: a count of 2 changed by -5 stores 0.
        if (_count < 0)
        {
            _count = 0;
        }
        Singletone<PlayerData>.Instance.DataLoader.SetInt(ItemKey, _count);
    }
    public Item(ST_Item itemId)
    {
        _Id = itemId;
        if (Singletone<PlayerData>.Instance.DataLoader.HasKey(ItemKey))
        {
            _count = Singletone<PlayerData>.Instance.DataLoader.GetInt(ItemKey);
        }
        else
        {
            _count = 0;
        }
    }
    private string ItemKey
    {
        get { return PREFIX + this._Id.ToString(); }
    }
}
