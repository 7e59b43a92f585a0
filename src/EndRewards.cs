/*
 * Grants end-of-level coin rewards and shows medals by comparing a finished run's score and time
 * against per-level thresholds set in the Inspector. UnlockRewards picks a threshold set from the
 * build index of the loaded scene, then runs six independent checks: three on score and three on
 * time. Each check that passes gives coins through the Soomla store inventory and switches the
 * visible medal. If the local Social user is authenticated, it also increments a Google Play Games
 * event.
 */
using UnityEngine;

public class EndRewards : MonoBehaviour {

	/// <summary>
	/// Event identifiers passed to Google Play Games; ScoreEventId is incremented once per passed
	/// score check and TimeEventId once per passed time check.
	/// </summary>
	private const string ScoreEventId = "YOUR_SCORE_EVENT_ID";
	private const string TimeEventId = "YOUR_TIME_EVENT_ID";

	//Overall amount of coinds granted
	public int BronzeReward;
	/// <summary>
	/// Coin amounts per tier, added as currency for each tier a run reaches. They stack rather than
	/// replace: a run that passes all three score checks receives BronzeReward + SilverReward +
	/// GoldReward for score alone.
	/// </summary>
	public int SilverReward;
	public int GoldReward;

	//Medals for each category
	public GameObject GoldTime;
	/// <summary>
	/// Medal objects for the two categories, one per tier. Within a category the checks run Bronze,
	/// Silver, Gold, and each passing check activates its own medal and deactivates the other two,
	/// so the last one standing is the highest tier reached.
	/// </summary>
	public GameObject SilverTime;
	public GameObject BronzeTime;

	public GameObject GoldScore;
	public GameObject SilverScore;
	public GameObject BronzeScore;

	//Below are all the possible levels so we can invoke them in UnlockRewards
	public int Score_1_1_Bronze;
	public int Score_1_2_Bronze;
	public int Score_1_3_Bronze;
	public int Score_1_4_Bronze;
	public int Score_1_5_Bronze;
	public int Score_1_6_Bronze;
	public int Score_1_7_Bronze;
	public int Score_1_8_Bronze;

	/// <summary>
	/// Score thresholds are minimums: a check passes when score &gt;= threshold. The middle number
	/// is the level within the set (1 to 8). For the medal display to end on the best tier, the
	/// values must rise from Bronze to Silver to Gold. A threshold left at 0 passes for any score
	/// of 0 or more.
	/// </summary>
	public int Score_1_1_Silver;
	public int Score_1_2_Silver;
	public int Score_1_3_Silver;
	public int Score_1_4_Silver;
	public int Score_1_5_Silver;
	public int Score_1_6_Silver;
	public int Score_1_7_Silver;
	public int Score_1_8_Silver;

	public int Score_1_1_Gold;
	public int Score_1_2_Gold;
	public int Score_1_3_Gold;
	public int Score_1_4_Gold;
	public int Score_1_5_Gold;
	public int Score_1_6_Gold;
	public int Score_1_7_Gold;
	public int Score_1_8_Gold;

	/// <summary>
	/// Time thresholds are maximums: a check passes when time &lt;= threshold, so lower times earn
	/// more. For the medal display to work, the values must fall from Bronze to Silver to Gold. A
	/// threshold left at 0 passes only for a time of 0 or less.
	/// </summary>
	public int Time_1_1_Bronze;
	public int Time_1_2_Bronze;
	public int Time_1_3_Bronze;
	public int Time_1_4_Bronze;
	public int Time_1_5_Bronze;
	public int Time_1_6_Bronze;
	public int Time_1_7_Bronze;
	public int Time_1_8_Bronze;
	
	public int Time_1_1_Silver;
	public int Time_1_2_Silver;
	public int Time_1_3_Silver;
	public int Time_1_4_Silver;
	public int Time_1_5_Silver;
	public int Time_1_6_Silver;
	public int Time_1_7_Silver;
	public int Time_1_8_Silver;
	
	public int Time_1_1_Gold;
	public int Time_1_2_Gold;
	public int Time_1_3_Gold;
	public int Time_1_4_Gold;
	public int Time_1_5_Gold;
	public int Time_1_6_Gold;
	public int Time_1_7_Gold;
	public int Time_1_8_Gold;

	private MasterButtonController BC;

	void Start () {
		BC = transform.GetComponent<MasterButtonController>();
	}

	/// <summary>
	/// Reads Application.loadedLevel, the build index of the loaded scene, to choose which of the
	/// eight threshold sets to use. Indices 2 to 9 map to levels 1_1 to 1_8; any other index
	/// matches no case, and the method grants nothing and leaves the medals untouched. The six
	/// checks within a case are not exclusive; every one that passes grants its coins. For example,
	/// with score thresholds 100/200/300 and a score of 250, the Bronze and Silver checks pass. The
	/// player gets BronzeReward + SilverReward, the Silver medal stays visible and ScoreEventId
	/// rises by 2. If no check in a category passes, that category's medals keep whatever active
	/// state they already had.
	/// </summary>
	public void UnlockRewards(int score, int time){
		// check score and time of the 8 levels and give money to the player
		switch (Application.loadedLevel){
		// Build index 2 uses the level 1_1 thresholds; each later index uses the next level's
		// fields.
		case 2:
				// The Bronze check runs first so that a higher tier passing later can hide its
				// medal. StoreInfo.Currencies[0] is the first currency defined in the store, so at
				// least one currency must exist when this runs.
				if(score >= Score_1_1_Bronze){
					BronzeScore.SetActive(true);
					SilverScore.SetActive(false);
					GoldScore.SetActive(false);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, BronzeReward);
					// Only the event increment depends on sign-in; the coins above are granted
					// whether or not the user is authenticated.
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(ScoreEventId,1);
					}
				}

				// Reached independently of the Bronze check. A score at or above Silver has
				// already passed Bronze, so this block switches the display from Bronze to Silver
				// and adds SilverReward on top of the Bronze coins.
				if(score >= Score_1_1_Silver){
					BronzeScore.SetActive(false);
					SilverScore.SetActive(true);
					GoldScore.SetActive(false);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, SilverReward);
					SilverScore.SetActive(true);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(ScoreEventId,1);
					}
				}

				// A score at or above Gold has passed all three checks by this point: three
				// GiveItem calls, three event increments, and only GoldScore left active.
				if(score >= Score_1_1_Gold){
					BronzeScore.SetActive(false);
					SilverScore.SetActive(false);
					GoldScore.SetActive(true);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, GoldReward);
					GoldScore.SetActive(true);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(ScoreEventId,1);
					}
				}

				// Time checks start over with their own medal set, so score medals and time medals
				// are shown independently. The comparison is <= because a shorter time is better.
				if(time <= Time_1_1_Bronze){
					BronzeTime.SetActive(true);
					SilverTime.SetActive(false);
					GoldTime.SetActive(false);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, BronzeReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(TimeEventId,1);
					}
				}

				// Passes only for times at or under the Silver limit; such a time has already
				// passed the Bronze check above. This block hides BronzeTime and adds
				// SilverReward.
				if(time <= Time_1_1_Silver){
					BronzeTime.SetActive(false);
					SilverTime.SetActive(true);
					GoldTime.SetActive(false);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, SilverReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(TimeEventId,1);
					}
				}
				
				// For example, with time limits 90/60/45 and a time of 50, the Bronze and Silver
				// checks pass but this one fails. The result is SilverTime visible, BronzeReward +
				// SilverReward granted, and TimeEventId increased by 2.
				if(time <= Time_1_1_Gold){
					BronzeTime.SetActive(false);
					SilverTime.SetActive(false);
					GoldTime.SetActive(true);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, GoldReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(TimeEventId,1);
					}
				}
			// Prevents falling into the next level's checks, which would grant a second set of
			// rewards against the wrong thresholds.
			break;
			
		// Build index 3 uses the level 1_2 thresholds, with the same six cumulative checks as the
		// case above.
		case 3:
				if(score >= Score_1_2_Bronze){
					BronzeScore.SetActive(true);
					SilverScore.SetActive(false);
					GoldScore.SetActive(false);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, BronzeReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(ScoreEventId,1);
					}
				}
				
				// As in every case, the Silver score check overrides the Bronze medal display but
				// not the Bronze coins already given.
				if(score >= Score_1_2_Silver){
					BronzeScore.SetActive(false);
					SilverScore.SetActive(true);
					GoldScore.SetActive(false);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, SilverReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(ScoreEventId,1);
					}
				}
				
				if(score >= Score_1_2_Gold){
					BronzeScore.SetActive(false);
					SilverScore.SetActive(false);
					GoldScore.SetActive(true);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, GoldReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(ScoreEventId,1);
					}
				}
				
				// Time checks for level 1_2; they pass on times at or below each limit.
				if(time <= Time_1_2_Bronze){
					BronzeTime.SetActive(true);
					SilverTime.SetActive(false);
					GoldTime.SetActive(false);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, BronzeReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(TimeEventId,1);
					}
				}
				
				if(time <= Time_1_2_Silver){
					BronzeTime.SetActive(false);
					SilverTime.SetActive(true);
					GoldTime.SetActive(false);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, SilverReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(TimeEventId,1);
					}
				}
				
				if(time <= Time_1_2_Gold){
					BronzeTime.SetActive(false);
					SilverTime.SetActive(false);
					GoldTime.SetActive(true);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, GoldReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(TimeEventId,1);
					}
				}
			break;
			
		// Build index 4 uses the level 1_3 thresholds.
		case 4:
				if(score >= Score_1_3_Bronze){
					BronzeScore.SetActive(true);
					SilverScore.SetActive(false);
					GoldScore.SetActive(false);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, BronzeReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(ScoreEventId,1);
					}
				}
				
				if(score >= Score_1_3_Silver){
					BronzeScore.SetActive(false);
					SilverScore.SetActive(true);
					GoldScore.SetActive(false);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, SilverReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(ScoreEventId,1);
					}
				}
				
				if(score >= Score_1_3_Gold){
					BronzeScore.SetActive(false);
					SilverScore.SetActive(false);
					GoldScore.SetActive(true);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, GoldReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(ScoreEventId,1);
					}
				}
				
				// A time meeting all three 1_3 limits yields three GiveItem calls and three
				// TimeEventId increments from this run.
				if(time <= Time_1_3_Bronze){
					BronzeTime.SetActive(true);
					SilverTime.SetActive(false);
					GoldTime.SetActive(false);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, BronzeReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(TimeEventId,1);
					}
				}
				
				if(time <= Time_1_3_Silver){
					BronzeTime.SetActive(false);
					SilverTime.SetActive(true);
					GoldTime.SetActive(false);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, SilverReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(TimeEventId,1);
					}
				}
				
				if(time <= Time_1_3_Gold){
					BronzeTime.SetActive(false);
					SilverTime.SetActive(false);
					GoldTime.SetActive(true);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, GoldReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(TimeEventId,1);
					}
				}
			break;
			
		// Build index 5 uses the level 1_4 thresholds.
		case 5:
				if(score >= Score_1_4_Bronze){
					BronzeScore.SetActive(true);
					SilverScore.SetActive(false);
					GoldScore.SetActive(false);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, BronzeReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(ScoreEventId,1);
					}
				}
				
				if(score >= Score_1_4_Silver){
					BronzeScore.SetActive(false);
					SilverScore.SetActive(true);
					GoldScore.SetActive(false);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, SilverReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(ScoreEventId,1);
					}
				}
				
				if(score >= Score_1_4_Gold){
					BronzeScore.SetActive(false);
					SilverScore.SetActive(false);
					GoldScore.SetActive(true);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, GoldReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(ScoreEventId,1);
					}
				}
				
				// The 1_4 time checks share the BronzeTime, SilverTime and GoldTime objects used
				// by every level; only the thresholds differ between cases.
				if(time <= Time_1_4_Bronze){
					BronzeTime.SetActive(true);
					SilverTime.SetActive(false);
					GoldTime.SetActive(false);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, BronzeReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(TimeEventId,1);
					}
				}
				
				if(time <= Time_1_4_Silver){
					BronzeTime.SetActive(false);
					SilverTime.SetActive(true);
					GoldTime.SetActive(false);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, SilverReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(TimeEventId,1);
					}
				}
				
				if(time <= Time_1_4_Gold){
					BronzeTime.SetActive(false);
					SilverTime.SetActive(false);
					GoldTime.SetActive(true);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, GoldReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(TimeEventId,1);
					}
				}
			break;
			
		// Build index 6 uses the level 1_5 thresholds.
		case 6:
				if(score >= Score_1_5_Bronze){
					BronzeScore.SetActive(true);
					SilverScore.SetActive(false);
					GoldScore.SetActive(false);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, BronzeReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(ScoreEventId,1);
					}
				}				
				
				if(score >= Score_1_5_Silver){
					BronzeScore.SetActive(false);
					SilverScore.SetActive(true);
					GoldScore.SetActive(false);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, SilverReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(ScoreEventId,1);
					}
				}
				
				if(score >= Score_1_5_Gold){
					BronzeScore.SetActive(false);
					SilverScore.SetActive(false);
					GoldScore.SetActive(true);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, GoldReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(ScoreEventId,1);
					}
				}
				
				// Time checks for level 1_5; a run too slow for Time_1_5_Bronze gets no time
				// coins, and no time medal is changed.
				if(time <= Time_1_5_Bronze){
					BronzeTime.SetActive(true);
					SilverTime.SetActive(false);
					GoldTime.SetActive(false);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, BronzeReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(TimeEventId,1);
					}
				}
				
				if(time <= Time_1_5_Silver){
					BronzeTime.SetActive(false);
					SilverTime.SetActive(true);
					GoldTime.SetActive(false);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, SilverReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(TimeEventId,1);
					}
				}
				
				if(time <= Time_1_5_Gold){
					BronzeTime.SetActive(false);
					SilverTime.SetActive(false);
					GoldTime.SetActive(true);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, GoldReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(TimeEventId,1);
					}
				}
			break;
			
		// Build index 7 uses the level 1_6 thresholds.
		case 7:
				if(score >= Score_1_6_Bronze){
					BronzeScore.SetActive(true);
					SilverScore.SetActive(false);
					GoldScore.SetActive(false);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, BronzeReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(ScoreEventId,1);
					}
				}				
				
				if(score >= Score_1_6_Silver){
					BronzeScore.SetActive(false);
					SilverScore.SetActive(true);
					GoldScore.SetActive(false);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, SilverReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(ScoreEventId,1);
					}
				}
				
				if(score >= Score_1_6_Gold){
					BronzeScore.SetActive(false);
					SilverScore.SetActive(false);
					GoldScore.SetActive(true);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, GoldReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(ScoreEventId,1);
					}
				}
				
				// Time checks for level 1_6; same cumulative order of Bronze, then Silver, then
				// Gold.
				if(time <= Time_1_6_Bronze){
					BronzeTime.SetActive(true);
					SilverTime.SetActive(false);
					GoldTime.SetActive(false);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, BronzeReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(TimeEventId,1);
					}
				}
				
				if(time <= Time_1_6_Silver){
					BronzeTime.SetActive(false);
					SilverTime.SetActive(true);
					GoldTime.SetActive(false);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, SilverReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(TimeEventId,1);
					}
				}
				
				if(time <= Time_1_6_Gold){
					BronzeTime.SetActive(false);
					SilverTime.SetActive(false);
					GoldTime.SetActive(true);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, GoldReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(TimeEventId,1);
					}
				}
			break;
			
		// Build index 8 uses the level 1_7 thresholds.
		case 8:
				if(score >= Score_1_7_Bronze){
					BronzeScore.SetActive(true);
					SilverScore.SetActive(false);
					GoldScore.SetActive(false);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, BronzeReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(ScoreEventId,1);
					}
				}				
				
				if(score >= Score_1_7_Silver){
					BronzeScore.SetActive(false);
					SilverScore.SetActive(true);
					GoldScore.SetActive(false);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, SilverReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(ScoreEventId,1);
					}
				}
				
				if(score >= Score_1_7_Gold){
					BronzeScore.SetActive(false);
					SilverScore.SetActive(false);
					GoldScore.SetActive(true);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, GoldReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(ScoreEventId,1);
					}
				}
				
				// Time checks for level 1_7.
				if(time <= Time_1_7_Bronze){
					BronzeTime.SetActive(true);
					SilverTime.SetActive(false);
					GoldTime.SetActive(false);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, BronzeReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(TimeEventId,1);
					}
				}
				
				if(time <= Time_1_7_Silver){
					BronzeTime.SetActive(false);
					SilverTime.SetActive(true);
					GoldTime.SetActive(false);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, SilverReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(TimeEventId,1);
					}
				}
				
				if(time <= Time_1_7_Gold){
					BronzeTime.SetActive(false);
					SilverTime.SetActive(false);
					GoldTime.SetActive(true);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, GoldReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(TimeEventId,1);
					}
				}
			break;
			
		// Build index 9, the last index handled, uses the level 1_8 thresholds. Scenes at any
		// later index need their own case here to earn rewards.
		case 9:
				if(score >= Score_1_8_Bronze){
					BronzeScore.SetActive(true);
					SilverScore.SetActive(false);
					GoldScore.SetActive(false);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, BronzeReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(ScoreEventId,1);
					}
				}				
				
				if(score >= Score_1_8_Silver){
					BronzeScore.SetActive(false);
					SilverScore.SetActive(true);
					GoldScore.SetActive(false);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, SilverReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(ScoreEventId,1);
					}
				}
				
				if(score >= Score_1_8_Gold){
					BronzeScore.SetActive(false);
					SilverScore.SetActive(false);
					GoldScore.SetActive(true);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, GoldReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(ScoreEventId,1);
					}
				}
				
				// Time checks for level 1_8; like every case, each passing check calls GiveItem
				// and, if the user is signed in, IncrementEvent separately, so one run can produce
				// up to six store grants and six event increments.
				if(time <= Time_1_8_Bronze){
					BronzeTime.SetActive(true);
					SilverTime.SetActive(false);
					GoldTime.SetActive(false);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, BronzeReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(TimeEventId,1);
					}
				}
				
				if(time <= Time_1_8_Silver){
					BronzeTime.SetActive(false);
					SilverTime.SetActive(true);
					GoldTime.SetActive(false);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, SilverReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(TimeEventId,1);
					}
				}
				
				if(time <= Time_1_8_Gold){
					BronzeTime.SetActive(false);
					SilverTime.SetActive(false);
					GoldTime.SetActive(true);
					Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreInfo.Currencies[0].ItemId, GoldReward);
					if (Social.localUser.authenticated){
						GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(TimeEventId,1);
					}
				}
			// After this case the switch ends; calling UnlockRewards again in the same scene
			// repeats every passing grant, because no state records that rewards were already
			// given.
			break;
		}

	}
}
