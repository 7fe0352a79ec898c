using System;
using System.Globalization;
using PlayerIOClient;
using UnityEngine;
using Xunit;

/// <summary>
/// The game jobs that go through the backend: each from its screen's button or
/// its caller, through the game's screens and managers on the player loop, to the backend
/// stand-in and back.
/// </summary>
[Collection("Engine")]
public class BackendGameJobsTests
{
	/// <summary>Opens the screen as its openers do, and runs a frame so that it starts.</summary>
	static void Open(GUIScreenBase screen)
	{
		screen.gameObject.SetActive(true);
		EngineLoop.Frame();
	}

	/// <summary>The message of the one-button dialog while it shows, else null.</summary>
	static string Dialog()
	{
		Transform dialog = DialogManager.instance.GetPrefabInstance(DialogManager.ONE_BUTTON_DIALOG);
		return dialog.gameObject.activeInHierarchy ? GameRun.Text(dialog, "message") : null;
	}

	static void Register(string name)
	{
		EVTALIALogin.instance.RegisterSimple(name);
		GameRun.Wait(() => EVTALIALogin.loggedIn && !EVTALIALogin.IsAnonymousUser);
	}

	/// <summary>A restart of the device (GameRun.Restart), run until the login is through.</summary>
	static GameRun Restart(GameRun before)
	{
		GameRun run = before.Restart();
		GameRun.Wait(() => EVTALIALogin.loggedIn && EVTALIALogin.MyGameSettings != null);
		return run;
	}

	/// <summary>Stores the values as children of the TuningData object of that key.</summary>
	static void Publish(string key, params DatabaseObject[] children)
	{
		DatabaseObject[] found = null;
		EVTALIALogin.MyClient.BigDB.LoadKeys("TuningData", new[] { key }, o => found = o);
		GameRun.Wait(() => found != null);
		for (int i = 0; i < children.Length; i++) found[0].Set(key + i, children[i]);
		bool saved = false;
		found[0].Save(() => saved = true, null);
		GameRun.Wait(() => saved);
	}

	/// <summary>The stored object of that key, read by the game's client (null when there is none).</summary>
	static DatabaseObject Stored(string table, string key)
	{
		DatabaseObject found = null;
		bool done = false;
		EVTALIALogin.MyClient.BigDB.Load(table, key, o => { found = o; done = true; });
		GameRun.Wait(() => done);
		return found;
	}

	/// <summary>A record of SharedGameData as the DatabaseObject its Save writes.</summary>
	static DatabaseObject Record(SharedGameData.BaseData record)
	{
		var obj = new DatabaseObject();
		record.SaveToDatabaseObject(obj);
		return obj;
	}

	/// <summary>Other players' scores of that day on the daily tournament's level.</summary>
	static void StoreScores(DateTime day, params int[] scores)
	{
		int stored = 0;
		for (int i = 0; i < scores.Length; i++)
		{
			EVTALIALogin.MyClient.BigDB.CreateObject("PercentileLeaderboard", null, Record(new SharedGameData.LeaderboardEntry { date = day, level = "LastStand", playerId = "other" + i, playerName = "Other", score = scores[i] }), o => stored++);
		}
		GameRun.Wait(() => stored == scores.Length);
	}

	/// <summary>Sends the player's score of the day on the daily tournament's level as the game does; the stored score the backend answers (-1 sends none).</summary>
	static int SetPercentileScore(int score)
	{
		int set = -2;
		RegistrationManager.ReceiveResponse += m => set = m.Type == "PercentileScoreSet" ? m.GetInt(0) : set;
		RegistrationManager.Send(EVTALIALogin.MyClient, "SetPercentileScore", "LastStand", score);
		GameRun.Wait(() => set != -2);
		return set;
	}

	[Fact]
	public void RegisterLogsInAsANewUserWithItsPlayerObject()
	{
		using (new GameRun())
		{
			Open(GUILoginScreen.instance);
			GameRun.Press(GUILoginScreen.instance, "registerButton");
			Assert.False(LoginManager.IsActive());   // an empty name is refused
			GUILoginScreen.instance.nameEntry.SetText("Kid");
			GameRun.Press(GUILoginScreen.instance, "registerButton");
			GameRun.Wait(() => EVTALIALogin.loggedIn && !EVTALIALogin.IsAnonymousUser);
			Assert.Equal("Kid", EVTALIALogin.instance.displayName);
			Assert.Equal("Kid", EVTALIALogin.MyUserName);   // the player object's displayName, which the server wrote
			Assert.True(SyncTime.IsSynced);
			Assert.NotNull(EVTALIALogin.MyPlayerObject);
			Assert.StartsWith("Kid-", DALVEROAccountManager.SavedSimpleAccountName);
			GameRun.Wait(() => !GameRun.Shows(GUILoginScreen.instance));
		}
	}

	[Fact]
	public void FacebookRegisterThenTheNextStartLogsInTheLinkedAccount()
	{
		using (GameRun first = new GameRun())
		{
			Open(GUILoginScreen.instance);
			GUILoginScreen.instance.nameEntry.SetText("Kid");
			GameRun.Press(GUILoginScreen.instance, "facebookButton");
			GameRun.Wait(() => EVTALIALogin.loggedIn && !EVTALIALogin.IsAnonymousUser);
			Assert.True(EVTALIALogin.facebookConnected);
			string user = EVTALIALogin.MyUserId;

			using (Restart(first))
			{
				Assert.Equal(LoginType.Facebook, LoginManager.LastAccountType);
				Assert.Equal(user, EVTALIALogin.MyUserId);
				Assert.False(EVTALIALogin.IsAnonymousUser);
			}
		}
	}

	[Fact]
	public void MainScreenFacebookButtonAttachesFacebookToTheAccount()
	{
		using (new GameRun())
		{
			Register("Kid");
			string user = EVTALIALogin.MyUserId;
			Assert.False(EVTALIALogin.facebookConnected);
			GameRun.Wait(() => GameRun.Shows(GUIMainScreen.instance.button_facebook));
			GameRun.Press(GUIMainScreen.instance, "button_facebook");
			GameRun.Wait(() => EVTALIALogin.facebookConnected);
			Assert.Equal(LoginType.Facebook, LoginManager.LastAccountType);
			GameRun.Wait(() => !GameRun.Shows(GUIMainScreen.instance.button_facebook));

			EVTALIALogin.ResetToFacebookLogin(null);   // the Facebook login now finds this account
			GameRun.Wait(() => EVTALIALogin.loggedIn);
			Assert.Equal(user, EVTALIALogin.MyUserId);
		}
	}

	[Fact]
	public void AShareCodeMovesTheAccountToAnotherDevice()
	{
		using (GameRun first = new GameRun())
		{
			Register("Kid");
			string user = EVTALIALogin.MyUserId;
			Open(GUITransferChoiceScreen.instance);
			GameRun.Press(GUITransferChoiceScreen.instance, "transferFromButton");
			GameRun.Wait(() => Dialog() != null);
			string code = Dialog().Substring(Dialog().LastIndexOf('\n') + 1);
			Assert.Equal("On your other device, enter this code:\n\n" + code, Dialog());

			using (new GameRun(true, first.server))
			{
				Assert.True(EVTALIALogin.IsAnonymousUser);
				GUITransferEntryScreen entry = GUITransferEntryScreen.instance;
				Open(entry);
				entry.codeEntry.SetText("WRONG" + code);
				GameRun.Press(entry, "useCodeButton");
				GameRun.Wait(() => Dialog() == Util.GetLocalizedString(entry.wrongCodeTextID));
				Assert.True(EVTALIALogin.IsAnonymousUser);

				entry.codeEntry.SetText(code);
				GameRun.Press(entry, "useCodeButton");
				GameRun.Wait(() => EVTALIALogin.loggedIn && !EVTALIALogin.IsAnonymousUser);
				Assert.Equal(user, EVTALIALogin.MyUserId);
				GameRun.Wait(() => !GameRun.Shows(entry));
			}
		}
	}

	[Fact]
	public void SavedDataComesBackAfterARestartAndTheAnonymousPlayerSavesNothing()
	{
		using (GameRun first = new GameRun())
		{
			InventoryManager.instance.baseCurrency += 50;
			SaveDataInterface.Save();
			Assert.False(SaveDataInterface.playerSaveInProgress);
			Assert.Null(EVTALIALogin.MyPlayerObject);

			Register("Kid");   // a new registration uploads the local data
			InventoryManager.instance.baseCurrency += 25;
			InventoryManager.instance.SetItemCount(1300021, 7);   // dice
			EquipmentManager.instance.equipmentSlots[1400001].Set(new ManagedEntryRef(1300062));   // the red hat
			int coins = InventoryManager.instance.baseCurrency;
			SaveDataInterface.Save();
			Assert.True(SaveDataInterface.playerSaveInProgress);
			GameRun.Wait(() => !SaveDataInterface.playerSaveInProgress);
			using (Restart(first))
			{
				Assert.False(EVTALIALogin.IsAnonymousUser);
				Assert.Equal(coins, InventoryManager.instance.baseCurrency);
				Assert.Equal(7, InventoryManager.instance.GetItemCount(1300021));
				Assert.Equal(1300062, EquipmentManager.instance.equipmentSlots[1400001].Get().id);
			}
		}
	}

	[Fact]
	public void ASaveMadeInOneLanguageLoadsInAnother()
	{
		CultureInfo english = CultureInfo.CurrentCulture;
		DateTime rested = new DateTime(2030, 1, 2, 3, 4, 5);
		try
		{
			using (GameRun first = new GameRun())
			{
				Register("Kid");
				InventoryManager.instance.baseCurrency = 1340;
				JsonManager.GetItem<GunFighter>(2100001).cooldownEnds = rested;
				TournamentManager.instance.ticketCount--;   // a ticket used: on cooldown
				SaveDataInterface.Save();
				GameRun.Wait(() => !SaveDataInterface.playerSaveInProgress);
				CultureInfo.CurrentCulture = new CultureInfo("fr-FR");   // the account on a French device, which saves it again
				using (GameRun french = Restart(first))
				{
					Assert.Equal(1340, InventoryManager.instance.baseCurrency);
					SaveDataInterface.Save();
					GameRun.Wait(() => !SaveDataInterface.playerSaveInProgress);
					CultureInfo.CurrentCulture = english;                  // and back on the English one
					using (Restart(french))
					{
						Assert.Equal(1340, InventoryManager.instance.baseCurrency);
						Assert.Equal(rested, JsonManager.GetItem<GunFighter>(2100001).cooldownEnds);
						Assert.Equal(2, TournamentManager.instance.ticketCount);
					}
				}
			}
		}
		finally
		{
			CultureInfo.CurrentCulture = english;
		}
	}

	[Fact]
	public void ASaleInItsWindowChangesAPriceAndAnEventShowsAtTheNextStart()
	{
		using (GameRun first = new GameRun())
		{
			Register("Kid");
			GameData.instance.firstTimePlayed = false;
			SaveDataInterface.Save();
			GameRun.Wait(() => !SaveDataInterface.playerSaveInProgress);
			DateTime now = DateTime.UtcNow;
			Publish("AllSales",
				new DatabaseObject().Set("Item", 24).Set("Price", "300$").Set("Start", now.AddHours(-1)).Set("End", now.AddHours(1)),
				new DatabaseObject().Set("Item", 22).Set("Price", "1*").Set("Start", now.AddHours(-2)).Set("End", now.AddHours(-1)));
			Publish("AllEvents", new DatabaseObject().Set("English", "Showdown at noon").Set("Start", now.AddHours(-1)));

			using (Restart(first))
			{
				PurchasableCountEntry ammo = JsonManager.GetItem<PurchasableCountEntry>(24), dice = JsonManager.GetItem<PurchasableCountEntry>(22);
				Assert.Equal(300, ammo.baseCost);
				Assert.Equal(5, dice.premiumCost);

				GameRun.Wait(Host.Scenes.Touch);
				GameRun.Opens(GUIDailyRewards.instance);   // the daily rewards first, then the event
				GameRun.Press(GUIDailyRewards.instance, "button");
				GameRun.Wait(() => GameRun.Shows(GUIAnnouncementScreen.instance));
				Assert.Equal("Showdown at noon", GameRun.Text(GUIAnnouncementScreen.instance, "description"));
			}
		}
	}

	[Fact]
	public void TournamentTicketScoreAndTheRewardADayLater()
	{
		using (new GameRun(false))
		{
			GameRun.Wait(() => EVTALIALogin.loggedIn && GUIMainScreen.instance != null);   // the shell loaded, before the touch
			Register("Kid");
			JsonManager.GetItem<Level>(1102).SetCurrent();        // the zone's last level played to its goal, as a level does:
			ChallengeManager.instance.SetAllLevelGoals();
			ChallengeManager.instance.SetScore(2500003, 2000);
			ChallengeManager.instance.SaveCompletedLevelGoals(); // the daily tournament opens
			StoreScores(ClientBigDBManager.Today, 5000, 100);   // two other players' scores of the day
			Assert.Equal(3, TournamentManager.instance.ticketCount);
			GameRun.Wait(Host.Scenes.Touch);
			GameRun.Wait(() => GameRun.Shows(GUIMainScreen.instance) && !GameRun.Shows(GUILoadingScreen.instance));

			GameRun.Press(GUIMainScreen.instance, "tournamentbutton");
			GameRun.Wait(() => GameRun.Shows(GUISummaryScreen.instance) && !GameRun.Shows(GUILoadingScreen.instance));
			Assert.Equal(1103, Level.current.id);
			Assert.Equal("5000", GameRun.Text(GUISummaryScreen.instance.globalLeaderboardEntries[0], "Score"));   // the day's board, read from the backend
			int submitted = -2;
			RegistrationManager.ReceiveResponse += m => submitted = m.Type == "PercentileScoreSet" ? m.GetInt(0) : submitted;
			TournamentManager.instance.ticketCount--;                  // the level starts (EnemySpawner.HideGoals)
			GUISummaryScreen.SubmitScoreAndUpdateLeaderboard(1234);   // and ends (EnemySpawner's game over)
			GameRun.Wait(() => submitted == 1234);
			Assert.Equal(2, TournamentManager.instance.ticketCount);
			Assert.InRange(TournamentManager.instance.nextTicketInSeconds, 240 * 60 - 60, 240 * 60);
			Assert.False(TournamentManager.instance.TournamentResultsAreAvailable());

			GameRun.Press(GUISummaryScreen.instance, "cancel_button");
			GameRun.Wait(() => !GameRun.Shows(GUISummaryScreen.instance));
			ClientBigDBManager.instance.debugDateOffset = 1;           // a day later: the results' alert shows
			GameRun.Wait(() => Array.Exists(GUIMainScreen.instance.GetComponentsInChildren<Transform>(), t => t.name == "alert_toggle"));
			int stars = InventoryManager.instance.premiumCurrency;
			GameRun.Press(GUIMainScreen.instance, "tournamentbutton");
			GameRun.Wait(() => GameRun.Shows(GUISummaryScreen.instance) && !GameRun.Shows(GUILoadingScreen.instance));
			Assert.Equal(2, TournamentManager.instance.rewardResult.playerRanking);
			GameRun.Press(GUISummaryScreen.instance, "prize_button");
			GameRun.Opens(GUITournamentPrizeScreen.instance);
			GameRun.Press(GUITournamentPrizeScreen.instance, "collect");
			Assert.Equal(stars + 50, InventoryManager.instance.premiumCurrency);   // the second rank's prize
			Assert.False(TournamentManager.instance.TournamentResultsAreAvailable());
		}
	}

	[Fact]
	public void ARankBetweenTwoPrizeRowsCollectsTheNextRowsPrize()
	{
		using (new GameRun())
		{
			DateTime yesterday = ClientBigDBManager.Today.AddDays(-1);
			StoreScores(yesterday, 5000, 4000, 3000);   // three ahead: rank 4, between the prize rows of ranks 3 and 10
			TournamentManager.instance.lastTournamentDate = yesterday;
			TournamentManager.instance.lastTournamentScore = 1000;
			TournamentManager.instance.CheckTournamentRewards(null, null);
			GameRun.Wait(() => TournamentManager.instance.rewardResult != null);
			Assert.Equal(-1, SetPercentileScore(-1));   // today's score: yesterday's was only read, not posted
			int stars = InventoryManager.instance.premiumCurrency;
			Open(GUITournamentPrizeScreen.instance);
			GameRun.Press(GUITournamentPrizeScreen.instance, "collect");
			Assert.Equal(stars + 10, InventoryManager.instance.premiumCurrency);   // the rank-10 row's Silver Prize
		}
	}

	[Fact]
	public void TheAllTimeScoreIsSavedAndTheFriendsBoardShowsIt()
	{
		Environment.SetEnvironmentVariable("GAME_FACEBOOK_FRIENDS", "100002:Ann Lee");
		try
		{
			using (new GameRun())
			{
				var friend = new SharedGameData.LeaderboardEntry { level = "Dusk", playerId = "fb100002", playerName = "Ann Lee", score = 500 };
				EVTALIALogin.instance.RegisterFacebook("Kid", string.Empty);
				GameRun.Wait(() => EVTALIALogin.loggedIn && EVTALIALogin.facebookConnected);
				JsonManager.GetItem<Level>(1101).ClickCallback(null);     // the level's button: the summary before it
				GameRun.Wait(() => GameRun.Shows(GUISummaryScreen.instance));
				bool played = false;   // the friend played on another device
				EVTALIALogin.MyClient.BigDB.CreateObject("AllTimeLeaderboard", SharedGameData.LeaderboardEntry.GetKey("Dusk", "fb100002"), Record(friend), o => played = true);
				GameRun.Wait(() => played);
				GUISummaryScreen.SubmitScoreAndUpdateLeaderboard(700);    // the level's end
				string key = SharedGameData.LeaderboardEntry.GetKey("Dusk", "fb100001");
				GameRun.Wait(() => Stored("AllTimeLeaderboard", key) != null);
				Assert.Equal(700, Stored("AllTimeLeaderboard", key).GetInt("score"));
				Transform[] rows = null;
				GameRun.Wait(() => (rows = Array.FindAll(GUISummaryScreen.instance.leaderboardList.GetComponentsInChildren<Transform>(), t => t.name == "friendElement(Clone)")).Length == 2);
				Assert.Equal(new[] { "700", "500" }, Array.ConvertAll(rows, r => GameRun.Text(r, "points_count")));
				Assert.Equal(new[] { "Local P.", "Ann L." }, Array.ConvertAll(rows, r => GameRun.Text(r, "name")));
			}
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_FACEBOOK_FRIENDS", null);
		}
	}

	[Fact]
	public void AScoreWithinABracketOfAFullBoardTakesItsShareOfTheBracket()
	{
		using (new GameRun())
		{
			Register("Kid");
			int[] others = new int[100];   // a full board: 11 x 130, 140, 5 x 150, 4 x 250, 260, 78 x 300
			for (int i = 0; i < others.Length; i++) others[i] = i < 11 ? 130 : i < 12 ? 140 : i < 17 ? 150 : i < 21 ? 250 : i < 22 ? 260 : 300;
			StoreScores(ClientBigDBManager.Today, others);
			Assert.Equal(200, SetPercentileScore(200));   // the player's 200; the day's ten brackets are 130, 140, 260, 300...
			LeaderboardResult result = null;
			ClientBigDBManager.instance.UpdatePercentileLeaderboard(ClientBigDBManager.Today, TournamentManager.instance.GetTournamentForDay(ClientBigDBManager.Today), 200, false, r => result = r, null);
			GameRun.Wait(() => result != null);
			Assert.Equal(83, result.playerPercentile);   // halfway from the top 88.9% of 140 to the top 77.8% of 260
		}
	}

	[Fact]
	public void AGiftIsClearedThenCreditedWhenTheMainScreenStarts()
	{
		using (GameRun first = new GameRun())
		{
			Register("Kid");
			string key = EVTALIALogin.MyUserId.Substring("simple".Length);
			bool stored = false;
			EVTALIALogin.MyClient.BigDB.CreateObject("GiftData", key, new DatabaseObject().Set("stars", 7).Set("items", "2x22"), o => stored = true);
			GameRun.Wait(() => stored);

			using (Restart(first))
			{
				int stars = InventoryManager.instance.premiumCurrency, dice = InventoryManager.instance.GetItemCount(1300021);
				GameRun.Wait(Host.Scenes.Touch);
				GameRun.Wait(() => InventoryManager.instance.premiumCurrency == stars + 7);
				Assert.Equal(dice + 2, InventoryManager.instance.GetItemCount(1300021));
				DatabaseObject gift = Stored("GiftData", key);
				Assert.Equal(0, gift.GetInt("stars"));
				Assert.Equal("", gift.GetString("items"));
			}
		}
	}
}
