/*
 * Declares the request surface of the abstract PlayerIOChannel. Two abstract Call methods carry
 * every request: one returns the reply, the other hands it to success and error callbacks. Each
 * concrete method below comes as a pair. The blocking form builds a request message from its
 * parameters, sends it under a fixed integer method id, and returns the reply or one of its
 * fields. The callback form sends the same message and passes the same value to the caller's
 * callback. Dictionary arguments, and some reply fields, go through DictionaryStringString.Convert
 * on the way in or out. GetError turns a serialized error stream into PlayerIOError or
 * PlayerIORegistrationError, depending on the type the caller asks for.
 */
#pragma warning disable 1591

using System;
using System.IO;
using System.Collections.Generic;
using PlayerIOClient.Internal.MPB;

namespace PlayerIOClient.Internal
{
	using GetUserRequest = PlayerIOChannel.CachedHeaders;
	using GetUserReply = PlayerIOChannel.RenewedHeaders;
	using LoginUserRequest = PlayerIOChannel.AuthenticateArgs;
	using LoginUserReply = PlayerIOChannel.AuthenticateOutput;
	using UpdateRoomRequest = PlayerIOChannel.UpdateRoomArgs;
	using UpdateRoomReply = PlayerIOChannel.UpdateRoomOutput;
	using UserLeftRoomRequest = PlayerIOChannel.UserLeftRoomArgs;
	using UserLeftRoomReply = PlayerIOChannel.UserLeftRoomOutput;
	using CreateRoomRequest = PlayerIOChannel.CreateRoomArgs;
	using CreateRoomReply = PlayerIOChannel.CreateRoomOutput;
	using JoinRoomRequest = PlayerIOChannel.JoinRoomArgs;
	using JoinRoomReply = PlayerIOChannel.JoinRoomOutput;
	using ListRoomsRequest = PlayerIOChannel.ListRoomsArgs;
	using ListRoomsReply = PlayerIOChannel.ListRoomsOutput;
	using CreateJoinRoomRequest = PlayerIOChannel.CreateJoinRoomArgs;
	using CreateJoinRoomReply = PlayerIOChannel.CreateJoinRoomOutput;
	using JoinClusterServerRequest = PlayerIOChannel.SetupArguments;
	using JoinClusterServerReply = PlayerIOChannel.SetupOutput;
	using ServerHeartbeatRequest = PlayerIOChannel.ServerHeartbeatArgs;
	using ServerHeartbeatReply = PlayerIOChannel.ServerHeartbeatOutput;
	using HeartbeatRunningRoomDef = PlayerIOChannel.HeartbeatRunningRoom;
	using KeyValuesDef = PlayerIOChannel.HeartbeatUsedResources;
	using _GetGameAssemblyUrlRequest = PlayerIOChannel.GetGameAssemblyUrlArgs;
	using _GetGameAssemblyUrlReply = PlayerIOChannel.GetGameAssemblyUrlOutput;
	using DevServerLoginRequest = PlayerIOChannel.DevServerLoginArgs;
	using DevServerLoginReply = PlayerIOChannel.DevServerLoginOutput;
	using WebserviceOnlineTestRequest = PlayerIOChannel.WebserviceOnlineTestArgs;
	using WebserviceOnlineTestReply = PlayerIOChannel.WebserviceOnlineTestOutput;
	using PayVaultHistoryRequest = PlayerIOChannel.PayVaultReadHistoryArgs;
	using PayVaultHistoryReply = PlayerIOChannel.PayVaultReadHistoryOutput;
	using PayVaultHistoryEntry = PlayerIOChannel.PayVaultHistoryEntryMessage;
	using PayVaultRefreshRequest = PlayerIOChannel.PayVaultRefreshArgs;
	using PayVaultAssetsReply = PlayerIOChannel.PayVaultRefreshOutput;
	using PayVaultResult = PlayerIOChannel.PayVaultContents;
	using PayVaultConsumeRequest = PlayerIOChannel.IdsArgs;
	using PayVaultConsumeReply = PlayerIOChannel.IdsOutput;
	using PayVaultCreditRequest = PlayerIOChannel.AmountReasonArgs;
	using PayVaultCreditReply = PlayerIOChannel.AmountReasonOutput;
	using PayVaultDebitRequest = PlayerIOChannel.PayVaultDebitArgs;
	using PayVaultDebitReply = PlayerIOChannel.PayVaultDebitOutput;
	using PayVaultBuyRequest = PlayerIOChannel.PayVaultBuyArgs;
	using PayVaultBuyReply = PlayerIOChannel.PayVaultBuyOutput;
	using PayVaultItemDef = PlayerIOChannel.PayVaultBuyItemInfo;
	using PayVaultGiveRequest = PlayerIOChannel.PayVaultGiveArgs;
	using PayVaultGiveReply = PlayerIOChannel.PayVaultGiveOutput;
	using PayVaultPaymentInfoRequest = PlayerIOChannel.PayVaultPaymentInfoArgs;
	using PayVaultNewPaymentReq = PlayerIOChannel.PayVaultPaymentInfoOutput;
	using PayVaultUsePaymentInfoRequest = PlayerIOChannel.PayVaultUsePaymentInfoArgs;
	using PayVaultUsePaymentReq = PlayerIOChannel.PayVaultUsePaymentInfoOutput;
	using GameRequestsSendRequest = PlayerIOChannel.GameRequestsSendArgs;
	using GameRequestsSendReply = PlayerIOChannel.GameRequestsSendOutput;
	using GameRequestsRefreshRequest = PlayerIOChannel.GameRequestsRefreshArgs;
	using GameRequestsRefreshReply = PlayerIOChannel.GameRequestsRefreshOutput;
	using GameRequestsDeleteRequest = PlayerIOChannel.GameRequestsDeleteArgs;
	using GameRequestsDeleteReply = PlayerIOChannel.GameRequestsDeleteOutput;
	using PlayerInsightRefreshRequest = PlayerIOChannel.GetStateArgs;
	using PlayerInsightResultReply = PlayerIOChannel.GetStateOutput;
	using ProtocolError = PlayerIOChannel.ErrorMessage;

	public abstract partial class PlayerIOChannel
	{
		/// <summary>
		/// Blocking send: the A message goes out under methodId and the reply comes back typed as
		/// O, while E names the error type for a failure. The new() constraints let implementations
		/// construct empty A and O instances.
		/// </summary>
		public abstract O Call<A, O, E>(int methodId, A args)
			where A : MPBSerializable, new()
			where O : MPBSerializable, new()
			where E : Exception;
		/// <summary>
		/// Callback form of Call: success receives the O reply and error receives an E. The
		/// wrappers below pass null for success when their own caller gave none, so implementations
		/// can receive a null success callback.
		/// </summary>
		public abstract void Call<A, O, E>(int methodId, A args, Callback<O> success, Callback<E> error)
			where A : MPBSerializable, new()
			where O : MPBSerializable, new()
			where E : Exception;

		/// <summary>
		/// Abstract, so each concrete channel decides where the device identifier is kept; none of
		/// the request messages built below carry it.
		/// </summary>
		public abstract string DeviceId {
			get;
			set;
		}

		/// <summary>
		/// The player token that calls carry once the backend has handed one out.
		/// </summary>
		public abstract string Token {
			get;
			set;
		}

		/// <summary>
		/// Builds an exception of type E from a serialized error in errorStream. The requested type
		/// decides which protocol message is read, so the stream must hold the matching message
		/// shape. Example: GetError&lt;PlayerIOError&gt;(s) reads an ErrorMessage and returns a
		/// PlayerIOError whose code is the wire code cast to ErrorCode.
		/// </summary>
		public static E GetError<E>(Stream errorStream) where E : Exception
		{
			// Exact type comparison, so a subclass of PlayerIOError given as E does not match here
			// and falls through to the last branch.
			if (typeof(E) == typeof(PlayerIOError)) {
				// The numeric code read here is cast to the ErrorCode enum on the next line, and a
				// C# enum cast keeps the number even when no named member has that value.
				ProtocolError errorProto = Serializer.Deserialize<ProtocolError>(errorStream);
				// The as cast yields the new object here because E is exactly PlayerIOError.
				return new PlayerIOError((ErrorCode)errorProto.ErrorCode, errorProto.Message) as E;
			} else if (typeof(E) == typeof(PlayerIORegistrationError)) {
				// Registration failures carry a message per refused field (username, password,
				// email, captcha), so they need their own protocol message; reading them as the
				// plain error would drop those fields.
				RegistrationError errorProto = Serializer.Deserialize<RegistrationError>(errorStream);
				// The constructor takes the per-field messages by position, so the argument order
				// here must match its parameter order.
				return new PlayerIORegistrationError((ErrorCode)errorProto.ErrorCode, errorProto.Message, errorProto.UsernameError, errorProto.PasswordError, errorProto.EmailError, errorProto.CaptchaError) as E;
			} else {
				// Any other E lands here, including Exception itself and subclasses of the two
				// handled types; the stream is not read in this branch.
				return new Exception("Unexpected error type: " + typeof(E)) as E;
			}
		}

		/// <summary>
		/// Sends game id, connection id, user id, auth, partner id, insight segments, client API
		/// and client info under method id 10, and returns the whole reply unchanged.
		/// </summary>
		public GetUserReply Connect(string gameId, string connectionId, string userId, string auth, string partnerId, List<string> playerInsightSegments, string clientAPI, System.Collections.Generic.Dictionary<string,string> clientInfo)
		{
			// clientInfo goes through DictionaryStringString.Convert before it is placed on the
			// request; the other arguments are assigned as given.
			return Call<GetUserRequest, GetUserReply, PlayerIOError>(10, new GetUserRequest() {GameId=gameId, ConnectionId=connectionId, UserId=userId, Auth=auth, PartnerId=partnerId, PlayerInsightSegments=playerInsightSegments, ClientAPI=clientAPI, ClientInfo=DictionaryStringString.Convert(clientInfo)});
		}

		/// <summary>
		/// Callback form of Connect; it builds the identical request under the same id 10, so any
		/// change to the request fields has to be made in both overloads.
		/// </summary>
		public void Connect(string gameId, string connectionId, string userId, string auth, string partnerId, List<string> playerInsightSegments, string clientAPI, System.Collections.Generic.Dictionary<string,string> clientInfo, Callback<GetUserReply> onSuccess, Callback<PlayerIOError> onError)
		{
			// onSuccess is wrapped in a Callback<GetUserReply> that forwards the reply. When
			// onSuccess is null, null goes to Call instead of a wrapper. onError is passed through
			// untouched, null or not.
			Call<GetUserRequest, GetUserReply, PlayerIOError>(10, new GetUserRequest() {GameId=gameId, ConnectionId=connectionId, UserId=userId, Auth=auth, PartnerId=partnerId, PlayerInsightSegments=playerInsightSegments, ClientAPI=clientAPI, ClientInfo=DictionaryStringString.Convert(clientInfo)}, onSuccess == null ? null : new Callback<GetUserReply>(delegate(GetUserReply replyObj) { onSuccess(replyObj); }), onError);
		}

		/// <summary>
		/// Sends method 13 with the authentication arguments and client info as dictionaries, and
		/// returns the full AuthenticateOutput.
		/// </summary>
		public LoginUserReply Authenticate(string gameId, string connectionId, System.Collections.Generic.Dictionary<string,string> authenticationArguments, List<string> playerInsightSegments, string clientAPI, System.Collections.Generic.Dictionary<string,string> clientInfo)
		{
			// Both authenticationArguments and clientInfo go through Convert; the segment list and
			// clientAPI are assigned as given.
			return Call<LoginUserRequest, LoginUserReply, PlayerIOError>(13, new LoginUserRequest() {GameId=gameId, ConnectionId=connectionId, AuthenticationArguments=DictionaryStringString.Convert(authenticationArguments), PlayerInsightSegments=playerInsightSegments, ClientAPI=clientAPI, ClientInfo=DictionaryStringString.Convert(clientInfo)});
		}

		/// <summary>
		/// Callback form of Authenticate; same id 13, and the reply is forwarded unchanged.
		/// </summary>
		public void Authenticate(string gameId, string connectionId, System.Collections.Generic.Dictionary<string,string> authenticationArguments, List<string> playerInsightSegments, string clientAPI, System.Collections.Generic.Dictionary<string,string> clientInfo, Callback<LoginUserReply> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<LoginUserRequest, LoginUserReply, PlayerIOError>(13, new LoginUserRequest() {GameId=gameId, ConnectionId=connectionId, AuthenticationArguments=DictionaryStringString.Convert(authenticationArguments), PlayerInsightSegments=playerInsightSegments, ClientAPI=clientAPI, ClientInfo=DictionaryStringString.Convert(clientInfo)}, onSuccess == null ? null : new Callback<LoginUserReply>(delegate(LoginUserReply replyObj) { onSuccess(replyObj); }), onError);
		}

		/// <summary>
		/// Sends method 53 and discards the reply. visible is an int here, unlike CreateRoom's
		/// bool, and is sent exactly as given.
		/// </summary>
		public void UpdateRoom(string extendedRoomId, int visible, System.Collections.Generic.Dictionary<string,string> roomData)
		{
			Call<UpdateRoomRequest, UpdateRoomReply, PlayerIOError>(53, new UpdateRoomRequest() {ExtendedRoomId=extendedRoomId, Visible=visible, RoomData=DictionaryStringString.Convert(roomData)});
		}

		/// <summary>
		/// Takes a parameterless Callback: the wrapper below receives the UpdateRoomOutput, ignores
		/// it and calls onSuccess().
		/// </summary>
		public void UpdateRoom(string extendedRoomId, int visible, System.Collections.Generic.Dictionary<string,string> roomData, Callback onSuccess, Callback<PlayerIOError> onError)
		{
			Call<UpdateRoomRequest, UpdateRoomReply, PlayerIOError>(53, new UpdateRoomRequest() {ExtendedRoomId=extendedRoomId, Visible=visible, RoomData=DictionaryStringString.Convert(roomData)}, onSuccess == null ? null : new Callback<UpdateRoomReply>(delegate(UpdateRoomReply replyObj) { onSuccess(); }), onError);
		}

		/// <summary>
		/// Sends method 40 with the room's new player count and the closed flag; the reply is
		/// discarded.
		/// </summary>
		public void UserLeftRoom(string extendedRoomId, int newPlayerCount, bool closed)
		{
			Call<UserLeftRoomRequest, UserLeftRoomReply, PlayerIOError>(40, new UserLeftRoomRequest() {ExtendedRoomId=extendedRoomId, NewPlayerCount=newPlayerCount, Closed=closed});
		}

		/// <summary>
		/// Callback form; the UserLeftRoomOutput is dropped and onSuccess runs with no arguments.
		/// </summary>
		public void UserLeftRoom(string extendedRoomId, int newPlayerCount, bool closed, Callback onSuccess, Callback<PlayerIOError> onError)
		{
			Call<UserLeftRoomRequest, UserLeftRoomReply, PlayerIOError>(40, new UserLeftRoomRequest() {ExtendedRoomId=extendedRoomId, NewPlayerCount=newPlayerCount, Closed=closed}, onSuccess == null ? null : new Callback<UserLeftRoomReply>(delegate(UserLeftRoomReply replyObj) { onSuccess(); }), onError);
		}

		/// <summary>
		/// Sends method 21 and returns the RoomId field of the reply, rather than echoing the
		/// roomId argument.
		/// </summary>
		public string CreateRoom(string roomId, string roomType, bool visible, System.Collections.Generic.Dictionary<string,string> roomData, bool isDevRoom)
		{
			CreateRoomReply createRoomReply = Call<CreateRoomRequest, CreateRoomReply, PlayerIOError>(21, new CreateRoomRequest() {RoomId=roomId, RoomType=roomType, Visible=visible, RoomData=DictionaryStringString.Convert(roomData), IsDevRoom=isDevRoom});
			return createRoomReply.RoomId;
		}

		/// <summary>
		/// The wrapper unpacks RoomId, so onSuccess receives the same string the blocking form
		/// returns.
		/// </summary>
		public void CreateRoom(string roomId, string roomType, bool visible, System.Collections.Generic.Dictionary<string,string> roomData, bool isDevRoom, Callback<string> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<CreateRoomRequest, CreateRoomReply, PlayerIOError>(21, new CreateRoomRequest() {RoomId=roomId, RoomType=roomType, Visible=visible, RoomData=DictionaryStringString.Convert(roomData), IsDevRoom=isDevRoom}, onSuccess == null ? null : new Callback<CreateRoomReply>(delegate(CreateRoomReply replyObj) { onSuccess(replyObj.RoomId); }), onError);
		}

		/// <summary>
		/// Sends method 24 with joinData converted through Convert, and returns the full
		/// JoinRoomOutput.
		/// </summary>
		public JoinRoomReply JoinRoom(string roomId, System.Collections.Generic.Dictionary<string,string> joinData, bool isDevRoom)
		{
			return Call<JoinRoomRequest, JoinRoomReply, PlayerIOError>(24, new JoinRoomRequest() {RoomId=roomId, JoinData=DictionaryStringString.Convert(joinData), IsDevRoom=isDevRoom});
		}

		/// <summary>
		/// Callback form of JoinRoom; same id 24, and the reply is forwarded whole.
		/// </summary>
		public void JoinRoom(string roomId, System.Collections.Generic.Dictionary<string,string> joinData, bool isDevRoom, Callback<JoinRoomReply> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<JoinRoomRequest, JoinRoomReply, PlayerIOError>(24, new JoinRoomRequest() {RoomId=roomId, JoinData=DictionaryStringString.Convert(joinData), IsDevRoom=isDevRoom}, onSuccess == null ? null : new Callback<JoinRoomReply>(delegate(JoinRoomReply replyObj) { onSuccess(replyObj); }), onError);
		}

		/// <summary>
		/// Sends method 30 and turns the reply's Rooms into a RoomInfo array through another
		/// Convert overload. resultLimit and resultOffset are sent as given, with no range check
		/// here.
		/// </summary>
		public RoomInfo[] ListRooms(string roomType, System.Collections.Generic.Dictionary<string,string> searchCriteria, int resultLimit, int resultOffset, bool onlyDevRooms)
		{
			ListRoomsReply listRoomsReply = Call<ListRoomsRequest, ListRoomsReply, PlayerIOError>(30, new ListRoomsRequest() {RoomType=roomType, SearchCriteria=DictionaryStringString.Convert(searchCriteria), ResultLimit=resultLimit, ResultOffset=resultOffset, OnlyDevRooms=onlyDevRooms});
			return DictionaryStringString.Convert(listRoomsReply.Rooms);
		}

		/// <summary>
		/// The same Rooms conversion runs inside the wrapper, so both forms yield RoomInfo[].
		/// </summary>
		public void ListRooms(string roomType, System.Collections.Generic.Dictionary<string,string> searchCriteria, int resultLimit, int resultOffset, bool onlyDevRooms, Callback<RoomInfo[]> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<ListRoomsRequest, ListRoomsReply, PlayerIOError>(30, new ListRoomsRequest() {RoomType=roomType, SearchCriteria=DictionaryStringString.Convert(searchCriteria), ResultLimit=resultLimit, ResultOffset=resultOffset, OnlyDevRooms=onlyDevRooms}, onSuccess == null ? null : new Callback<ListRoomsReply>(delegate(ListRoomsReply replyObj) { onSuccess(DictionaryStringString.Convert(replyObj.Rooms)); }), onError);
		}

		/// <summary>
		/// Sends method 27 carrying both roomData and joinData, each converted separately, and
		/// returns the full reply.
		/// </summary>
		public CreateJoinRoomReply CreateJoinRoom(string roomId, string roomType, bool visible, System.Collections.Generic.Dictionary<string,string> roomData, System.Collections.Generic.Dictionary<string,string> joinData, bool isDevRoom)
		{
			return Call<CreateJoinRoomRequest, CreateJoinRoomReply, PlayerIOError>(27, new CreateJoinRoomRequest() {RoomId=roomId, RoomType=roomType, Visible=visible, RoomData=DictionaryStringString.Convert(roomData), JoinData=DictionaryStringString.Convert(joinData), IsDevRoom=isDevRoom});
		}

		/// <summary>
		/// Callback form of CreateJoinRoom; same id 27.
		/// </summary>
		public void CreateJoinRoom(string roomId, string roomType, bool visible, System.Collections.Generic.Dictionary<string,string> roomData, System.Collections.Generic.Dictionary<string,string> joinData, bool isDevRoom, Callback<CreateJoinRoomReply> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<CreateJoinRoomRequest, CreateJoinRoomReply, PlayerIOError>(27, new CreateJoinRoomRequest() {RoomId=roomId, RoomType=roomType, Visible=visible, RoomData=DictionaryStringString.Convert(roomData), JoinData=DictionaryStringString.Convert(joinData), IsDevRoom=isDevRoom}, onSuccess == null ? null : new Callback<CreateJoinRoomReply>(delegate(CreateJoinRoomReply replyObj) { onSuccess(replyObj); }), onError);
		}

		/// <summary>
		/// Sends method 504 with the cluster access key, the port list and the machine description;
		/// the hardware figures are unsigned and sent as given, and the full SetupOutput is
		/// returned.
		/// </summary>
		public JoinClusterServerReply JoinCluster(string clusterAccessKey, bool isDevelopmentServer, List<int> ports, string machineName, string version, string machineId, string os, string cpu, uint cpuCores, uint cpuLogicalCores, uint cpuAddressWidth, uint cpuMaxClockSpeed, uint ramMegabytes, uint ramSpeed)
		{
			return Call<JoinClusterServerRequest, JoinClusterServerReply, PlayerIOError>(504, new JoinClusterServerRequest() {ClusterAccessKey=clusterAccessKey, IsDevelopmentServer=isDevelopmentServer, Ports=ports, MachineName=machineName, Version=version, MachineId=machineId, os=os, cpu=cpu, cpuCores=cpuCores, cpuLogicalCores=cpuLogicalCores, cpuAddressWidth=cpuAddressWidth, cpuMaxClockSpeed=cpuMaxClockSpeed, ramMegabytes=ramMegabytes, ramSpeed=ramSpeed});
		}

		/// <summary>
		/// Callback form of JoinCluster; same id 504 and same field mapping.
		/// </summary>
		public void JoinCluster(string clusterAccessKey, bool isDevelopmentServer, List<int> ports, string machineName, string version, string machineId, string os, string cpu, uint cpuCores, uint cpuLogicalCores, uint cpuAddressWidth, uint cpuMaxClockSpeed, uint ramMegabytes, uint ramSpeed, Callback<JoinClusterServerReply> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<JoinClusterServerRequest, JoinClusterServerReply, PlayerIOError>(504, new JoinClusterServerRequest() {ClusterAccessKey=clusterAccessKey, IsDevelopmentServer=isDevelopmentServer, Ports=ports, MachineName=machineName, Version=version, MachineId=machineId, os=os, cpu=cpu, cpuCores=cpuCores, cpuLogicalCores=cpuLogicalCores, cpuAddressWidth=cpuAddressWidth, cpuMaxClockSpeed=cpuMaxClockSpeed, ramMegabytes=ramMegabytes, ramSpeed=ramSpeed}, onSuccess == null ? null : new Callback<JoinClusterServerReply>(delegate(JoinClusterServerReply replyObj) { onSuccess(replyObj); }), onError);
		}

		/// <summary>
		/// Sends method 510 with load counters, running rooms and used resources. serverUnixTimeUtc
		/// comes from the caller; it is not read from the clock here.
		/// </summary>
		public ServerHeartbeatReply ServerHeartbeat(string clusterAccessKey, string serverId, int appDomains, int serverTypes, int machineCPU, int processCPU, int memoryUsage, int avaliableMemory, int freeMemory, List<HeartbeatRunningRoomDef> runningRooms, List<KeyValuesDef> usedResources, uint aPIRequests, uint aPIRequestsError, uint aPIRequestsFailed, uint aPIRequestsExecuting, uint aPIRequestsQueued, uint aPIRequestsTime, long serverUnixTimeUtc)
		{
			return Call<ServerHeartbeatRequest, ServerHeartbeatReply, PlayerIOError>(510, new ServerHeartbeatRequest() {ClusterAccessKey=clusterAccessKey, ServerId=serverId, AppDomains=appDomains, ServerTypes=serverTypes, MachineCPU=machineCPU, ProcessCPU=processCPU, MemoryUsage=memoryUsage, AvaliableMemory=avaliableMemory, FreeMemory=freeMemory, RunningRooms=runningRooms, UsedResources=usedResources, APIRequests=aPIRequests, APIRequestsError=aPIRequestsError, APIRequestsFailed=aPIRequestsFailed, APIRequestsExecuting=aPIRequestsExecuting, APIRequestsQueued=aPIRequestsQueued, APIRequestsTime=aPIRequestsTime, ServerUnixTimeUtc=serverUnixTimeUtc});
		}

		/// <summary>
		/// Callback form of ServerHeartbeat; same id 510, so a new heartbeat field must be added to
		/// both object initializers.
		/// </summary>
		public void ServerHeartbeat(string clusterAccessKey, string serverId, int appDomains, int serverTypes, int machineCPU, int processCPU, int memoryUsage, int avaliableMemory, int freeMemory, List<HeartbeatRunningRoomDef> runningRooms, List<KeyValuesDef> usedResources, uint aPIRequests, uint aPIRequestsError, uint aPIRequestsFailed, uint aPIRequestsExecuting, uint aPIRequestsQueued, uint aPIRequestsTime, long serverUnixTimeUtc, Callback<ServerHeartbeatReply> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<ServerHeartbeatRequest, ServerHeartbeatReply, PlayerIOError>(510, new ServerHeartbeatRequest() {ClusterAccessKey=clusterAccessKey, ServerId=serverId, AppDomains=appDomains, ServerTypes=serverTypes, MachineCPU=machineCPU, ProcessCPU=processCPU, MemoryUsage=memoryUsage, AvaliableMemory=avaliableMemory, FreeMemory=freeMemory, RunningRooms=runningRooms, UsedResources=usedResources, APIRequests=aPIRequests, APIRequestsError=aPIRequestsError, APIRequestsFailed=aPIRequestsFailed, APIRequestsExecuting=aPIRequestsExecuting, APIRequestsQueued=aPIRequestsQueued, APIRequestsTime=aPIRequestsTime, ServerUnixTimeUtc=serverUnixTimeUtc}, onSuccess == null ? null : new Callback<ServerHeartbeatReply>(delegate(ServerHeartbeatReply replyObj) { onSuccess(replyObj); }), onError);
		}

		/// <summary>
		/// Sends method 513 and returns only the FileUrls list of the reply.
		/// </summary>
		public List<string> GetGameAssemblyUrl(string clusterAccessKey, string gameCodeId)
		{
			_GetGameAssemblyUrlReply getGameAssemblyUrlReply = Call<_GetGameAssemblyUrlRequest, _GetGameAssemblyUrlReply, PlayerIOError>(513, new _GetGameAssemblyUrlRequest() {ClusterAccessKey=clusterAccessKey, GameCodeId=gameCodeId});
			return getGameAssemblyUrlReply.FileUrls;
		}

		/// <summary>
		/// The wrapper hands FileUrls to onSuccess, matching the blocking return value.
		/// </summary>
		public void GetGameAssemblyUrl(string clusterAccessKey, string gameCodeId, Callback<List<string>> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<_GetGameAssemblyUrlRequest, _GetGameAssemblyUrlReply, PlayerIOError>(513, new _GetGameAssemblyUrlRequest() {ClusterAccessKey=clusterAccessKey, GameCodeId=gameCodeId}, onSuccess == null ? null : new Callback<_GetGameAssemblyUrlReply>(delegate(_GetGameAssemblyUrlReply replyObj) { onSuccess(replyObj.FileUrls); }), onError);
		}

		/// <summary>
		/// Sends method 524 with username and password in the request, and returns the full reply.
		/// </summary>
		public DevServerLoginReply DevServerLogin(string username, string password)
		{
			return Call<DevServerLoginRequest, DevServerLoginReply, PlayerIOError>(524, new DevServerLoginRequest() {Username=username, Password=password});
		}

		/// <summary>
		/// Callback form of DevServerLogin; same id 524.
		/// </summary>
		public void DevServerLogin(string username, string password, Callback<DevServerLoginReply> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<DevServerLoginRequest, DevServerLoginReply, PlayerIOError>(524, new DevServerLoginRequest() {Username=username, Password=password}, onSuccess == null ? null : new Callback<DevServerLoginReply>(delegate(DevServerLoginReply replyObj) { onSuccess(replyObj); }), onError);
		}

		/// <summary>
		/// Sends method 533 with a request that has no fields set, and returns the reply's Message
		/// string.
		/// </summary>
		public string WebserviceOnlineTest()
		{
			WebserviceOnlineTestReply webserviceOnlineTestReply = Call<WebserviceOnlineTestRequest, WebserviceOnlineTestReply, PlayerIOError>(533, new WebserviceOnlineTestRequest());
			return webserviceOnlineTestReply.Message;
		}

		/// <summary>
		/// The wrapper passes Message to onSuccess.
		/// </summary>
		public void WebserviceOnlineTest(Callback<string> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<WebserviceOnlineTestRequest, WebserviceOnlineTestReply, PlayerIOError>(533, new WebserviceOnlineTestRequest(), onSuccess == null ? null : new Callback<WebserviceOnlineTestReply>(delegate(WebserviceOnlineTestReply replyObj) { onSuccess(replyObj.Message); }), onError);
		}

		/// <summary>
		/// Sends method 160 with page and pageSize as unsigned values, and returns the reply's
		/// Entries list.
		/// </summary>
		public List<PayVaultHistoryEntry> PayVaultReadHistory(uint page, uint pageSize)
		{
			PayVaultHistoryReply payVaultHistoryReply = Call<PayVaultHistoryRequest, PayVaultHistoryReply, PlayerIOError>(160, new PayVaultHistoryRequest() {Page=page, PageSize=pageSize});
			return payVaultHistoryReply.Entries;
		}

		/// <summary>
		/// The wrapper hands Entries to onSuccess.
		/// </summary>
		public void PayVaultReadHistory(uint page, uint pageSize, Callback<List<PayVaultHistoryEntry>> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<PayVaultHistoryRequest, PayVaultHistoryReply, PlayerIOError>(160, new PayVaultHistoryRequest() {Page=page, PageSize=pageSize}, onSuccess == null ? null : new Callback<PayVaultHistoryReply>(delegate(PayVaultHistoryReply replyObj) { onSuccess(replyObj.Entries); }), onError);
		}

		/// <summary>
		/// Sends method 163 with lastVersion and returns the reply's VaultContents. Every PayVault
		/// method from here through PayVaultGive returns that same contents field.
		/// </summary>
		public PayVaultResult PayVaultRefresh(string lastVersion)
		{
			PayVaultAssetsReply payVaultAssetsReply = Call<PayVaultRefreshRequest, PayVaultAssetsReply, PlayerIOError>(163, new PayVaultRefreshRequest() {LastVersion=lastVersion});
			return payVaultAssetsReply.VaultContents;
		}

		/// <summary>
		/// The wrapper passes VaultContents to onSuccess.
		/// </summary>
		public void PayVaultRefresh(string lastVersion, Callback<PayVaultResult> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<PayVaultRefreshRequest, PayVaultAssetsReply, PlayerIOError>(163, new PayVaultRefreshRequest() {LastVersion=lastVersion}, onSuccess == null ? null : new Callback<PayVaultAssetsReply>(delegate(PayVaultAssetsReply replyObj) { onSuccess(replyObj.VaultContents); }), onError);
		}

		/// <summary>
		/// Sends method 166 with the item ids; its request and reply are the generic IdsArgs and
		/// IdsOutput under local aliases.
		/// </summary>
		public PayVaultResult PayVaultConsume(List<string> ids)
		{
			PayVaultConsumeReply payVaultConsumeReply = Call<PayVaultConsumeRequest, PayVaultConsumeReply, PlayerIOError>(166, new PayVaultConsumeRequest() {Ids=ids});
			return payVaultConsumeReply.VaultContents;
		}

		/// <summary>
		/// Callback form of PayVaultConsume; same id 166.
		/// </summary>
		public void PayVaultConsume(List<string> ids, Callback<PayVaultResult> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<PayVaultConsumeRequest, PayVaultConsumeReply, PlayerIOError>(166, new PayVaultConsumeRequest() {Ids=ids}, onSuccess == null ? null : new Callback<PayVaultConsumeReply>(delegate(PayVaultConsumeReply replyObj) { onSuccess(replyObj.VaultContents); }), onError);
		}

		/// <summary>
		/// Sends method 169 with an unsigned amount and a reason. The request type is
		/// AmountReasonArgs, while PayVaultDebit below uses its own PayVaultDebitArgs with the same
		/// two fields.
		/// </summary>
		public PayVaultResult PayVaultCredit(uint amount, string reason)
		{
			PayVaultCreditReply payVaultCreditReply = Call<PayVaultCreditRequest, PayVaultCreditReply, PlayerIOError>(169, new PayVaultCreditRequest() {Amount=amount, Reason=reason});
			return payVaultCreditReply.VaultContents;
		}

		/// <summary>
		/// Callback form of PayVaultCredit; same id 169.
		/// </summary>
		public void PayVaultCredit(uint amount, string reason, Callback<PayVaultResult> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<PayVaultCreditRequest, PayVaultCreditReply, PlayerIOError>(169, new PayVaultCreditRequest() {Amount=amount, Reason=reason}, onSuccess == null ? null : new Callback<PayVaultCreditReply>(delegate(PayVaultCreditReply replyObj) { onSuccess(replyObj.VaultContents); }), onError);
		}

		/// <summary>
		/// Sends method 172 with amount and reason, and returns VaultContents.
		/// </summary>
		public PayVaultResult PayVaultDebit(uint amount, string reason)
		{
			PayVaultDebitReply payVaultDebitReply = Call<PayVaultDebitRequest, PayVaultDebitReply, PlayerIOError>(172, new PayVaultDebitRequest() {Amount=amount, Reason=reason});
			return payVaultDebitReply.VaultContents;
		}

		/// <summary>
		/// Callback form of PayVaultDebit; same id 172.
		/// </summary>
		public void PayVaultDebit(uint amount, string reason, Callback<PayVaultResult> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<PayVaultDebitRequest, PayVaultDebitReply, PlayerIOError>(172, new PayVaultDebitRequest() {Amount=amount, Reason=reason}, onSuccess == null ? null : new Callback<PayVaultDebitReply>(delegate(PayVaultDebitReply replyObj) { onSuccess(replyObj.VaultContents); }), onError);
		}

		/// <summary>
		/// Sends method 175 with the items and the storeItems flag, and returns VaultContents.
		/// </summary>
		public PayVaultResult PayVaultBuy(List<PayVaultItemDef> items, bool storeItems)
		{
			PayVaultBuyReply payVaultBuyReply = Call<PayVaultBuyRequest, PayVaultBuyReply, PlayerIOError>(175, new PayVaultBuyRequest() {Items=items, StoreItems=storeItems});
			return payVaultBuyReply.VaultContents;
		}

		/// <summary>
		/// Callback form of PayVaultBuy; same id 175.
		/// </summary>
		public void PayVaultBuy(List<PayVaultItemDef> items, bool storeItems, Callback<PayVaultResult> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<PayVaultBuyRequest, PayVaultBuyReply, PlayerIOError>(175, new PayVaultBuyRequest() {Items=items, StoreItems=storeItems}, onSuccess == null ? null : new Callback<PayVaultBuyReply>(delegate(PayVaultBuyReply replyObj) { onSuccess(replyObj.VaultContents); }), onError);
		}

		/// <summary>
		/// Sends method 178 with items only; unlike PayVaultBuy, it has no storeItems flag.
		/// </summary>
		public PayVaultResult PayVaultGive(List<PayVaultItemDef> items)
		{
			PayVaultGiveReply payVaultGiveReply = Call<PayVaultGiveRequest, PayVaultGiveReply, PlayerIOError>(178, new PayVaultGiveRequest() {Items=items});
			return payVaultGiveReply.VaultContents;
		}

		/// <summary>
		/// Callback form of PayVaultGive; same id 178.
		/// </summary>
		public void PayVaultGive(List<PayVaultItemDef> items, Callback<PayVaultResult> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<PayVaultGiveRequest, PayVaultGiveReply, PlayerIOError>(178, new PayVaultGiveRequest() {Items=items}, onSuccess == null ? null : new Callback<PayVaultGiveReply>(delegate(PayVaultGiveReply replyObj) { onSuccess(replyObj.VaultContents); }), onError);
		}

		/// <summary>
		/// Sends method 181 with the provider name, converted purchase arguments and items. The
		/// reply's ProviderArguments are converted back into a dictionary, so data passes through
		/// Convert in both directions.
		/// </summary>
		public System.Collections.Generic.Dictionary<string,string> PayVaultPaymentInfo(string provider, System.Collections.Generic.Dictionary<string,string> purchaseArguments, List<PayVaultItemDef> items)
		{
			PayVaultNewPaymentReq payVaultNewPaymentReq = Call<PayVaultPaymentInfoRequest, PayVaultNewPaymentReq, PlayerIOError>(181, new PayVaultPaymentInfoRequest() {Provider=provider, PurchaseArguments=DictionaryStringString.Convert(purchaseArguments), Items=items});
			return DictionaryStringString.Convert(payVaultNewPaymentReq.ProviderArguments);
		}

		/// <summary>
		/// The wrapper applies the same reverse conversion before calling onSuccess.
		/// </summary>
		public void PayVaultPaymentInfo(string provider, System.Collections.Generic.Dictionary<string,string> purchaseArguments, List<PayVaultItemDef> items, Callback<System.Collections.Generic.Dictionary<string,string>> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<PayVaultPaymentInfoRequest, PayVaultNewPaymentReq, PlayerIOError>(181, new PayVaultPaymentInfoRequest() {Provider=provider, PurchaseArguments=DictionaryStringString.Convert(purchaseArguments), Items=items}, onSuccess == null ? null : new Callback<PayVaultNewPaymentReq>(delegate(PayVaultNewPaymentReq replyObj) { onSuccess(DictionaryStringString.Convert(replyObj.ProviderArguments)); }), onError);
		}

		/// <summary>
		/// Sends method 184 with the provider and the converted provider arguments, and returns the
		/// full reply.
		/// </summary>
		public PayVaultUsePaymentReq PayVaultUsePaymentInfo(string provider, System.Collections.Generic.Dictionary<string,string> providerArguments)
		{
			return Call<PayVaultUsePaymentInfoRequest, PayVaultUsePaymentReq, PlayerIOError>(184, new PayVaultUsePaymentInfoRequest() {Provider=provider, ProviderArguments=DictionaryStringString.Convert(providerArguments)});
		}

		/// <summary>
		/// Callback form of PayVaultUsePaymentInfo; same id 184.
		/// </summary>
		public void PayVaultUsePaymentInfo(string provider, System.Collections.Generic.Dictionary<string,string> providerArguments, Callback<PayVaultUsePaymentReq> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<PayVaultUsePaymentInfoRequest, PayVaultUsePaymentReq, PlayerIOError>(184, new PayVaultUsePaymentInfoRequest() {Provider=provider, ProviderArguments=DictionaryStringString.Convert(providerArguments)}, onSuccess == null ? null : new Callback<PayVaultUsePaymentReq>(delegate(PayVaultUsePaymentReq replyObj) { onSuccess(replyObj); }), onError);
		}

		/// <summary>
		/// Sends method 241 with the request type, converted data and recipient list; the reply is
		/// discarded.
		/// </summary>
		public void GameRequestsSend(string requestType, System.Collections.Generic.Dictionary<string,string> requestData, List<string> requestRecipients)
		{
			Call<GameRequestsSendRequest, GameRequestsSendReply, PlayerIOError>(241, new GameRequestsSendRequest() {RequestType=requestType, RequestData=DictionaryStringString.Convert(requestData), RequestRecipients=requestRecipients});
		}

		/// <summary>
		/// The parameterless onSuccess runs once the reply arrives, and the reply's contents are
		/// ignored.
		/// </summary>
		public void GameRequestsSend(string requestType, System.Collections.Generic.Dictionary<string,string> requestData, List<string> requestRecipients, Callback onSuccess, Callback<PlayerIOError> onError)
		{
			Call<GameRequestsSendRequest, GameRequestsSendReply, PlayerIOError>(241, new GameRequestsSendRequest() {RequestType=requestType, RequestData=DictionaryStringString.Convert(requestData), RequestRecipients=requestRecipients}, onSuccess == null ? null : new Callback<GameRequestsSendReply>(delegate(GameRequestsSendReply replyObj) { onSuccess(); }), onError);
		}

		/// <summary>
		/// Sends method 244 with a request that has no fields set, and returns the full reply.
		/// </summary>
		public GameRequestsRefreshReply GameRequestsRefresh()
		{
			return Call<GameRequestsRefreshRequest, GameRequestsRefreshReply, PlayerIOError>(244, new GameRequestsRefreshRequest());
		}

		/// <summary>
		/// Callback form of GameRequestsRefresh; same id 244.
		/// </summary>
		public void GameRequestsRefresh(Callback<GameRequestsRefreshReply> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<GameRequestsRefreshRequest, GameRequestsRefreshReply, PlayerIOError>(244, new GameRequestsRefreshRequest(), onSuccess == null ? null : new Callback<GameRequestsRefreshReply>(delegate(GameRequestsRefreshReply replyObj) { onSuccess(replyObj); }), onError);
		}

		/// <summary>
		/// Sends method 247 with the ids to delete, and returns the full reply.
		/// </summary>
		public GameRequestsDeleteReply GameRequestsDelete(List<string> requestIds)
		{
			return Call<GameRequestsDeleteRequest, GameRequestsDeleteReply, PlayerIOError>(247, new GameRequestsDeleteRequest() {RequestIds=requestIds});
		}

		/// <summary>
		/// Callback form of GameRequestsDelete; same id 247.
		/// </summary>
		public void GameRequestsDelete(List<string> requestIds, Callback<GameRequestsDeleteReply> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<GameRequestsDeleteRequest, GameRequestsDeleteReply, PlayerIOError>(247, new GameRequestsDeleteRequest() {RequestIds=requestIds}, onSuccess == null ? null : new Callback<GameRequestsDeleteReply>(delegate(GameRequestsDeleteReply replyObj) { onSuccess(replyObj); }), onError);
		}

		/// <summary>
		/// Sends method 301 with a request that has no fields set, and returns the reply's State
		/// field typed as PlayerProfile.
		/// </summary>
		public PlayerProfile PlayerInsightRefresh()
		{
			PlayerInsightResultReply playerInsightResultReply = Call<PlayerInsightRefreshRequest, PlayerInsightResultReply, PlayerIOError>(301, new PlayerInsightRefreshRequest());
			return playerInsightResultReply.State;
		}

		/// <summary>
		/// The wrapper passes State to onSuccess, matching the blocking return value.
		/// </summary>
		public void PlayerInsightRefresh(Callback<PlayerProfile> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<PlayerInsightRefreshRequest, PlayerInsightResultReply, PlayerIOError>(301, new PlayerInsightRefreshRequest(), onSuccess == null ? null : new Callback<PlayerInsightResultReply>(delegate(PlayerInsightResultReply replyObj) { onSuccess(replyObj.State); }), onError);
		}
	}
}
