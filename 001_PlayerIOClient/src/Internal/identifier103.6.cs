using PlayerIOClient.Internal.MPB;

namespace PlayerIOClient.Internal
{
	public abstract partial class identifier103
	{
		public partial class identifier268 : IMessage
		{
			#region Serialization
			
			/// <summary>
			/// Deserialize the protocol message to the supplied reader.
			/// </summary>
			public void Deserialize(ProtobufReader reader)
			{
				// Fields are matched by number, not position, so the wire may carry them in any
				// order. A scalar field that appears twice keeps the last value read.
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: 
							// Each known field must arrive with the wire type it is written with.
							// A mismatch throws with the field number and name rather than
							// skipping, so type changes to an existing number break older readers.
							if (wireType == WireType.Varint)
							{
								identifier269 = reader.ReadUInt32();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(1, "GameId");
							}
							break;
						case 2: 
							if (wireType == WireType.Varint)
							{
								identifier270 = reader.ReadInt64();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(2, "CodeTicks");
							}
							break;
						case 3: 
							if (wireType == WireType.Varint)
							{
								identifier271 = reader.ReadUInt32();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(3, "ServerToClientBytesSent");
							}
							break;
						case 4: 
							if (wireType == WireType.Varint)
							{
								identifier272 = reader.ReadUInt32();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(4, "ServerToClientBytesReceived");
							}
							break;
						case 10: 
							if (wireType == WireType.Varint)
							{
								identifier273 = reader.ReadUInt32();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(10, "ServerToClientMessagesSent");
							}
							break;
						case 11: 
							if (wireType == WireType.Varint)
							{
								identifier274 = reader.ReadUInt32();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(11, "ServerToClientMessagesReceived");
							}
							break;
						case 5: 
							if (wireType == WireType.Varint)
							{
								identifier275 = reader.ReadUInt32();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(5, "ServerToWebserviceBytesSent");
							}
							break;
						case 6: 
							if (wireType == WireType.Varint)
							{
								identifier276 = reader.ReadUInt32();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(6, "ServerToWebserviceBytesReceived");
							}
							break;
						case 14: 
							if (wireType == WireType.Varint)
							{
								identifier277 = reader.ReadUInt32();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(14, "ServerToWebserviceRequests");
							}
							break;
						case 15: 
							if (wireType == WireType.Varint)
							{
								identifier278 = reader.ReadUInt32();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(15, "ServerToWebserviceRequestsError");
							}
							break;
						case 16: 
							if (wireType == WireType.Varint)
							{
								identifier279 = reader.ReadUInt32();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(16, "ServerToWebserviceRequestsFailed");
							}
							break;
						case 17: 
							if (wireType == WireType.Varint)
							{
								identifier280 = reader.ReadUInt32();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(17, "ServerToWebserviceRequestsTime");
							}
							break;
						case 7: 
							if (wireType == WireType.Varint)
							{
								identifier281 = reader.ReadUInt32();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(7, "ServerToExternalSiteBytesSent");
							}
							break;
						case 8: 
							if (wireType == WireType.Varint)
							{
								identifier282 = reader.ReadUInt32();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(8, "ServerToExternalSiteBytesReceived");
							}
							break;
						case 12: 
							if (wireType == WireType.Varint)
							{
								identifier283 = reader.ReadUInt32();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(12, "ServerToExternalSiteRequests");
							}
							break;
						case 9: 
							if (wireType == WireType.Varint)
							{
								identifier284 = reader.ReadUInt32();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(9, "ServerCPUAborts");
							}
							break;
						// Unknown field numbers are skipped, not rejected, so a sender can add
						// fields without breaking this reader.
						default: 
							reader.Skip(fieldNumber, wireType);
							break;
						
					}
				}
			}
			
			private object cachedSizeId = null;
			private int cachedSize = 0;
			/// <summary>
			/// The cached size is reused whenever the same sizeCacheId object is passed again,
			/// compared by reference. Changing any field and reusing that id returns a stale size,
			/// so each new encoding pass needs a fresh id.
			/// </summary>
			public int CalculateSize (object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				
				// Zero values are left out, matching the writer, so a zero and an absent field
				// read back the same. For example, field 1 set to 300 costs a 1-byte tag plus a
				// 2-byte varint, so 3 bytes.
				int size = 0;
				if (identifier269 != (uint) 0)
				{
					size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetUInt32Size(identifier269);
				}
				// A negative value here still counts toward the size. As a varint it takes the
				// full 10 bytes, plus the tag.
				if (identifier270 != (long) 0L)
				{
					size += BytesSizeExtensions.GetTagSize(2) + BytesSizeExtensions.GetInt64Size(identifier270);
				}
				if (identifier271 != (uint) 0)
				{
					size += BytesSizeExtensions.GetTagSize(3) + BytesSizeExtensions.GetUInt32Size(identifier271);
				}
				if (identifier272 != (uint) 0)
				{
					size += BytesSizeExtensions.GetTagSize(4) + BytesSizeExtensions.GetUInt32Size(identifier272);
				}
				if (identifier273 != (uint) 0)
				{
					size += BytesSizeExtensions.GetTagSize(10) + BytesSizeExtensions.GetUInt32Size(identifier273);
				}
				if (identifier274 != (uint) 0)
				{
					size += BytesSizeExtensions.GetTagSize(11) + BytesSizeExtensions.GetUInt32Size(identifier274);
				}
				if (identifier275 != (uint) 0)
				{
					size += BytesSizeExtensions.GetTagSize(5) + BytesSizeExtensions.GetUInt32Size(identifier275);
				}
				if (identifier276 != (uint) 0)
				{
					size += BytesSizeExtensions.GetTagSize(6) + BytesSizeExtensions.GetUInt32Size(identifier276);
				}
				// Field numbers 16 and above need a 2-byte tag under varint tag encoding, so
				// fields 16 and 17 cost one byte more each than the lower numbers.
				if (identifier277 != (uint) 0)
				{
					size += BytesSizeExtensions.GetTagSize(14) + BytesSizeExtensions.GetUInt32Size(identifier277);
				}
				if (identifier278 != (uint) 0)
				{
					size += BytesSizeExtensions.GetTagSize(15) + BytesSizeExtensions.GetUInt32Size(identifier278);
				}
				if (identifier279 != (uint) 0)
				{
					size += BytesSizeExtensions.GetTagSize(16) + BytesSizeExtensions.GetUInt32Size(identifier279);
				}
				if (identifier280 != (uint) 0)
				{
					size += BytesSizeExtensions.GetTagSize(17) + BytesSizeExtensions.GetUInt32Size(identifier280);
				}
				if (identifier281 != (uint) 0)
				{
					size += BytesSizeExtensions.GetTagSize(7) + BytesSizeExtensions.GetUInt32Size(identifier281);
				}
				if (identifier282 != (uint) 0)
				{
					size += BytesSizeExtensions.GetTagSize(8) + BytesSizeExtensions.GetUInt32Size(identifier282);
				}
				if (identifier283 != (uint) 0)
				{
					size += BytesSizeExtensions.GetTagSize(12) + BytesSizeExtensions.GetUInt32Size(identifier283);
				}
				if (identifier284 != (uint) 0)
				{
					// The checks run in the same order as the fields in Deserialize, not in
					// field-number order. The total does not depend on that order.
					size += BytesSizeExtensions.GetTagSize(9) + BytesSizeExtensions.GetUInt32Size(identifier284);
				}
				
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
			#endregion
		}
		
		public class identifier285 : IMessage
		{
			#region Serialization
			
			public string identifier286 { get; set; }
			
			public System.Collections.Generic.List<string> identifier287 { get; set; }
			/// <summary>
			/// Serialize the protocol message to the supplied writer.
			/// </summary>
			public void Serialize(ProtobufWriter writer, object sizeCacheId)
			{
				// A null string is omitted, but an empty string is still written as a tag plus a
				// zero length, so null and "" differ on the wire.
				if (identifier286 != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(identifier286);
				}
				
				// Null entries are dropped. The reader therefore gets a shorter list, with the
				// other entries shifted up. CalculateSize skips the same entries, and the two must
				// stay matched or the size will not equal the bytes written.
				if (identifier287 != null && identifier287.Count > 0)
				{
					foreach (string identifier156 in identifier287)
					{
						if (identifier156 != null)
						{
							writer.WriteTag(2, WireType.LengthDelimited);
							writer.WriteString(identifier156);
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
								identifier286 = reader.ReadString();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(1, "State");
							}
							break;
						case 2: 
							if (wireType == WireType.LengthDelimited)
							{
								// The list is created on the first entry. With no entries on the
								// wire it stays null rather than empty, so callers must handle
								// null.
								if (identifier287 == null)
								{
									identifier287 = new System.Collections.Generic.List<string>();
								}
								// Each occurrence of field 2 appends, so repeated entries keep
								// their wire order and duplicates are kept.
								identifier287.Add(reader.ReadString());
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
				if (identifier286 != null)
				{
					size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetStringSize(identifier286);
				}
				// This must skip exactly the entries that Serialize skips.
				if (identifier287 != null && identifier287.Count > 0)
				{
					foreach (string identifier156 in identifier287)
					{
						if (identifier156 != null)
						{
							size += BytesSizeExtensions.GetTagSize(2) + BytesSizeExtensions.GetStringSize(identifier156);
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
		/// Caller for request 510. It copies its public fields into a request message at the moment
		/// of the call, so later changes to the fields do not affect a call already sent.
		/// </summary>
		public abstract class identifier288<T>
		{
			public identifier103 Channel;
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
			public System.Collections.Generic.List<identifier103.identifier262> RunningRooms;
			public System.Collections.Generic.List<identifier103.identifier268> UsedResources;
			public uint APIRequests;
			public uint APIRequestsError;
			public uint APIRequestsFailed;
			public uint APIRequestsExecuting;
			public uint APIRequestsQueued;
			public uint APIRequestsTime;
			
			public long ServerUnixTimeUtc;
			public abstract T Convert(identifier103.identifier285 output);
			/// <summary>
			/// This blocking path does not check or set inUse, so it can be used any number of
			/// times, even after CallAsync.
			/// </summary>
			public T Call()
			{
				// The number 510 selects the remote operation. It must match what the server
				// expects for this request and reply pair.
				return this.Convert(this.Channel.Call<identifier103.identifier243, identifier103.identifier285, PlayerIOError>(510, new identifier103.identifier243{identifier244=this.ClusterAccessKey, identifier245=this.ServerId, identifier246=this.AppDomains, identifier247=this.ServerTypes, identifier248=this.MachineCPU, identifier249=this.ProcessCPU, identifier250=this.MemoryUsage, identifier251=this.AvaliableMemory, identifier252=this.FreeMemory, identifier253=this.RunningRooms, identifier254=this.UsedResources, identifier255=this.APIRequests, identifier256=this.APIRequestsError, identifier257=this.APIRequestsFailed, identifier258=this.APIRequestsExecuting, identifier259=this.APIRequestsQueued, identifier260=this.APIRequestsTime, identifier261=this.ServerUnixTimeUtc}));
			}
			
			/// <summary>
			/// Once set, this is never cleared anywhere in this class, so each instance accepts
			/// exactly one CallAsync. A second attempt throws even after the first call has
			/// finished.
			/// </summary>
			private bool inUse = false;
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				if (!inUse)
				{
					inUse = true;
					// The callback is stored before the request goes out, so that success can find
					// it if the reply comes back before this method returns.
					this.onSuccess = onSuccess;
					this.Channel.Call<identifier103.identifier243, identifier103.identifier285, PlayerIOError>(510, new identifier103.identifier243{identifier244=this.ClusterAccessKey, identifier245=this.ServerId, identifier246=this.AppDomains, identifier247=this.ServerTypes, identifier248=this.MachineCPU, identifier249=this.ProcessCPU, identifier250=this.MemoryUsage, identifier251=this.AvaliableMemory, identifier252=this.FreeMemory, identifier253=this.RunningRooms, identifier254=this.UsedResources, identifier255=this.APIRequests, identifier256=this.APIRequestsError, identifier257=this.APIRequestsFailed, identifier258=this.APIRequestsExecuting, identifier259=this.APIRequestsQueued, identifier260=this.APIRequestsTime, identifier261=this.ServerUnixTimeUtc}, new Callback<identifier103.identifier285>(success), onError);
				}
				else
				{
					throw new System.Exception("Caller already in use");
				}
			}
			
			/// <summary>
			/// Convert runs even when no success callback was given, so its side effects and
			/// exceptions still happen. An exception thrown in Convert or the callback is not
			/// caught here.
			/// </summary>
			private void success(identifier103.identifier285 output)
			{
				T callTmp = this.Convert(output);
				if (this.onSuccess != null)
				this.onSuccess(callTmp);
			}
		}
		
		public class identifier289 : IMessage
		{
			#region Serialization
			
			public string identifier290 { get; set; }
			
			public string identifier291 { get; set; }
			/// <summary>
			/// Serialize the protocol message to the supplied writer.
			/// </summary>
			public void Serialize(ProtobufWriter writer, object sizeCacheId)
			{
				if (identifier290 != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(identifier290);
				}
				
				if (identifier291 != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(identifier291);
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
								identifier290 = reader.ReadString();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(1, "ClusterAccessKey");
							}
							break;
						case 2: 
							if (wireType == WireType.LengthDelimited)
							{
								identifier291 = reader.ReadString();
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
				if (identifier290 != null)
				{
					size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetStringSize(identifier290);
				}
				if (identifier291 != null)
				{
					size += BytesSizeExtensions.GetTagSize(2) + BytesSizeExtensions.GetStringSize(identifier291);
				}
				
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
			#endregion
		}
		
		public class identifier292 : IMessage
		{
			#region Serialization
			
			/// <summary>
			/// Serialize the protocol message to the supplied writer.
			/// </summary>
			public void Serialize(ProtobufWriter writer, object sizeCacheId)
			{
				// A null or empty list writes nothing, so the reader sees the list as null.
				if (identifier293 != null && identifier293.Count > 0)
				{
					foreach (string identifier156 in identifier293)
					{
						if (identifier156 != null)
						{
							writer.WriteTag(1, WireType.LengthDelimited);
							writer.WriteString(identifier156);
						}
					}
				}
			}
			
			/// <summary>
			/// Repeated string field 1. Deserialize appends to it and leaves it null when the field
			/// is absent.
			/// </summary>
			public System.Collections.Generic.List<string> identifier293 { get; set; }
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
								if (identifier293 == null)
								{
									identifier293 = new System.Collections.Generic.List<string>();
								}
								identifier293.Add(reader.ReadString());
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
				if (identifier293 != null && identifier293.Count > 0)
				{
					foreach (string identifier156 in identifier293)
					{
						if (identifier156 != null)
						{
							size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetStringSize(identifier156);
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
		/// Caller for request 513 with two string fields. It follows the same one-shot CallAsync
		/// rule as the other callers.
		/// </summary>
		public abstract class identifier294<T>
		{
			public identifier103 Channel;
			private Callback<T> onSuccess;
			
			public string ClusterAccessKey;
			
			public string GameCodeId;
			public abstract T Convert(identifier103.identifier292 output);
			public T Call()
			{
				return this.Convert(this.Channel.Call<identifier103.identifier289, identifier103.identifier292, PlayerIOError>(513, new identifier103.identifier289{identifier290=this.ClusterAccessKey, identifier291=this.GameCodeId}));
			}
			/// <summary>
			/// Never reset, so a second CallAsync on the same instance throws.
			/// </summary>
			private bool inUse = false;
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				if (!inUse)
				{
					inUse = true;
					this.onSuccess = onSuccess;
					this.Channel.Call<identifier103.identifier289, identifier103.identifier292, PlayerIOError>(513, new identifier103.identifier289{identifier290=this.ClusterAccessKey, identifier291=this.GameCodeId}, new Callback<identifier103.identifier292>(success), onError);
				}
				else
				{
					throw new System.Exception("Caller already in use");
				}
			}
			
			private void success(identifier103.identifier292 output)
			{
				T callTmp = this.Convert(output);
				if (this.onSuccess != null)
				this.onSuccess(callTmp);
			}
		}
		
		/// <summary>
		/// Request message for call 524. Both strings are written as-is when they are not null.
		/// </summary>
		public class identifier295 : IMessage
		{
			#region Serialization
			
			/// <summary>Username for the account.</summary>
			public string identifier296 { get; set; }
			
			/// <summary>Password for the account.</summary>
			public string identifier297 { get; set; }
			/// <summary>
			/// Serialize the protocol message to the supplied writer.
			/// </summary>
			public void Serialize(ProtobufWriter writer, object sizeCacheId)
			{
				if (identifier296 != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(identifier296);
				}
				
				// The password is written with no transformation in this method.
				if (identifier297 != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(identifier297);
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
								identifier296 = reader.ReadString();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(1, "Username");
							}
							break;
						case 2: 
							if (wireType == WireType.LengthDelimited)
							{
								identifier297 = reader.ReadString();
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
				if (identifier296 != null)
				{
					size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetStringSize(identifier296);
				}
				if (identifier297 != null)
				{
					size += BytesSizeExtensions.GetTagSize(2) + BytesSizeExtensions.GetStringSize(identifier297);
				}
				
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
			#endregion
		}
		
		/// <summary>
		/// Reply message for call 524, with two optional strings.
		/// </summary>
		public class identifier298 : IMessage
		{
			#region Serialization
			
			public string identifier299 { get; set; }
			
			/// <summary>Username for the account.</summary>
			public string identifier300 { get; set; }
			/// <summary>
			/// Serialize the protocol message to the supplied writer.
			/// </summary>
			public void Serialize(ProtobufWriter writer, object sizeCacheId)
			{
				if (identifier299 != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(identifier299);
				}
				
				if (identifier300 != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(identifier300);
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
								identifier299 = reader.ReadString();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(1, "ClusterAccessKey");
							}
							break;
						case 2: 
							if (wireType == WireType.LengthDelimited)
							{
								identifier300 = reader.ReadString();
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
			public int CalculateSize (object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				
				int size = 0;
				if (identifier299 != null)
				{
					size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetStringSize(identifier299);
				}
				if (identifier300 != null)
				{
					size += BytesSizeExtensions.GetTagSize(2) + BytesSizeExtensions.GetStringSize(identifier300);
				}
				
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
			#endregion
		}
		
		/// <summary>
		/// Caller for request 524. It sends Username and Password, and the reply is passed through
		/// Convert.
		/// </summary>
		public abstract class identifier301<T>
		{
			public identifier103 Channel;
			private Callback<T> onSuccess;
			
			/// <summary>Username for the account.</summary>
			public string Username;
			
			/// <summary>Password for the account.</summary>
			public string Password;
			public abstract T Convert(identifier103.identifier298 output);
			public T Call()
			{
				return this.Convert(this.Channel.Call<identifier103.identifier295, identifier103.identifier298, PlayerIOError>(524, new identifier103.identifier295{identifier296=this.Username, identifier297=this.Password}));
			}
			/// <summary>
			/// Never reset, so each instance allows one CallAsync.
			/// </summary>
			private bool inUse = false;
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				if (!inUse)
				{
					inUse = true;
					this.onSuccess = onSuccess;
					this.Channel.Call<identifier103.identifier295, identifier103.identifier298, PlayerIOError>(524, new identifier103.identifier295{identifier296=this.Username, identifier297=this.Password}, new Callback<identifier103.identifier298>(success), onError);
				}
				else
				{
					throw new System.Exception("Caller already in use");
				}
			}
			
			private void success(identifier103.identifier298 output)
			{
				T callTmp = this.Convert(output);
				if (this.onSuccess != null)
				this.onSuccess(callTmp);
			}
		}
		
		/// <summary>
		/// Message with no fields. It writes zero bytes and has a size of 0.
		/// </summary>
		public class identifier302 : IMessage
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
				// Every field is skipped so that the reader still consumes the whole input, even
				// though nothing is kept.
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					reader.Skip(fieldNumber, wireType);
				}
			}
			
			private object cachedSizeId = null;
			private int cachedSize = 0;
			public int CalculateSize (object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				
				// The size is always 0, but it is still cached under the id so this message
				// behaves like the others.
				int size = 0;
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
			#endregion
			
		}
		
		/// <summary>
		/// Message with a single optional string, field 1.
		/// </summary>
		public class identifier303 : IMessage
		{
			#region Serialization
			
			public string identifier304 { get; set; }
			/// <summary>
			/// Serialize the protocol message to the supplied writer.
			/// </summary>
			public void Serialize(ProtobufWriter writer, object sizeCacheId)
			{
				if (identifier304 != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(identifier304);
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
								identifier304 = reader.ReadString();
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
				if (identifier304 != null)
				{
					size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetStringSize(identifier304);
				}
				
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
			#endregion
		}
		
		public abstract partial class identifier305<T>
		{
			public identifier103 Channel;
			private Callback<T> onSuccess;
			public abstract T Convert(identifier103.identifier303 output);
		}
	}
}
