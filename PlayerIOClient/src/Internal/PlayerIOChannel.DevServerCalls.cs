/*
 * Defines the wire messages and call wrappers for a group of channel requests: heartbeat
 * reporting, assembly-URL lookup, login and an online test. Each message class implements
 * IMessage. Serialize writes tagged fields to a ProtobufWriter, Deserialize rebuilds fields from a
 * ProtobufReader, and CalculateSize predicts the encoded length and caches it per sizeCacheId
 * object. Each abstract *Call<T> class copies its public fields into a fresh Args message and
 * sends it through Channel.Call with a fixed numeric id. A subclass's Convert then turns the
 * returned Output into T, either synchronously through Call or once through CallAsync, which is
 * guarded by an inUse flag.
 */
using PlayerIOClient.Internal.MPB;

namespace PlayerIOClient.Internal
{
	public abstract partial class PlayerIOChannel
	{
		public partial class HeartbeatUsedResources : IMessage
		{
			#region Serialization
			
			/// <summary>
			/// Deserialize the protocol message to the supplied reader.
			/// </summary>
			public void Deserialize(ProtobufReader reader)
			{
				// fieldNumber and wireType are refilled by each ReadHeader call and only hold the
				// current field's header.
				int fieldNumber;
				WireType wireType;
				// Reads field by field until ReadHeader returns false, so fields may arrive in any
				// order. A field that appears twice keeps the last value read, and a field that
				// never appears keeps whatever value the object already had.
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					// The cases are listed out of numeric order (10, 11 and 14 to 17 sit among 1
					// to 9); the order of switch cases has no effect on which field a number maps
					// to.
					switch (fieldNumber)
					{
						case 1: 
							// Every field of this message is a varint. Any other wire type for a
							// known field number throws InvalidWireTypeException rather than being
							// skipped, so a sender and receiver that disagree on a field's type
							// fail loudly.
							if (wireType == WireType.Varint)
							{
								GameId = reader.ReadUInt32();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(1, "GameId");
							}
							break;
						case 2: 
							if (wireType == WireType.Varint)
							{
								// CodeTicks is the only signed 64-bit field here; all the others
								// are read as unsigned 32-bit values.
								CodeTicks = reader.ReadInt64();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(2, "CodeTicks");
							}
							break;
						case 3: 
							if (wireType == WireType.Varint)
							{
								ServerToClientBytesSent = reader.ReadUInt32();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(3, "ServerToClientBytesSent");
							}
							break;
						case 4: 
							if (wireType == WireType.Varint)
							{
								ServerToClientBytesReceived = reader.ReadUInt32();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(4, "ServerToClientBytesReceived");
							}
							break;
						case 10: 
							if (wireType == WireType.Varint)
							{
								ServerToClientMessagesSent = reader.ReadUInt32();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(10, "ServerToClientMessagesSent");
							}
							break;
						case 11: 
							if (wireType == WireType.Varint)
							{
								ServerToClientMessagesReceived = reader.ReadUInt32();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(11, "ServerToClientMessagesReceived");
							}
							break;
						case 5: 
							if (wireType == WireType.Varint)
							{
								ServerToWebserviceBytesSent = reader.ReadUInt32();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(5, "ServerToWebserviceBytesSent");
							}
							break;
						case 6: 
							if (wireType == WireType.Varint)
							{
								ServerToWebserviceBytesReceived = reader.ReadUInt32();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(6, "ServerToWebserviceBytesReceived");
							}
							break;
						case 14: 
							if (wireType == WireType.Varint)
							{
								ServerToWebserviceRequests = reader.ReadUInt32();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(14, "ServerToWebserviceRequests");
							}
							break;
						case 15: 
							if (wireType == WireType.Varint)
							{
								ServerToWebserviceRequestsError = reader.ReadUInt32();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(15, "ServerToWebserviceRequestsError");
							}
							break;
						case 16: 
							if (wireType == WireType.Varint)
							{
								ServerToWebserviceRequestsFailed = reader.ReadUInt32();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(16, "ServerToWebserviceRequestsFailed");
							}
							break;
						case 17: 
							if (wireType == WireType.Varint)
							{
								ServerToWebserviceRequestsTime = reader.ReadUInt32();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(17, "ServerToWebserviceRequestsTime");
							}
							break;
						case 7: 
							if (wireType == WireType.Varint)
							{
								ServerToExternalSiteBytesSent = reader.ReadUInt32();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(7, "ServerToExternalSiteBytesSent");
							}
							break;
						case 8: 
							if (wireType == WireType.Varint)
							{
								ServerToExternalSiteBytesReceived = reader.ReadUInt32();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(8, "ServerToExternalSiteBytesReceived");
							}
							break;
						case 12: 
							if (wireType == WireType.Varint)
							{
								ServerToExternalSiteRequests = reader.ReadUInt32();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(12, "ServerToExternalSiteRequests");
							}
							break;
						case 9: 
							if (wireType == WireType.Varint)
							{
								ServerCPUAborts = reader.ReadUInt32();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(9, "ServerCPUAborts");
							}
							break;
						default: 
							// Unknown field numbers are skipped using their wire type, so a
							// message carrying extra fields still parses and the known ones are
							// kept.
							reader.Skip(fieldNumber, wireType);
							break;
						
					}
				}
			}
			
			/// <summary>
			/// cachedSizeId and cachedSize hold the last computed size and the id object it was
			/// computed for; they are shared between calls to CalculateSize on this instance.
			/// </summary>
			private object cachedSizeId = null;
			private int cachedSize = 0;
			public int CalculateSize (object sizeCacheId)
			{
				// The cache is keyed by reference equality on sizeCacheId. Passing the same id
				// object again returns the stored size even if fields changed since, so a new id
				// object is needed to force a recount.
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				
				int size = 0;
				// Zero-valued fields add nothing, matching protobuf's default omission. For
				// example, with only GameId = 300 set, size is GetTagSize(1) + GetUInt32Size(300),
				// which under standard varint rules is 1 + 2 = 3 bytes.
				if (GameId != (uint) 0)
				{
					size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetUInt32Size(GameId);
				}
				// Under standard protobuf varint encoding, a negative int64 such as CodeTicks = -1
				// takes ten bytes, so negative values are far larger on the wire than small
				// positive ones.
				if (CodeTicks != (long) 0L)
				{
					size += BytesSizeExtensions.GetTagSize(2) + BytesSizeExtensions.GetInt64Size(CodeTicks);
				}
				if (ServerToClientBytesSent != (uint) 0)
				{
					size += BytesSizeExtensions.GetTagSize(3) + BytesSizeExtensions.GetUInt32Size(ServerToClientBytesSent);
				}
				if (ServerToClientBytesReceived != (uint) 0)
				{
					size += BytesSizeExtensions.GetTagSize(4) + BytesSizeExtensions.GetUInt32Size(ServerToClientBytesReceived);
				}
				if (ServerToClientMessagesSent != (uint) 0)
				{
					size += BytesSizeExtensions.GetTagSize(10) + BytesSizeExtensions.GetUInt32Size(ServerToClientMessagesSent);
				}
				if (ServerToClientMessagesReceived != (uint) 0)
				{
					size += BytesSizeExtensions.GetTagSize(11) + BytesSizeExtensions.GetUInt32Size(ServerToClientMessagesReceived);
				}
				if (ServerToWebserviceBytesSent != (uint) 0)
				{
					size += BytesSizeExtensions.GetTagSize(5) + BytesSizeExtensions.GetUInt32Size(ServerToWebserviceBytesSent);
				}
				if (ServerToWebserviceBytesReceived != (uint) 0)
				{
					size += BytesSizeExtensions.GetTagSize(6) + BytesSizeExtensions.GetUInt32Size(ServerToWebserviceBytesReceived);
				}
				if (ServerToWebserviceRequests != (uint) 0)
				{
					// Field numbers 16 and 17 below need a two-byte tag under standard protobuf
					// tag encoding, while 1 to 15 fit in one.
					size += BytesSizeExtensions.GetTagSize(14) + BytesSizeExtensions.GetUInt32Size(ServerToWebserviceRequests);
				}
				if (ServerToWebserviceRequestsError != (uint) 0)
				{
					size += BytesSizeExtensions.GetTagSize(15) + BytesSizeExtensions.GetUInt32Size(ServerToWebserviceRequestsError);
				}
				if (ServerToWebserviceRequestsFailed != (uint) 0)
				{
					size += BytesSizeExtensions.GetTagSize(16) + BytesSizeExtensions.GetUInt32Size(ServerToWebserviceRequestsFailed);
				}
				if (ServerToWebserviceRequestsTime != (uint) 0)
				{
					size += BytesSizeExtensions.GetTagSize(17) + BytesSizeExtensions.GetUInt32Size(ServerToWebserviceRequestsTime);
				}
				if (ServerToExternalSiteBytesSent != (uint) 0)
				{
					size += BytesSizeExtensions.GetTagSize(7) + BytesSizeExtensions.GetUInt32Size(ServerToExternalSiteBytesSent);
				}
				if (ServerToExternalSiteBytesReceived != (uint) 0)
				{
					size += BytesSizeExtensions.GetTagSize(8) + BytesSizeExtensions.GetUInt32Size(ServerToExternalSiteBytesReceived);
				}
				if (ServerToExternalSiteRequests != (uint) 0)
				{
					size += BytesSizeExtensions.GetTagSize(12) + BytesSizeExtensions.GetUInt32Size(ServerToExternalSiteRequests);
				}
				if (ServerCPUAborts != (uint) 0)
				{
					size += BytesSizeExtensions.GetTagSize(9) + BytesSizeExtensions.GetUInt32Size(ServerCPUAborts);
				}
				
				// The size is stored only after the full recount, so the cached pair always
				// describes one complete computation.
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
			#endregion
		}
		
		/// <summary>
		/// Reply message with a single State string (field 1) and a repeated APIEndpoints string
		/// list (field 2), both length-delimited.
		/// </summary>
		public class ServerHeartbeatOutput : IMessage
		{
			#region Serialization
			
			public string State { get; set; }
			
			public System.Collections.Generic.List<string> APIEndpoints { get; set; }
			/// <summary>
			/// Serialize the protocol message to the supplied writer.
			/// </summary>
			public void Serialize(ProtobufWriter writer, object sizeCacheId)
			{
				// Only a null State is omitted; an empty string is still written as a tag followed
				// by a zero length.
				if (State != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(State);
				}
				
				// A repeated field has no length prefix of its own: each element is written as its
				// own field 2 entry. A null or empty list writes nothing.
				if (APIEndpoints != null && APIEndpoints.Count > 0)
				{
					foreach (string element in APIEndpoints)
					{
						// Null elements are dropped here and in CalculateSize alike, so the
						// predicted size stays equal to what Serialize writes.
						if (element != null)
						{
							writer.WriteTag(2, WireType.LengthDelimited);
							writer.WriteString(element);
						}
					}
				}
			}
			
			/// <summary>
			/// Deserialize the protocol message to the supplied reader.
			/// </summary>
			public void Deserialize(ProtobufReader reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: 
							if (wireType == WireType.LengthDelimited)
							{
								// Unlike APIEndpoints, State is a single value, so a second field
								// 1 replaces the first.
								State = reader.ReadString();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(1, "State");
							}
							break;
						case 2: 
							if (wireType == WireType.LengthDelimited)
							{
								// The list is created on the first field 2 entry and never
								// cleared. Deserializing into an object that already has endpoints
								// therefore appends to them, and a reply with no entries leaves
								// APIEndpoints null.
								if (APIEndpoints == null)
								{
									APIEndpoints = new System.Collections.Generic.List<string>();
								}
								APIEndpoints.Add(reader.ReadString());
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(2, "APIEndpoints");
							}
							break;
						default: 
							reader.Skip(fieldNumber, wireType);
							break;
						
					}
				}
			}
			
			private object cachedSizeId = null;
			private int cachedSize = 0;
			public int CalculateSize (object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				
				int size = 0;
				if (State != null)
				{
					// Each string costs its tag plus the string's encoded length, which includes
					// its length prefix under protobuf's length-delimited rules.
					size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetStringSize(State);
				}
				if (APIEndpoints != null && APIEndpoints.Count > 0)
				{
					foreach (string element in APIEndpoints)
					{
						if (element != null)
						{
							size += BytesSizeExtensions.GetTagSize(2) + BytesSizeExtensions.GetStringSize(element);
						}
					}
				}
				
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
			#endregion
		}
		
		/// <summary>
		/// Base for sending a heartbeat. The caller fills the public fields, and Call or CallAsync
		/// copies them into a ServerHeartbeatArgs and sends it. A subclass supplies Convert to map
		/// the ServerHeartbeatOutput reply to T.
		/// </summary>
		public abstract class ServerHeartbeatCall<T>
		{
			/// <summary>
			/// Channel must be set before Call or CallAsync, because both dereference it directly.
			/// </summary>
			public PlayerIOChannel Channel;
			private Callback<T> onSuccess;
			
			public string ClusterAccessKey;
			
			public string ServerId;
			
			public int AppDomains;
			
			public int ServerTypes;
			
			public int MachineCPU;
			
			public int ProcessCPU;
			
			public int MemoryUsage;
			
			public int AvaliableMemory;
			
			public int FreeMemory;
			/// <summary>
			/// The two lists are assigned into the args by reference when a call is built, so they
			/// should not be modified while a call is being serialized.
			/// </summary>
			public System.Collections.Generic.List<PlayerIOChannel.HeartbeatRunningRoom> RunningRooms;
			public System.Collections.Generic.List<PlayerIOChannel.HeartbeatUsedResources> UsedResources;
			public uint APIRequests;
			public uint APIRequestsError;
			public uint APIRequestsFailed;
			public uint APIRequestsExecuting;
			public uint APIRequestsQueued;
			public uint APIRequestsTime;
			
			public long ServerUnixTimeUtc;
			/// <summary>
			/// Convert runs on every successful reply, for both the synchronous and the async path,
			/// and its result is what callers receive.
			/// </summary>
			public abstract T Convert(PlayerIOChannel.ServerHeartbeatOutput output);
			/// <summary>
			/// Blocks on Channel.Call and converts the reply. Unlike CallAsync it does not check or
			/// set inUse, so it can be called repeatedly on one instance.
			/// </summary>
			public T Call()
			{
				// Call and CallAsync build identical argument sets and use the same id 510; a
				// field added to one must be added to the other.
				return this.Convert(this.Channel.Call<PlayerIOChannel.ServerHeartbeatArgs, PlayerIOChannel.ServerHeartbeatOutput, PlayerIOError>(510, new PlayerIOChannel.ServerHeartbeatArgs{ClusterAccessKey=this.ClusterAccessKey, ServerId=this.ServerId, AppDomains=this.AppDomains, ServerTypes=this.ServerTypes, MachineCPU=this.MachineCPU, ProcessCPU=this.ProcessCPU, MemoryUsage=this.MemoryUsage, AvaliableMemory=this.AvaliableMemory, FreeMemory=this.FreeMemory, RunningRooms=this.RunningRooms, UsedResources=this.UsedResources, APIRequests=this.APIRequests, APIRequestsError=this.APIRequestsError, APIRequestsFailed=this.APIRequestsFailed, APIRequestsExecuting=this.APIRequestsExecuting, APIRequestsQueued=this.APIRequestsQueued, APIRequestsTime=this.APIRequestsTime, ServerUnixTimeUtc=this.ServerUnixTimeUtc}));
			}
			
			/// <summary>
			/// inUse is set by the first CallAsync and never reset anywhere in this class, so each
			/// instance serves at most one async call.
			/// </summary>
			private bool inUse = false;
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				// A second CallAsync on the same instance throws instead of overwriting the stored
				// onSuccess of the first.
				if (!inUse)
				{
					inUse = true;
					// onSuccess is stored before the channel call starts because success reads it;
					// if the channel completed synchronously, a later assignment would be missed.
					this.onSuccess = onSuccess;
					this.Channel.Call<PlayerIOChannel.ServerHeartbeatArgs, PlayerIOChannel.ServerHeartbeatOutput, PlayerIOError>(510, new PlayerIOChannel.ServerHeartbeatArgs{ClusterAccessKey=this.ClusterAccessKey, ServerId=this.ServerId, AppDomains=this.AppDomains, ServerTypes=this.ServerTypes, MachineCPU=this.MachineCPU, ProcessCPU=this.ProcessCPU, MemoryUsage=this.MemoryUsage, AvaliableMemory=this.AvaliableMemory, FreeMemory=this.FreeMemory, RunningRooms=this.RunningRooms, UsedResources=this.UsedResources, APIRequests=this.APIRequests, APIRequestsError=this.APIRequestsError, APIRequestsFailed=this.APIRequestsFailed, APIRequestsExecuting=this.APIRequestsExecuting, APIRequestsQueued=this.APIRequestsQueued, APIRequestsTime=this.APIRequestsTime, ServerUnixTimeUtc=this.ServerUnixTimeUtc}, new Callback<PlayerIOChannel.ServerHeartbeatOutput>(success), onError);
				}
				else
				{
					throw new System.Exception("Caller already in use");
				}
			}
			
			/// <summary>
			/// Converts first and then invokes onSuccess only if one was given, so Convert still
			/// runs with a null callback. An exception from Convert stops onSuccess from being
			/// called.
			/// </summary>
			private void success(PlayerIOChannel.ServerHeartbeatOutput output)
			{
				T callTmp = this.Convert(output);
				if (this.onSuccess != null)
				this.onSuccess(callTmp);
			}
		}
		
		/// <summary>
		/// Request message carrying two optional strings, ClusterAccessKey (field 1) and GameCodeId
		/// (field 2). A null value is omitted on the wire and in the size.
		/// </summary>
		public class GetGameAssemblyUrlArgs : IMessage
		{
			#region Serialization
			
			public string ClusterAccessKey { get; set; }
			
			public string GameCodeId { get; set; }
			/// <summary>
			/// Serialize the protocol message to the supplied writer.
			/// </summary>
			public void Serialize(ProtobufWriter writer, object sizeCacheId)
			{
				if (ClusterAccessKey != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(ClusterAccessKey);
				}
				
				if (GameCodeId != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(GameCodeId);
				}
			}
			
			/// <summary>
			/// Deserialize the protocol message to the supplied reader.
			/// </summary>
			public void Deserialize(ProtobufReader reader)
			{
				int fieldNumber;
				WireType wireType;
				// Both fields must be length-delimited. A repeated field keeps its last value, and
				// unknown fields are skipped.
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: 
							if (wireType == WireType.LengthDelimited)
							{
								ClusterAccessKey = reader.ReadString();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(1, "ClusterAccessKey");
							}
							break;
						case 2: 
							if (wireType == WireType.LengthDelimited)
							{
								GameCodeId = reader.ReadString();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(2, "GameCodeId");
							}
							break;
						default: 
							reader.Skip(fieldNumber, wireType);
							break;
						
					}
				}
			}
			
			private object cachedSizeId = null;
			private int cachedSize = 0;
			public int CalculateSize (object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				
				int size = 0;
				if (ClusterAccessKey != null)
				{
					size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetStringSize(ClusterAccessKey);
				}
				if (GameCodeId != null)
				{
					size += BytesSizeExtensions.GetTagSize(2) + BytesSizeExtensions.GetStringSize(GameCodeId);
				}
				
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
			#endregion
		}
		
		/// <summary>
		/// Reply message holding a repeated FileUrls list on field 1, one length-delimited entry
		/// per non-null element.
		/// </summary>
		public class GetGameAssemblyUrlOutput : IMessage
		{
			#region Serialization
			
			/// <summary>
			/// Serialize the protocol message to the supplied writer.
			/// </summary>
			public void Serialize(ProtobufWriter writer, object sizeCacheId)
			{
				// Serialize is declared before the FileUrls property, but declaration order within
				// the class has no effect.
				if (FileUrls != null && FileUrls.Count > 0)
				{
					foreach (string element in FileUrls)
					{
						if (element != null)
						{
							writer.WriteTag(1, WireType.LengthDelimited);
							writer.WriteString(element);
						}
					}
				}
			}
			
			public System.Collections.Generic.List<string> FileUrls { get; set; }
			/// <summary>
			/// Deserialize the protocol message to the supplied reader.
			/// </summary>
			public void Deserialize(ProtobufReader reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: 
							if (wireType == WireType.LengthDelimited)
							{
								// The list is created lazily and appended to, so it stays null if
								// no URLs arrive and grows if Deserialize runs twice on one
								// object.
								if (FileUrls == null)
								{
									FileUrls = new System.Collections.Generic.List<string>();
								}
								FileUrls.Add(reader.ReadString());
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(1, "FileUrls");
							}
							break;
						default: 
							reader.Skip(fieldNumber, wireType);
							break;
						
					}
				}
			}
			
			private object cachedSizeId = null;
			private int cachedSize = 0;
			public int CalculateSize (object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				
				int size = 0;
				if (FileUrls != null && FileUrls.Count > 0)
				{
					foreach (string element in FileUrls)
					{
						if (element != null)
						{
							size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetStringSize(element);
						}
					}
				}
				
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
			#endregion
		}
		
		/// <summary>
		/// Wrapper for the assembly-URL request. It sends ClusterAccessKey and GameCodeId with id
		/// 513 and maps the reply through the subclass's Convert.
		/// </summary>
		public abstract class GetGameAssemblyUrlCall<T>
		{
			public PlayerIOChannel Channel;
			private Callback<T> onSuccess;
			
			public string ClusterAccessKey;
			
			public string GameCodeId;
			public abstract T Convert(PlayerIOChannel.GetGameAssemblyUrlOutput output);
			public T Call()
			{
				// The synchronous path skips the inUse guard; only CallAsync is limited to one use
				// per instance.
				return this.Convert(this.Channel.Call<PlayerIOChannel.GetGameAssemblyUrlArgs, PlayerIOChannel.GetGameAssemblyUrlOutput, PlayerIOError>(513, new PlayerIOChannel.GetGameAssemblyUrlArgs{ClusterAccessKey=this.ClusterAccessKey, GameCodeId=this.GameCodeId}));
			}
			private bool inUse = false;
			/// <summary>
			/// Like the heartbeat wrapper, this stores onSuccess before sending, routes replies
			/// through success, and passes onError straight to the channel untouched.
			/// </summary>
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				if (!inUse)
				{
					inUse = true;
					this.onSuccess = onSuccess;
					this.Channel.Call<PlayerIOChannel.GetGameAssemblyUrlArgs, PlayerIOChannel.GetGameAssemblyUrlOutput, PlayerIOError>(513, new PlayerIOChannel.GetGameAssemblyUrlArgs{ClusterAccessKey=this.ClusterAccessKey, GameCodeId=this.GameCodeId}, new Callback<PlayerIOChannel.GetGameAssemblyUrlOutput>(success), onError);
				}
				else
				{
					throw new System.Exception("Caller already in use");
				}
			}
			
			private void success(PlayerIOChannel.GetGameAssemblyUrlOutput output)
			{
				T callTmp = this.Convert(output);
				if (this.onSuccess != null)
				this.onSuccess(callTmp);
			}
		}
		
		/// <summary>
		/// Login request carrying Username (field 1) and Password (field 2) as plain
		/// length-delimited strings.
		/// </summary>
		public class DevServerLoginArgs : IMessage
		{
			#region Serialization
			
			/// <summary>Username for the account.</summary>
			public string Username { get; set; }
			
			/// <summary>Password for the account.</summary>
			public string Password { get; set; }
			/// <summary>
			/// Serialize the protocol message to the supplied writer.
			/// </summary>
			public void Serialize(ProtobufWriter writer, object sizeCacheId)
			{
				if (Username != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(Username);
				}
				
				// The password is written as an ordinary string field; this message applies no
				// transformation to it.
				if (Password != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(Password);
				}
			}
			
			/// <summary>
			/// Deserialize the protocol message to the supplied reader.
			/// </summary>
			public void Deserialize(ProtobufReader reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: 
							if (wireType == WireType.LengthDelimited)
							{
								Username = reader.ReadString();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(1, "Username");
							}
							break;
						case 2: 
							if (wireType == WireType.LengthDelimited)
							{
								Password = reader.ReadString();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(2, "Password");
							}
							break;
						default: 
							reader.Skip(fieldNumber, wireType);
							break;
						
					}
				}
			}
			
			private object cachedSizeId = null;
			private int cachedSize = 0;
			public int CalculateSize (object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				
				int size = 0;
				if (Username != null)
				{
					size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetStringSize(Username);
				}
				if (Password != null)
				{
					size += BytesSizeExtensions.GetTagSize(2) + BytesSizeExtensions.GetStringSize(Password);
				}
				
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
			#endregion
		}
		
		/// <summary>
		/// Login reply returning a ClusterAccessKey (field 1) and the Username (field 2). Either
		/// may be null if the field is absent from the stream.
		/// </summary>
		public class DevServerLoginOutput : IMessage
		{
			#region Serialization
			
			public string ClusterAccessKey { get; set; }
			
			/// <summary>Username for the account.</summary>
			public string Username { get; set; }
			/// <summary>
			/// Serialize the protocol message to the supplied writer.
			/// </summary>
			public void Serialize(ProtobufWriter writer, object sizeCacheId)
			{
				if (ClusterAccessKey != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(ClusterAccessKey);
				}
				
				if (Username != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(Username);
				}
			}
			
			/// <summary>
			/// Deserialize the protocol message to the supplied reader.
			/// </summary>
			public void Deserialize(ProtobufReader reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: 
							if (wireType == WireType.LengthDelimited)
							{
								ClusterAccessKey = reader.ReadString();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(1, "ClusterAccessKey");
							}
							break;
						case 2: 
							if (wireType == WireType.LengthDelimited)
							{
								Username = reader.ReadString();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(2, "Username");
							}
							break;
						default: 
							reader.Skip(fieldNumber, wireType);
							break;
						
					}
				}
			}
			
			private object cachedSizeId = null;
			private int cachedSize = 0;
			/// <summary>
			/// As in the other messages, the size counts only non-null strings, so an empty reply
			/// measures 0 bytes.
			/// </summary>
			public int CalculateSize (object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				
				int size = 0;
				if (ClusterAccessKey != null)
				{
					size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetStringSize(ClusterAccessKey);
				}
				if (Username != null)
				{
					size += BytesSizeExtensions.GetTagSize(2) + BytesSizeExtensions.GetStringSize(Username);
				}
				
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
			#endregion
		}
		
		/// <summary>
		/// Wrapper for the login request. It sends Username and Password with id 524 and maps
		/// DevServerLoginOutput to T through Convert.
		/// </summary>
		public abstract class DevServerLoginCall<T>
		{
			public PlayerIOChannel Channel;
			private Callback<T> onSuccess;
			
			/// <summary>Username for the account.</summary>
			public string Username;
			
			/// <summary>Password for the account.</summary>
			public string Password;
			public abstract T Convert(PlayerIOChannel.DevServerLoginOutput output);
			public T Call()
			{
				// Throws or returns whatever Channel.Call does for errors; Convert is only reached
				// with a reply.
				return this.Convert(this.Channel.Call<PlayerIOChannel.DevServerLoginArgs, PlayerIOChannel.DevServerLoginOutput, PlayerIOError>(524, new PlayerIOChannel.DevServerLoginArgs{Username=this.Username, Password=this.Password}));
			}
			private bool inUse = false;
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				if (!inUse)
				{
					inUse = true;
					this.onSuccess = onSuccess;
					// As with the other wrappers, this asynchronous form may be used once per
					// instance because inUse is never cleared.
					this.Channel.Call<PlayerIOChannel.DevServerLoginArgs, PlayerIOChannel.DevServerLoginOutput, PlayerIOError>(524, new PlayerIOChannel.DevServerLoginArgs{Username=this.Username, Password=this.Password}, new Callback<PlayerIOChannel.DevServerLoginOutput>(success), onError);
				}
				else
				{
					throw new System.Exception("Caller already in use");
				}
			}
			
			private void success(PlayerIOChannel.DevServerLoginOutput output)
			{
				T callTmp = this.Convert(output);
				if (this.onSuccess != null)
				this.onSuccess(callTmp);
			}
		}
		
		/// <summary>
		/// A message with no fields. It serializes to zero bytes, and its size is always 0.
		/// </summary>
		public class WebserviceOnlineTestArgs : IMessage
		{
			#region Serialization
			
			/// <summary>
			/// Serialize the protocol message to the supplied writer.
			/// </summary>
			public void Serialize(ProtobufWriter writer, object sizeCacheId)
			{
			}
			
			/// <summary>
			/// Deserialize the protocol message to the supplied reader.
			/// </summary>
			public void Deserialize(ProtobufReader reader)
			{
				int fieldNumber;
				WireType wireType;
				// Every incoming field is skipped, so any content is accepted and discarded
				// without error.
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					reader.Skip(fieldNumber, wireType);
				}
			}
			
			private object cachedSizeId = null;
			private int cachedSize = 0;
			/// <summary>
			/// The cache is still updated so this message follows the same sizeCacheId contract as
			/// the others, even though the result is always 0.
			/// </summary>
			public int CalculateSize (object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				
				int size = 0;
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
			#endregion
			
		}
		
		/// <summary>
		/// Reply message with one optional Message string on field 1.
		/// </summary>
		public class WebserviceOnlineTestOutput : IMessage
		{
			#region Serialization
			
			public string Message { get; set; }
			/// <summary>
			/// Serialize the protocol message to the supplied writer.
			/// </summary>
			public void Serialize(ProtobufWriter writer, object sizeCacheId)
			{
				if (Message != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(Message);
				}
			}
			
			/// <summary>
			/// Deserialize the protocol message to the supplied reader.
			/// </summary>
			public void Deserialize(ProtobufReader reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: 
							if (wireType == WireType.LengthDelimited)
							{
								Message = reader.ReadString();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(1, "Message");
							}
							break;
						default: 
							reader.Skip(fieldNumber, wireType);
							break;
						
					}
				}
			}
			
			private object cachedSizeId = null;
			private int cachedSize = 0;
			public int CalculateSize (object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				
				int size = 0;
				// A null Message gives a size of 0; an empty one still counts its tag and
				// zero-length prefix.
				if (Message != null)
				{
					size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetStringSize(Message);
				}
				
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
			#endregion
		}
		
		public abstract partial class WebserviceOnlineTestCall<T>
		{
			/// <summary>
			/// Only Channel, onSuccess and Convert are declared for this wrapper here; the calling
			/// methods live in the rest of the partial class.
			/// </summary>
			public PlayerIOChannel Channel;
			private Callback<T> onSuccess;
			/// <summary>
			/// Subclasses map the single-string WebserviceOnlineTestOutput reply to T.
			/// </summary>
			public abstract T Convert(PlayerIOChannel.WebserviceOnlineTestOutput output);
		}
	}
}
