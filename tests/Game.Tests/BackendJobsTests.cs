/*
 * Runs the game client library's calls through the engine's player loop against a backend server
 * started in-process for each test. The constructor resets the loop, finds a free loopback port,
 * starts the server there and points the client's API address variable at it. Dispose stops the
 * server, clears the variable and resets the loop again. Run, Get and Register turn the library's
 * callback pairs into plain return values by pumping the loop until one of the callbacks fires.
 * The loop and the environment variable are process-wide, so the class sits in the "Engine"
 * collection, and xUnit does not run tests of the same collection in parallel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using PlayerIOClient;
using PlayerIOClient.Internal;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The client library's jobs, through its public API and the player loop, against the backend
	/// stand-in started in-process on a free loopback port (the API address setting points at it).
	/// </summary>
	[Collection("Engine")]
	public class BackendJobsTests : IDisposable
	{
		/// <summary>
		/// Game id passed to every registration and connect in this class.
		/// </summary>
		const string Game = "game";
		/// <summary>
		/// Started anew for each test; tests read its Port and ErrorLog, and one test stops it
		/// early to force a transport error.
		/// </summary>
		readonly Backend.BackendServer server;

		/// <summary>
		/// xUnit builds a new instance for each test, so each test gets its own server and port.
		/// </summary>
		public BackendJobsTests()
		{
			EngineLoop.Reset();
			// Port 0 lets the OS choose an unused port; the listener only reserves it long enough
			// to read the number, then frees it for the server.
			var free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			server = new Backend.BackendServer(port).Start();
			// Set only after Start returns, so the first request finds the server listening.
			Environment.SetEnvironmentVariable(PlayerIO.ApiUrlVariable, "http://127.0.0.1:" + port + "/api");
		}

		public void Dispose()
		{
			server.Stop();
			// Cleared so later tests outside this class do not reach a port that is now closed.
			Environment.SetEnvironmentVariable(PlayerIO.ApiUrlVariable, null);
			EngineLoop.Reset();
		}

		static void Wait(Func<bool> done)
		{
			// Pumps frames until done holds; the test fails if RunUntil gives up first, with 10 as
			// its limit.
			Assert.True(EngineLoop.RunUntil(done, 10));
		}

		/// <summary>Runs a call to its answer; gives its error, or null when it succeeded.</summary>
		static PlayerIOError Run(Action<Callback, Callback<PlayerIOError>> call)
		{
			bool done = false;
			PlayerIOError error = null;
			// Either callback ends the wait; only the failure callback sets error, so a success
			// returns null.
			call(() => done = true, e => { error = e; done = true; });
			Wait(() => done);
			return error;
		}

		/// <summary>
		/// A failure fails the test. The result is whatever the success callback passed, so it can
		/// be null, as for a deleted key.
		/// </summary>
		static T Get<T>(Action<Callback<T>, Callback<PlayerIOError>> call)
		{
			T result = default(T);
			Assert.Null(Run((ok, fail) => call(r => { result = r; ok(); }, fail)));
			return result;
		}

		/// <summary>
		/// Returns the registration error instead of asserting, for the cases that expect a
		/// refusal. The upper-cased name sent as extra data is what the profile test reads back as
		/// the display name.
		/// </summary>
		static PlayerIORegistrationError Register(string name, out Client client)
		{
			bool done = false;
			PlayerIORegistrationError error = null;
			Client registered = null;
			PlayerIO.QuickConnect.SimpleRegister(Game, name, "secret", null, null, null, new Dictionary<string, string> { { "name", name.ToUpper() } }, null, null, c => { registered = c; done = true; }, e => { error = e; done = true; });
			Wait(() => done);
			client = registered;
			return error;
		}

		static Client Register(string name)
		{
			Client client;
			Assert.Null(Register(name, out client));
			return client;
		}

		[Fact]
		public void RegisterThenLogIn_WrongPasswordAndTakenNameRefused()
		{
			// The connect user id is "simple" plus the lower-case name, and logging in as "ALICE"
			// finds the same user.
			Assert.Equal("simplealice", Register("alice").ConnectUserId);
			var again = Get<Client>((ok, fail) => PlayerIO.QuickConnect.SimpleConnect(Game, "ALICE", "secret", null, ok, fail));
			Assert.Equal("simplealice", again.ConnectUserId);
			// c => ok() adapts the Client callback to Run's plain callback.
			Assert.Equal(ErrorCode.InvalidPassword, Run((ok, fail) => PlayerIO.QuickConnect.SimpleConnect(Game, "alice", "wrong", null, c => ok(), fail)).ErrorCode);
			Assert.Equal(ErrorCode.UnknownUser, Run((ok, fail) => PlayerIO.QuickConnect.SimpleConnect(Game, "nobody", "secret", null, c => ok(), fail)).ErrorCode);
			Client none;
			// A second registration of a taken name is refused with a username error.
			var taken = Register("alice", out none);
			Assert.Equal(ErrorCode.InvalidRegistrationData, taken.ErrorCode);
			Assert.NotNull(taken.UsernameError);
			server.Stop();   // no backend: the registration's error is the transport's
			Assert.Equal(ErrorCode.GeneralError, Register("carol", out none).ErrorCode);
		}

		[Fact]
		public void ObjectsAreCreatedLoadedSavedRangedAndDeleted()
		{
			var db = Register("bob").BigDB;
			// The object stays at the version from its creation.
			var first = Get<DatabaseObject>((ok, fail) => db.CreateObject("Items", "sword", new DatabaseObject().Set("power", 5), ok, fail));
			var loaded = Get<DatabaseObject>((ok, fail) => db.Load("Items", "sword", ok, fail));
			Assert.Equal(5, loaded.GetInt("power"));
			loaded.Set("power", 6).Set("name", "Edge");
			Assert.Null(Run((ok, fail) => loaded.Save(true, false, ok, fail)));
			first.Set("power", 7);
			// Saving loaded moved the stored version on, so the older copy in first is refused,
			// and the reload still shows 6 and "Edge".
			Assert.Equal(ErrorCode.StaleVersion, Run((ok, fail) => first.Save(true, false, ok, fail)).ErrorCode);
			var saved = Get<DatabaseObject>((ok, fail) => db.Load("Items", "sword", ok, fail));
			Assert.Equal(6, saved.GetInt("power"));
			Assert.Equal("Edge", saved.GetString("name"));

			// UTC, so the date in the range prefix matches the stored dates exactly.
			var day = new DateTime(2020, 5, 1, 0, 0, 0, DateTimeKind.Utc);
			foreach (int score in new[] { 10, 30, 20 })
				Get<DatabaseObject>((ok, fail) => db.CreateObject("PercentileLeaderboard", null, new DatabaseObject().Set("level", "L1").Set("date", day).Set("score", score), ok, fail));
			Get<DatabaseObject>((ok, fail) => db.CreateObject("PercentileLeaderboard", null, new DatabaseObject().Set("level", "L1").Set("date", day.AddDays(1)).Set("score", 99), ok, fail));
			// With prefix ("L1", day), the score 99 row dated the next day falls outside the
			// range. Of 10, 30 and 20, a limit of 2 gives 30 then 20.
			var top = Get<DatabaseObject[]>((ok, fail) => db.LoadRange("PercentileLeaderboard", "ByLevelByDateByScore", new object[] { "L1", day }, null, null, 2, ok, fail));
			Assert.Equal(new[] { 30, 20 }, top.Select(o => o.GetInt("score")));

			Assert.Null(Run((ok, fail) => db.DeleteKeys("Items", new[] { "sword" }, ok, fail)));
			// After the delete, Load succeeds with a null object.
			Assert.Null(Get<DatabaseObject>((ok, fail) => db.Load("Items", "sword", ok, fail)));
		}

		[Fact]
		public void ASaveOfSeveralObjectsVersionsTheChangedOnesAndLaterSavesGoThrough()
		{
			var db = Register("bea").BigDB;
			var same = Get<DatabaseObject>((ok, fail) => db.CreateObject("Items", "a", new DatabaseObject().Set("n", 1), ok, fail));
			var changed = Get<DatabaseObject>((ok, fail) => db.CreateObject("Items", "b", new DatabaseObject().Set("n", 1), ok, fail));
			changed.Set("n", 2);
			// Only b differs from what was stored when the two are saved together.
			Assert.Null(Run((ok, fail) => db.SaveChanges(true, false, new[] { same, changed }, ok, fail)));
			changed.Set("n", 3);   // its new version was applied to it, not to the unchanged one
			same.Set("n", 4);
			// Saving both again is accepted, so each object held a version matching the stored
			// one.
			Assert.Null(Run((ok, fail) => db.SaveChanges(true, false, new[] { same, changed }, ok, fail)));
			Assert.Equal(3, Get<DatabaseObject>((ok, fail) => db.Load("Items", "b", ok, fail)).GetInt("n"));
			Assert.Equal(4, Get<DatabaseObject>((ok, fail) => db.Load("Items", "a", ok, fail)).GetInt("n"));
		}

		[Fact]
		public void RoomsAreJoinedTalkedInListedAndLeft()
		{
			var carol = Register("carol");
			var dave = Register("dave");
			var a = Get<Connection>((ok, fail) => carol.Multiplayer.CreateJoinRoom("lobby", "Chat", true, null, null, ok, fail));
			var b = Get<Connection>((ok, fail) => dave.Multiplayer.JoinRoom("lobby", null, ok, fail));
			Message got = null;
			// The handler is attached before the send; the message arrives while Wait pumps
			// frames.
			b.OnMessage += (sender, m) => got = m;
			a.Send("hello", "from carol", 7);
			Wait(() => got != null);
			Assert.Equal("hello", got.Type);
			Assert.Equal("from carol", got.GetString(0));
			Assert.Equal(7, got.GetInt(1));

			var rooms = Get<RoomInfo[]>((ok, fail) => carol.Multiplayer.ListRooms("Chat", null, 0, 0, ok, fail));
			Assert.Equal("lobby", Assert.Single(rooms).Id);
			// Both joined connections count as online users.
			Assert.Equal(2, rooms[0].OnlineUsers);

			string reason = null;
			// Attached before Disconnect so the reason is captured.
			a.OnDisconnect += (sender, r) => reason = r;
			a.Disconnect();
			b.Disconnect();
			Wait(() => reason != null);
			Assert.False(a.Connected);
			// The room closes once the stand-in has seen both sockets end.
			for (int i = 0; i < 100 && rooms.Length > 0; i++)
				rooms = Get<RoomInfo[]>((ok, fail) => carol.Multiplayer.ListRooms("Chat", null, 0, 0, ok, fail));
			// After up to 100 listings, the room must be gone.
			Assert.Empty(rooms);
		}

		[Fact]
		public void VaultCreditBuyRefusedDebitAndHistory()
		{
			var client = Register("erin");
			// The buy price comes from this PayVaultItems object, so 100 - 30 leaves 70 coins.
			Get<DatabaseObject>((ok, fail) => client.BigDB.CreateObject("PayVaultItems", "sword", new DatabaseObject().Set("PriceCoins", 30), ok, fail));
			var vault = client.PayVault;
			Assert.Null(Run((ok, fail) => vault.Credit(100, "start", ok, fail)));
			Assert.Equal(100, vault.Coins);
			Assert.Null(Run((ok, fail) => vault.Buy(true, new[] { new BuyItemInfo("sword").Set("color", "red") }, ok, fail)));
			Assert.Equal(70, vault.Coins);
			var item = Assert.Single(vault.Items);
			Assert.Equal("sword", item.ItemKey);
			Assert.Equal("red", item["color"]);
			// 71 is more than the 70 held, so the debit is refused. The Refresh then shows the
			// balance unchanged.
			Assert.NotNull(Run((ok, fail) => vault.Debit(71, "too much", ok, fail)));
			Assert.Null(Run((ok, fail) => vault.Refresh(ok, fail)));
			Assert.Equal(70, vault.Coins);
			Assert.Null(Run((ok, fail) => vault.Consume(vault.Items, ok, fail)));
			Assert.Empty(vault.Items);
			var history = Get<PayVaultHistoryEntry[]>((ok, fail) => vault.ReadHistory(0, 10, ok, fail));
			// History lists the newest entry first.
			Assert.Equal(new[] { "consume", "buy", "credit" }, history.Select(h => h.Type));
			Assert.Equal(new[] { "sword" }, history[0].ItemKeys);
			Assert.Equal(new[] { "sword" }, history[1].ItemKeys);
			// The credit entry names no items.
			Assert.Empty(history[2].ItemKeys);
		}

		[Fact]
		public void GameFSGivesTheAddressWhereTheServerServesTheFile()
		{
			// A fresh folder per run, set in the variable before the client is registered; finally
			// clears the variable and deletes the folder even when an assert fails.
			string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "gamefs-" + Guid.NewGuid().ToString("N"));
			System.IO.Directory.CreateDirectory(System.IO.Path.Combine(folder, "maps"));
			System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "maps", "a.png"), "map a");
			Environment.SetEnvironmentVariable(Backend.BackendServer.GameFSFolderVariable, folder);
			try {
				string url = Register("liz").GameFS.GetUrl("/maps/a.png");
				Assert.StartsWith("http://127.0.0.1:" + server.Port + "/", url);
				// The download advances on loop frames, so it is waited on like any call.
				var file = new WWW(url);
				Wait(() => file.isDone);
				Assert.Equal("map a", file.text);
			} finally {
				Environment.SetEnvironmentVariable(Backend.BackendServer.GameFSFolderVariable, null);
				System.IO.Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void ErrorsAreWrittenToTheLog()
		{
			// WriteError is given no callback, so the wait polls the server's log instead.
			Register("frank").ErrorLog.WriteError("It broke", "in the shop", "at Shop.Buy()", null);
			Wait(() => server.ErrorLog.Count == 1);
			Assert.Contains("It broke", server.ErrorLog[0]);
			Assert.Contains("in the shop", server.ErrorLog[0]);
		}

		[Fact]
		public void PlayerInsightSegmentsAreSetAndRead()
		{
			Register("gina");
			// Segments given at connect as "key:value" pairs; GetSegment("country") gives the
			// value "se".
			var client = Get<Client>((ok, fail) => PlayerIO.QuickConnect.SimpleConnect(Game, "gina", "secret", new[] { "country:se" }, ok, fail));
			// PlayerInsight is reached through the Unity3dClient type.
			var insight = ((Unity3dClient)client).PlayerInsight;
			Assert.Equal("se", insight.GetSegment("country"));
			Assert.Null(Run((ok, fail) => insight.SetSegments(new[] { "level:pro" }, ok, fail)));
			Assert.Equal("pro", insight.GetSegment("level"));
			Assert.Null(Run((ok, fail) => insight.Refresh(ok, fail)));
			// After the Refresh, both the connect-time segment and the one set later are still
			// read.
			Assert.Equal("se", insight.GetSegment("country"));
			Assert.Equal("pro", insight.GetSegment("level"));
		}

		[Fact]
		public void GameRequestsAreSentRefreshedAndDeleted()
		{
			var hal = Register("hal");
			var requests = Register("iris").GameRequests;
			// The recipient is named by its connect user id.
			Assert.Null(Run((ok, fail) => hal.GameRequests.Send("gift", new Dictionary<string, string> { { "coins", "5" } }, new[] { "simpleiris" }, ok, fail)));
			Assert.Null(Run((ok, fail) => requests.Refresh(ok, fail)));
			// The request shows for iris only after her Refresh.
			var request = Assert.Single(requests.WaitingRequests);
			Assert.Equal("gift", request.Type);
			Assert.Equal("simplehal", request.SenderUserId);
			Assert.Equal("5", request.Data["coins"]);
			Assert.Null(Run((ok, fail) => requests.Delete(requests.WaitingRequests, ok, fail)));
			Assert.Empty(requests.WaitingRequests);
		}

		[Fact]
		public void SocialProfilesAreLoaded()
		{
			Register("jack");
			// jack is registered first so that his profile can be loaded; display names are the
			// upper-cased names sent by Register.
			var yahoo = Register("kate").Yahoo;
			Assert.Null(Run((ok, fail) => yahoo.Refresh(ok, fail)));
			Assert.Equal("KATE", yahoo.Profiles.MyProfile.DisplayName);
			var profiles = Get<YahooProfile[]>((ok, fail) => yahoo.Profiles.LoadProfiles(new[] { "simplejack" }, ok, fail));
			Assert.Equal("JACK", Assert.Single(profiles).DisplayName);
		}
	}
}
