namespace PlayerIOClient.Internal
{
	/// <summary>
	/// The Client of one connected user: every service it builds shares the channel that carries
	/// the user's token.
	/// </summary>
	internal class Unity3dClient : Client
	{
		private Channel channel;
		private string gameId;
		private string connectUserId;
		private bool showBranding;
		/// <summary>
		/// The partner the user was registered through, or null.
		/// </summary>
		internal readonly string PartnerId;
		/// <summary>
		/// The PlayerInsight state that came with the connect reply.
		/// </summary>
		internal readonly PlayerIOClient.PlayerInsight PlayerInsight;

		public Unity3dClient(Channel channel, string gameId, string connectUserId, bool showBranding, string partnerId, Channel.PlayerInsightState playerInsightState)
		{
			this.channel = channel;
			this.gameId = gameId;
			this.connectUserId = connectUserId;
			this.showBranding = showBranding;
			PartnerId = partnerId;
			PlayerInsight = new PlayerInsight(channel, playerInsightState ?? new Channel.PlayerInsightState());
		}

		public override string ConnectUserId { get { return connectUserId; } }

		public override bool ShowBranding { get { return showBranding; } }

		/// <summary>
		/// Drops the user's token, so later calls of this client are made without it.
		/// </summary>
		public override void Logout()
		{
			channel.Token = null;
		}

		protected override Multiplayer CreateMultiplayer() { return new RPCMultiplayer(channel); }
		protected override BigDB CreateBigDB() { return new BigDBImpl(channel); }
		protected override ErrorLog CreateErrorLog() { return new ErrorLog_INTERNAL(channel, PlayerIO.ClientAPI); }
		protected override GameFS CreateGameFS() { return new ChannelGameFS(channel, gameId); }
		protected override PayVault CreatePayVault() { return new PayVault_InternalImplementation(channel); }
		protected override GameRequests CreateGameRequests() { return new GameRequests_INTERNAL(channel); }
		protected override Yahoo CreateYahoo() { return new Yahoo_optional(channel); }
	}
}
