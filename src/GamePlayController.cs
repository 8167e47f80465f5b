/*
 * Runs one race scene from setup to finish. Awake adds helper components, adjusts light shadows
 * from player settings, and then either opens the bike check screen (single race) or schedules the
 * track notice. Start sets gravity, reads the spawn point, removes any pre-placed player and
 * spawns a bike. Spawning is asynchronous: SpawnBike subscribes HandleActionBikeLoaded to
 * BikeFactory, which places the loaded bike and raises OnSpawnBike. Die plays slow motion and
 * schedules RestartLevel, which respawns at the position saved by RegisterNewCheckpoint and rolls
 * the timer and trick score back to that checkpoint. FinishRace records results and analytics per
 * mode and raises OnLevelFinishedAction.
 */
using System;
using System.Collections.Generic;
using EveryplayUtilLibrary;
using UnityEngine;

public class GamePlayController : Singletone<GamePlayController>
{
	public event Action OnDieAction;

	public event Action OnRestartAction;

	public event Action OnLevelStartedAction;

	public event Action OnLevelFinishedAction;

	public event Action OnSpawnBike;

	public event Action OnCheckpointReach;

	/// <summary>
	/// Every event starts with an empty delegate, so calls such as this.OnDieAction() need no null
	/// check even when nothing has subscribed.
	/// </summary>
	public GamePlayController()
	{
		this._SpawnPosition = new Vector3(0f, 0f, 0f);
		// Starts at -1 because SpawnBike increments the entry for the current checkpoint on every
		// spawn, including the first one. The initial spawn brings it to 0, and two later restarts
		// bring it to 2.
		this.RestartsByChekpoint = new List<int> { -1 };
		this._Stats = new ST_RaceStats();
		this.OnDieAction = delegate
		{
		};
		this.OnRestartAction = delegate
		{
		};
		this.OnLevelStartedAction = delegate
		{
		};
		this.OnLevelFinishedAction = delegate
		{
		};
		this.OnSpawnBike = delegate
		{
		};
		this.OnCheckpointReach = delegate
		{
		};
	}

	/// <summary>
	/// Must run before anything reads the race mode, because _netController is set only for
	/// multiplayer games and IsNetworkRace and IsSingleRace are both derived from it.
	/// </summary>
	private void InitAdditionalServices()
	{
		base.gameObject.AddComponent<GameUILoader>();
		base.gameObject.AddComponent<TrackMusicController>();
		base.gameObject.AddComponent<ParticleController>();
		this._BikeMovControl = base.gameObject.AddComponent<BikeMovementController>();
		if (Singletone<PlayerData>.Instance.MultiplayerGame)
		{
			this._netController = base.gameObject.AddComponent<MultiplayerGameController>();
		}
		base.gameObject.AddComponent<ST_GhostController>();
	}

	private void Awake()
	{
		Debug.Log("+++ GamePlayController");
		Adunion4Unity.Instance.HiddenLargeIcon();
		// Resets time scale because the scene can be loaded straight after a slow-motion death or
		// a paused popup.
		TimeManager.SetTimeScale(1f, true);
		this.InitAdditionalServices();
		Singletone<CustomizationController>.Instance.Init();
		this._player = UnityEngine.Object.FindObjectOfType<Player>();
		// Places a death mark far outside the track so DeathMark has a value before the first real
		// death.
		this.GenerateDeathMark(new Vector3(10000f, 10000f, 10000f));
		// Both handlers are removed again in OnDestroy.
		StoreUIController.ActionStoreHide += this.HandleActionStoreHide;
		StoreUIController.ActionStoreShow += this.HandleActionStoreShow;
		this.ApplaySettings();
		// This check depends on IsDailyMode and IsTutorialMode already holding their values and on
		// InitAdditionalServices having run above. The bike check controller is created only in
		// this branch, so StartRace hides it only for single races.
		if (this.IsSingleRace)
		{
			this._bikeCheckUIController = ResourcesManager.LoadObjectPrefab(GameConfig.BIKE_CHECK).GetComponent<BikeCheckUIController>();
			Singletone<BikeCheckUIController>.Instance.OnBikeCheckingFinished += this.BikeCheckingFinishedCallback;
			this.ShowBikeCheckUI();
		}
		else
		{
			// Invoked by method name with a 0.5 second delay.
			base.Invoke("ShowTrackInfo", 0.5f);
		}
	}

	private void Start()
	{
		ESoundManager.masterVolume = Singletone<PlayerData>.Instance.SoundVolume;
		// Physics states are registered before gravity is chosen.
		Singletone<LevelPhysicsController>.Instance.RegisterPhysicsStates();
		if (this.IsLowGravity)
		{
			Singletone<LevelPhysicsController>.Instance.SetGravity(GameConfig.LOW_GRAVITY);
		}
		else
		{
			Singletone<LevelPhysicsController>.Instance.SetGravity(GameConfig.NORMAL_GRAVITY);
		}
		if (NonMonoSingleton<TracksConfig>.Instance.CurrentTrack != null)
		{
			Singletone<PlayerData>.Instance.LastPlayedTrackId = NonMonoSingleton<TracksConfig>.Instance.CurrentTrack.Id;
		}
		// If no object named SpawnPoint exists, the spawn position stays at the origin set in the
		// constructor.
		this.SpawnPoiint = GameObject.Find("SpawnPoint");
		if (this.SpawnPoiint != null)
		{
			this._SpawnPosition = this.SpawnPoiint.transform.position;
		}
		// The player found in Awake is a scene placeholder and is replaced by the bike created in
		// SpawnBike.
		if (this._player != null)
		{
			UnityEngine.Object.Destroy(this._player.gameObject);
		}
		this.SpawnBike();
	}

	/// <summary>
	/// Lights without shadows are left alone. When shadows are enabled, Soft shadows drop to Hard
	/// and Hard stays Hard. When they are disabled, every shadowed light is switched to None.
	/// </summary>
	private void ApplaySettings()
	{
		Light[] lights = UnityEngine.Object.FindObjectsOfType<Light>();
		foreach (Light light in lights)
		{
			if (light.shadows != LightShadows.None)
			{
				if (Singletone<PlayerData>.Instance.GameShadowsState)
				{
					if (light.shadows == LightShadows.Soft)
					{
						light.shadows = LightShadows.Hard;
					}
				}
				else
				{
					light.shadows = LightShadows.None;
				}
			}
		}
	}

	/// <summary>
	/// Not shown in tutorial or daily mode. The track number is passed with a leading space as the
	/// last notification argument.
	/// </summary>
	private void ShowTrackInfo()
	{
		if (!this.IsTutorialMode && !this.IsDailyMode)
		{
			SingletonePrefab<TricksNotificationController>.Instance.ShowInfoNotification("start_track", TricksNotificationColor.Default, string.Empty, " " + NonMonoSingleton<TracksConfig>.Instance.CurrentTrack.TrackNumber.ToString());
		}
	}

	public void SetSettings(ST_TrackSettings settings)
	{
		this.TrackSettings = settings;
	}

	/// <summary>
	/// Each spawn counts as one more attempt for the current checkpoint segment and clears IsDead,
	/// which re-enables Die.
	/// </summary>
	public void SpawnBike()
	{
		this.RestartsByChekpoint[this.CheckPointCounter] = this.RestartsByChekpoint[this.CheckPointCounter] + 1;
		this.IsDead = false;
		string bikeId = string.Empty;
		// -1 is passed as the bike level unless daily mode supplies the challenge's level.
		int level = -1;
		if (this.IsDailyMode)
		{
			DailyChallengeTemplate currentDailyChallengeTpl = NonMonoSingleton<DailyChallengeConfig>.Instance.GetCurrentDailyChallengeTpl;
			bikeId = currentDailyChallengeTpl.Bike;
			level = currentDailyChallengeTpl.BikeLevel;
		}
		else
		{
			bikeId = Singletone<PlayerData>.Instance.CurrentBikeId;
		}
		// The handler is subscribed before CreateBike is called, so a load that completes during
		// the call still reaches it. The handler removes itself, so each spawn is handled once.
		BikeFactory.ActionBikeLoaded += this.HandleActionBikeLoaded;
		if (this.IsTutorialMode)
		{
			// The tutorial always uses its fixed bike at level 1 and ignores the player's or
			// challenge's bike.
			BikeFactory.CreateBike(GameConfig.TUTORIAL_BIKE_ID, BikeCreationMode.Gameplay, 1);
		}
		else
		{
			BikeFactory.CreateBike(bikeId, BikeCreationMode.Gameplay, level);
		}
	}

	/// <summary>
	/// One-shot handler: it shows the track notice once the bike check ends and then unsubscribes.
	/// </summary>
	private void BikeCheckingFinishedCallback()
	{
		this.ShowTrackInfo();
		Singletone<BikeCheckUIController>.Instance.OnBikeCheckingFinished -= this.BikeCheckingFinishedCallback;
	}

	private void HandleActionBikeLoaded(Player player)
	{
		BikeFactory.ActionBikeLoaded -= this.HandleActionBikeLoaded;
		this._player = player;
		// settings creates a default ST_TrackSettings object if SetSettings was never called.
		if (this.settings.UseTube)
		{
			// In tube mode the bike starts 0.4 units above the spawn point. The tube is parented
			// to the player so it follows the bike.
			this._player.transform.position = new Vector3(this._SpawnPosition.x, this._SpawnPosition.y + 0.4f, this._SpawnPosition.z);
			GameObject tube = ResourcesManager.LoadObjectPrefab("TrackTube");
			tube.GetComponent<Rigidbody>().mass = this.settings.TubeMass;
			tube.GetComponent<TrackTube>().SetMaterial(this.settings.TumeMaterial);
			tube.transform.position = this._player.transform.position;
			tube.transform.parent = this._player.transform;
		}
		else
		{
			this._player.transform.position = this._SpawnPosition;
		}
		TrickController.instance.InitBike(this._player.bike);
		Singletone<ParticleController>.Instance.CreateBikeParticles();
		// Rider now refers to the newly loaded player, so the helmet visual is reapplied whenever
		// that rider reports protection.
		if (this.Rider.IsHelmetProtected)
		{
			Singletone<CustomizationController>.Instance.SetBounsHelment(CurrentPlayer.rider.gameObject);
		}
		this.OnSpawnBike();
		SingletonePrefab<TricksNotificationController>.Instance.SetActiveUI(true);
		Camera.main.transform.position = this._player.transform.position;
		if (!this.IsDailyMode && !this.Rider.IsHelmetProtected)
		{
			Singletone<GameUIController>.Instance.ShowHelmetButton();
		}
		// On a respawn after the race has started, the helmet button is offered for only 3
		// seconds.
		if (this.IsRaceStarted)
		{
			base.Invoke("HideBonusHelm", 3f);
		}
	}

	private void HideBonusHelm()
	{
		Singletone<GameUIController>.Instance.HideHelmetButton();
	}

	private void ShowBikeCheckUI()
	{
		this._bikeCheckUIController.Show();
	}

	public void PlayClickSound()
	{
		ESoundManager.PlaySound(GameConfig.CLICK_SOUND);
	}

	/// <summary>
	/// Saves the timer and trick score first, so a later restart can roll back to this point.
	/// </summary>
	public void RegisterNewCheckpoint(Vector3 pos)
	{
		this.IsFirstCheckpointReached = true;
		RaceTimer.Instance.SaveCheckpointTime();
		TrickController.instance.SaveCheckpointScore();
		this.CheckPointCounter++;
		// Adding one entry per checkpoint keeps the list length at CheckPointCounter + 1, so the
		// index used in SpawnBike stays valid. After the first checkpoint the list holds two
		// entries and the counter is 1.
		this.RestartsByChekpoint.Add(0);
		this._SpawnPosition.x = pos.x;
		// Only x and y move to the checkpoint, with y raised by 0.85. z keeps its previous value.
		this._SpawnPosition.y = pos.y + 0.85f;
		this.OnCheckpointReach();
		ESoundManager.PlaySound(GameConfig.CHECKPOINT_SOUND);
	}

	/// <summary>
	/// Reloads the whole track instead of respawning. A network race uses up one multiplayer
	/// effort; with none left it shows a popup and the scene stays loaded.
	/// </summary>
	public void RestartLevelGlobal()
	{
		TimeManager.SetTimeScale(1f, true);
		if (this.IsNetworkRace)
		{
			if (Singletone<PlayerData>.Instance.CurrentMultiplayerEfforts > 0)
			{
				Singletone<PlayerData>.Instance.CurrentMultiplayerEfforts--;
				Singletone<PlayerData>.Instance.MultiplayerGame = true;
				LevelLoader.instance.LoadTrack(NonMonoSingleton<TracksConfig>.Instance.CurrentTrack);
			}
			else
			{
				Singletone<PopUpController>.Instance.ShowPopUp(PopUp.multiplayer_none_eff, null);
			}
		}
		else
		{
			ST_AnalyticManager.SendEvent("Track " + NonMonoSingleton<TracksConfig>.Instance.CurrentTrack.TrackNumber, "Restart", RaceTimer.Instance.GetCurrentTimeForAnailitics());
			Dictionary<string, object> data = new Dictionary<string, object>
			{
				{
					"Number",
					NonMonoSingleton<TracksConfig>.Instance.CurrentTrack.TrackNumber
				},
				{
					"Checkpoint",
					this.CheckPointCounter
				},
				{
					"Bike",
					Singletone<PlayerData>.Instance.CurrentBikeId
				},
				{
					"BikeUpgrade",
					Singletone<PlayerData>.Instance.GetBikeLevel(Singletone<PlayerData>.Instance.CurrentBikeId)
				}
			};
			ST_AnalyticManager.SendEvent(EventName.TrackRestart, data);
			LevelLoader.instance.LoadTrack(NonMonoSingleton<TracksConfig>.Instance.CurrentTrack);
		}
	}

	/// <summary>
	/// Skipped once the race has finished. WasQuickRestart cancels exactly one call, such as the
	/// one Die schedules, and the flag is cleared when that happens.
	/// </summary>
	public void RestartLevel()
	{
		if (this._IsRaceFinished)
		{
			return;
		}
		if (this.WasQuickRestart)
		{
			this.WasQuickRestart = false;
			return;
		}
		TimeManager.SetTimeScale(1f, true);
		// The old player is destroyed before SpawnBike starts loading the replacement.
		UnityEngine.Object.Destroy(this._player.gameObject);
		this._RestartsQuantity++;
		this.SpawnBike();
		// Restarts count toward race stats only after the first checkpoint and only in single or
		// network races.
		if (this.IsFirstCheckpointReached && (this.IsSingleRace || this.IsNetworkRace))
		{
			this._Stats.RegisterRestart();
		}
		RaceTimer.Instance.BackToLastCheckpointTime(0);
		TrickController.instance.BackToLastCheckpointScore();
		this.OnRestartAction();
	}

	/// <summary>
	/// Daily and tutorial modes send only their own start events. Single and network races also
	/// play the start sound, send track analytics and start replay recording.
	/// </summary>
	public void StartRace()
	{
		if (this.IsDailyMode)
		{
			ST_AnalyticManager.SendEvent("DailyChallengeStart", "Progress " + Singletone<PlayerData>.Instance.DailyChallengeProgress.ToString(), "Session " + Singletone<PlayerData>.Instance.SessionCounter.ToString());
			Dictionary<string, object> data = new Dictionary<string, object>
			{
				{
					"Number",
					Singletone<PlayerData>.Instance.DailyChallengeProgress
				}
			};
			ST_AnalyticManager.SendEvent(EventName.DailyChalangeStart, data);
		}
		if (this.IsTutorialMode)
		{
			ST_AnalyticManager.SendEvent(EventName.TutorialStart);
		}
		if (this.IsSingleRace || this.IsNetworkRace)
		{
			ESoundManager.PlaySound(GameConfig.RACE_START_SOUND);
			if (this.IsSingleRace)
			{
				this._bikeCheckUIController.Hide();
			}
			SingletonePrefab<TricksNotificationController>.Instance.ShowInfoNotification("go", TricksNotificationColor.Green, string.Empty, string.Empty);
			int trackNumber = NonMonoSingleton<TracksConfig>.Instance.CurrentTrack.TrackNumber;
			ST_AnalyticManager.SendEvent("Track " + trackNumber, "Start", Singletone<PlayerData>.Instance.CurrentBikeId + "_" + Singletone<PlayerData>.Instance.GetBikeLevel(Singletone<PlayerData>.Instance.CurrentBikeId));
			ST_AnalyticManager.SendEvent("Track " + trackNumber, "Session", Singletone<PlayerData>.Instance.SessionCounter.ToString());
			Dictionary<string, object> data = new Dictionary<string, object>
			{
				{
					"Number",
					trackNumber
				},
				{
					"Bike",
					Singletone<PlayerData>.Instance.CurrentBikeId
				},
				{
					"BikeUpgrade",
					Singletone<PlayerData>.Instance.GetBikeLevel(Singletone<PlayerData>.Instance.CurrentBikeId)
				}
			};
			ST_AnalyticManager.SendEvent(EventName.TrackStart, data);
			Singletone<ST_ReplayController>.Instance.StartRecording();
		}
		Singletone<GameUIController>.Instance.StartRace();
		this.OnLevelStartedAction();
	}

	/// <summary>
	/// Entry i holds the restarts made before reaching checkpoint i, and entry 0 covers the segment
	/// from the start. Entries of zero are not sent.
	/// </summary>
	private void SendCheckpointEvents()
	{
		int trackNumber = NonMonoSingleton<TracksConfig>.Instance.CurrentTrack.TrackNumber;
		int checkpointIndex = 0;
		foreach (int restarts in this.RestartsByChekpoint)
		{
			if (restarts > 0)
			{
				ST_AnalyticManager.SendEvent("Track " + trackNumber, "Checkpoint " + checkpointIndex.ToString(), restarts.ToString());
			}
			checkpointIndex++;
		}
	}

	/// <summary>
	/// Skipped when an offer was shown. A single race loads an ad on session race 1 and every
	/// fourth race after that (1, 4, 8, ...). A network race loads one on race 1 and on even races,
	/// except during the multiplayer tutorial.
	/// </summary>
	private void ShowIntersticial()
	{
		Debug.Log("+++ ShowIntersticial");
		if (OffersController.WasOffer)
		{
			return;
		}
		if (Singletone<PlayerData>.Instance.IsIntersticialsEnabled)
		{
			// FinishRace increments this counter before calling here, so the first finished race
			// in a session reads as 1.
			int currentSessionRaces = Singletone<PlayerData>.Instance.CurrentSessionRaces;
			if (this.IsSingleRace && (currentSessionRaces == 1 || currentSessionRaces % 4 == 0))
			{
				SA_Singleton<ST_OguryController>.instance.LoadOguryAd();
			}
			if (this.IsNetworkRace && !MultiplayerTutorialController.IsTutorInProgress() && (currentSessionRaces == 1 || currentSessionRaces % 2 == 0))
			{
				SA_Singleton<ST_OguryController>.instance.LoadOguryAd();
			}
			if (this.IsDailyMode)
			{
				SA_Singleton<ST_OguryController>.instance.LoadOguryAd();
			}
		}
	}

	public void SentMoneyStateAnalytic()
	{
		// Sends the money snapshot only on tracks whose number is a multiple of 10, for example 10
		// or 20 but not 15.
		if (NonMonoSingleton<TracksConfig>.Instance.CurrentTrack.TrackNumber % 10 == 0)
		{
			Dictionary<string, object> data = new Dictionary<string, object>
			{
				{
					"Number",
					NonMonoSingleton<TracksConfig>.Instance.CurrentTrack.TrackNumber
				},
				{
					"Earned",
					Singletone<MoneyController>.Instance.TotalEarnedMoney
				},
				{
					"Current",
					Singletone<MoneyController>.Instance.CurrentMoneyQuantity
				},
				{
					"Spent",
					Singletone<MoneyController>.Instance.TotalSpentMoney
				}
			};
			ST_AnalyticManager.SendEvent(EventName.MoneyState, data);
		}
	}

	/// <summary>
	/// A tutorial finish sends its event and ends here: no replay stop, no finish flag and no
	/// finish event.
	/// </summary>
	public void FinishRace()
	{
		if (this.IsTutorialMode)
		{
			ST_AnalyticManager.SendEvent(EventName.TutorialFinish);
			return;
		}
		// Metadata is attached before recording stops.
		Singletone<ST_ReplayController>.Instance.SetMetadata(this.SetEveryplayMetadata());
		Singletone<ST_ReplayController>.Instance.StopRecording();
		// Daily mode marks the race finished and raises the finish event, but skips session
		// counting, checkpoint analytics, offers and ads.
		if (this.IsDailyMode)
		{
			this._IsRaceFinished = true;
			Singletone<GameUIController>.Instance.FinishRace();
			ESoundManager.PlaySound(this.FinishRaceSound);
			this.OnLevelFinishedAction();
			return;
		}
		this.SendCheckpointEvents();
		// Non-daily finishes freeze trick detection and set _IsRaceFinished, which makes any
		// pending RestartLevel return without doing anything.
		Singletone<PlayerData>.Instance.CurrentSessionRaces++;
		TimeManager.SetTimeScale(1f, true);
		TrickController.instance.CheckForTricks = false;
		this._IsRaceFinished = true;
		ESoundManager.PlaySound(this.FinishRaceSound);
		if (!this.IsNetworkRace)
		{
			// Stats must be calculated before the TrackEnd event below reads EarnedStars.
			this.Stats.CalculateFinishRaceStats();
			Singletone<GameUIController>.Instance.FinishRace();
			TrickController.instance.SendTricksInfo();
			Dictionary<string, object> data = new Dictionary<string, object>
			{
				{
					"Number",
					NonMonoSingleton<TracksConfig>.Instance.CurrentTrack.TrackNumber
				},
				{
					"Bike",
					Singletone<PlayerData>.Instance.CurrentBikeId
				},
				{
					"BikeUpgrade",
					Singletone<PlayerData>.Instance.GetBikeLevel(Singletone<PlayerData>.Instance.CurrentBikeId)
				},
				{
					"Stars",
					Stats.EarnedStars
				},
				{
					"Time",
					RaceTimer.Instance.GetCurrnetTimeInSeconds()
				}
			};
			ST_AnalyticManager.SendEvent(EventName.TrackEnd, data);
			if (this.IsSingleRace)
			{
				// Finishing a single race opens the next track by moving it from Closed to Played,
				// unless this is the last level. A track in any other state is left as it is.
				if (!NonMonoSingleton<TracksConfig>.Instance.CurrentTrack.IsLastLevel && NonMonoSingleton<TracksConfig>.Instance.NextTrack.State == TrackState.Closed)
				{
					NonMonoSingleton<TracksConfig>.Instance.NextTrack.State = TrackState.Played;
				}
				Singletone<ST_GameServiceManager>.Instance.SubmitResult(NonMonoSingleton<TracksConfig>.Instance.CurrentTrack, RaceTimer.Instance.GetCurrentGlobalTimeInMilliSec());
			}
		}
		OffersController.CheckForOffer();
		this.ShowIntersticial();
		this.OnLevelFinishedAction();
	}

	private void PlayHelmentAnim()
	{
		BonusHelmet bonusHelmet = this.Rider.GetComponentInChildren<BonusHelmet>();
		if (bonusHelmet != null)
		{
			bonusHelmet.PlayHelmentAnim();
		}
	}

	/// <summary>
	/// Daily mode reports the loaded scene name and no stars. Other modes report the track name and
	/// earned stars.
	/// </summary>
	private Dictionary<string, object> SetEveryplayMetadata()
	{
		Dictionary<string, object> metadata = new Dictionary<string, object>();
		metadata.Add("gamename", "Stickman Trials");
		if (!this.IsDailyMode)
		{
			metadata.Add("level_name", NonMonoSingleton<TracksConfig>.Instance.CurrentTrack.Name);
			metadata.Add("stars", this.Stats.EarnedStars);
		}
		else
		{
			metadata.Add("level_name", Application.loadedLevelName);
		}
		return metadata;
	}

	private void DisableHelmetProtection()
	{
		this.Rider.IsHelmetProtected = false;
	}

	/// <summary>
	/// Rider bodies keep only a frozen z, so the ragdoll falls within the track plane. Bike bodies
	/// lose all constraints and tumble freely.
	/// </summary>
	private void PrepareStickmanToDie()
	{
		this._player.rider.FallDown();
		DeadCollider[] deadColliders = this._player.bike.GetComponentsInChildren<DeadCollider>();
		foreach (DeadCollider deadCollider in deadColliders)
		{
			deadCollider.ActivateDeadCollider();
		}
		Rigidbody[] riderBodies = this.Rider.GetComponentsInChildren<Rigidbody>();
		foreach (Rigidbody riderBody in riderBodies)
		{
			riderBody.constraints = RigidbodyConstraints.FreezePositionZ;
		}
		Rigidbody[] bikeBodies = this.Bike.GetComponentsInChildren<Rigidbody>();
		foreach (Rigidbody bikeBody in bikeBodies)
		{
			bikeBody.constraints = RigidbodyConstraints.None;
		}
	}

	/// <summary>
	/// IsDead blocks repeated deaths until SpawnBike clears it. A protected rider survives any hit
	/// that is not irreversible. Protection is removed one second later, so further hits within
	/// that second are also absorbed.
	/// </summary>
	public void Die(bool irreversibleDeath = false)
	{
		if (!this.IsDead)
		{
			if (this.Rider.IsHelmetProtected && !irreversibleDeath)
			{
				this.PlayHelmentAnim();
				base.Invoke("DisableHelmetProtection", 1f);
				return;
			}
			this.IsDead = true;
			if (!this.IsTutorialMode && !this.IsDailyMode)
			{
				// The mark is placed one unit further along z than the bike, and only outside
				// tutorial and daily modes.
				Vector3 point = this._player.bike.transform.position;
				point.z += 1f;
				this.GenerateDeathMark(point);
				Singletone<TrackBarUI>.Instance.SetDeathPoint();
			}
			this.PrepareStickmanToDie();
			ESoundManager.PlaySound(GameConfig.DIE_SLOW_MOTION_SOUND);
			// The death plays in slow motion at 0.3, and the respawn comes through RestartLevel
			// two seconds later.
			TimeManager.SetTimeScale(0.3f, true);
			base.Invoke("RestartLevel", 2f);
			this._DieQuantity++;
			// On every tenth death (10, 20, ...) a player who owns no helmets is paused and
			// offered one. hideShop is subscribed so that closing the store resumes play.
			if (this._DieQuantity % 10 == 0 && Singletone<InventoryController>.Instance.GetItemQuantity(ST_Item.Helmet) < 1)
			{
				StoreUIController.ActionStoreHide += this.hideShop;
				TimeManager.SetTimeScale(0f, false);
				Singletone<PopUpController>.Instance.ShowPopUp(PopUp.buy_helm_after_10_deaths, this.buyHelmet);
			}
			this.OnDieAction();
			if (this.IsDailyMode)
			{
				Dictionary<string, object> data = new Dictionary<string, object>
				{
					{
						"Number",
						Singletone<PlayerData>.Instance.DailyChallengeProgress
					}
				};
				ST_AnalyticManager.SendEvent(EventName.DailyChalangeCrash, data);
			}
			if (this.IsSingleRace)
			{
				Dictionary<string, object> data = new Dictionary<string, object>
				{
					{
						"Number",
						NonMonoSingleton<TracksConfig>.Instance.CurrentTrack.TrackNumber
					},
					{
						"Checkpoint",
						this.CheckPointCounter
					},
					{
						"Bike",
						Singletone<PlayerData>.Instance.CurrentBikeId
					},
					{
						"BikeUpgrade",
						Singletone<PlayerData>.Instance.GetBikeLevel(Singletone<PlayerData>.Instance.CurrentBikeId)
					}
				};
				ST_AnalyticManager.SendEvent(EventName.TrackCrash, data);
			}
		}
	}

	/// <summary>
	/// Index 1 opens the helmet store. Any other answer drops the store hook and resumes at 0.5,
	/// back into the death slow motion.
	/// </summary>
	private void buyHelmet(int index)
	{
		if (index == 1)
		{
			SingletonePrefab<StoreUIController>.Instance.ShowStore(StoreSections.helmets);
			Dictionary<string, object> data = new Dictionary<string, object>
			{
				{
					"Reason",
					"click"
				}
			};
			ST_AnalyticManager.SendEvent(EventName.StoreOpen, data);
		}
		else
		{
			StoreUIController.ActionStoreHide -= this.hideShop;
			TimeManager.SetTimeScale(0.5f, false);
		}
	}

	/// <summary>
	/// Multicast delegates run in the order they were added. HandleActionStoreHide was added in
	/// Awake and this handler after it, so this handler's 0.5 overrides the 1 set there. The
	/// handler then removes itself.
	/// </summary>
	private void hideShop()
	{
		StoreUIController.ActionStoreHide -= this.hideShop;
		TimeManager.SetTimeScale(0.5f, false);
	}

	/// <summary>
	/// Lazily created, so the tube code in HandleActionBikeLoaded always has settings to read.
	/// </summary>
	private ST_TrackSettings settings
	{
		get
		{
			if (this.TrackSettings == null)
			{
				GameObject settingsObject = new GameObject("ST_TrackSettings");
				this.TrackSettings = settingsObject.AddComponent<ST_TrackSettings>();
			}
			return this.TrackSettings;
		}
	}

	public int DieQuantity
	{
		get
		{
			return this._DieQuantity;
		}
	}

	public Vector3 SpawnPosition
	{
		get
		{
			return this._SpawnPosition;
		}
	}

	public BikeControl Bike
	{
		get
		{
			return this._player.bike;
		}
	}

	public MultiplayerGameController MultiplayerController
	{
		get
		{
			return this._netController;
		}
	}

	public bool IsNetworkRace
	{
		get
		{
			return this._netController != null;
		}
	}

	/// <summary>
	/// A race counts as single only when it is not tutorial, daily or network. Network mode depends
	/// on whether Awake added a multiplayer controller.
	/// </summary>
	public bool IsSingleRace
	{
		get
		{
			return !this.IsTutorialMode && !this.IsDailyMode && !this.IsNetworkRace;
		}
	}

	public Rider Rider
	{
		get
		{
			return this._player.rider;
		}
	}

	public Player CurrentPlayer
	{
		get
		{
			return this._player;
		}
	}

	public bool IsRaceFinished
	{
		get
		{
			return this._IsRaceFinished;
		}
	}

	public bool IsRaceStarted
	{
		get
		{
			return this._IsRaceStarted;
		}
		set
		{
			this._IsRaceStarted = value;
		}
	}

	public int RestartsQuantity
	{
		get
		{
			return this._RestartsQuantity;
		}
	}

	/// <summary>
	/// True when the loaded scene's name matches the configured test drive track name.
	/// </summary>
	public bool IsTestDrive
	{
		get
		{
			return Application.loadedLevelName.Equals(GameConfig.TEST_DRIVE_TRACK_NAME);
		}
	}

	public ST_RaceStats Stats
	{
		get
		{
			return this._Stats;
		}
	}

	public BikeMovementController BikeMovControl
	{
		get
		{
			return this._BikeMovControl;
		}
	}

	/// <summary>
	/// Does nothing while a helmet is active. With no helmets in the inventory, it pauses the game
	/// and shows a popup. Otherwise it uses one helmet, shows it and hides the button.
	/// </summary>
	public void OnUseHelmet()
	{
		if (this.Rider.IsHelmetProtected)
		{
			return;
		}
		int itemQuantity = Singletone<InventoryController>.Instance.GetItemQuantity(ST_Item.Helmet);
		if (itemQuantity <= 0)
		{
			TimeManager.SetTimeScale(0f, false);
			Singletone<PopUpController>.Instance.ShowPopUp(PopUp.helm_empty, this.HelmetPopUpClosed);
			return;
		}
		ESoundManager.PlaySound(GameConfig.HELMET_ON_SOUND);
		SingletonePrefab<TricksNotificationController>.Instance.ShowInfoNotification("bonus_helmet", TricksNotificationColor.Green, string.Empty, string.Empty);
		Singletone<InventoryController>.Instance.RemoveItemQuantity(ST_Item.Helmet, 1);
		Singletone<CustomizationController>.Instance.SetBounsHelment(CurrentPlayer.rider.gameObject);
		Singletone<GameUIController>.Instance.HideHelmetButton();
		this.Rider.IsHelmetProtected = true;
	}

	/// <summary>
	/// -1 opens the helmet store. Any other answer hides the button and resumes at normal speed.
	/// </summary>
	private void HelmetPopUpClosed(int index)
	{
		if (index == -1)
		{
			SingletonePrefab<StoreUIController>.Instance.ShowStore(StoreSections.helmets);
			Dictionary<string, object> data = new Dictionary<string, object>
			{
				{
					"Reason",
					"click"
				}
			};
			ST_AnalyticManager.SendEvent(EventName.StoreOpen, data);
		}
		else
		{
			Singletone<GameUIController>.Instance.HideHelmetButton();
			TimeManager.SetTimeScale(1f, false);
		}
	}

	private void HandleActionStoreShow()
	{
		Singletone<GameUIController>.Instance.ShowBlur();
		Singletone<GameUIController>.Instance.HideUI();
	}

	/// <summary>
	/// Resets time scale to 1 when the store closes, unless hideShop runs after it.
	/// </summary>
	private void HandleActionStoreHide()
	{
		Singletone<GameUIController>.Instance.HideBlur();
		Singletone<GameUIController>.Instance.ShowUI();
		TimeManager.SetTimeScale(1f, false);
	}

	/// <summary>
	/// Both helpers look up the animation state named after the object, which is the clip name only
	/// if the two match. Forward rewinds to the start at speed 1; backward starts at the end at
	/// speed -1.
	/// </summary>
	private void PlayAnimationForward(GameObject animatedObject)
	{
		animatedObject.animation[animatedObject.animation.name].normalizedTime = 0f;
		animatedObject.animation[animatedObject.animation.name].speed = 1f;
		animatedObject.animation.Play();
	}

	private void PlayAnimationBackward(GameObject animatedObject)
	{
		animatedObject.animation[animatedObject.animation.name].normalizedTime = 1f;
		animatedObject.animation[animatedObject.animation.name].speed = -1f;
		animatedObject.animation.Play();
	}

	/// <summary>
	/// Each call loads the DeathMark prefab and moves it to the given point, replacing the
	/// reference held in DeathMark.
	/// </summary>
	private void GenerateDeathMark(Vector3 point)
	{
		this.DeathMark = ResourcesManager.LoadObjectPrefab("DeathMark");
		this.DeathMark.transform.position = point;
	}

	/// <summary>
	/// The handlers are attached to static events, which would otherwise keep calling this
	/// controller after it is destroyed.
	/// </summary>
	private void OnDestroy()
	{
		BikeFactory.ActionBikeLoaded -= this.HandleActionBikeLoaded;
		StoreUIController.ActionStoreHide -= this.HandleActionStoreHide;
		StoreUIController.ActionStoreShow -= this.HandleActionStoreShow;
		StoreUIController.ActionStoreHide -= this.hideShop;
	}

	public bool IsDailyMode;

	public bool IsTutorialMode;

	/// <summary>
	/// Set by Die and cleared by SpawnBike. While true, further Die calls are ignored.
	/// </summary>
	public bool IsDead;

	public bool IsLowGravity;

	private Player _player;

	private GameObject SpawnPoiint;

	private Vector3 _SpawnPosition;

	public AudioClip FinishRaceSound;

	private EPooledSound music;

	private int _RestartsQuantity;

	private int _DieQuantity;

	public bool InputDisabled;

	/// <summary>
	/// Index of the last checkpoint reached, 0 before any. It also indexes RestartsByChekpoint.
	/// </summary>
	public int CheckPointCounter;

	/// <summary>
	/// One spawn counter per checkpoint segment. It is read by SendCheckpointEvents when the race
	/// finishes.
	/// </summary>
	private List<int> RestartsByChekpoint;

	private bool _IsRaceFinished;

	private bool _IsRaceStarted;

	private MultiplayerGameController _netController;

	/// <summary>
	/// Gates the restart stats in RestartLevel until the first checkpoint is reached.
	/// </summary>
	private bool IsFirstCheckpointReached;

	private GameObject DeathMark;

	private ST_TrackSettings TrackSettings;

	private ST_RaceStats _Stats;

	/// <summary>
	/// When set, the next RestartLevel call is skipped and the flag is cleared.
	/// </summary>
	public bool WasQuickRestart;

	private BikeMovementController _BikeMovControl;

	private BikeCheckUIController _bikeCheckUIController;
}
