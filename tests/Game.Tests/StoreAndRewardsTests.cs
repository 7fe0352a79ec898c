/*
 * Drives the store and reward screens by pressing their buttons, then checks inventory counts,
 * currencies and the texts shown. The helpers lead the way: OpenStore goes from the main screen
 * through the category screen to the store list, Row takes a row of a list, and Dialog finds an
 * open dialog by the start of its message. The asserted numbers start from the balance a new run
 * has, 1000 coins and 20 stars (a 5-star die leaves 15). Real-money tests point the build's
 * receipt verifier at the run's backend server and choose, through GoogleIAB, whether the next
 * billing call succeeds.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The store and the rewards, each from its screen's buttons on a fresh game run: buying
/// with coins and stars, real-money purchases (paid only when a test says so, granted only when
/// the receipt verifier accepts), mystery boxes, the daily reward, challenges and achievements.
/// </summary>
[Collection("Engine")]
public class StoreAndRewardsTests
{
	/// <summary>
	/// Item ids as the tests use them; HatSlot is the key into EquipmentManager's equipmentSlots,
	/// the others are counted in the inventory.
	/// </summary>
	const int Dice = 1300021, Box = 1300041, StarterPack = 1300091, Holster1 = 1300071, Holster2 = 1300072, RedHat = 1300062, HatSlot = 1400001, Jack = 1300003, PowerSlot = 1300051, Bandage = 1300012;

	static InventoryManager Inventory { get { return InventoryManager.instance; } }

	/// <summary>
	/// Element i of the list's dynamic elements.
	/// </summary>
	static Transform Row(MUIList list, int i) { return list.GetDynamicElement(i).transform; }

	/// <summary>The dialog showing this message (a dialog's root holds its message and buttons).</summary>
	static Transform Dialog(string message)
	{
		// Only active renderers are searched. The message is matched by ordinal prefix, so callers
		// can pass the start of a longer message. Null means no such dialog is open, which lets
		// tests poll for it with GameRun.Wait.
		foreach (BitmapTextRenderer text in DialogManager.instance.GetComponentsInChildren<BitmapTextRenderer>(false))
			if (text.name == "message" && text.text.StartsWith(message, StringComparison.Ordinal)) return text.transform.parent;
		return null;
	}

	/// <summary>The store from the main screen's button, on the page of the category button pressed.</summary>
	static MUIList OpenStore(string category)
	{
		GameRun.Press(GUIMainScreen.instance, "storebutton");
		// The category button is pressed only once the category screen shows and loading has
		// finished, and the list is returned only after that screen has closed.
		GameRun.Wait(() => GameRun.Shows(GUIStoreCategoryScreen.instance) && !GameRun.Shows(GUILoadingScreen.instance));
		GameRun.Press(GUIStoreCategoryScreen.instance, category);
		GameRun.Wait(() => !GameRun.Shows(GUIStoreCategoryScreen.instance));
		return GUIStoreScreen.instance.list;
	}

	[Fact]
	public void StoreRowsBuyWithStarsAndCoins()
	{
		using (new GameRun())
		{
			MUIList list = OpenStore("button0");
			Assert.Equal(0, list.GetPage());
			GameRun.Press(Row(list, 0), "button_0");   // a die for 5 stars
			Assert.Equal(15, Inventory.premiumCurrency);
			// The run starts with one die, so one bought makes two, shown zero-padded to three
			// digits.
			Assert.Equal(2, Inventory.GetItemCount(Dice));
			Assert.Equal("002", GameRun.Text(Row(list, 0), "count_0"));
			Assert.False(GameRun.Shows(GameRun.Node<MUIButton>(Row(list, 0), "prize_button_0")));   // no box: no prize button

			GameRun.Press(Row(list, 2), "button");   // the red hat for 800 coins, worn at once
			// 1000 - 800 = 200 coins left.
			Assert.Equal(200, Inventory.baseCurrency);
			Assert.Equal(1, Inventory.GetItemCount(RedHat));
			Assert.Equal(RedHat, EquipmentManager.instance.equipmentSlots[HatSlot].Get().id);

			GameRun.Press(Row(list, 4), "button_1");   // 1000 coins for 10 stars
			// 200 + 1000 = 1200 coins, and 15 - 10 = 5 stars; the top bar pads coins to six
			// digits.
			Assert.Equal(1200, Inventory.baseCurrency);
			Assert.Equal(5, Inventory.premiumCurrency);
			Assert.Equal("001200", GameRun.Text(GUIBackground.instance, "coin"));
		}
	}

	[Fact]
	public void AnOwnedHatsButtonWearsItWithoutSellingItAgain()
	{
		using (new GameRun())
		{
			Inventory.SetItemCount(RedHat, 1);
			Transform hat = Row(OpenStore("button0"), 2);
			Assert.Equal("Activate", GameRun.Text(hat, "header"));
			GameRun.Press(hat, "button");
			// Wearing an owned hat costs nothing: the balance stays at the starting 1000.
			Assert.Equal(1000, Inventory.baseCurrency);
			Assert.Equal(1, Inventory.GetItemCount(RedHat));
			Assert.Equal(RedHat, EquipmentManager.instance.equipmentSlots[HatSlot].Get().id);
			Assert.Equal("Currenly Active", GameRun.Text(hat, "header"));
		}
	}

	[Fact]
	public void AnUpgradeBuysTheNextStepOnly()
	{
		using (new GameRun())
		{
			Inventory.baseCurrency = 5000;
			Transform holster = Row(OpenStore("button0"), 1);
			GameRun.Press(holster, "button");
			Assert.Equal(1, Inventory.GetItemCount(Holster1));
			Assert.Equal(0, Inventory.GetItemCount(Holster2));
			// The first step costs 1000 (5000 to 4000); the second costs 3000 (4000 to 1000).
			Assert.Equal(4000, Inventory.baseCurrency);
			GameRun.Press(holster, "button");
			Assert.Equal(1, Inventory.GetItemCount(Holster1));
			Assert.Equal(1, Inventory.GetItemCount(Holster2));
			Assert.Equal(1000, Inventory.baseCurrency);
			GameRun.Press(holster, "button");   // fully upgraded: nothing more to buy
			Assert.Equal(1000, Inventory.baseCurrency);
			// Once fully upgraded, the row shows the last step's description.
			Assert.Equal("Fastest holster in the west.", GameRun.Text(holster, "description"));
		}
	}

	[Fact]
	public void AOnePerPlayerItemIsBoughtOnce()
	{
		using (new GameRun())
		{
			Inventory.premiumCurrency = 30;
			Transform boxes = Row(OpenStore("button1"), 3);
			GameRun.Press(boxes, "button_1");   // the starter pack: 500 coins and two dice for 10 stars
			Assert.Equal(1, Inventory.GetItemCount(StarterPack));
			// 1000 + 500 = 1500 coins, the one starting die plus two makes 3, and 30 - 10 = 20
			// stars.
			Assert.Equal(1500, Inventory.baseCurrency);
			Assert.Equal(3, Inventory.GetItemCount(Dice));
			Assert.Equal(20, Inventory.premiumCurrency);
			Assert.True(GameRun.Node<Transform>(boxes, "sold_out1_toggle").gameObject.activeSelf);
			// DoEvent returns false: the sold-out button no longer handles a click, so count and
			// stars stay as they were.
			Assert.False(GameRun.Node<MUIButton>(boxes, "button_1").DoEvent(MUIEvent.Click));
			Assert.Equal(1, Inventory.GetItemCount(StarterPack));
			Assert.Equal(20, Inventory.premiumCurrency);
			Assert.Equal("500 Coins, 2 Lucky Dice", GameRun.Text(boxes, "description_long_1"));

			GameRun.Press(boxes, "button_2");   // the first power slot for 10 stars, which squad select needs to equip a power
			Assert.Equal(1, Inventory.GetItemCount(PowerSlot));
		}
	}

	[Fact]
	public void TooFewCoinsAreRefusedWithTheGamesDialog()
	{
		using (new GameRun())
		{
			Inventory.baseCurrency = 100;
			MUIList list = OpenStore("button0");
			GameRun.Press(Row(list, 0), "button_2");   // endless ammo for 500 coins
			Assert.Equal(100, Inventory.baseCurrency);
			// 100 coins is less than the 500 price, so neither the balance nor the count moves.
			Assert.Equal(0, Inventory.GetItemCount(1300023));
			Transform dialog = Dialog("You don't have enough money.\nVisit the store?");
			Assert.NotNull(dialog);

			GameRun.Press(dialog, "ok_button");   // yes: to the coins page, and back once the coins are there
			GameRun.Wait(() => list.GetPage() == 4);
			// 600 covers the 500 price, so the page returns to 0 from the balance change alone,
			// with no further press.
			Inventory.baseCurrency = 600;
			GameRun.Wait(() => list.GetPage() == 0);
		}
	}

	/// <summary>Opens the store's coins page with the build's receipt verifier on this run's backend stand-in.</summary>
	static Transform CoinsRow(GameRun run)
	{
		// Set before the store opens, so purchases made from this page are verified against this
		// run's server.
		MasterObject.build.receiptVerifierDev = "http://127.0.0.1:" + run.server.Port + Backend.BackendServer.ReceiptPath;
		return Row(OpenStore("button2"), 4);
	}

	[Fact]
	public void ARealMoneyPurchaseIsGrantedOnlyOncePaidAndVerified()
	{
		using (GameRun run = new GameRun())
		{
			Transform coins = CoinsRow(run);
			Assert.Equal("5,000 Coins", GameRun.Text(coins, "header_0"));
			GameRun.Press(coins, "button_0");   // 5000 coins: the billing stand-in is not paid
			GameRun.Wait(() => Dialog("We're sorry") != null);
			// The failed payment grants nothing: the balance stays at 1000.
			Assert.Equal(1000, Inventory.baseCurrency);

			GoogleIAB.TestSetNextPurchaseSucceeds(true);
			GameRun.Press(coins, "button_0");
			GameRun.Wait(() => Dialog("You have successfully purchased 5,000 Coins!") != null);
			// 1000 + 5000 = 6000 once paid and verified.
			Assert.Equal(6000, Inventory.baseCurrency);

			using (GameRun again = run.Restart())   // the next run's order is a new one
			{
				again.ToMainScreen();
				// The balance is read after the restart, so the assertion holds whatever the new
				// run carries over.
				int before = Inventory.baseCurrency;
				GoogleIAB.TestSetNextPurchaseSucceeds(true);
				GameRun.Press(CoinsRow(again), "button_0");
				GameRun.Wait(() => Dialog("You have successfully purchased") != null);
				Assert.Equal(before + 5000, Inventory.baseCurrency);
			}
		}
	}

	[Fact]
	public void APurchaseTheVerifierRejectsGrantsNothing()
	{
		// The run is built with false and only reaches the main screen through ToMainScreen, after
		// the handler below is subscribed.
		using (GameRun run = new GameRun(false))
		{
			// The order was verified before (a replay): this handler, which runs before the game's, sends it first.
			GoogleIABManager.purchaseSucceededEvent += p => Assert.True(new System.Net.Http.HttpClient().PostAsync(MasterObject.build.receiptVerifierDev,
				new System.Net.Http.StringContent("{\"orderId\": \"" + p.orderId + "\", \"productId\": \"" + p.productId + "\"}")).Result.IsSuccessStatusCode);
			run.ToMainScreen();
			Transform coins = CoinsRow(run);
			GoogleIAB.TestSetNextPurchaseSucceeds(true);
			GameRun.Press(coins, "button_0");
			GameRun.Wait(() => Dialog("We're sorry") != null);
			Assert.Equal(1000, Inventory.baseCurrency);
			// Besides the sorry dialog and the unchanged balance, the purchase manager ends in
			// Failure.
			Assert.Equal(PurchaseState.Failure, PurchaseManager.instance.state);
		}
	}

	[Fact]
	public void AMysteryBoxOpensAndItsContentsPreviewByRarity()
	{
		using (new GameRun())
		{
			int exceptions = 0;
			// Counts exceptions logged while the box is bought, opened and previewed; the last
			// assertion needs none.
			Application.RegisterLogCallback((text, stack, type) => exceptions += type == LogType.Exception ? 1 : 0);
			GameRun.Press(Row(OpenStore("button1"), 3), "button_0");   // a box for 20 stars
			Assert.Equal(1, Inventory.GetItemCount(Box));
			GameRun.Press(GUIBackground.instance, "mystery_box_button");
			GameRun.Wait(() => GameRun.Shows(GUIMysteryBoxScreen.instance) && !GameRun.Shows(GUILoadingScreen.instance) && !GameRun.Shows(GUIHintManager.instance));
			// Balances before opening, so the one prize granted can be told apart from what was
			// already there.
			int coins = Inventory.baseCurrency, stars = Inventory.premiumCurrency, dice = Inventory.GetItemCount(Dice), bandages = Inventory.GetItemCount(Bandage);

			GameRun.Press(GUIMysteryBoxScreen.instance, "open_button");
			GameRun.Wait(() => Inventory.GetItemCount(Box) == 0 && GUIMysteryBoxScreen.instance.doneAnimating);
			// Exactly one of the five possible prizes must have arrived. Jack is checked as a
			// count of exactly 1, the others as one more than before.
			int prizes = (Inventory.baseCurrency == coins + 250 ? 1 : 0) + (Inventory.GetItemCount(Dice) == dice + 1 ? 1 : 0)
				+ (Inventory.premiumCurrency == stars + 10 ? 1 : 0) + (Inventory.GetItemCount(Jack) == 1 ? 1 : 0) + (Inventory.GetItemCount(Bandage) == bandages + 1 ? 1 : 0);
			Assert.Equal(1, prizes);
			Assert.Equal(1, GameData.instance.totalBoxesOpened);

			GameRun.Press(GUIMysteryBoxScreen.instance, "prize_button");
			GameRun.Wait(() => GameRun.Shows(GUIMysteryContentsScreen.instance));
			GUIMysteryContentsScreen contents = GUIMysteryContentsScreen.instance;
			Assert.Equal("250 Coins", GameRun.Text(contents.commonElements[0], "name"));
			Assert.Equal("Lucky Dice", GameRun.Text(contents.rareElements[0], "name"));
			Assert.Equal("Bandage", GameRun.Text(contents.rareElements[1], "name"));   // the squad power a box can hold
			Assert.Equal("10 Stars", GameRun.Text(contents.specialElements[0], "name"));
			Assert.Equal("Jack", GameRun.Text(contents.superRareElements[0], "name"));
			// The second common slot stays hidden: the box has a single common prize.
			Assert.False(contents.commonElements[1].gameObject.activeSelf);
			Assert.Equal(0, exceptions);
		}
	}

	[Fact]
	public void TheDailyRewardIsCollectedOnceADay()
	{
		using (new GameRun(false))
		{
			GameRun.Wait(() => MasterObject.initialized);
			GameData.instance.firstTimePlayed = false;   // a player who played on the 1st comes back on the 2nd
			// The clock is set to the 1st and then the 2nd before login, so the run sees the
			// return on the next day.
			SyncTime.UtcNow = new DateTime(2024, 3, 1, 12, 0, 0);
			Assert.Equal(0, GameData.instance.daysPlayedInARow);
			SyncTime.UtcNow = new DateTime(2024, 3, 2, 12, 0, 0);
			GameRun.Wait(() => EVTALIALogin.loggedIn);
			GameRun.Wait(Host.Scenes.Touch);
			GameRun.Wait(() => GameRun.Shows(GUIDailyRewards.instance) && !GameRun.Shows(GUILoadingScreen.instance));

			// Two days are listed, and the test waits until both rows exist before reading them.
			GameRun.Wait(() => GUIDailyRewards.instance.list.GetDynamicLength() == 2);
			Transform days = Row(GUIDailyRewards.instance.list, 0);
			Assert.True(GameRun.Node<MUIButton>(days, "collect1").GetDisabled());   // day 2 is tomorrow
			Assert.True(GameRun.Node<MUIButton>(GUIDailyRewards.instance, "button").GetDisabled());
			GameRun.Press(days, "collect0");   // day 1: 100 coins
			// 1000 + 100 = 1100 coins.
			Assert.Equal(1100, Inventory.baseCurrency);
			Assert.True(GameRun.Node<Transform>(days, "check0_toggle").gameObject.activeSelf);
			// A collected day no longer takes clicks: the balance stays at 1100.
			Assert.False(GameRun.Node<MUIButton>(days, "collect0").DoEvent(MUIEvent.Click));
			Assert.Equal(1100, Inventory.baseCurrency);
			GameRun.Press(GUIDailyRewards.instance, "button");
			GameRun.Wait(() => !GameRun.Shows(GUIDailyRewards.instance));

			Assert.True(GameData.instance.hideDailyRewards);   // not again today
			SyncTime.UtcNow = new DateTime(2024, 3, 3, 12, 0, 0);
			Assert.False(GameData.instance.hideDailyRewards);
			// On the 3rd the rewards show again, and the streak is two days.
			Assert.Equal(2, GameData.instance.daysPlayedInARow);
		}
	}

	[Fact]
	public void AnAchievementIsRewardedOnce()
	{
		using (new GameRun())
		{
			// The coins are added to GameData's baseCurrency, and the challenge popup shows the
			// title of the coin achievement.
			GameData.instance.baseCurrency += 5000;   // coins earned count towards "Earn 5,000 coins"
			Assert.Equal("Earn 5,000 coins", GameRun.Text(ChallengeManager.instance, "title"));
			Assert.True(ChallengeManager.instance.popUp.gameObject.activeSelf);
			GameRun.Wait(() => GameRun.Node<Transform>(GUIBackground.instance, "achievements_marker_toggle").gameObject.activeSelf);

			GameRun.Press(GUIBackground.instance, "achievements_button");
			GameRun.Wait(() => GameRun.Shows(GUIAchievementsScreen.instance) && !GameRun.Shows(GUILoadingScreen.instance));
			Transform row = Row(GUIAchievementsScreen.instance.list, 0);
			Assert.True(GameRun.Node<MUIButton>(row, "collect0").GetDisabled());   // "Own 3 gunfighters": not yet
			// GetComponentsInChildren without an argument skips inactive objects, so collect0,
			// found by name above, is not active here.
			Assert.Equal(new[] { "collect1" }, row.GetComponentsInChildren<MUIButton>().Select(b => b.name));   // the one to collect shows, no other
			GameRun.Press(row, "collect1");   // 5 stars
			// 20 + 5 = 25 stars.
			Assert.Equal(25, Inventory.premiumCurrency);
			Assert.True(GameRun.Node<Transform>(row, "check1_toggle").gameObject.activeSelf);
			Assert.False(GameRun.Node<MUIButton>(row, "collect1").DoEvent(MUIEvent.Click));
			Assert.Equal(25, Inventory.premiumCurrency);
			Assert.False(GameRun.Node<Transform>(GUIBackground.instance, "achievements_marker_toggle").gameObject.activeSelf);
		}
	}

	[Fact]
	public void ACategoryScoreCompletesTheCurrentLevelsGoalOnly()
	{
		using (new GameRun())
		{
			Level dusk = JsonManager.GetItem<Level>(1101);
			dusk.SetCurrent();
			ChallengeManager.instance.SetAllLevelGoals();
			ChallengeManager.instance.SetCategoryScore(ChallengeCategory.Score, 1200);
			// Score 1200 passes Dusk's 200 goal; 1 kill falls short of its 2-kill goal.
			ChallengeManager.instance.SetCategoryScore(ChallengeCategory.Kills, 1);
			ChallengeManager.instance.SaveCompletedLevelGoals();

			Assert.True(ChallengeManager.instance.ChallengeIsComplete(2500001));    // Dusk: score 200
			Assert.False(ChallengeManager.instance.ChallengeIsComplete(2500002));   // Dusk: 2 kills
			// The Saloon's goal stays open: only the current level's goals are completed.
			Assert.False(ChallengeManager.instance.ChallengeIsComplete(2500003));   // the Saloon's score goal
			Assert.Equal(1, dusk.stars);
			// One goal gives Dusk 1 star, and the balance goes from 20 to 21 stars.
			Assert.Equal(21, Inventory.premiumCurrency);
		}
	}
}
