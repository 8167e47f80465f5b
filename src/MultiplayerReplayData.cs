/*
 * Ghost replay data that also carries a participant ID and the stake. The copying constructor
 * takes every ghost field and packs them with BuildPackage, which writes the ID and pot before the
 * base fields. DecomposePackage reads them back in the same order, so the two methods must change
 * together.
 */
using UnityEngine;

public class MultiplayerReplayData : GhostReplayData
{
    private int         _Pot                = 0;
    private string      _ParticipantID      = string.Empty;

    public MultiplayerReplayData(string pID, int pot, GhostReplayData ghostData)
    {
        _ParticipantID     = pID;
        _Pot               = pot;
        _BikeId            = ghostData.BikeId;
        _BikeLevel         = ghostData.BikeLevel;
        _Track             = ghostData.Track;
        _FinishTime        = ghostData.FinishTime;
        _ReplayData        = ghostData.RawData;
        _Customization     = ghostData.Customization;
        BuildPackage();
    }

    public MultiplayerReplayData(byte[] data) : base(data)
    {
    }

    public string ParticipantID
    {
        get
        {
            return _ParticipantID;
        }
    }

    public override void DecomposePackage()
	{
		_ParticipantID      = ReadValue<string>();
        _Pot                = ReadValue<int>();
        base.DecomposePackage();
	}

	public override void BuildPackage()
	{
		WriteValue(_ParticipantID);
        WriteValue(_Pot);
        base.BuildPackage();
	}

    public int Pot
    {
        get
        {
            return _Pot;
        }
    }
}
