/// <summary>
/// Saves the player's tournament state and hands out tournament rewards. Tickets are fixed slots
/// whose cooldown end times are saved, and ticketCount combines them with the inventory count of
/// the ticket item. UpdateTournamentScore keeps the best score for the last tournament day and
/// checks the leaderboard. Once a later day arrives, DoGetRewards fetches that day's standings, and
/// GiveTournamentReward maps rank or percentile to a reward item. It then clears the saved day so
/// the reward is claimed only once.
/// </summary>
public class TournamentManager : Saveable
{
	public int maxTicketCount = 3;
	public float ticketCooldownInMinutes = 240;
	internal System.DateTime lastTournamentDate;
	internal int lastTournamentScore;
	[RequireType(typeof(Item))]
	public ManagedEntryRef ticketID = (ManagedEntryRef)1614415755;
	private TournamentManager.Ticket[] _tickets;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef facebookDialogMessage;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef tournamentUnavailableMessage;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef tournamentUnavailableTitle;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef rewardString;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef rankResultsString;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef percentResultsString;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef didntPlaceString;
	internal MultipleItems rewardItems;
	internal LeaderboardResult rewardResult;
	internal bool showRewards;

	internal static TournamentManager instance
	{
		get
		{
			return Singleton<TournamentManager>.instance;
		}
	}


	internal int ticketCount
	{
		get
		{
			// The setter stores maxTicketCount in the inventory whenever value is at most the
			// maximum, so the usable count is the inventory count minus the slots still cooling.
			return InventoryManager.instance.GetItemCount(ticketID.id) - ticketsOnCooldown;
		}
		set
		{
			// Above the maximum, the whole count goes straight into the inventory and every
			// cooldown ends now.
			if (value > maxTicketCount)
			{
				InventoryManager.instance.SetItemCount(ticketID.id, value);
				for (int i = 0; i < tickets.Length; i++)
				{
					if (tickets[i].onCooldown)
					{
						tickets[i].cooldownEnds = SyncTime.UtcNow;
					}
				}
			}
			else
			{
				for (int i = 0; i < tickets.Length; i++)
				{
					if (i < value)
					{
						if (tickets[i].onCooldown)
						{
							tickets[i].cooldownEnds = SyncTime.UtcNow;
						}
					}
					else
					{
						if (!tickets[i].onCooldown)
						{
							// A newly used slot waits the base cooldown plus the remaining minutes
							// of all slots cooling at that moment, recomputed per slot, so refills
							// queue up. Example with 3 slots, 240 minutes and none cooling:
							// setting 2 cools slot 2 for 240 minutes; setting 1 next cools slot 1
							// for 240 plus slot 2's remaining 240, which is 480.
							tickets[i].cooldownEnds = SyncTime.UtcNow.AddMinutes(instance.ticketCooldownInMinutes + totalCooldownInMinutes);
						}
					}
				}
				InventoryManager.instance.SetItemCount(ticketID.id, maxTicketCount);
			}
		}
	}


	private double totalCooldownInMinutes
	{
		get
		{
			double cooldownMinutes = 0.0;
			for (int i = 0; i < tickets.Length; i++)
			{
				if (tickets[i].onCooldown)
				{
					cooldownMinutes += tickets[i].cooldownEnds.Subtract(SyncTime.UtcNow).TotalMinutes;
				}
			}
			return cooldownMinutes;
		}
	}


	private int ticketsOnCooldown
	{
		get
		{
			int ticketsOnCooldown = 0;
			foreach (TournamentManager.Ticket iTicket in tickets)
			{
				if (iTicket.onCooldown)
				{
					ticketsOnCooldown++;
				}
			}
			return ticketsOnCooldown;
		}
	}


	internal TournamentManager.Ticket[] tickets
	{
		get
		{
			if (_tickets == null)
			{
				// Created lazily with maxTicketCount slots, all with MinValue cooldowns; later
				// changes to maxTicketCount do not resize it.
				_tickets = new TournamentManager.Ticket[maxTicketCount];
				for (int i = 0; i < _tickets.Length; i++)
				{
					if (_tickets[i] == null)
					{
						_tickets[i] = new TournamentManager.Ticket();
					}
				}
			}
			return _tickets;
		}
		set
		{
			_tickets = value;
		}
	}


	/// <summary>
	/// The cooling ticket whose cooldown ends soonest is returned. If none is cooling,
	/// a fresh ticket with MinValue is returned, which gives a negative remaining time.
	/// </summary>
	internal TournamentManager.Ticket nextTicket
	{
		get
		{
			TournamentManager.Ticket soonest = null;
			for (int i = tickets.Length - 1; i >= 0; i--)
			{
				if (tickets[i].onCooldown && (soonest == null || tickets[i].cooldownEnds < soonest.cooldownEnds))
				{
					soonest = tickets[i];
				}
			}
			if (soonest != null)
			{
				return soonest;
			}
			return new TournamentManager.Ticket();
		}
	}


	internal float nextTicketInSeconds
	{
		get
		{
			return (float)nextTicket.cooldownEnds.Subtract(SyncTime.UtcNow).TotalSeconds;
		}
	}


	public override void Init()
	{
		lastTournamentDate = System.DateTime.MinValue;
	}


	public override void AddDefaults()
	{
		AddDictionaryValue("lastTournamentDate", DateTimeField.ToString(lastTournamentDate, true, false));
		AddDictionaryValue("lastTournamentScore", 0);
		for (int i = 0; i < tickets.Length; i++)
		{
			// Each slot is saved under ticket0, ticket1 and so on, as an OLE Automation date in
			// invariant-culture text; Load reads the same keys for as many slots as the array has.
			AddDictionaryValue("ticket" + i, tickets[i].cooldownEnds.ToOADate().ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
	}


	public override void Load()
	{
		lastTournamentDate = DateTimeField.Parse((string)GetDictionaryValue("lastTournamentDate"), true, false);
		lastTournamentScore = (int)GetDictionaryValue("lastTournamentScore");
		for (int i = 0; i < tickets.Length; i++)
		{
			// MinValue is written as OA date 0, which loads back as a date long past, so the slot
			// still reads as not cooling.
			tickets[i].cooldownEnds = System.DateTime.FromOADate(System.Convert.ToDouble(GetDictionaryValue("ticket" + i), System.Globalization.CultureInfo.InvariantCulture));
		}
	}


	public override void Save()
	{
		SetDictionaryValue("lastTournamentDate", DateTimeField.ToString(lastTournamentDate, true, false));
		SetDictionaryValue("lastTournamentScore", lastTournamentScore);
		for (int i = 0; i < tickets.Length; i++)
		{
			SetDictionaryValue("ticket" + i, tickets[i].cooldownEnds.ToOADate().ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
	}


	public void UpdateTournamentScore(System.DateTime date, int score, bool submitScore, System.Action<LeaderboardResult> successCallback, System.Action failureCallback)
	{
		submitScore &= score >= 0;
		TournamentEntry tournament = instance.GetTournamentForDay(date);
		if (Level.current == null)
		{
			if (failureCallback != null)
			{
				failureCallback();
			}
		}
		else
		{
			if (Level.current.id == tournament.level.id)
			{
				if (submitScore)
				{
					// Keeps one best score per day. Example: with 100 stored for day D, a score of
					// 80 on D keeps 100, and 50 on the next day stores that day and 50.
					if (date != lastTournamentDate)
					{
						lastTournamentDate = date;
						lastTournamentScore = score;
					}
					else
					{
						if (score > lastTournamentScore)
						{
							lastTournamentScore = score;
						}
					}
				}
				GUISummaryScreen.fbLeaderboard.UpdatePercentileScore(date, tournament, score, submitScore, delegate(LeaderboardResult result)
				{
					// Results are forwarded only if they are for the requested date and the player
					// is still on that tournament's level.
					if (result.date == date && Level.current != null && Level.current.id == result.tournament.level.id)
					{
						if (successCallback != null)
						{
							successCallback(result);
						}
					}
				}, delegate
				{
					// A failure for a submitted score is dropped once lastTournamentDate has moved
					// to another day or been cleared by a reward.
					if (submitScore && date != lastTournamentDate)
					{
						return;
					}
					if (Level.current != null && Level.current.id == tournament.level.id)
					{
						if (failureCallback != null)
						{
							failureCallback();
						}
					}
				});
			}
			else
			{
				if (failureCallback != null)
				{
					failureCallback();
				}
			}
		}
	}


	public bool TournamentResultsAreAvailable()
	{
		if (lastTournamentDate == System.DateTime.MinValue)
		{
			return false;
		}
		System.DateTime newDate = ClientBigDBManager.Today;
		// GetAge truncates, so results appear only after a full day: 23 hours gives 0.96 days,
		// cast to 0, and the method returns false.
		int age = GetAge(newDate, lastTournamentDate);
		if (age > 0)
		{
			return true;
		}
		else
		{
			return false;
		}
	}


	public int GetAge(System.DateTime newDate, System.DateTime oldDate)
	{
		return (int)(newDate - oldDate).TotalDays;
	}


	public TournamentEntry GetTournamentForDay(System.DateTime date)
	{
		foreach (TournamentEntry i_tournament in GameData.instance.tournamentData.entries)
		{
			int age = GetAge(date, DateTimeField.Parse(i_tournament.startDate, true, false));
			// The first entry whose start date lies a multiple of repeatDays away wins. A
			// repeatDays of zero matches only the start day, and dates before the start never
			// match.
			if (age >= 0 && (i_tournament.repeatDays == 0 ? age == 0 : age % i_tournament.repeatDays == 0))
			{
				return i_tournament;
			}
		}
		return null;
	}


	public void RewardTournament(TournamentEntry tournament, ref int ranking, ref int percentile, out int reward)
	{
		reward = 0;
		// A ranking of zero or less skips the rank tiers and goes to the percentile tiers.
		if (ranking > 0)
		{
			// Sorts the tournament's arrays in place, ascending by rank, so the first tier whose
			// bound is at least the player's position is the best one reached. Example: with rank
			// tiers 1, 10 and 100, a ranking of 7 picks tier 10, and ranking becomes 10.
			System.Array.Sort(tournament.rankEntries, delegate(TournamentReward a, TournamentReward b)
			{
				return a.rank.CompareTo(b.rank);
			});
			for (int j = 0; j < tournament.rankEntries.Length; j++)
			{
				if (ranking <= tournament.rankEntries[j].rank)
				{
					ranking = tournament.rankEntries[j].rank;
					percentile = 0;
					reward = (int)tournament.rankEntries[j].rewardItem;
					GeneratedPlugin.DebugLog("you were in the top " + ranking + "!!!!");
					return;
				}
			}
		}
		System.Array.Sort(tournament.percentileEntries, delegate(TournamentReward a, TournamentReward b)
		{
			return a.rank.CompareTo(b.rank);
		});
		for (int p = 0; p < tournament.percentileEntries.Length; p++)
		{
			// The same rule holds for percentiles: with tiers 5 and 25, a player at 12 gets tier
			// 25, and a player above every tier gets the default reward.
			if (percentile <= tournament.percentileEntries[p].rank)
			{
				percentile = tournament.percentileEntries[p].rank;
				reward = (int)tournament.percentileEntries[p].rewardItem;
				GeneratedPlugin.DebugLog("you were in the top " + percentile + "%");
				return;
			}
		}
		reward = (int)tournament.defaultReward;
		GeneratedPlugin.DebugLog("you didn't place :(");
	}


	internal void CheckTournamentRewards(System.Action successCallback, System.Action failureCallback)
	{
		DoGetRewards(successCallback, failureCallback);
	}


	public void DoGetRewards(System.Action successCallback, System.Action failureCallback)
	{
		GeneratedPlugin.DebugLog("DoGetRewards");
		TournamentEntry tournament = GetTournamentForDay(lastTournamentDate);
		if (tournament != null)
		{
			// Queries the leaderboard for the saved day without submitting; if no tournament
			// matches that day, neither callback runs.
			ClientBigDBManager.instance.UpdatePercentileLeaderboard(lastTournamentDate, tournament, lastTournamentScore, false, delegate(LeaderboardResult result)
			{
				GiveTournamentReward(result, successCallback, failureCallback);
			}, failureCallback);
		}
	}


	public void FakeTournamentReward()
	{
		Level level = JsonManager.GetItem<Level>((int)GetTournamentForDay(ClientBigDBManager.Today).level);
		if (!level.unlocked)
		{
			DebugSettings.UnlockAllLevels = true;
		}
		// Sets yesterday as the last tournament day with a random score from 0 to 499999, so
		// results become available at once.
		lastTournamentDate = ClientBigDBManager.Today.AddDays(-1);
		lastTournamentScore = UnityEngine.Random.Range(0, 500000);
		SaveDataInterface.Save();
		GUIMainScreen.instance.Refresh();
	}


	public void GiveTournamentReward(LeaderboardResult result, System.Action successCallback, System.Action failureCallback)
	{
		// A result for another day is rejected, including one that arrives after this day's reward
		// was already claimed and cleared.
		if (lastTournamentDate != result.date)
		{
			GeneratedPlugin.DebugLog("result date out of date!");
			if (failureCallback != null)
			{
				failureCallback();
			}
		}
		else
		{
			GeneratedPlugin.DebugLog("Give tournament rewards");
			int reward;
			RewardTournament(result.tournament, ref result.playerRanking, ref result.playerPercentile, out reward);
			// The saved day is cleared before the item lookup, so the reward cannot be claimed
			// twice even when the lookup fails.
			lastTournamentDate = System.DateTime.MinValue;
			lastTournamentScore = 0;
			MultipleItems rewardItems = JsonManager.GetItem<MultipleItems>(reward);
			if (rewardItems == null)
			{
				GeneratedPlugin.DebugLogError("No reward for tournament.");
				if (failureCallback != null)
				{
					failureCallback();
				}
			}
			else
			{
				rewardResult = result;
				this.rewardItems = rewardItems;
				showRewards = true;
				if (successCallback != null)
				{
					successCallback();
				}
			}
		}
	}


	public class Ticket
	{
		internal System.DateTime cooldownEnds = System.DateTime.MinValue;


		internal bool onCooldown
		{
			get
			{
				// Cooling while the synced current time is before cooldownEnds, so a slot with the
				// default MinValue is never cooling.
				return SyncTime.UtcNow.CompareTo(cooldownEnds) < 0;
			}
		}


		internal string timeLeft
		{
			get
			{
				System.TimeSpan timeLeft = cooldownEnds.Subtract(SyncTime.UtcNow);
				// Uses the Hours component, which excludes whole days: 25 hours left shows as
				// 01:00:00.
				string timeLeftString = timeLeft.Hours.ToString("D2") + ":";
				timeLeftString += timeLeft.Minutes.ToString("D2") + ":";
				timeLeftString += timeLeft.Seconds.ToString("D2");
				return timeLeftString;
			}
		}
	}
}
