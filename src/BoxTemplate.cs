/*
 * Holds one box's id, chance, level range and a map of item ids to their own chances. Values come
 * only from the constructor and AddItem, though Items hands out the live dictionary.
 */
using System.Collections.Generic;

public class BoxTemplate
{
    private int _levelFrom;
    public int LevelFrom
    {
        get { return _levelFrom; }
    }

    private int _levelTo;
    public int LevelTo
    {
        get { return _levelTo; }
    }
    
    private int _chance;
    public int Chance
    {
        get { return _chance; }
    }
    
    private string _id = string.Empty;
    public string Id
    {
        get { return _id; }
    }
    
    private Dictionary<string, int> _items = new Dictionary<string, int>();
    public Dictionary<string, int> Items
    {
        get { return _items; }
    }

    public BoxTemplate(string id,int chance, int levelFrom, int levelTo)
    {
        _id = id;
        _chance = chance;
        _levelFrom = levelFrom;
        _levelTo = levelTo;
    }

    public void AddItem(string id, int chance)
    {
        // Dictionary.Add throws if the same item id is added twice.
        _items.Add(id, chance);
    }
}
