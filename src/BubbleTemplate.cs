/// <summary>
/// Plain pair of a bubble id and its text.
/// </summary>
public class BubbleTemplate
{
    public BubbleTemplate() { }
    public string ID;
    public string Text;

}
