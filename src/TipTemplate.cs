/// <summary>
/// Holds a tip id, which LocalizedTip also uses as the localization key.
/// </summary>
public class TipTemplate
{
    private string _Id;
    public string Id
    {
        get { return _Id; }
    }

    public string LocalizedTip
    {
        get { return SA_Singleton<LocalizationController>.instance.GetLocalizedString(_Id); }
    }

    public TipTemplate(string id)
    {
        this._Id = id;
    }
}
