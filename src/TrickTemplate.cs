/// <summary>
/// Plain data for one trick: id, display name and point value.
/// </summary>
public class TrickTemplate
{
    public string ID;
    public string Name;

    public int Points;


    public TrickTemplate()
    { 
    
    }
}
