/*
 * Switches the garage TV between two objects, keeping one active. Any programme other than lottery
 * shows football.
 */
using UnityEngine;

public class GarageTVController : Singletone<GarageTVController>
{
    public GameObject Football;
    public GameObject Lottery;
	
    private TVProgramme Current;

    public void ShowProgramme(TVProgramme tv)
    {
        // Current starts at the enum default, so a first call with that value changes nothing.
        if (Current == tv)
            return;
        Current = tv;
        if (tv == TVProgramme.lottery)
        {
            ShowLottery();
        }
        else
        {
            ShowFootball();
        }
    }

    private void ShowLottery()
    {
        Football.SetActive(false);
        Lottery.SetActive(true);
    }

    private void ShowFootball()
    {
        Football.SetActive(true);
        Lottery.SetActive(false);
    }
}
