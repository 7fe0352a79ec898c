namespace PlayerIOClient
{
	/// <summary>
    /// Provides the main functions for connecting to PlayerIO.
    /// You will be accessing the object of type <see cref="Client"/> from all other classes.
	/// </summary>
	public abstract class Client
	{

		#region Nested implementations
	  /// <summary>
	  /// Each service is built on first access through its Create method and kept. If Create
	  /// returns null, it is called again on the next access.
	  /// </summary>
	  Multiplayer multiplayer;
	  BigDB bigDB;
	  ErrorLog errorlog;
	  GameFS gameFS;
	  PayVault payVault;
	  GameRequests gameRequests;
	  Yahoo yahoo;
		#endregion

		#region Account

		public abstract string ConnectUserId { get; }

		public abstract bool ShowBranding { get; }

		public abstract void Logout();

		#endregion


		#region API access
		/// <summary>
		/// Provides functions for interacting with Multiplayer. This means listing rooms, creating and joining rooms.
		/// </summary>
		public Multiplayer Multiplayer { get { return multiplayer ?? (multiplayer = CreateMultiplayer()); } }
		/// <summary>
		/// Called at most once per Client, as long as it returns a non-null value.
		/// </summary>
		protected abstract Multiplayer CreateMultiplayer();


		/// <summary>
		/// Provides functions for saving and loading data in BigDB.
		/// </summary>
		public BigDB BigDB { get { return bigDB ?? (bigDB = CreateBigDB()); } }
		protected abstract BigDB CreateBigDB();

		/// <summary>
		/// Provides functions for logging client side error reports.
		/// </summary>
		public ErrorLog ErrorLog { get { return errorlog ?? (errorlog = CreateErrorLog()); } }
		protected abstract ErrorLog CreateErrorLog();

		/// <summary>
		/// Provides functions for saving and loading data in GameFS.
		/// </summary>
        public GameFS GameFS
        {
            get { return gameFS ?? (gameFS = CreateGameFS()); }
        }

        protected abstract GameFS CreateGameFS();

		/// <summary>
		/// Provides functions for in-game itemsales.
		/// </summary>
		public PayVault PayVault { get { return payVault ?? (payVault = CreatePayVault()); } }

		protected abstract PayVault CreatePayVault();

		/// <summary>
		/// Provides functions for sending invitation requests and handling invitation reqests.
		/// </summary>
		public GameRequests GameRequests { get { return gameRequests ?? (gameRequests = CreateGameRequests());}}
		protected abstract GameRequests CreateGameRequests();

		/// <summary>
		/// Provides functions for handling Yahoo!, including fetching profiles, relations, and taking payments.
		/// </summary>
		public Yahoo Yahoo { get { return yahoo ?? (yahoo = CreateYahoo()); } }
		/// <summary>
		/// Same lazy pattern: the result is cached on the Client, so every caller shares one Yahoo
		/// instance.
		/// </summary>
		protected abstract Yahoo CreateYahoo();
		#endregion
	}
}
