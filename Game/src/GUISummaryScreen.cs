using System;

using System.Collections.Generic;

using UnityEngine;

using PlayerIOClient;

#if UNITY_WEBPLAYER || UNITY_WEBGL
using FacebookGraph;
#endif


public class GUISummaryScreen : GUIScreenBase
{
	private class LeaderboardUpdateParams
	{
		public Level level;
		public int score;
		public bool submitScore;
	}
	
	public float totalTime = 3f;
	public float speed = 0.25f;
	
	public AudioClip coin;

	public MUIList goalList;
	public MUIList leaderboardList;

	public Animation starAnimation;

	public Animation[] doorAnimations;
	public AnimationClip[] doorClosingAnimations;
	private bool doorsAnimated = false;
	
	private bool next, on;
	
	private Transform[] createFriends = new Transform[10];
	private Transform[] createGoals = new Transform[3];
	
	[RequireType(typeof(PurchasableCountEntry))]
	public ManagedEntryRef invulnerableID = new ManagedEntryRef(23);
	private PurchasableCountEntry invulnerable;
	
	[RequireType(typeof(PurchasableCountEntry))]
	public ManagedEntryRef infiniteAmmoID = new ManagedEntryRef(24);
	private PurchasableCountEntry infiniteAmmo;
	
	[RequireType(typeof(PurchasableCountEntry))]
	public ManagedEntryRef diceID = new ManagedEntryRef(22);
	private PurchasableCountEntry dice;
	
	[RequireType(typeof(PurchasableCountEntry))]
	public ManagedEntryRef ticketID = new ManagedEntryRef(395977996);
	private PurchasableCountEntry ticket;
	
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef loadingScoreID = new ManagedEntryRef(1974005156);
	
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef numberRank = new ManagedEntryRef(2022568580);
	
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef percentRank = new ManagedEntryRef(1457765942);
	
	private int increaseBy = -1;
	private float time;
	private int coins, yourCoins;
	private int stars, yourStars;
	private int index;
	
	private Animation[][] animations = new Animation[3][];
	private bool[][] played = new bool[3][];

	private bool askedForReview;
	
	public delegate void Replace();

	public static FacebookLeaderboardManager fbLeaderboard = new FacebookLeaderboardManager();
	
	private static LeaderboardResult lastLeaderboardResult;
	
	public int maxTimesAskedForReview = 3;
	public int repeatRateOfAskingForReview = 3;

	public int maxTimesAskedForFacebook = 3;
	public int repeatRateOfAskingForFacebook = 3;
	
	public Transform[] lottoStars;
	public Transform[] lottoBullets;
	public Transform[] lottoHearts;
	public Transform[] lottoHats;
	public Transform[] lottoMoneybags;
	public Transform[] lottoTreasure;
	
	private int indexOfPlayer;
	private Vector3 leaderboardPosition;
	
	private List<LeaderboardScore> friendLeaderboardScores = new List<LeaderboardScore>();
	
	public List<Transform> globalLeaderboardEntries;
	public List<Transform> globalLeaderboardOtherRankings;
	
	private bool calledOnce;
	private bool okButtonEnabled;

	private bool leaderboardLoaded;

	private bool hide;

	private bool neverAskReviewAgain
	{
		get
		{
			if (!PlayerPrefs.HasKey("neverAskReviewAgain"))
				PlayerPrefs.SetInt("neverAskReviewAgain", 1);
			
			return PlayerPrefs.GetInt("neverAskReviewAgain") > 0;
		}
		set
		{
			if (value)
				PlayerPrefs.SetInt("neverAskReviewAgain", 1);
			else
				PlayerPrefs.SetInt("neverAskReviewAgain", 0);
		}
	}
	private int timesAskedForReview
	{
		get
		{
			if (!PlayerPrefs.HasKey("timesAskedForReview"))
				PlayerPrefs.SetInt("timesAskedForReview", 0);
			
			return PlayerPrefs.GetInt("timesAskedForReview");
		}
		set
		{
			PlayerPrefs.SetInt("timesAskedForReview", value);
		}
	}
	private int countOfGamesPlayedSinceAskedForReview
	{
		get
		{
			if (!PlayerPrefs.HasKey("countOfGamesPlayedSinceAskedForReview"))
				PlayerPrefs.SetInt("countOfGamesPlayedSinceAskedForReview", -1);
			
			return PlayerPrefs.GetInt("countOfGamesPlayedSinceAskedForReview");
		}
		set
		{
			PlayerPrefs.SetInt("countOfGamesPlayedSinceAskedForReview", value);
		}
	}

	private bool neverAskFacebookAgain
	{
		get
		{
			if (!PlayerPrefs.HasKey("neverAskFacebookAgain"))
				PlayerPrefs.SetInt("neverAskFacebookAgain", 1);
			
			return PlayerPrefs.GetInt("neverAskFacebookAgain") > 0;
		}
		set
		{
			if (value)
				PlayerPrefs.SetInt("neverAskFacebookAgain", 1);
			else
				PlayerPrefs.SetInt("neverAskFacebookAgain", 0);
		}
	}
	private int timesAskedForFacebook
	{
		get
		{
			if (!PlayerPrefs.HasKey("timesAskedForFacebook"))
				PlayerPrefs.SetInt("timesAskedForFacebook", 0);
			
			return PlayerPrefs.GetInt("timesAskedForFacebook");
		}
		set
		{
			PlayerPrefs.SetInt("timesAskedForFacebook", value);
		}
	}
	private int countOfGamesPlayedSinceAskedForFacebook
	{
		get
		{
			if (!PlayerPrefs.HasKey("countOfGamesPlayedSinceAskedForFacebook"))
				PlayerPrefs.SetInt("countOfGamesPlayedSinceAskedForFacebook", 0);
			
			return PlayerPrefs.GetInt("countOfGamesPlayedSinceAskedForFacebook");
		}
		set
		{
			PlayerPrefs.SetInt("countOfGamesPlayedSinceAskedForFacebook", value);
		}
	}
	
	public GUISummaryScreen()
	{
	}
	
	public static GUISummaryScreen instance
	{
		get
		{
			return Singleton<GUISummaryScreen>.instance;
		}
	}
	
	public void Awake()
	{
		invulnerable = JsonManager.GetItem<PurchasableCountEntry>(invulnerableID);
		infiniteAmmo = JsonManager.GetItem<PurchasableCountEntry>(infiniteAmmoID);
		dice = JsonManager.GetItem<PurchasableCountEntry>(diceID);
		ticket = JsonManager.GetItem<PurchasableCountEntry>(ticketID);
		Util.DoReplacements(transform, "summary_toggle", true);
		leaderboardPosition = leaderboardList.transform.localPosition;
	}
	
	public override void ScreenStart()
	{
		Dictionary<string, object> replacements = new Dictionary<string, object>();
		replacements[Replacements.FIRST_BUTTON] = new MUIButton.ButtonReplacementData(new MUICallback(FirstPlaceButtonClicked));
		replacements[Replacements.PLAYER_BUTTON] = new MUIButton.ButtonReplacementData(new MUICallback(PlayerButtonClicked));
		replacements[Replacements.FIRST_BUTTON_SET_DISABLED] = true;
		replacements[Replacements.PLAYER_BUTTON_SET_DISABLED] = true;
		
		replacements[Replacements.DICE_BUTTON] = new MUIButton.ButtonReplacementData(
			new MUICallback(BuyConsumable), dice);
		if (dice.baseCost > 0)
		{
			replacements[Replacements.DICE_PRICE] = dice.baseCost.ToString("N0", GameData.instance.nfi);
		}
		else
		{
			replacements[Replacements.DICE_PRICE] = dice.premiumCost.ToString("N0", GameData.instance.nfi);
		}
		replacements[Replacements.DICE_COIN_TOGGLE] = dice.baseCost > 0;
		replacements[Replacements.DICE_PREMIUM_TOGGLE] = dice.premiumCost > 0;
		
		replacements[Replacements.INVULNERABLE_BUTTON] = new MUIButton.ButtonReplacementData(
			new MUICallback(BuyConsumable), invulnerable);
		if (invulnerable.baseCost > 0)
		{
			replacements[Replacements.INVULNERABLE_PRICE] = invulnerable.baseCost.ToString("N0", GameData.instance.nfi);
		}
		else
		{
			replacements[Replacements.INVULNERABLE_PRICE] = invulnerable.premiumCost.ToString("N0", GameData.instance.nfi);
		}
		replacements[Replacements.INVULNERABLE_COIN_TOGGLE] = invulnerable.baseCost > 0;
		replacements[Replacements.INVULNERABLE_PREMIUM_TOGGLE] = invulnerable.premiumCost > 0;
		
		replacements[Replacements.INFINITE_BUTTON] = new MUIButton.ButtonReplacementData(
			new MUICallback(BuyConsumable), infiniteAmmo);
		if (infiniteAmmo.baseCost > 0)
		{
			replacements[Replacements.INFINITE_PRICE] = infiniteAmmo.baseCost.ToString("N0", GameData.instance.nfi);
		}
		else
		{
			replacements[Replacements.INFINITE_PRICE] = infiniteAmmo.premiumCost.ToString("N0", GameData.instance.nfi);
		}
		replacements[Replacements.INFINITE_COIN_TOGGLE] = infiniteAmmo.baseCost > 0;
		replacements[Replacements.INFINITE_PREMIUM_TOGGLE] = infiniteAmmo.premiumCost > 0;

		replacements[Replacements.PRIZE_BUTTON] = new MUIButton.ButtonReplacementData(new MUICallback(PrizeButtonClicked), null);

		replacements[Replacements.TICKET_BUTTON] = new MUIButton.ButtonReplacementData(
			new MUICallback(BuyConsumable), ticket);
		if (ticket.baseCost > 0)
		{
			replacements[Replacements.TICKET_PRICE] = ticket.baseCost.ToString("N0", GameData.instance.nfi);
		}
		else
		{
			replacements[Replacements.TICKET_PRICE] = ticket.premiumCost.ToString("N0", GameData.instance.nfi);
		}
		replacements[Replacements.TICKET_COIN_TOGGLE] = ticket.baseCost > 0;
		replacements[Replacements.TICKET_PREMIUM_TOGGLE] = ticket.premiumCost > 0;
		
		replacements[Replacements.CONNECT_TO_FACEBOOK] = new MUIButton.ButtonReplacementData(new MUICallback(OnFacebookButtonClicked));
		
		Util.DoReplacements(transform, replacements);
		
		for (int i = 0; i < globalLeaderboardEntries.Count; i++)
			globalLeaderboardEntries[i].gameObject.SetActive(false);

		leaderboardList.Clear();

		UpdateLeaderboardInitial();
	}
	
	private void OnFacebookButtonClicked(MUIElement elem)
	{
		GeneratedPlugin.DebugLog("Facebook summary button Clicked");
		
		Util.DoReplacements(transform, Replacements.GETTING_LEADERBOARDS_TOGGLE, true);
		
		DALVEROFacebookBinding.LogIn(String.Empty, () =>
		{
			GeneratedPlugin.DebugLog("Facebook Successful on summary");
			
			Util.DoReplacements(transform, Replacements.CONNECT_TO_FACEBOOK_TOGGLE, false);
			
			UpdateLeaderboard();
		}, () => 
		{
			GeneratedPlugin.DebugLog("Facebook login failed on summary.");
			
			Util.DoReplacements(transform, Replacements.GETTING_LEADERBOARDS_TOGGLE, false);
		});
	}
		
	private void PrizeButtonClicked(MUIElement element)
	{
		GUILoadingScreen.instance.Show(LoadTournamentPrize);
	}
	
	private void LoadTournamentPrize()
	{
		GUITournamentPrizeScreen.instance.gameObject.SetActive(true);
	}
	
	public override void OnScreenEnabled(bool on)
	{
		if (on)
		{
			Show();
			
			hide = false;
			doorsAnimated = false;

			leaderboardLoaded = false;
			
			for (int i = 0; i < doorAnimations.Length && i < doorClosingAnimations.Length; i++)
			{
				doorAnimations[i].Stop();
				doorAnimations[i].Play(doorClosingAnimations[i].name);
			}

			if (Level.current == null)
				return;

			Dictionary<string, object> replacements = new Dictionary<string, object>();

			replacements[Replacements.TITLE] = Level.current.nameEntry;
			replacements[Replacements.LOTTO_TOGGLE] = DebugSettings.LottoMode;
			replacements[Replacements.SUMMARY_TOGGLE] = !Level.current.endless && !DebugSettings.LottoMode;
			replacements[Replacements.ENDLESS_TOGGLE] = Level.current.endless && !DebugSettings.LottoMode;
			replacements[Replacements.FIRST_BUTTON_SET_DISABLED] = true;
			replacements[Replacements.PLAYER_BUTTON_SET_DISABLED] = true;
			replacements[Replacements.GETTING_LEADERBOARDS_TOGGLE] = true;
			replacements[Replacements.OK_BUTTON_SET_DISABLED] = true;

			if (Level.current.endless)
				replacements[Replacements.POINTS_BEST] = Level.current.bestScore.ToString("N0", GameData.instance.nfi);
			else
				replacements[Replacements.POINTS_BEST] = Util.GetLocalizedString(loadingScoreID);

			Util.DoReplacements(transform, replacements);

			Refresh();

			UpdateLeaderboardInitial();
			
			time = 0f;
			increaseBy = -1;
			
			calledOnce = false;
			okButtonEnabled = false;
			
			askedForReview = false;

			if (!neverAskFacebookAgain)
			{
				if (countOfGamesPlayedSinceAskedForFacebook >= repeatRateOfAskingForFacebook)
				{
					GUIHintManager.instance.Show(Prefabs.instance.hints.facebook);
					countOfGamesPlayedSinceAskedForFacebook = 0;
					timesAskedForFacebook++;
					if (timesAskedForFacebook >= maxTimesAskedForFacebook)
						neverAskFacebookAgain = true;
				}
			}
		}
	}
	
	public void Show(Replace replace)
	{
		if (gameObject.activeSelf)
			return;
		
		replace();
		
		gameObject.SetActive(true);
	}
	
	public override void CallOnceInUpdate()
	{
		if (Level.current != null)
			Analytics.Screen("Summary." + Util.GetEnglishString(Level.current.nameEntry));
		
		GUILoadingScreen.instance.Hide();
	}
	
	private void SwitchToMainScreen()
	{
		instance.gameObject.SetActive(false);
		
		if (GUIMainScreen.instance != null)
			GUIMainScreen.instance.gameObject.SetActive(true);
		else
			GUIManager.instance.SetScreen(GUIScreen.Main);
	}
	
	private void Show()
	{
		if (animation != null)
		{
			foreach (AnimationState state in animation)
			{
				if (state.speed < 0f)
					state.speed *= -1f;
			}
			animation.Stop();
			animation.Play();
		}
	}
	
	public void Hide()
	{
		if (animation != null && !hide)
		{
			foreach (AnimationState state in animation)
			{
				if (state.speed > 0f)
					state.speed *= -1f;
	
				state.normalizedTime = 1f;
			}
			animation.Play();
		}
		hide = true;
	}
	
	private static int statusDialog = 0;
	
	private static LeaderboardUpdateParams currentLeaderboardRetryParams;
	private static int currentLeaderboardYesNo = 0;
	
	public override void ScreenUpdate()
	{
		if (animation != null)
		{
			if (!animation.isPlaying)
			{
				if (hide)
				{
					gameObject.SetActive(false);
					
					if (GUIMainScreen.instance != null && GUIMainScreen.instance.gameObject.activeSelf)
						GUIMainScreen.instance.CallOnceAfterLoadingScreen();
				}
			}
			else
			{
				if (GameData.instance.paused)
				{
					foreach (AnimationState state in animation)
					{
						state.normalizedTime += RealTimeManager.Instance.realDeltaTime * state.speed / state.length;
					}
				}
			}
		}
		else
		{
			if (hide)
				gameObject.SetActive(false);
		}
		
		if (currentLeaderboardRetryParams != null)
		{
			var retryParams = currentLeaderboardRetryParams;
			currentLeaderboardRetryParams = null;
			
			currentLeaderboardYesNo = NetworkManager.instance.DisplayInternetUnreachableQuery(
				new MUICallback((elem) =>
				{
					currentLeaderboardYesNo = 0;
					
					if (statusDialog == 0)
						statusDialog = DialogManager.instance.DoStatusDialog(Util.GetLocalizedString(NetworkManager.instance.internetUnreachableWaitMessage));
					
					UpdateLeaderboard(retryParams.level, retryParams.score, retryParams.submitScore, false, null, null);
				}),
				new MUICallback((elem) =>
				{
					currentLeaderboardYesNo = 0;
					
					if (statusDialog != 0)
					{
						DialogManager.instance.CloseDialog(statusDialog);
						statusDialog = 0;
					}
					
					GUILoadingScreen.instance.Show(SwitchToMainScreen);
				}));
		}
		
		if (Level.current == null)
			return;
		
		if (Level.current.endless && TournamentManager.instance.ticketCount < 3)
		{
			RefreshEndless();
		}

		if (fbLeaderboard.UpdatePics())
		{			
			for (int i = 0; i < fbLeaderboard.friends.Count; i++)
			{
				FacebookLeaderboardManager.FacebookLeaderboardFriend friend = fbLeaderboard.friends[i];
				
				if (friend.newPicture)
				{
					for (int j = 0; j < friendLeaderboardScores.Count; j++)
					{
						if (friendLeaderboardScores[j].id == friend.id)
						{
							if (j < createFriends.Length-1)
							{
								Util.DoReplacements(createFriends[j], "image", friend.picTexture);
							}
							else if (friendLeaderboardScores[j].isCurrentPlayer)
							{
								Util.DoReplacements(createFriends[createFriends.Length-1], "image", friend.picTexture);
							}
							break;
						}
					}
					friend.newPicture = false;
				}
			}
		}

		if (!doorsAnimated && leaderboardLoaded && fbLeaderboard.gotFriends && !fbLeaderboard.picsLoading)
		{
			Util.DoReplacements(transform, "getting_leaderboards_toggle", false);

			foreach (Animation anim in doorAnimations)
			{
				anim.Stop();
				anim.Play();
			}
			doorsAnimated = true;
		}
		
		if (GunThrower.instance == null || GunThrower.instance.spawner == null || !GunThrower.instance.spawner.gameOver)
		{
			if (!okButtonEnabled)
			{
				Util.DoReplacements(transform, Replacements.OK_BUTTON_SET_DISABLED, false);
				okButtonEnabled = true;
			}
			
			return;
		}
	
		if (index < createGoals.Length && index < Level.current.goals.Length)
		{
			ChallengeEntry entry = JsonManager.GetItem<ChallengeEntry>(Level.current.goals[index]);
	
			if (entry.animateStar)
			{
				if (!on)
				{
					Util.DoReplacements(createGoals[index], "GoalStar_toggle", true);
					on = true;
				}
				
				PlayAnimation();
			}
			else
			{
				next = true;
			}
			
			if (next)
			{
				if (entry.animateStar)
				{
					Util.DoReplacements(transform, Replacements.PREMIUM, (++yourStars).ToString("D6"));
					
					if (starAnimation != null)
					{
						starAnimation.Stop();
						starAnimation.Play();
					}
				}
				
				index++;
				entry.animateStar = false;
				
				next = false;
				on = false;
			}
		}
		else
		{
			if (coins > 0 && (Time.time > time + speed))
			{
				if (increaseBy < 0)
					increaseBy = (int)((float)coins / (float)(totalTime / speed));
				if (coins < increaseBy)
					increaseBy = coins;
				if (increaseBy < 1)
					increaseBy = 1;
				
				MUISounds.instance.PlayUISound(coin);
		
				var replacements = new Dictionary<string, object>();
				replacements[Replacements.COINS_COUNT] = (coins-=increaseBy).ToString("N0", GameData.instance.nfi);
				replacements[Replacements.COIN] = (yourCoins+=increaseBy).ToString("D6");
	
				Util.DoReplacements(transform, replacements);
				time = Time.time;
			}
	
			if (Level.current.completed || Level.current.endless)
			{
				if (!calledOnce)
				{
					for (int i = 0; i < Level.current.goals.Length; i++)
					{
						if (ChallengeManager.instance.ChallengeIsComplete(Level.current.goals[i].id))
						{
							ChallengeEntry goalEntry = JsonManager.GetItem<ChallengeEntry>(Level.current.goals[i]);
							if (!goalEntry.rewarded)
							{
								goalEntry.rewarded = true;

								GunFighter scribble = JsonManager.GetItemNoWarn<GunFighter>(goalEntry.reward.item);
								
								if (scribble == null || !scribble.owned)
								{
									GUIRewardsManager.GiveReward(goalEntry.reward.item, goalEntry.reward.amount, Prefabs.instance.hints.reward, goalEntry.reward.RewardReplace);
								}
								
								SaveDataInterface.Save();
							}
						}
					}
				
					if (Level.current.unlocks != ManagedEntryRef.NULL)
					{
						GunFighter gunFighterEntry = JsonManager.GetItem<GunFighter>(Level.current.unlocks);
						if (gunFighterEntry.locked)
						{
							gunFighterEntry.locked = false;

							GUIHintManager.instance.Show(Prefabs.instance.hints.characterUnlocked, gunFighterEntry.UnlockedReplace);

							GeneratedPlugin.DebugLog("You unlocked " + gunFighterEntry.displayName + "!");
							SaveDataInterface.Save();
							
#if UNITY_WEBPLAYER || UNITY_WEBGL
							JavascriptReload.Instance.ReloadUnity3D("FishFanman", false);
#endif
						}
					}
					
					if (countOfGamesPlayedSinceAskedForReview >= 0)
						countOfGamesPlayedSinceAskedForReview++;
					
					if (countOfGamesPlayedSinceAskedForFacebook >= 0)
						countOfGamesPlayedSinceAskedForFacebook++;

					calledOnce = true;
				}
				
				if (!GUIHintManager.instance.gameObject.activeSelf && !askedForReview)
				{
					if (!neverAskReviewAgain)
					{
						if (Level.current.askForReviewAfter && countOfGamesPlayedSinceAskedForReview < 0 || countOfGamesPlayedSinceAskedForReview >= repeatRateOfAskingForReview)
						{
							GunfighterDialog.instance.AskForReviewDialog(Review, NeverAskAgain, AskAgainLater);
	
							countOfGamesPlayedSinceAskedForReview = 0;
						}

					}

					askedForReview = true;
				}
			}
			
			if (!okButtonEnabled)
			{
				if (askedForReview || !Level.current.completed)
				{
					Util.DoReplacements(transform, Replacements.OK_BUTTON_SET_DISABLED, false);
					okButtonEnabled = true;
				}
				
			}
			
		}
	}
	
	private void Review(MUIElement element)
	{
		GameData.AskForReview();
		
		NeverAskAgain(null);
	}
	
	private void NeverAskAgain(MUIElement element)
	{
		neverAskReviewAgain = true;
		
		SaveDataInterface.Save();
	}
	
	private void AskAgainLater(MUIElement element)
	{
		if (++timesAskedForReview > maxTimesAskedForReview)
		{
			NeverAskAgain(null);
		}
		else
		{
			SaveDataInterface.Save();
		}
	}
	
	public void PlayAnimation()
	{
		for (int i = 0; i < animations[index].Length; i++)
		{
			if (!animations[index][i].isPlaying)
			{
				if (!played[index][i])
				{
					animations[index][i].Stop();
					animations[index][i].Play();
					played[index][i] = true;
					next = false;
				}
				else
				{
					next = true;
				}
			}
			else
			{
				if (GameData.instance.paused)
				{
					foreach (AnimationState state in animations[index][i])
					{
						state.normalizedTime += RealTimeManager.Instance.realDeltaTime * state.speed / state.length;
					}
				}
			}
		}
	}
	
	private void FirstPlaceButtonClicked(MUIElement element)
	{
		leaderboardList.SetPage(0);
	}
	
	private void PlayerButtonClicked(MUIElement element)
	{
		leaderboardList.SetPage(indexOfPlayer);
	}

	private void RefreshSummary()
	{
		if (Level.current.endless || DebugSettings.LottoMode)
			return;

		if (GunThrower.instance != null && GunThrower.instance.spawner != null)
		{
			GunThrower.instance.spawner.SetFinalValues();
		}

		var replacements = new Dictionary<string, object>();
		replacements[Replacements.END_SCREEN_TOGGLE] = GunThrower.instance != null &&
			GunThrower.instance.spawner != null 
				&& (GunThrower.instance.spawner.gameOver || GameData.instance.paused);
		replacements[Replacements.START_SCREEN_TOGGLE] = GunThrower.instance == null ||
			GunThrower.instance.spawner == null
				|| (!GunThrower.instance.spawner.gameOver && !GameData.instance.paused);
		
		if (GunThrower.instance != null && GunThrower.instance.spawner != null)
		{
			int totalScore = GunThrower.instance.spawner.GetTotalScore();
			replacements[Replacements.POINTS_TOTAL] = totalScore.ToString("N0", GameData.instance.nfi);

			if (totalScore > Level.current.bestScore)
			{
				Level.current.bestScore = totalScore;
			}
		}

		replacements[Replacements.DICE_COUNT] = InventoryManager.instance.GetItemCount(dice.item.id);
		replacements[Replacements.INVULNERABLE_COUNT] = InventoryManager.instance.GetItemCount(invulnerable.item.id);
		replacements[Replacements.INFINITE_COUNT] = InventoryManager.instance.GetItemCount(infiniteAmmo.item.id);

		replacements[Replacements.POINTS_BEST] = Level.current.bestScore.ToString("N0", GameData.instance.nfi);

		replacements[Replacements.OK_BUTTON_TOGGLE] = true;

		Util.DoReplacements(transform, replacements);
		replacements.Clear();
		
		for (int i = 0; i < createGoals.Length; i++)
		{
			if (createGoals[i] == null)
			{
				goalList.Clear();
				break;
			}
		}
		
		int goalIndex = 0;

		coins = 0;
		
		if (GunThrower.instance != null && GunThrower.instance.spawner != null && GunThrower.instance.spawner.gameOver)
		{
			coins = GunThrower.instance.spawner.GetTotalMoney();
		}
		
		stars = 0;
		
		for (int i = 0; i < Level.current.goals.Length; i++)
		{
			replacements.Clear();

			ChallengeEntry goalEntry = JsonManager.GetItem<ChallengeEntry>(Level.current.goals[i]);
			if (goalEntry.type == ChallengeType.EndlessMission && !goalEntry.active)
				continue;
			bool challengeComplete = ChallengeManager.instance.ChallengeIsComplete(goalEntry.id);
			if (challengeComplete && goalEntry.animateStar)
				stars++;
			
			if (createGoals[goalIndex] == null)
			{
				createGoals[goalIndex] = (Transform)Instantiate(Prefabs.instance.goal, Prefabs.instance.goal.position, Prefabs.instance.goal.rotation);
				goalList.AddListElement(createGoals[goalIndex].gameObject);
				
				animations[goalIndex] = createGoals[goalIndex].GetComponentsInChildren<Animation>(true);
				played[goalIndex] = new bool[animations[goalIndex].Length];
			}
			
			foreach (Animation anim in animations[goalIndex])
				anim.Stop();
			for (int j = 0; j < played[goalIndex].Length; j++)
				played[goalIndex][j] = false;

			createGoals[goalIndex].gameObject.SetActive(true);

			replacements["goalTitle"] = Util.GetLocalizedString(goalEntry.nameEntry, goalEntry.requiredScore.ToString("N0", GameData.instance.nfi));
			
			bool gunThrowerFinished = false;
			if (GunThrower.instance != null && GunThrower.instance.spawner != null)
				gunThrowerFinished = GunThrower.instance.spawner.gameOver;
			
			if (challengeComplete)
				replacements["GoalDescription"] = Util.GetLocalizedString(goalEntry.descriptionCompleteEntry, goalEntry.requiredScore.ToString("N0", GameData.instance.nfi));
			else if (!goalEntry.cumulative && !GameData.instance.paused && !gunThrowerFinished
				|| goalEntry.category == ChallengeCategory.CharactersUsed)
				replacements["GoalDescription"] = Util.GetLocalizedString(goalEntry.descriptionIncompleteEntry, goalEntry.requiredScore.ToString("N0", GameData.instance.nfi));
			else
				replacements["GoalDescription"] = Util.GetLocalizedString(ChallengeEntry.slashEntry, goalEntry.score.ToString("N0", GameData.instance.nfi), goalEntry.requiredScore.ToString("N0", GameData.instance.nfi));
			
			replacements["GoalIcon"] = goalEntry.icon;
			replacements["GoalStar_toggle"] = challengeComplete && !goalEntry.animateStar;
			replacements["star_effects_toggle"] = challengeComplete && goalEntry.animateStar;
			Util.DoReplacements(createGoals[goalIndex], replacements);
			goalIndex++;
			
			if (goalIndex >= createGoals.Length)
				break;
		}
		
		for (int i = goalIndex; i < createGoals.Length; i++)
		{
			if (createGoals[i] != null)
				createGoals[i].gameObject.SetActive(false);
		}

		replacements.Clear();
		
		yourCoins = GameData.instance.baseCurrency - coins;
		yourStars = GameData.instance.premiumCurrency - stars;
		
		replacements[Replacements.COIN] = yourCoins.ToString("D6");
		replacements[Replacements.PREMIUM] = yourStars.ToString("D6");
		replacements[Replacements.COINS_COUNT] = coins.ToString("N0", GameData.instance.nfi);
		
		Util.DoReplacements(transform, replacements);
		index = 0;
		next = false;
		on = false;
		
		Util.DoReplacements(transform, replacements);
	}
	
	private void RefreshEndless()
	{
		if (!Level.current.endless || DebugSettings.LottoMode)
			return;
		
		if (GunThrower.instance != null && GunThrower.instance.spawner != null)
		{
			GunThrower.instance.spawner.SetFinalValues();
		}
		
		var replacements = new Dictionary<string, object>();
		
		yourCoins = GameData.instance.baseCurrency;
		yourStars = GameData.instance.premiumCurrency;
		
		replacements[Replacements.COIN] = yourCoins.ToString("D6");
		replacements[Replacements.PREMIUM] = yourStars.ToString("D6");
		
		replacements[Replacements.NEXT_TICKET_TIMER] = TournamentManager.instance.nextTicket.timeLeft;
		replacements[Replacements.TICKET_AMOUNT] = TournamentManager.instance.ticketCount;
		
		replacements[Replacements.NEXT_TICKET_TEXT_TOGGLE] = TournamentManager.instance.ticketCount < 3;
		replacements[Replacements.NEXT_TICKET_TIMER_TOGGLE] = TournamentManager.instance.ticketCount < 3;
		replacements[Replacements.OK_BUTTON_TOGGLE] = GameData.instance.paused || TournamentManager.instance.ticketCount > 0;
		replacements[Replacements.TICKET_BUTTON_TOGGLE] = !GameData.instance.paused && !(TournamentManager.instance.ticketCount > 0);
		replacements[Replacements.VIEW_PRIZES_TOGGLE] = !GameData.instance.paused;
		replacements[Replacements.PRIZE_AVAILABLE_TOGGLE] = TournamentManager.instance.showRewards;

		Util.DoReplacements(transform, replacements);
	}

	private void RefreshLotto()
	{
		if (!DebugSettings.LottoMode)
			return;
		
		var replacements = new Dictionary<string, object>();
		replacements[Replacements.STARS_TOGGLE] = GunfightHud.instance != null && GunfightHud.instance.lottoStars >= GunfightHud.instance.lottoIconsStar.Count;
		replacements[Replacements.TREASURE_TOGGLE] = GunfightHud.instance != null && GunfightHud.instance.lottoTreasures >= GunfightHud.instance.lottoIconsTreasure.Count;
		replacements[Replacements.HATS_TOGGLE] = GunfightHud.instance != null && GunfightHud.instance.lottoHats >= GunfightHud.instance.lottoIconsHat.Count;
		replacements[Replacements.BULLETS_TOGGLE] = GunfightHud.instance != null && GunfightHud.instance.lottoBullets >= GunfightHud.instance.lottoIconsBullet.Count;
		replacements[Replacements.MONEY_BAGS_TOGGLE] = GunfightHud.instance != null && GunfightHud.instance.lottoMoneyBags >= GunfightHud.instance.lottoIconsMoneyBag.Count;
		replacements[Replacements.HEARTS_TOGGLE] = GunfightHud.instance != null && GunfightHud.instance.lottoHearts >= GunfightHud.instance.lottoIconsHeart.Count;
		
		replacements[Replacements.OK_BUTTON_TOGGLE] = true;
		
		if (GunfightHud.instance != null)
		{
			bool summaryState = !GunfightHud.instance.goalsShown;
			
			for (int i = 0; i < lottoStars.Length; i++)
				lottoStars[i].gameObject.SetActive(summaryState || GunfightHud.instance.lottoStars > i);
			for (int i = 0; i < lottoTreasure.Length; i++)
				lottoTreasure[i].gameObject.SetActive(summaryState || GunfightHud.instance.lottoTreasures > i);
			for (int i = 0; i < lottoHats.Length; i++)
				lottoHats[i].gameObject.SetActive(summaryState || GunfightHud.instance.lottoHats > i);
			for (int i = 0; i < lottoBullets.Length; i++)
				lottoBullets[i].gameObject.SetActive(summaryState || GunfightHud.instance.lottoBullets > i);
			for (int i = 0; i < lottoMoneybags.Length; i++)
				lottoMoneybags[i].gameObject.SetActive(summaryState || GunfightHud.instance.lottoMoneyBags > i);
			for (int i = 0; i < lottoHearts.Length; i++)
				lottoHearts[i].gameObject.SetActive(summaryState || GunfightHud.instance.lottoHearts > i);
		}
		
		Util.DoReplacements(transform, replacements);
	}
	
	public void Refresh()
	{
		if (Level.current == null)
			return;
		
		RefreshLotto();
		RefreshEndless();
		RefreshSummary();
	}
	
	public static void UpdateLeaderboard()
	{
		UpdateLeaderboard(Level.current, -1, false, false, null, null);
	}
	
	public static void UpdateLeaderboardInitial()
	{
		UpdateLeaderboard(Level.current, -1, false, true, null, null);
	}

	public static void SubmitScoreAndUpdateLeaderboard(int score)
	{
		UpdateLeaderboard(Level.current, score, true, false, null, null);
	}

	public static void UpdateLeaderboard(System.Action successCallback, System.Action failureCallback)
	{
		UpdateLeaderboard(Level.current, -1, false, false, successCallback, failureCallback);
	}

	private static string lastSubmittedLevel = string.Empty;
	private static int lastSubmittedLevelScore = -1;

	private static void UpdateLeaderboard(Level currentLevel, int score, bool submitScore, bool initialDisplay, System.Action successCallback, System.Action failureCallback)
	{
		if (currentLevel == null || string.IsNullOrEmpty(currentLevel.playerIOLeaderBoardId))
		{
			if (failureCallback != null)
				failureCallback();
			return;
		}
		
		bool display = (Level.current == currentLevel);

		if (successCallback == null && failureCallback == null && currentLeaderboardYesNo == 0)
		{
			successCallback = () =>
			{
				if (statusDialog != 0)
				{
					DialogManager.instance.CloseDialog(statusDialog);
					statusDialog = 0;
				}
			};
			
			failureCallback = () =>
			{
				if (currentLeaderboardYesNo == 0)
				{
					if (currentLeaderboardRetryParams == null
						|| currentLeaderboardRetryParams.level.playerIOLeaderBoardId != currentLevel.playerIOLeaderBoardId
						|| !currentLeaderboardRetryParams.submitScore || submitScore)
					{
						currentLeaderboardRetryParams = new LeaderboardUpdateParams()
						{
							level = currentLevel,
							score = score,
							submitScore = submitScore
						};
					}
				}
			};
		}

		if (Level.current.endless)
		{
			if (!EVTALIALogin.loggedIn)
			{
				if (display && instance != null)
					instance.RefreshPercentileNoLogIn();
				
				if (initialDisplay)
				{
					if (successCallback != null)
						successCallback();
				}
				else
				{
					NetworkManager.instance.CheckNetworkReachable(successCallback, failureCallback);
				}
				
				return;
			}
		}
		else
		{
			if (!EVTALIALogin.facebookConnected)
			{
				if (display && instance != null)
					instance.RefreshAllTimeNoLogIn();
				
				if (initialDisplay)
				{
					if (successCallback != null)
						successCallback();
				}
				else
				{
					NetworkManager.instance.CheckNetworkReachable(successCallback, failureCallback);
				}
				
				return;
			}
		}
		
		submitScore = submitScore && score >= 0;
		
		string level = currentLevel.playerIOLeaderBoardId;
		
		DateTime today = ClientBigDBManager.Today;

		if (lastSubmittedLevel == level)
		{
			score = Math.Max(score, lastSubmittedLevelScore);
			lastSubmittedLevelScore = score;
		}
		else if (submitScore)
		{
			lastSubmittedLevelScore = score;
			lastSubmittedLevel = level;
		}
		
		bool alreadyDownloaded = false;

		if (lastLeaderboardResult != null && Level.current.playerIOLeaderBoardId == lastLeaderboardResult.level)
		{
			if (!Level.current.endless)
			{
				if (lastLeaderboardResult.tournament == null)
				{
					alreadyDownloaded = true;
				}
			}
			else
			{
				if (lastLeaderboardResult.date == today && lastLeaderboardResult.tournament != null)
				{
					TournamentEntry tournament = TournamentManager.instance.GetTournamentForDay(today);
					if (tournament != null && tournament.id == lastLeaderboardResult.tournament.id)
					{
						alreadyDownloaded = true;
					}
				}
			}
		}

		if (alreadyDownloaded)
		{
			if (score < 0)
				score = lastLeaderboardResult.playerScore;
			
			if (initialDisplay && instance != null)
			{
				if (!Level.current.endless)
					instance.RefreshAllTimeLeaderboard(lastLeaderboardResult);
				else
					instance.RefreshPercentileLeaderboard(lastLeaderboardResult);
				if (successCallback != null)
					successCallback();
				
				return;
			}
		}

		if (!Level.current.endless)
		{
			if (display && instance != null)
			{
				if (alreadyDownloaded)
					instance.RefreshAllTimeLeaderboard(lastLeaderboardResult);
				else if (initialDisplay)
					instance.RefreshAllTimeLeaderboardWaiting();
			}
			
			if (EVTALIALogin.facebookConnected)
			{
				fbLeaderboard.UpdateFriendsScores(today, Level.current.playerIOLeaderBoardId, score, submitScore, 
					result => 
					{
						if (Level.current.playerIOLeaderBoardId == level)
						{
							if (lastLeaderboardResult == null || level != lastLeaderboardResult.level || lastLeaderboardResult.playerScore < result.playerScore)
								lastLeaderboardResult = result;
							
							if (display && instance != null)
								instance.RefreshAllTimeLeaderboard(lastLeaderboardResult);
						}
					
						if (successCallback != null)
							successCallback();
					}, 
					() =>
					{
					if (Level.current.playerIOLeaderBoardId == level && display && instance != null)
						instance.RefreshAllTimeError();
					
					if (failureCallback != null)
						failureCallback();
					}
				);
			}
		}
		else
		{
			if (display && instance != null)
			{
				if (alreadyDownloaded)
					instance.RefreshPercentileLeaderboard(lastLeaderboardResult);
				else if (initialDisplay)
					instance.RefreshPercentileLeaderboardWaiting();
			}

			TournamentManager.instance.UpdateTournamentScore(today, score, submitScore, 
				result => 
				{
					if (Level.current.playerIOLeaderBoardId == level)
					{
						if (lastLeaderboardResult == null || lastLeaderboardResult.level != level || lastLeaderboardResult.date != result.date || lastLeaderboardResult.playerScore < result.playerScore)
							lastLeaderboardResult = result;
						
						if (display && instance != null)
							instance.RefreshPercentileLeaderboard(lastLeaderboardResult);
					}
					
					if (successCallback != null)
						successCallback();
				}, 
				() =>
				{
					if (Level.current.playerIOLeaderBoardId == level && display && instance != null)
						instance.RefreshPercentileError();
					
					if (failureCallback != null)
						failureCallback();
				}
			);
		}
	}

	public void RefreshAllTimeNoLogIn(bool debugMessage = true)
	{
		if (debugMessage)
			GeneratedPlugin.DebugLog("All time no log in.");
		
		RefreshAllTimeLeaderboardWaiting(false);
		RefreshAllTimeError(false);
	}
	
	public void RefreshPercentileNoLogIn(bool debugMessage = true)
	{
		if (debugMessage)
			GeneratedPlugin.DebugLog("Percentile no log in.");
		
		RefreshPercentileLeaderboardWaiting(false);
		RefreshPercentileError(false);
	}

	public void RefreshAllTimeLeaderboardWaiting(bool debugMessage = true)
	{
		if (debugMessage)
			GeneratedPlugin.DebugLog("All time waiting for leaderboard.");
		
		Dictionary<string, object> replacements = new Dictionary<string, object>();
		
		if (ClientBigDBManager.instance.isClientConnected())
		{
			replacements[Replacements.GETTING_LEADERBOARDS_TOGGLE] = true;
			replacements[Replacements.CONNECT_TO_FACEBOOK_TOGGLE] = false;
			replacements["facebook_active"] = true;
		}
		else
		{
			if (DALVEROFacebookBinding.IsLoggedIn())
			{
				replacements[Replacements.GETTING_LEADERBOARDS_TOGGLE] = true;
				replacements[Replacements.CONNECT_TO_FACEBOOK_TOGGLE] = false;
			}
			else
			{
				replacements[Replacements.GETTING_LEADERBOARDS_TOGGLE] = false;
				replacements[Replacements.CONNECT_TO_FACEBOOK_TOGGLE] = true;
			}
			
			replacements["facebook_active"] = false;
		}
		
		Util.DoReplacements(transform, replacements);
	}

	public void RefreshPercentileLeaderboardWaiting(bool debugMessage = true)
	{
		if (debugMessage)
			GeneratedPlugin.DebugLog("Waiting for percentile leaderboard.");
		
		RefreshAllTimeLeaderboardWaiting(false);
		
		Dictionary<string, object> replacements = new Dictionary<string, object>();
		
		replacements[Replacements.BEST_PERCENTILE] = Util.GetLocalizedString(loadingScoreID);
		replacements[Replacements.POINTS_BEST] = Util.GetLocalizedString(loadingScoreID);
		
		Util.DoReplacements(transform, replacements);
	}
	
	public void RefreshAllTimeError(bool debugMessage = true)
	{
		if (debugMessage)
			GeneratedPlugin.DebugLog("All-time leaderboard error.");

		Util.DoReplacements(transform, Replacements.GETTING_LEADERBOARDS_TOGGLE, false);
	}

	public void RefreshAllTimeLeaderboard(LeaderboardResult result)
	{
		GeneratedPlugin.DebugLog("Displaying all-time leaderboard.");

		Dictionary<string, object> replacements = new Dictionary<string, object>();

		friendLeaderboardScores = result.scores;
		
		GeneratedPlugin.DebugLog("GUI SUMMARY LOADED " + result.scores.Count);
		
		for (int i = 0; i < result.scores.Count; i++)
		{
			LeaderboardScore score = result.scores[i];
			
			if (i < createFriends.Length || score.isCurrentPlayer)
				GeneratedPlugin.DebugLog("GUI Score " + score.name + " (" + score.id + ") " + score.score);
		}

		if (Prefabs.instance.friendElement != null)
		{
			replacements.Clear();
			
			leaderboardList.Clear();
			
			leaderboardList.transform.localPosition = leaderboardPosition;
			
			for (int frI = 0; frI < fbLeaderboard.friends.Count; frI++)
			{
				FacebookLeaderboardManager.FacebookLeaderboardFriend friend = fbLeaderboard.friends[frI];

				friend.picInUse = false;
			}

			for (int frI = 0; frI < createFriends.Length; frI++)
			{
				if (createFriends[frI] != null)
				{
					createFriends[frI].gameObject.SetActive(frI < result.scores.Count);
					createFriends[frI].localPosition = Vector3.zero;
				}
			}
			
			bool found = false;
			
			for (int i = 0; i < result.scores.Count && i < createFriends.Length; i++)
			{
				int faceIndex = i;
				
				int strI = i;
				
				if (createFriends[strI] == null)
					createFriends[strI] = (Transform)Instantiate(Prefabs.instance.friendElement, Prefabs.instance.friendElement.position, Prefabs.instance.friendElement.rotation);

				leaderboardList.AddListElement(createFriends[strI].gameObject);
				
				if (result.scores[faceIndex].isCurrentPlayer)
					found = true;
				if (!found && strI == createFriends.Length-1)
				{
					for (int j = faceIndex+1; j < result.scores.Count; j++)
					{
						if (result.scores[j].isCurrentPlayer)
						{
							faceIndex = j;
						}
					}
				}
				
				replacements[Replacements.POINTS_COUNT] = result.scores[faceIndex].score;
				replacements[Replacements.RANK] = result.scores[faceIndex].ranking;
				
				replacements[Replacements.NAME] = result.scores[faceIndex].name;
				
				if (fbLeaderboard != null && fbLeaderboard.friends != null)
				{
					for (int frI = 0; frI < fbLeaderboard.friends.Count; frI++)
					{
						FacebookLeaderboardManager.FacebookLeaderboardFriend friend = fbLeaderboard.friends[frI];
						
						if (friend.id == result.scores[faceIndex].id)
						{
							friend.picInUse = true;
							if (friend.picTexture != null)
							{
								GeneratedPlugin.DebugLog("setting pic for " + result.scores[faceIndex].name + " - " + friend.pic);
								replacements[Replacements.IMAGE] = friend.picTexture;
								break;
							}
							else
							{
								replacements[Replacements.IMAGE] = ClientBigDBManager.instance.facebookEmptyPic;
							}
						}
					}
				}
				
				if (result.scores[faceIndex].isCurrentPlayer)
					indexOfPlayer = faceIndex;
				
				Util.DoReplacements(createFriends[strI], replacements);
			}
			
			fbLeaderboard.ForceUpdatePics();
		}
		else
			GeneratedPlugin.DebugLogError("FriendElement is null");
		
		replacements.Clear();

		replacements[Replacements.CONNECT_TO_FACEBOOK_TOGGLE] = false;
		replacements["facebook_active_toggle"] = true;
		
		replacements[Replacements.FIRST_BUTTON_SET_DISABLED] = (leaderboardList.GetNumPages() == 0 || result.scores.Count == 0);
		replacements[Replacements.PLAYER_BUTTON_SET_DISABLED] = (leaderboardList.GetNumPages() == 0 || result.scores.Count == 0);

		if (leaderboardList.GetNumPages() > 0 && result.scores.Count > 0 && !doorsAnimated)
			leaderboardLoaded = true;
		else
			replacements[Replacements.GETTING_LEADERBOARDS_TOGGLE] = false;

		Util.DoReplacements(transform, replacements);
	}
	
	public void RefreshPercentileError(bool debugMessage = true)
	{
		if (debugMessage)
			GeneratedPlugin.DebugLog("Percentile leaderboard error.");

		Util.DoReplacements(transform, Replacements.GETTING_LEADERBOARDS_TOGGLE, false);
	}

	public void RefreshPercentileLeaderboard(LeaderboardResult result)
	{
		GeneratedPlugin.DebugLog("Displaying percentile leaderboard.");

		Dictionary<string, object> replacements = new Dictionary<string, object>();
		
		replacements[Replacements.POINTS_BEST] = result.playerScore < 0 ? Util.GetLocalizedString(loadingScoreID) : result.playerScore.ToString();
		
		if (result.playerRanking != -1)
		{
			replacements[Replacements.BEST_PERCENTILE] = Util.GetLocalizedString(numberRank, result.playerRanking.ToString());
		}
		else
		{
			if (result.playerPercentile != -1 && result.playerPercentile != 100)
			{
				replacements[Replacements.BEST_PERCENTILE] = Util.GetLocalizedString(GUITournamentPrizeScreen.instance.percentEntry, result.playerPercentile.ToString());
			}
			else
			{
				replacements[Replacements.BEST_PERCENTILE] = Util.GetLocalizedString(loadingScoreID);
			}
		}
		
		Util.DoReplacements(transform, replacements);
		
		List<LeaderboardScore> scores = result.scores;
		for (int i = 0; i < scores.Count && i < globalLeaderboardEntries.Count; i++)
		{
			GeneratedPlugin.DebugLog(scores[i].ranking + ": " + scores[i].name + " - " + scores[i].score);
			replacements.Clear();
			replacements["Name"] = scores[i].name;
			replacements["Score"] = scores[i].score;
			replacements["Rank"] = scores[i].ranking;
			replacements["You_toggle"] = scores[i].isCurrentPlayer;
			globalLeaderboardEntries[i].gameObject.SetActive(true);
			Util.DoReplacements(globalLeaderboardEntries[i], replacements);
		}
		
		for (int i = scores.Count; i < globalLeaderboardEntries.Count; i++)
		{
			globalLeaderboardEntries[i].gameObject.SetActive(false);
		}
		
		if (globalLeaderboardOtherRankings.Count == 7)
		{
			TournamentReward[] rankEntries = TournamentManager.instance.GetTournamentForDay(ClientBigDBManager.Today).rankEntries;
			TournamentReward[] percentileEntries = TournamentManager.instance.GetTournamentForDay(ClientBigDBManager.Today).percentileEntries;

			Util.DoReplacements(globalLeaderboardOtherRankings[0], "You_toggle", result.playerRanking >= rankEntries[4].rank && result.playerRanking < rankEntries[5].rank);
			Util.DoReplacements(globalLeaderboardOtherRankings[1], "You_toggle", result.playerRanking >= rankEntries[5].rank && result.playerRanking <= 100);
			Util.DoReplacements(globalLeaderboardOtherRankings[2], "your_rank", Util.GetLocalizedString(percentRank, percentileEntries[0].rank.ToString("N0", GameData.instance.nfi)));
			Util.DoReplacements(globalLeaderboardOtherRankings[2], "You_toggle", result.playerRanking < 0 && result.playerPercentile >= 0 && result.playerPercentile <= percentileEntries[0].rank);
			Util.DoReplacements(globalLeaderboardOtherRankings[3], "your_rank", Util.GetLocalizedString(percentRank, percentileEntries[1].rank.ToString("N0", GameData.instance.nfi)));
			Util.DoReplacements(globalLeaderboardOtherRankings[3], "You_toggle", result.playerRanking < 0 && result.playerPercentile > percentileEntries[0].rank && result.playerPercentile <= percentileEntries[1].rank);
			Util.DoReplacements(globalLeaderboardOtherRankings[4], "your_rank", Util.GetLocalizedString(percentRank, percentileEntries[2].rank.ToString("N0", GameData.instance.nfi)));
			Util.DoReplacements(globalLeaderboardOtherRankings[4], "You_toggle", result.playerRanking < 0 && result.playerPercentile > percentileEntries[1].rank && result.playerPercentile <= percentileEntries[2].rank);
			Util.DoReplacements(globalLeaderboardOtherRankings[5], "your_rank", Util.GetLocalizedString(percentRank, percentileEntries[3].rank.ToString("N0", GameData.instance.nfi)));
			Util.DoReplacements(globalLeaderboardOtherRankings[5], "You_toggle", result.playerRanking < 0 && result.playerPercentile > percentileEntries[2].rank && result.playerPercentile <= percentileEntries[3].rank);
			Util.DoReplacements(globalLeaderboardOtherRankings[6], "You_toggle", result.playerRanking < 0 && (result.playerPercentile < 0 || result.playerPercentile > percentileEntries[3].rank));
		}
	}
	
	private void BuyConsumable(MUIElement element)
	{
		var itemEntry = (PurchasableCountEntry)element.customData;
		
		if (InventoryManager.instance.AttemptPurchase(itemEntry.baseCost, itemEntry.premiumCost,  itemEntry.item.id))
		{
			itemEntry.PurchaseSuccess();
			
			if (GunfightHud.instance != null)
			{
				GunfightHud.instance.updateConsumables = true;
			}
			
			Refresh();
		}
		else
		{
			itemEntry.PurchaseFailure();
		}
	}
}
