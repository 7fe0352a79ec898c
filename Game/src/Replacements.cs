/// <summary>
/// Replacement keys of the summary screen: the names of its prefab's nodes (Util.DoReplacements).
/// A key ending in _toggle names a node switched on or off, one ending in _set_disabled a button
/// to disable (the node named by the rest of the key).
/// </summary>
public static class Replacements
{
	/// <summary>
	/// Each value must equal a node name in the summary prefab, or a Replaceable's replacementKey;
	/// Util.DoReplacement skips any key with no matching node, so renaming a node fails silently.
	/// </summary>
	public const string BEST_PERCENTILE = "best_percentile";
	/// <summary>
	/// A toggle key takes a bool, which switches the node on or off; a string given here would
	/// instead be written as the node's text.
	/// </summary>
	public const string BULLETS_TOGGLE = "bullets_toggle";
	public const string COIN = "coin";
	public const string COINS_COUNT = "coins_count";
	public const string CONNECT_TO_FACEBOOK = "connect_to_facebook";
	public const string CONNECT_TO_FACEBOOK_TOGGLE = "connect_to_facebook_toggle";
	/// <summary>
	/// A button key takes a MUIButton.ButtonReplacementData, which sets the click callback and
	/// custom data on the node's own MUIButton, else the first one below it.
	/// </summary>
	public const string DICE_BUTTON = "dice_button";
	public const string DICE_COIN_TOGGLE = "dice_coin_toggle";
	public const string DICE_COUNT = "dice_count";
	public const string DICE_PREMIUM_TOGGLE = "dice_premium_toggle";
	/// <summary>
	/// Price and count keys take strings or numbers; ToString fills the node's BitmapTextRenderer,
	/// else its MUITextField, and null clears it.
	/// </summary>
	public const string DICE_PRICE = "dice_price";
	public const string ENDLESS_TOGGLE = "endless_toggle";
	public const string END_SCREEN_TOGGLE = "end_screen_toggle";
	public const string FIRST_BUTTON = "first_button";
	/// <summary>
	/// With a bool, the thirteen characters of "_set_disabled" are cut off, giving "first_button",
	/// whose MUIButton gets SetDisabled(value); with any other value the whole key is looked up as
	/// a node name.
	/// </summary>
	public const string FIRST_BUTTON_SET_DISABLED = "first_button_set_disabled";
	public const string GETTING_LEADERBOARDS_TOGGLE = "getting_leaderboards_toggle";
	public const string HATS_TOGGLE = "hats_toggle";
	public const string HEARTS_TOGGLE = "hearts_toggle";
	/// <summary>
	/// An image key takes an AssetManagerRef, MUITextureAsset or Texture2D for the node's MUIImage;
	/// an AssetManagerRef falls back to a Texture2D of that name when no MUITextureAsset exists.
	/// </summary>
	public const string IMAGE = "image";
	public const string INFINITE_BUTTON = "infinite_button";
	public const string INFINITE_COIN_TOGGLE = "infinite_coin_toggle";
	public const string INFINITE_COUNT = "infinite_count";
	public const string INFINITE_PREMIUM_TOGGLE = "infinite_premium_toggle";
	public const string INFINITE_PRICE = "infinite_price";
	public const string INVULNERABLE_BUTTON = "invulnerable_button";
	public const string INVULNERABLE_COIN_TOGGLE = "invulnerable_coin_toggle";
	public const string INVULNERABLE_COUNT = "invulnerable_count";
	public const string INVULNERABLE_PREMIUM_TOGGLE = "invulnerable_premium_toggle";
	public const string INVULNERABLE_PRICE = "invulnerable_price";
	public const string LOTTO_TOGGLE = "lotto_toggle";
	public const string MONEY_BAGS_TOGGLE = "money_bags_toggle";
	public const string NAME = "name";
	public const string NEXT_TICKET_TEXT_TOGGLE = "next_ticket_text_toggle";
	public const string NEXT_TICKET_TIMER = "next_ticket_timer";
	public const string NEXT_TICKET_TIMER_TOGGLE = "next_ticket_timer_toggle";
	public const string OK_BUTTON_SET_DISABLED = "ok_button_set_disabled";
	public const string OK_BUTTON_TOGGLE = "ok_button_toggle";
	public const string PLAYER_BUTTON = "player_button";
	public const string PLAYER_BUTTON_SET_DISABLED = "player_button_set_disabled";
	public const string POINTS_BEST = "points_best";
	public const string POINTS_COUNT = "points_count";
	public const string POINTS_TOTAL = "points_total";
	public const string PREMIUM = "premium";
	public const string PRIZE_AVAILABLE_TOGGLE = "prize_available_toggle";
	public const string PRIZE_BUTTON = "prize_button";
	public const string RANK = "rank";
	public const string STARS_TOGGLE = "stars_toggle";
	public const string START_SCREEN_TOGGLE = "start_screen_toggle";
	public const string SUMMARY_TOGGLE = "summary_toggle";
	public const string TICKET_AMOUNT = "ticket_amount";
	public const string TICKET_BUTTON = "ticket_button";
	public const string TICKET_BUTTON_TOGGLE = "ticket_button_toggle";
	public const string TICKET_COIN_TOGGLE = "ticket_coin_toggle";
	public const string TICKET_PREMIUM_TOGGLE = "ticket_premium_toggle";
	public const string TICKET_PRICE = "ticket_price";
	/// <summary>
	/// A ManagedEntryRef value puts the entry's text in the current language here, and a missing
	/// entry gives empty text.
	/// </summary>
	public const string TITLE = "title";
	public const string TREASURE_TOGGLE = "treasure_toggle";
	public const string VIEW_PRIZES_TOGGLE = "view_prizes_toggle";
}
