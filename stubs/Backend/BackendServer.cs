// Stand-in for the game's backend server (the hosted service that the client library in
// PlayerIOClient calls). It is not a rebuild of that server: a plain in-memory program that
// answers the client's HTTP API (POST <api>/<method id>, protobuf bodies, the reply framing of the
// client's HTTP channel) and serves its room sockets, so that the project's code can run. This
// file: the HTTP side, the reply framing, sessions and the user calls (connect, register, logins).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using PlayerIOClient;
using PlayerIOClient.Internal.MPB;
using SharedGameData;
using Ch = PlayerIOClient.Internal.PlayerIOChannel;
using IMessage = PlayerIOClient.Internal.MPB.IMessage;

namespace Backend
{
	/// <summary>
	/// The stand-in server: Start() listens on 127.0.0.1 at the given port (HTTP) and on a free
	/// loopback port for room sockets; Stop() closes both. All state is kept in memory, behind one
	/// lock.
	/// </summary>
	public partial class BackendServer
	{
		public int Port { get; private set; }
		readonly HttpListener listener = new HttpListener();
		readonly object gate = new object();
		readonly Dictionary<int, Func<Call, IMessage>> methods = new Dictionary<int, Func<Call, IMessage>>();
		readonly Dictionary<string, Account> sessions = new Dictionary<string, Account>();
		readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
		readonly Dictionary<string, string> captchas = new Dictionary<string, string>();
		readonly Random random = new Random();

		/// <summary>
		/// The port of the client's API address (the setting PlayerIO.ApiUrlVariable, or its
		/// default address).
		/// </summary>
		public static int PortFromSetting()
		{
			return new Uri(PlayerIO.ApiUrl).Port;
		}

		/// <summary>
		/// The name of the environment variable that holds the folder of the game's files, which
		/// the server hands out as GameFS under GameFSPath. Default: the folder "gamefs" in the
		/// working folder.
		/// </summary>
		public const string GameFSFolderVariable = "BACKEND_GAMEFS_FOLDER";
		public const string GameFSPath = "/gamefs";

		public static string GameFSFolder {
			get { return Environment.GetEnvironmentVariable(GameFSFolderVariable) is string folder && folder != "" ? folder : "gamefs"; }
		}

		/// <summary>
		/// The GameFS redirect map of the connect answers: every path goes to this server's
		/// GameFSPath.
		/// </summary>
		string GameFSMap {
			get {
				string root = "http://127.0.0.1:" + Port + GameFSPath;
				return "alltoredirect|" + root + "|alltoredirectsecure|" + root;
			}
		}

		public BackendServer(int port)
		{
			Port = port;
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			UserMethods();
			BigDBMethods();
			VaultMethods();
			RoomMethods();
			// The game's shared account for anonymous play (EVTALIALogin's anonymousAccountName).
			Register("anonymous", "anonymous", null, null);
		}

		public BackendServer Start()
		{
			listener.Start();
			StartRooms();
			listener.BeginGetContext(Accept, null);
			return this;
		}

		public void Stop()
		{
			listener.Close();
			StopRooms();
		}

		void Accept(IAsyncResult result)
		{
			HttpListenerContext context;
			try {
				context = listener.EndGetContext(result);
				listener.BeginGetContext(Accept, null);
			} catch (Exception) {
				return; // stopped
			}
			try {
				Serve(context);
				context.Response.Close();
			} catch (Exception e) {
				Console.WriteLine("backend: " + e.Message);
				context.Response.Abort();
			}
		}

		void Serve(HttpListenerContext context)
		{
			string path = context.Request.Url.AbsolutePath.TrimEnd('/');
			string last = path.Substring(path.LastIndexOf('/') + 1);
			byte[] reply;
			int method;
			if (path.Contains("/captcha/")) {
				lock (gate) reply = Encoding.UTF8.GetBytes(captchas.TryGetValue(last, out var text) ? text : "");
				context.Response.ContentType = "text/plain";
			} else if (path.StartsWith(GameFSPath + "/")) {
				string file = Path.Combine(GameFSFolder, path.Substring(GameFSPath.Length + 1));
				if (!File.Exists(file)) {
					context.Response.StatusCode = 404;
					return;
				}
				reply = File.ReadAllBytes(file);
			} else if (path == ReceiptPath) {
				var body = new MemoryStream();
				context.Request.InputStream.CopyTo(body);
				lock (gate) context.Response.StatusCode = VerifyReceipt(body.ToArray());
				return;
			} else if (int.TryParse(last, out method) && methods.ContainsKey(method)) {
				var body = new MemoryStream();
				context.Request.InputStream.CopyTo(body);
				var call = new Call { Server = this, Token = context.Request.Headers["playertoken"], Body = body.ToArray() };
				lock (gate) reply = Frame(call, methods[method]);
			} else {
				context.Response.StatusCode = 404;
				return;
			}
			context.Response.OutputStream.Write(reply, 0, reply.Length);
		}

		/// <summary>
		/// The reply the client's HTTP channel reads: 1, a big-endian u16 length and the new token
		/// (or 0 when the token stays), then 1 and the output message, or 0 and the error message.
		/// </summary>
		static byte[] Frame(Call call, Func<Call, IMessage> method)
		{
			IMessage output;
			bool ok = true;
			try {
				output = method(call);
			} catch (Refused refused) {
				output = refused.Error;
				ok = false;
			} catch (Exception e) {
				output = Refused.With(ErrorCode.InternalError, e.Message).Error;
				ok = false;
			}
			var reply = new MemoryStream();
			if (call.NewToken != null) {
				byte[] token = Encoding.UTF8.GetBytes(call.NewToken);
				reply.WriteByte(1);
				reply.WriteByte((byte)(token.Length >> 8));
				reply.WriteByte((byte)token.Length);
				reply.Write(token, 0, token.Length);
			} else {
				reply.WriteByte(0);
			}
			reply.WriteByte(ok ? (byte)1 : (byte)0);
			byte[] message = Serializer.Serialize(output);
			reply.Write(message, 0, message.Length);
			return reply.ToArray();
		}

		/// <summary>
		/// Registers a method: its body is read as A, and its answer is the returned message.
		/// </summary>
		void On<A>(int id, Func<Call, A, IMessage> method) where A : IMessage, new()
		{
			methods[id] = call => method(call, call.Args<A>());
		}

		/// <summary>
		/// One request: its body, its player token, and the token to hand out with the reply.
		/// </summary>
		internal class Call
		{
			public BackendServer Server;
			public string Token;
			public byte[] Body;
			public string NewToken;

			/// <summary>
			/// The body as A; the client sends one zero byte for an empty message.
			/// </summary>
			public A Args<A>() where A : IMessage, new()
			{
				return Body.Length == 1 && Body[0] == 0 ? new A() : Serializer.Deserialize<A>(Body);
			}

			/// <summary>
			/// The account that the player token belongs to.
			/// </summary>
			public Account User {
				get {
					Account account;
					if (Token == null || !Server.sessions.TryGetValue(Token, out account))
						throw Refused.With(ErrorCode.AccessDenied, "No user is connected with this token");
					return account;
				}
			}
		}

		/// <summary>
		/// A refused call: its error message goes back in place of the output.
		/// </summary>
		internal class Refused : Exception
		{
			public IMessage Error;

			public static Refused With(ErrorCode code, string message)
			{
				return new Refused { Error = new Ch.ErrorMessage { ErrorCode = (int)code, Message = message } };
			}
		}

		/// <summary>
		/// A user of the game, with what the stand-in keeps for them.
		/// </summary>
		internal class Account
		{
			public string Id { get { return Private.playerId; } }
			/// <summary>
			/// The user's id and, for simple users, user name and password.
			/// </summary>
			public PrivateData Private;
			public string Email;
			public string Name;
			public string PartnerId;
			public List<Ch.KeyValueItem> Segments = new List<Ch.KeyValueItem>();
			public List<string> Events = new List<string>();
			public int Coins;
			public int VaultVersion;
			public List<Ch.PayVaultItem> Items = new List<Ch.PayVaultItem>();
			public List<Ch.PayVaultHistoryEntryMessage> History = new List<Ch.PayVaultHistoryEntryMessage>();
			public List<Ch.WaitingGameRequest> Requests = new List<Ch.WaitingGameRequest>();
			public long LastOnline;
		}

		Account Register(string username, string password, string email, string name)
		{
			var account = new Account { Private = new PrivateData { playerId = "simple" + username, username = username, password = password }, Email = email, Name = name ?? username };
			accounts[account.Id] = account;
			return account;
		}

		Account FindSimple(string usernameOrEmail)
		{
			foreach (var account in accounts.Values)
				if (account.Private.username != "" && string.Equals(account.Private.username, usernameOrEmail, StringComparison.OrdinalIgnoreCase) || account.Email != null && string.Equals(account.Email, usernameOrEmail, StringComparison.OrdinalIgnoreCase))
					return account;
			return null;
		}

		/// <summary>
		/// The account with this id, made on its first login (Connect and the partner logins).
		/// </summary>
		Account Known(string id, string name)
		{
			Account account;
			if (!accounts.TryGetValue(id, out account))
				accounts[id] = account = new Account { Private = new PrivateData { playerId = id }, Name = name ?? id };
			return account;
		}

		/// <summary>
		/// Opens a session for the account and hands its token out with the reply.
		/// </summary>
		string Login(Call call, Account account, string partnerId, List<string> segments)
		{
			string token = NewKey(24);
			sessions[token] = account;
			call.NewToken = token;
			account.LastOnline = UnixMillis(DateTime.UtcNow);
			if (partnerId != null)
				account.PartnerId = partnerId;
			if (segments != null)
				SetSegments(account, segments);
			return token;
		}

		void SetSegments(Account account, List<string> segments)
		{
			foreach (string segment in segments) {
				int colon = segment.IndexOf(':');
				string group = colon < 0 ? segment : segment.Substring(0, colon);
				account.Segments.RemoveAll(s => s.Key == group);
				account.Segments.Add(new Ch.KeyValueItem { Key = group, Value = colon < 0 ? "" : segment.Substring(colon + 1) });
			}
		}

		Ch.PlayerInsightState Insight(Account account)
		{
			return new Ch.PlayerInsightState { PlayersOnline = PlayersOnline(), Segments = account.Segments };
		}

		string NewKey(int length)
		{
			const string letters = "abcdefghijklmnopqrstuvwxyz0123456789";
			var key = new StringBuilder();
			for (int i = 0; i < length; i++)
				key.Append(letters[random.Next(letters.Length)]);
			return key.ToString();
		}

		internal static long UnixMillis(DateTime time)
		{
			return (long)(time - new DateTime(1970, 1, 1)).TotalMilliseconds;
		}

		/// <summary>
		/// The user calls: Connect (10), Authenticate (13), SimpleConnect (400), SimpleRegister
		/// (403), password recovery (406), Kongregate (412), captcha (415), Facebook (418), Steam (421).
		/// </summary>
		void UserMethods()
		{
			On<Ch.CachedHeaders>(10, (call, a) => {
				var user = Known(a.UserId, null);
				return new Ch.RenewedHeaders { Token = Login(call, user, a.PartnerId, a.PlayerInsightSegments), UserId = user.Id, PartnerId = user.PartnerId, PlayerInsightState = Insight(user), GameFSRedirectMap = GameFSMap };
			});
			On<Ch.AuthenticateArgs>(13, (call, a) => {
				string id = null;
				foreach (var kv in a.AuthenticationArguments ?? new List<Ch.KeyValueItem>())
					if (kv.Key == "userId")
						id = kv.Value;
				if (string.IsNullOrEmpty(id))
					throw Refused.With(ErrorCode.InvalidAuth, "Authenticate needs a userId argument");
				var user = Known(id, null);
				return new Ch.AuthenticateOutput { Token = Login(call, user, null, a.PlayerInsightSegments), UserId = user.Id, PlayerInsightState = Insight(user), GameFSRedirectMap = GameFSMap };
			});
			On<Ch.SimpleConnectArgs>(400, (call, a) => {
				var user = FindSimple(a.UsernameOrEmail);
				if (user == null)
					throw Refused.With(ErrorCode.UnknownUser, "Unknown user: " + a.UsernameOrEmail);
				if (user.Private.password != a.Password)
					throw Refused.With(ErrorCode.InvalidPassword, "Invalid password for " + a.UsernameOrEmail);
				return new Ch.SimpleConnectOutput { Token = Login(call, user, null, a.PlayerInsightSegments), UserId = user.Id, PartnerId = user.PartnerId, PlayerInsightState = Insight(user), GameFSRedirectMap = GameFSMap };
			});
			On<Ch.SimpleRegisterArgs>(403, (call, a) => {
				string username = a.Username, password = a.Password, email = a.Email;
				string usernameError = string.IsNullOrEmpty(username) ? "A username is required" : FindSimple(username) != null ? "The username is already taken" : null;
				string passwordError = string.IsNullOrEmpty(password) ? "A password is required" : null;
				string emailError = !string.IsNullOrEmpty(email) && FindSimple(email) != null ? "The email is already in use" : null;
				string captcha;
				string captchaError = a.CaptchaKey != null && (!captchas.TryGetValue(a.CaptchaKey, out captcha) || captcha != a.CaptchaValue) ? "The captcha value is wrong" : null;
				if (usernameError != null || passwordError != null || emailError != null || captchaError != null)
					throw new Refused { Error = new Ch.RegistrationError { ErrorCode = (int)ErrorCode.InvalidRegistrationData, Message = usernameError ?? passwordError ?? emailError ?? captchaError, UsernameError = usernameError, PasswordError = passwordError, EmailError = emailError, CaptchaError = captchaError } };
				string name = null;
				foreach (var kv in a.ExtraData ?? new List<Ch.KeyValueItem>())
					if (kv.Key == "name")
						name = kv.Value;
				var user = Register(username, password, email, name);
				return new Ch.SimpleRegisterOutput { Token = Login(call, user, a.PartnerId, a.PlayerInsightSegments), UserId = user.Id, PartnerId = user.PartnerId, PlayerInsightState = Insight(user), GameFSRedirectMap = GameFSMap };
			});
			On<Ch.SendPasswordResetMailRequest>(406, (call, a) => {
				var user = FindSimple(a.UsernameOrEmail);
				if (user == null)
					throw Refused.With(ErrorCode.UnknownUser, "Unknown user: " + a.UsernameOrEmail);
				if (string.IsNullOrEmpty(user.Email))
					throw Refused.With(ErrorCode.InvalidArgument, "The user has no email address");
				Console.WriteLine("backend: password recovery mail for " + user.Private.username + " to " + user.Email + " (not sent: stand-in)");
				return new Ch.SendPasswordResetMailResponse();
			});
			On<Ch.CreateLoginMessage>(412, (call, a) => {
				if (string.IsNullOrEmpty(a.UserId) || string.IsNullOrEmpty(a.GameAuthToken))
					throw Refused.With(ErrorCode.InvalidAuth, "Kongregate login needs a user id and a game auth token");
				var user = Known("kong" + a.UserId, null);
				return new Ch.CreateLoginFromLoginTokenResponse { Token = Login(call, user, null, a.PlayerInsightSegments), UserId = user.Id, PlayerInsightState = Insight(user), GameFSRedirectMap = GameFSMap };
			});
			On<Ch.SimpleGetCaptchaArgs>(415, (call, a) => {
				string key = NewKey(16);
				captchas[key] = NewKey(4);
				return new Ch.SimpleGetCaptchaOutputMessage { CaptchaKey = key, CaptchaImageUrl = "http://127.0.0.1:" + Port + "/captcha/" + key };
			});
			On<Ch.msgAuthWithFacebookOAuth>(418, (call, a) => {
				string facebookId, name;
				if (!ReadFacebookToken(a.AccessToken, out facebookId, out name))
					throw Refused.With(ErrorCode.InvalidAuth, "Unknown Facebook access token");
				var user = Known("fb" + facebookId, name);
				return new Ch.msgAuthWithFacebookOAuthOutput { Token = Login(call, user, a.PartnerId, a.PlayerInsightSegments), UserId = user.Id, FacebookUserId = facebookId, PartnerId = user.PartnerId, PlayerInsightState = Insight(user), GameFSRedirectMap = GameFSMap };
			});
			On<Ch.msgAuthWithSteam>(421, (call, a) => {
				if (string.IsNullOrEmpty(a.SteamSessionTicket))
					throw Refused.With(ErrorCode.InvalidAuth, "Steam login needs a session ticket");
				var user = Known("steam" + a.SteamSessionTicket, null);
				return new Ch.msgAuthWithSteamOutput { Token = Login(call, user, null, a.PlayerInsightSegments), UserId = user.Id, PlayerInsightState = Insight(user), GameFSRedirectMap = GameFSMap };
			});
		}

		/// <summary>
		/// Reads a token of the Facebook SDK stand-in: "local:" + user id + ":" + user name.
		/// </summary>
		internal static bool ReadFacebookToken(string token, out string facebookId, out string name)
		{
			string[] parts = (token ?? "").Split(new[] { ':' }, 3);
			facebookId = parts.Length == 3 && parts[0] == "local" && parts[1].Length > 0 ? parts[1] : null;
			name = facebookId != null ? parts[2] : null;
			return facebookId != null;
		}
	}
}
