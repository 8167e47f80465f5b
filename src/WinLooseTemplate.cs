/// <summary>
/// Immutable pair of win and loss counts, set at construction and exposed through read-only
/// properties.
/// </summary>
public class WinLooseTemplate
{
   private int _Wins;
   private int _Looses;
    
   public WinLooseTemplate(int wins, int looses)
    {
        _Wins = wins;
        _Looses = looses;
    }

   public int Wins
   {
       get 
       {
          return _Wins;
       }
   }

   public int Looses
   {
       get
       {
           return _Looses;
       }
   }
}
