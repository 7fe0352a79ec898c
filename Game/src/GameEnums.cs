/*
 * Game-wide enumerations, a delegate that takes any number of arguments, and a record for one
 * touch of input. Enum members count up from zero in the order written unless given a value, so
 * inserting or reordering a member shifts every later value. ShootDirection is the exception: it
 * packs two fields into one value.
 */
using UnityEngine;

/// <summary>
/// Callers may pass any number of arguments, which arrive as one object array; the receiver must
/// know their order and types to cast them back.
/// </summary>
public delegate void GenericCallback(params object[] list);

public enum DeviceQualityRating
{
	Low,
	Medium,
	High
}

public enum EnemyMoveType
{
	Flipright,
	Drop,
	Slide,
	Rollright,
	Jump,
	Fall,
	Appear,
	Flyleft,
	Flyright,
	Flipup,
	Flipleft,
	Flyflipleft,
	Flyflipright,
	Flipbackward8m,
	Rollleft,
	Stairsrevolver,
	Stairsassaultrifle,
	Stairspistols,
	Stairsrifle,
	Jumpshoot,
	Run_Forward_2m,
	Run_Forward_3m,
	Run_Forward_5m,
	Run_Forward_8m,
	Fly_In_Out_Right,
	Flip_Forward_45_Left,
	Flip_Forward_45_Right,
	SlideL,
	SlideR,
	Roll_Right_2m,
	Roll_Right_5m,
	Roll_Left_2m,
	Roll_Left_5m,
	Hover_Left_Enter,
	Hover_Left_Exit,
	Hover_Left_Loop,
	Hover_Right_Enter,
	Hover_Right_Exit,
	Hover_Right_Loop,
	Jump_Shoot_2shots,
	Jump_Shoot_3shots,
	Mast_Slide_5m,
	Mast_Slide_8m,
	Hover_Up,
	Hover_Down,
	Hover_Forward,
	Fruitninja_Forward_3m,
	Fruitninja_Forward_6m,
	Fruitninja_Forward_9m,
	Fruitninja_Left_3m,
	Fruitninja_Left_6m,
	Fruitninja_Left_9m,
	Fruitninja_Right_3m,
	Fruitninja_Right_6m,
	Fruitninja_Right_9m,
	Bomber_Alarm_Sitting,
	Float_Left_14m,
	Float_Right_14m,
	Cannon_blast_2m,
	Jumpshoot_water,
	Time_Machine_Drop,
	Time_Machine_Shoot,
	Run_Left_5m,
	Run_Right_5m,
	Hermit_Drop,
	Jumpshoot_2x_Water,
	Barrel_Peek,
	Water_Peek
}

public enum FireType
{
	Automatic,
	SemiAuto,
	Lockon,
	Shotgun
}

public enum FlipAxis
{
	YZ,
	XZ,
	XY,
	None
}

public enum GUIScreen
{
	Main,
	LevelSelect,
	SquadSelect,
	Store,
	LottoMain
}

public enum GameState
{
	Paused,
	NotPaused
}

public enum Gesture
{
	None,
	Touch,
	TwoTouch,
	Hold,
	TwoHold,
	Drag,
	TwoDrag,
	QuickSwipe,
	Swipe
}

public enum GoogleTrackType
{
	GALevel,
	GAEvent,
	GAPurchaseItem,
	GATiming
}

public enum GunCategory
{
	Normal,
	Machinegun,
	Shotgun,
	Ballistic
}

public enum HintTiming
{
	afterUnlock,
	afterSelection,
	afterCompletion,
	none
}

public enum HitQuality
{
	Miss,
	Hit,
	Critical
}

public enum LoginErrorCode
{
	AccountAlreadyExists,
	BadCredentials,
	UserCanceled,
	AccountFailure,
	RefreshFailure
}

public enum LoginType
{
	Anonymous,
	Simple,
	Facebook,
	Yahoo
}

public enum MusicManagerState
{
	Idling,
	FadingIn,
	Playing,
	FadingOut
}

public enum PickupType
{
	Luck,
	Money,
	Ammo,
	Reload,
	Box,
	Dice,
	InfiniteAmmo,
	Invincibility,
	LottoStar,
	LottoTreasure,
	LottoHat,
	LottoBullet,
	LottoMoneyBag,
	LottoHeart
}

public enum PowerupEffect
{
	Dice,
	Infinity,
	Chrono,
	Invincible
}

public enum ProgressBarDirection
{
	Right,
	Left,
	Up,
	Down
}

public enum PurchaseState
{
	Idle,
	GettingProductInfo,
	PurchasingItem,
	Success,
	Canceled,
	Failure,
	FullGamePurchased
}

public enum Rarity
{
	Common,
	Uncommon,
	Rare,
	SuperRare
}

internal enum RemoteSyncManagerState
{
	None,
	Downloading,
	Ready,
	Applied,
	Error
}

/// <summary>
/// The low four bits hold a horizontal direction as a small number, not as separate bits: Right is
/// 3, the same bits as Forward|Left, so mask with DirectionMask and compare instead of testing
/// single bits.
/// </summary>
[System.Flags]
public enum ShootDirection
{
	/// <summary>
	/// Default and None are both zero, so an empty value reads as either name.
	/// </summary>
	Default = 0,
	None = 0,
	Forward = 1,
	Left = 2,
	Right = 3,
	Loop = 4,
	DirectionMask = 15,
	/// <summary>
	/// The high four bits hold elevation the same way, and Down is 48, which is Level|Up combined.
	/// For example, Right|Up is 35; 35 &amp; 15 gives 3 (Right) and 35 &amp; 240 gives 32 (Up).
	/// </summary>
	Level = 16,
	Up = 32,
	Down = 48,
	ElevationMask = 240
}

public enum SocialEventType
{
	Facebook,
	Twitter,
	AskForReview
}

public enum SpawnType
{
	Normal,
	Timed,
	Boss
}

public enum SquadPowerEffect
{
	Nothing,
	ExtraHeart,
	MegaDamage,
	ShootAllEnemies,
	ShootAllBullets,
	ShootEnemiesAndBullets,
	Invulnerability,
	Healing,
	SlowTime,
	StealCoins,
	PickupAllCoins,
	Reload,
	ScoreMultiplier,
	CoinsMultiplier,
	Speedup
}

public enum State
{
	oncePerDay,
	disabled,
	onceEver,
	everytime
}

public enum TextVAlignment
{
	Center,
	Top,
	Bottom
}

[ExecuteInEditMode]
public enum TimeCurve
{
	Linear,
	Sin,
	Squared,
	Sqrt,
	BackEase
}

/// <summary>
/// This is a struct, so copies are made by value: changing a field on an element read out of a
/// collection leaves the stored element unchanged unless it is written back.
/// </summary>
internal struct TouchInfo
{
	public Vector2 position;
	public Vector2 downPosition;
	public Vector2 deltaPosition;
	public bool down;
	public bool pressed;
	public bool up;
	public bool active;
	public bool handled;
	public int fingerId;
}
