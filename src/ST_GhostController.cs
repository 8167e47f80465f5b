/*
 * Records the player's run as a ghost replay and spawns a ghost from an earlier replay. A
 * coroutine samples the player every 0.5 s into a temporary list. Checkpoints commit that list to
 * NewGhostData, and a restart throws it away. At finish, the replay is completed, announced and
 * saved locally when the track has no ghost yet or a new record was set. On the first bike spawn,
 * a replay is picked (network tutorial, online competitor or saved local run), and BikeFactory is
 * asked for a ghost bike, which is then dressed, fed the samples and announced.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ST_GhostController : MonoBehaviour
{
    /// <summary>
    /// Both events start as empty delegates, so they can be raised without a null check.
    /// </summary>
    public static event Action<GhostPlayer>	    GhostCreated = delegate {};
    public static event Action<GhostReplayData>	GhostInfoThoroughlyFull = delegate {};


    /// <summary>
    /// Holds only samples taken since the last checkpoint that are not yet committed.
    /// </summary>
    private List<GhostDataBundle>               TemporaryBundleList = new List<GhostDataBundle>();
    private Player                              CurrentPlayer;
    private GhostPlayer			                CurrentGhostPlayer;
	private TrackTemplate		                CurrentTrack;
	private GhostReplayData		                NewGhostData;
	/// <summary>
	/// LoadedGhostData is the replay being shown; NewGhostData is the run being recorded.
	/// </summary>
	private GhostReplayData		                LoadedGhostData;
	private IEnumerator			                RecordDataBundleCoroutine; //запись данных каждые пол.с
	/// <summary>
	/// Makes sure only one ghost is created, even though the bike spawns again on every restart.
	/// </summary>
	private bool				                IsGhostExist = false;





	void Awake()
	{
        // In daily or tutorial mode the component removes itself before subscribing to anything,
        // so no recording or ghost happens.
        if (Singletone<GamePlayController>.Instance.IsDailyMode || Singletone<GamePlayController>.Instance.IsTutorialMode)
        {
            DestroyImmediate(GetComponent<ST_GhostController>());
            return;
        }

		CurrentTrack = NonMonoSingleton<TracksConfig>.Instance.CurrentTrack;
		// The coroutine object is created once here and reused by StartCoroutine and
		// StopCoroutine.
		RecordDataBundleCoroutine = RecordingDataBundle (0.5F);


        Singletone<GamePlayController>.Instance.OnLevelStartedAction += HandleOnLevelStartedAction;
        Singletone<GamePlayController>.Instance.OnLevelFinishedAction += HandleOnLevelFinishedAction;
        Singletone<GamePlayController>.Instance.OnRestartAction += HandleOnRestartActionAction;
        Singletone<GamePlayController>.Instance.OnCheckpointReach += ConfirmTemporaryDataBundle;
        Singletone<GamePlayController>.Instance.OnSpawnBike += HandleOnSpawnBike;
        BikeFactory.ActionGhostBikeLoaded += HandleActionGhostBikeLoaded;
    }





	/// <summary>
	/// Relies on CreateGhostPlayer having set LoadedGhostData before the ghost bike arrives.
	/// </summary>
	void HandleActionGhostBikeLoaded(GhostPlayer ghostPlayer)
	{
		try
		{
			CurrentGhostPlayer = ghostPlayer;
			Singletone<CustomizationController>.Instance.CustomizeRider
				(CurrentGhostPlayer.gameObject, LoadedGhostData.CustomizationTemplates);

			CurrentGhostPlayer.SetDataList (LoadedGhostData.RawData);



			// In a network race the ghost keeps its look and gets a following photo. Otherwise it
			// takes the Ghost material.
			if (Singletone<GamePlayController>.Instance.IsNetworkRace) 
			{
				MultiplayerPlayerPhoto photo = ResourcesManager.LoadMultiplayerPlayerPhoto ();
				photo.SetFollowedTransform (CurrentGhostPlayer.gameObject);

				//если это не обучалка мультиплеера - подставь фотку оппонента
				if (!MultiplayerTutorialController.IsTutorInProgress ()) 
				{
					// The competitor photo is only set when there is a current competitor.
					var opponent = Singletone<GamePlayController>.Instance.MultiplayerController.CurrentMatch.Competitor; 
					if (opponent != null)
					{
						photo.SetPlayer (opponent);
					}
				}
			} 
			else 
            {
				CurrentGhostPlayer.ApplayAppearance(BikeAppearance.Ghost);
			}
			GhostCreated (CurrentGhostPlayer);

		}catch(Exception e)
		{
			// Any failure is only logged by message. GhostCreated is then not raised, and the
			// ghost may be left half set up.
			Debug.LogError ("HandleActionGhostBikeLoaded - " + e.Message);
		}
	}


	#region EventHandlers



    


	void HandleOnLevelStartedAction() //Заполняет данные нового привидения и запускает корутину RecordingDataBundle
	{
        // Unsubscribes itself, so recording setup runs once even across restarts.
        Singletone<GamePlayController>.Instance.OnLevelStartedAction -= HandleOnLevelStartedAction;

		NewGhostData				= new GhostReplayData ();

        string playerBikeId = Singletone<PlayerData>.Instance.CurrentBikeId;
        NewGhostData.SetBikeID(playerBikeId);
        NewGhostData.SetBikeLevel (NonMonoSingleton<BikesConfig>.Instance.GetBikeTemplate(playerBikeId).CurrentLevel);

		NewGhostData.SetTrack (CurrentTrack.Id);
		// Relies on HandleOnSpawnBike having set CurrentPlayer before the level starts.
		NewGhostData.SetCustomizationInfo (CurrentPlayer.CurrentCustomization);
		StartCoroutine (RecordDataBundleCoroutine);
	}

	void HandleOnLevelFinishedAction() //Завершает корутину, автоматически подтверждает последние данные и при необходимости запускает NewGhostData.SaveLocalRecord()
	{
		// All subscriptions are dropped at finish, so later checkpoints, restarts or spawns don't
		// touch the finished replay.
		Singletone<GamePlayController>.Instance.OnLevelFinishedAction -= HandleOnLevelFinishedAction;
		Singletone<GamePlayController>.Instance.OnRestartAction -= HandleOnRestartActionAction;
        Singletone<GamePlayController>.Instance.OnSpawnBike -= HandleOnSpawnBike;
        Singletone<GamePlayController>.Instance.OnCheckpointReach -= ConfirmTemporaryDataBundle;
        BikeFactory.ActionGhostBikeLoaded -= HandleActionGhostBikeLoaded;

		// Recording stops before the final commit, so no sample is added after it.
		StopCoroutine (RecordDataBundleCoroutine);
		ConfirmTemporaryDataBundle ();
		NewGhostData.SetFinishTime (RaceTimer.Instance.GetCurrentGlobalTime());
		GhostInfoThoroughlyFull(NewGhostData);

		// Saves when the track has no stored ghost yet or this run set a new record.
		if (!Singletone<PlayerData>.Instance.HasGhostData ( CurrentTrack ) || WasNewRecord ()) 
		{
			NewGhostData.SaveLocalRecord ();
		}
	}

	void HandleOnRestartActionAction() 
	{
		// Drops the samples since the last checkpoint. Recording keeps going, so the replay holds
		// the committed checkpoint data followed by the run after the restart.
		TemporaryBundleList.Clear ();
	}



	bool WasNewRecord()
	{
		return  Singletone<GamePlayController>.Instance.Stats.IsNewRecord;
	}



    void HandleOnSpawnBike()
    {
        // Updated on every spawn, so after a respawn the recorder samples the new bike.
        CurrentPlayer                           = Singletone<GamePlayController>.Instance.CurrentPlayer;

        if (!IsGhostExist)
        {
            IsGhostExist = true;
            CreateGhostPlayer();
        }
    }
	#endregion

	void CreateGhostPlayer ()
	{
		// The replay source is chosen in this order: the bundled tutorial text in a network
		// tutorial, the competitor's replay in another network race, or the saved run for this
		// track.
		if (Singletone<GamePlayController>.Instance.IsNetworkRace) 
		{
			if (MultiplayerTutorialController.IsTutorInProgress()) 
			{
				LoadedGhostData				= new GhostReplayData (ResourcesManager.LoadText ("MultiplayerTutorial").bytes);
			} 
			else 
			{
				LoadedGhostData				= Singletone<GamePlayController>.Instance.MultiplayerController.CompetitorReplay;
			}
		} 
		else 
		{
			if (Singletone<PlayerData>.Instance.HasGhostData (CurrentTrack)) 
			{
				LoadedGhostData			   = GhostReplayData.GetGhostDataOnTrack (CurrentTrack);
			}
		}
		// With no replay found, no ghost bike is requested.
		if (LoadedGhostData != null) 
		{
			BikeFactory.CreateBike (LoadedGhostData.BikeId, BikeCreationMode.Ghost, LoadedGhostData.BikeLevel);
		}
	}



	void ConfirmTemporaryDataBundle ()
	{
		// Commits the pending samples to the replay and empties the list, ready for the next
		// section.
		NewGhostData.AddDataBundle (TemporaryBundleList);
		TemporaryBundleList.Clear ();
	}



	IEnumerator RecordingDataBundle(float timeToWait)
	{
		while (true)
        {
            // Each sample is taken from CurrentPlayer and stamped with the race timer's global
            // time, which is the time GhostPlayer later interpolates against.
            TemporaryBundleList.Add (new GhostDataBundle (CurrentPlayer, RaceTimer.Instance.GetCurrentGlobalTime ()));
            yield return new WaitForSeconds (timeToWait);
		}
	}





}
