/*
 * Defines the wire messages for an authentication request (remote method 13), a room update
 * (method 53) and a user-left-room notice, together with the caller classes that send the first
 * two through a PlayerIOChannel. Each message class has three matching methods. Serialize writes
 * each set field as a tag and value. Deserialize reads fields back by number and skips numbers it
 * does not know. CalculateSize adds up the same fields and keeps the result under a
 * caller-supplied id object. A caller copies its public fields into a fresh args message, turns
 * its dictionaries into KeyValueItem lists with Converters.Convert, and hands the message to
 * Channel.Call, either blocking or with success and error callbacks.
 */
using PlayerIOClient.Internal.MPB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PlayerIOClient.Internal
{
	public abstract partial class PlayerIOChannel
	{
		public partial class AuthenticateArgs : IMessage
		{
			public string GameId { get; set; }
			public string ConnectionId { get; set; }
			/// <summary>
			/// Carried on the wire as repeated field 3, one KeyValueItem per entry; callers fill it
			/// from a string dictionary.
			/// </summary>
			public List<KeyValueItem> AuthenticationArguments { get; set; }
			public List<String> PlayerInsightSegments { get; set; }
			public string ClientAPI { get; set; }
			public List<KeyValueItem> ClientInfo { get; set; }
			/// <summary>
			/// Writes fields in number order, 1 to 6, and only when set: strings when non-null,
			/// lists when non-null and non-empty. Repeated fields get one tag per element, and null
			/// elements are dropped. For example, AuthenticationArguments holding two items, one of
			/// them null, yields a single field-3 entry. The same sizeCacheId is passed to every
			/// nested WriteMessage so that nested sizes are looked up under the id used by
			/// CalculateSize.
			/// </summary>
			public void Serialize(ProtobufWriter writer, object sizeCacheId)
			{
				if (GameId != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(GameId);
				}
				if (ConnectionId != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(ConnectionId);
				}
				// A null list and an empty list both produce no bytes, so the receiver cannot tell
				// them apart.
				if (AuthenticationArguments != null && AuthenticationArguments.Count > 0)
				{
					foreach (KeyValueItem element in AuthenticationArguments)
					{
						if (element == null)
							continue;
						writer.WriteTag(3, WireType.LengthDelimited);
						writer.WriteMessage(element, sizeCacheId);
					}
				}
				if (PlayerInsightSegments != null && PlayerInsightSegments.Count > 0)
				{
					foreach (String element in PlayerInsightSegments)
					{
						if (element == null)
							continue;
						writer.WriteTag(4, WireType.LengthDelimited);
						writer.WriteString(element);
					}
				}
				if (ClientAPI != null)
				{
					writer.WriteTag(5, WireType.LengthDelimited);
					writer.WriteString(ClientAPI);
				}
				if (ClientInfo != null && ClientInfo.Count > 0)
				{
					foreach (KeyValueItem element in ClientInfo)
					{
						if (element == null)
							continue;
						writer.WriteTag(6, WireType.LengthDelimited);
						writer.WriteMessage(element, sizeCacheId);
					}
				}
			}
			/// <summary>
			/// Loops until ReadHeader reports no further field. Every known field of this message
			/// must arrive as LengthDelimited; any other wire type throws InvalidWireTypeException
			/// naming the field. A scalar field that appears twice keeps its last value, because
			/// each read overwrites the property.
			/// </summary>
			public void Deserialize(ProtobufReader reader)
			{
				int h;
				WireType wireType;
				while (reader.ReadHeader(out h, out wireType))
				{
					switch (h)
					{
						case 1:
							if (wireType == WireType.LengthDelimited)
							{
								GameId = reader.ReadString();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(1, "GameId");
							}
							break;
						case 2:
							if (wireType == WireType.LengthDelimited)
							{
								ConnectionId = reader.ReadString();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(2, "ConnectionId");
							}
							break;
						case 3:
							if (wireType == WireType.LengthDelimited)
							{
								// The list is created only when the first element arrives, so a
								// message with no field 3 leaves the property null rather than
								// empty.
								if (AuthenticationArguments == null)
									AuthenticationArguments = new List<KeyValueItem>();
								AuthenticationArguments.Add(reader.ReadMessage(new KeyValueItem()));
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(3, "AuthenticationArguments");
							}
							break;
						case 4:
							if (wireType == WireType.LengthDelimited)
							{
								if (PlayerInsightSegments == null)
									PlayerInsightSegments = new List<String>();
								PlayerInsightSegments.Add(reader.ReadString());
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(4, "PlayerInsightSegments");
							}
							break;
						case 5:
							if (wireType == WireType.LengthDelimited)
							{
								ClientAPI = reader.ReadString();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(5, "ClientAPI");
							}
							break;
						case 6:
							if (wireType == WireType.LengthDelimited)
							{
								if (ClientInfo == null)
									ClientInfo = new List<KeyValueItem>();
								ClientInfo.Add(reader.ReadMessage(new KeyValueItem()));
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(6, "ClientInfo");
							}
							break;
						default:
							// Unknown field numbers are skipped by wire type rather than rejected,
							// so a message carrying extra fields still parses.
							reader.Skip(h, wireType);
							break;
					}
				}
			}
			/// <summary>
			/// One-entry size cache: cachedSizeId holds the id object of the last computation, and
			/// cachedSize holds the total computed for it.
			/// </summary>
			private object cachedSizeId = null; private int cachedSize = 0;
			/// <summary>
			/// Adds tag size plus value size under exactly the conditions Serialize uses for
			/// writing; the two methods must be changed together or the length prefixes will not
			/// match the bytes written. The result is stored against sizeCacheId. Calling again
			/// with the same id object returns the stored number even if properties have changed
			/// since, so a new id is needed after any edit.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				// `==` on object compares references, so only the identical id instance hits the
				// cache; an equal but distinct object recomputes.
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				int size = 0;
				if (GameId != null)
					size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetStringSize(GameId);
				if (ConnectionId != null)
					size += BytesSizeExtensions.GetTagSize(2) + BytesSizeExtensions.GetStringSize(ConnectionId);
				if (AuthenticationArguments != null && AuthenticationArguments.Count > 0)
				{
					foreach (KeyValueItem element in AuthenticationArguments)
					{
						if (element == null)
							continue;
						// Nested sizes use the same id, so each KeyValueItem caches its own size
						// for this pass.
						size += BytesSizeExtensions.GetTagSize(3) + BytesSizeExtensions.GetMessageSize(element, sizeCacheId);
					}
				}
				if (PlayerInsightSegments != null && PlayerInsightSegments.Count > 0)
				{
					foreach (string element in PlayerInsightSegments)
					{
						if (element == null)
							continue;
						size += BytesSizeExtensions.GetTagSize(4) + BytesSizeExtensions.GetStringSize(element);
					}
				}
				if (ClientAPI != null)
					size += BytesSizeExtensions.GetTagSize(5) + BytesSizeExtensions.GetStringSize(ClientAPI);
				if (ClientInfo != null && ClientInfo.Count > 0)
				{
					foreach (KeyValueItem element in ClientInfo)
					{
						if (element == null)
							continue;
						size += BytesSizeExtensions.GetTagSize(6) + BytesSizeExtensions.GetMessageSize(element, sizeCacheId);
					}
				}
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
		/// <summary>
		/// Response to method 13, deserialized from the server reply and handed to
		/// AuthenticateCaller.Convert.
		/// </summary>
		public class AuthenticateOutput : IMessage
		{
			public string Token { get; set; }
			public string UserId { get; set; }
			public bool ShowBranding { get; set; }
			public string GameFSRedirectMap { get; set; }
			public PlayerInsightState PlayerInsightState { get; set; }
			public List<AuthenticateStartDialog> StartDialogs { get; set; }
			public bool IsSocialNetworkUser { get; set; }
			public void Serialize(ProtobufWriter writer, object sizeCacheId)
			{
				if (Token != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(Token);
				}
				if (UserId != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(UserId);
				}
				// Booleans are written only when true, because false is the default and is left
				// off the wire. With ShowBranding false there are no tag-3 bytes at all, and a
				// reader leaves the property at false.
				if (ShowBranding == true)
				{
					writer.WriteTag(3, WireType.Varint);
					writer.WriteBool(ShowBranding);
				}
				if (GameFSRedirectMap != null)
				{
					writer.WriteTag(4, WireType.LengthDelimited);
					writer.WriteString(GameFSRedirectMap);
				}
				// Field 5 is one nested message, written only when the object exists.
				if (PlayerInsightState != null)
				{
					writer.WriteTag(5, WireType.LengthDelimited);
					writer.WriteMessage(PlayerInsightState, sizeCacheId);
				}
				if (StartDialogs != null && StartDialogs.Count > 0)
				{
					foreach (AuthenticateStartDialog element in StartDialogs)
					{
						if (element == null)
							continue;
						writer.WriteTag(6, WireType.LengthDelimited);
						writer.WriteMessage(element, sizeCacheId);
					}
				}
				if (IsSocialNetworkUser == true)
				{
					writer.WriteTag(7, WireType.Varint);
					writer.WriteBool(IsSocialNetworkUser);
				}
			}
			/// <summary>
			/// Fields 3 and 7 must arrive as Varint; all other known fields must be
			/// LengthDelimited, or the read throws.
			/// </summary>
			public void Deserialize(ProtobufReader reader)
			{
				int h;
				WireType wireType;
				while (reader.ReadHeader(out h, out wireType))
				{
					switch (h)
					{
						case 1:
							if (wireType == WireType.LengthDelimited)
							{
								Token = reader.ReadString();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(1, "Token");
							}
							break;
						case 2:
							if (wireType == WireType.LengthDelimited)
							{
								UserId = reader.ReadString();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(2, "UserId");
							}
							break;
						case 3:
							if (wireType == WireType.Varint)
							{
								ShowBranding = reader.ReadBool();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(3, "ShowBranding");
							}
							break;
						case 4:
							if (wireType == WireType.LengthDelimited)
							{
								GameFSRedirectMap = reader.ReadString();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(4, "GameFSRedirectMap");
							}
							break;
						case 5:
							if (wireType == WireType.LengthDelimited)
							{
								// A second field-5 entry replaces the earlier object rather than
								// merging into it.
								PlayerInsightState = reader.ReadMessage(new PlayerInsightState());
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(5, "PlayerInsightState");
							}
							break;
						case 6:
							if (wireType == WireType.LengthDelimited)
							{
								if (StartDialogs == null)
									StartDialogs = new List<AuthenticateStartDialog>();
								StartDialogs.Add(reader.ReadMessage(new AuthenticateStartDialog()));
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(6, "StartDialogs");
							}
							break;
						case 7:
							if (wireType == WireType.Varint)
							{
								IsSocialNetworkUser = reader.ReadBool();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(7, "IsSocialNetworkUser");
							}
							break;
						default:
							reader.Skip(h, wireType);
							break;
					}
				}
			}
			private object cachedSizeId = null; private int cachedSize = 0;
			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				int size = 0;
				if (Token != null)
					size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetStringSize(Token);
				if (UserId != null)
					size += BytesSizeExtensions.GetTagSize(2) + BytesSizeExtensions.GetStringSize(UserId);
				// Mirrors the true-only rule in Serialize, so a false flag adds nothing to the
				// size.
				if (ShowBranding == true)
					size += BytesSizeExtensions.GetTagSize(3) + BytesSizeExtensions.GetBoolSize(ShowBranding);
				if (GameFSRedirectMap != null)
					size += BytesSizeExtensions.GetTagSize(4) + BytesSizeExtensions.GetStringSize(GameFSRedirectMap);
				if (PlayerInsightState != null)
					size += BytesSizeExtensions.GetTagSize(5) + BytesSizeExtensions.GetMessageSize(PlayerInsightState, sizeCacheId);
				if (StartDialogs != null && StartDialogs.Count > 0)
				{
					foreach (AuthenticateStartDialog element in StartDialogs)
					{
						if (element == null)
							continue;
						size += BytesSizeExtensions.GetTagSize(6) + BytesSizeExtensions.GetMessageSize(element, sizeCacheId);
					}
				}
				if (IsSocialNetworkUser == true)
					size += BytesSizeExtensions.GetTagSize(7) + BytesSizeExtensions.GetBoolSize(IsSocialNetworkUser);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
		/// <summary>
		/// Element type of AuthenticateOutput field 6: a Name in field 1 and repeated KeyValueItem
		/// Arguments in field 2, with the same null and empty rules as the other messages.
		/// </summary>
		public class AuthenticateStartDialog : IMessage
		{
			public string Name { get; set; }
			public List<KeyValueItem> Arguments { get; set; }
			public void Serialize(ProtobufWriter writer, object sizeCacheId)
			{
				if (Name != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(Name);
				}
				if (Arguments != null && Arguments.Count > 0)
				{
					foreach (KeyValueItem element in Arguments)
					{
						if (element == null)
							continue;
						writer.WriteTag(2, WireType.LengthDelimited);
						writer.WriteMessage(element, sizeCacheId);
					}
				}
			}
			/// <summary>
			/// Same read loop as the other messages; both known fields require LengthDelimited.
			/// </summary>
			public void Deserialize(ProtobufReader reader)
			{
				int h;
				WireType wireType;
				while (reader.ReadHeader(out h, out wireType))
				{
					switch (h)
					{
						case 1:
							if (wireType == WireType.LengthDelimited)
							{
								Name = reader.ReadString();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(1, "Name");
							}
							break;
						case 2:
							if (wireType == WireType.LengthDelimited)
							{
								if (Arguments == null)
									Arguments = new List<KeyValueItem>();
								Arguments.Add(reader.ReadMessage(new KeyValueItem()));
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(2, "Arguments");
							}
							break;
						default:
							reader.Skip(h, wireType);
							break;
					}
				}
			}
			private object cachedSizeId = null; private int cachedSize = 0;
			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				int size = 0;
				if (Name != null)
					size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetStringSize(Name);
				if (Arguments != null && Arguments.Count > 0)
				{
					foreach (KeyValueItem element in Arguments)
					{
						if (element == null)
							continue;
						size += BytesSizeExtensions.GetTagSize(2) + BytesSizeExtensions.GetMessageSize(element, sizeCacheId);
					}
				}
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
		/// <summary>
		/// Callers set the public fields, then invoke Call or CallAsync. Subclasses supply Convert,
		/// which maps AuthenticateOutput into the result type T.
		/// </summary>
		public abstract class AuthenticateCaller<T>
		{
			public PlayerIOChannel Channel;
			private Callback<T> onSuccess;
			public string GameId;
			public string ConnectionId;
			public Dictionary<string, string> AuthenticationArguments;
			public List<string> PlayerInsightSegments;
			public string ClientAPI;
			public Dictionary<string, string> ClientInfo;
			/// <summary>
			/// Set to true by the first CallAsync. This class has no code that sets it back to
			/// false.
			/// </summary>
			private bool inUse = false;
			/// <summary>
			/// Builds a new AuthenticateArgs from the current field values on every call, invokes
			/// method 13 on Channel and blocks for the reply, then passes the output through
			/// Convert. It neither reads nor sets inUse, so it can be repeated on the same
			/// instance. PlayerInsightSegments is assigned by reference, so the args hold the
			/// caller's own list.
			/// </summary>
			public T Call()
			{
				return Convert(
					Channel.Call<
						AuthenticateArgs,
						AuthenticateOutput,
						PlayerIOClient.PlayerIOError>(
							13,
							new AuthenticateArgs()
							{
								GameId = GameId,
								ConnectionId = ConnectionId,
								AuthenticationArguments = Converters.Convert(AuthenticationArguments),
								PlayerInsightSegments = PlayerInsightSegments,
								ClientAPI = ClientAPI,
								ClientInfo = Converters.Convert(ClientInfo),
							}
						)
				);
			}
			/// <summary>
			/// One-shot. The first call marks the instance used, remembers onSuccess and starts
			/// method 13 with the private success handler. onError is passed straight to
			/// Channel.Call and never wrapped here. Because inUse is never cleared, a second
			/// CallAsync on the same instance throws, so each asynchronous request needs a new
			/// caller.
			/// </summary>
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOClient.PlayerIOError> onError)
			{
				if (!inUse)
				{
					// The flag is set before Channel.Call is made, so the instance stays marked as
					// used even if that call throws.
					inUse = true;
					this.onSuccess = onSuccess;
					Channel.Call<
						AuthenticateArgs,
						AuthenticateOutput,
						PlayerIOClient.PlayerIOError>(
							13,
							new AuthenticateArgs()
							{
								GameId = GameId,
								ConnectionId = ConnectionId,
								AuthenticationArguments = Converters.Convert(AuthenticationArguments),
								PlayerInsightSegments = PlayerInsightSegments,
								ClientAPI = ClientAPI,
								ClientInfo = Converters.Convert(ClientInfo),
							}
							,
							success,
							onError
						);
				}
				else
				{
					// A plain System.Exception, raised before anything is sent.
					throw new Exception("Caller already in use");
				}
			}
			/// <summary>
			/// Runs Convert first, then hands the result to the stored callback. Convert is
			/// therefore executed even when no success callback was given.
			/// </summary>
			private void success(AuthenticateOutput output)
			{
				T value = Convert(output);
				if (onSuccess != null)
					onSuccess(value);
			}
			/// <summary>
			/// Maps the raw response to T for both the blocking and the asynchronous paths.
			/// </summary>
			public abstract T Convert(AuthenticateOutput output);
		}
		/// <summary>
		/// Arguments for method 53. Visible is an int on the wire, not a bool.
		/// </summary>
		public class UpdateRoomArgs : IMessage
		{
			public string ExtendedRoomId { get; set; }
			public int Visible { get; set; }
			public List<KeyValueItem> RoomData { get; set; }
			public void Serialize(ProtobufWriter writer, object sizeCacheId)
			{
				if (ExtendedRoomId != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(ExtendedRoomId);
				}
				// Zero is the default and is omitted. Visible = 1 writes tag 2 followed by a
				// Varint 1, while Visible = 0 writes nothing and reads back as 0.
				if (Visible != 0)
				{
					writer.WriteTag(2, WireType.Varint);
					writer.WriteInt32(Visible);
				}
				if (RoomData != null && RoomData.Count > 0)
				{
					foreach (KeyValueItem element in RoomData)
					{
						if (element == null)
							continue;
						writer.WriteTag(3, WireType.LengthDelimited);
						writer.WriteMessage(element, sizeCacheId);
					}
				}
			}
			public void Deserialize(ProtobufReader reader)
			{
				int h;
				WireType wireType;
				while (reader.ReadHeader(out h, out wireType))
				{
					switch (h)
					{
						case 1:
							if (wireType == WireType.LengthDelimited)
							{
								ExtendedRoomId = reader.ReadString();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(1, "ExtendedRoomId");
							}
							break;
						case 2:
							// Visible must arrive as Varint; ReadInt32 decodes it.
							if (wireType == WireType.Varint)
							{
								Visible = reader.ReadInt32();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(2, "Visible");
							}
							break;
						case 3:
							if (wireType == WireType.LengthDelimited)
							{
								if (RoomData == null)
									RoomData = new List<KeyValueItem>();
								RoomData.Add(reader.ReadMessage(new KeyValueItem()));
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(3, "RoomData");
							}
							break;
						default:
							reader.Skip(h, wireType);
							break;
					}
				}
			}
			private object cachedSizeId = null; private int cachedSize = 0;
			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				int size = 0;
				if (ExtendedRoomId != null)
					size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetStringSize(ExtendedRoomId);
				if (Visible != 0)
					size += BytesSizeExtensions.GetTagSize(2) + BytesSizeExtensions.GetInt32Size(Visible);
				if (RoomData != null && RoomData.Count > 0)
				{
					foreach (KeyValueItem element in RoomData)
					{
						if (element == null)
							continue;
						size += BytesSizeExtensions.GetTagSize(3) + BytesSizeExtensions.GetMessageSize(element, sizeCacheId);
					}
				}
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
		/// <summary>
		/// Empty response. Serialize writes nothing, Deserialize skips every field it finds, and
		/// the size is always 0.
		/// </summary>
		public class UpdateRoomOutput : IMessage
		{
			public void Serialize(ProtobufWriter writer, object sizeCacheId)
			{
			}
			public void Deserialize(ProtobufReader reader)
			{
				int h;
				WireType wireType;
				// Drains the stream so that any fields the server sends are consumed rather than
				// left unread.
				while (reader.ReadHeader(out h, out wireType))
					reader.Skip(h, wireType);
			}
			private object cachedSizeId = null; private int cachedSize = 0;
			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				int size = 0;
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
		/// <summary>
		/// Same pattern as AuthenticateCaller for method 53, but with no result: the output is
		/// discarded and the success callback takes no arguments.
		/// </summary>
		public class UpdateRoomCaller
		{
			public PlayerIOChannel Channel;
			private Callback onSuccess;
			public string ExtendedRoomId;
			public int Visible;
			public Dictionary<string, string> RoomData;
			private bool inUse = false;
			/// <summary>
			/// Blocking send, using a fresh UpdateRoomArgs built from the current fields. It
			/// ignores inUse, so it can be repeated.
			/// </summary>
			public void Call()
			{
				Channel.Call<
					UpdateRoomArgs,
					UpdateRoomOutput,
					PlayerIOClient.PlayerIOError>(
						53,
						new UpdateRoomArgs()
						{
							ExtendedRoomId = ExtendedRoomId,
							Visible = Visible,
							RoomData = Converters.Convert(RoomData),
						}
					);
			}
			/// <summary>
			/// Same one-shot rule as AuthenticateCaller.CallAsync: inUse is set and never cleared,
			/// so the second call on an instance throws.
			/// </summary>
			public void CallAsync(Callback onSuccess, Callback<PlayerIOClient.PlayerIOError> onError)
			{
				if (!inUse)
				{
					inUse = true;
					this.onSuccess = onSuccess;
					Channel.Call<
						UpdateRoomArgs,
						UpdateRoomOutput,
						PlayerIOClient.PlayerIOError>(
							53,
							new UpdateRoomArgs()
							{
								ExtendedRoomId = ExtendedRoomId,
								Visible = Visible,
								RoomData = Converters.Convert(RoomData),
							}
							,
							success,
							onError
						);
				}
				else
				{
					throw new Exception("Caller already in use");
				}
			}
			/// <summary>
			/// The output carries no fields, so it is ignored and only the stored callback is
			/// invoked, if any.
			/// </summary>
			private void success(UpdateRoomOutput output)
			{
				if (onSuccess != null)
					onSuccess();
			}
		}
		/// <summary>
		/// Reports a room's new player count and whether the room closed. It uses the same
		/// default-omission rules as the other messages.
		/// </summary>
		public class UserLeftRoomArgs : IMessage
		{
			public string ExtendedRoomId { get; set; }
			public int NewPlayerCount { get; set; }
			public bool Closed { get; set; }
			public void Serialize(ProtobufWriter writer, object sizeCacheId)
			{
				if (ExtendedRoomId != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(ExtendedRoomId);
				}
				// A count of 0 is not written, so a reader cannot tell an explicit zero from an
				// absent field; both read back as 0.
				if (NewPlayerCount != 0)
				{
					writer.WriteTag(2, WireType.Varint);
					writer.WriteInt32(NewPlayerCount);
				}
				// Closed is written only when true; an absent field reads as false.
				if (Closed == true)
				{
					writer.WriteTag(3, WireType.Varint);
					writer.WriteBool(Closed);
				}
			}
			public void Deserialize(ProtobufReader reader)
			{
				int h;
				WireType wireType;
				// Fields 2 and 3 must be Varint and field 1 must be LengthDelimited; unknown
				// fields are skipped.
				while (reader.ReadHeader(out h, out wireType))
				{
					switch (h)
					{
						case 1:
							if (wireType == WireType.LengthDelimited)
							{
								ExtendedRoomId = reader.ReadString();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(1, "ExtendedRoomId");
							}
							break;
						case 2:
							if (wireType == WireType.Varint)
							{
								NewPlayerCount = reader.ReadInt32();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(2, "NewPlayerCount");
							}
							break;
						case 3:
							if (wireType == WireType.Varint)
							{
								Closed = reader.ReadBool();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(3, "Closed");
							}
							break;
						default:
							reader.Skip(h, wireType);
							break;
					}
				}
			}
			private object cachedSizeId = null; private int cachedSize = 0;
			/// <summary>
			/// Sums only the fields that Serialize writes under the same conditions, cached by id
			/// reference as in the other messages.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				int size = 0;
				if (ExtendedRoomId != null)
					size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetStringSize(ExtendedRoomId);
				if (NewPlayerCount != 0)
					size += BytesSizeExtensions.GetTagSize(2) + BytesSizeExtensions.GetInt32Size(NewPlayerCount);
				if (Closed == true)
					size += BytesSizeExtensions.GetTagSize(3) + BytesSizeExtensions.GetBoolSize(Closed);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
		/// <summary>
		/// Empty response, with the same behaviour as UpdateRoomOutput: nothing is written, every
		/// field read is skipped, and the size is 0.
		/// </summary>
		public class UserLeftRoomOutput : IMessage
		{
			public void Serialize(ProtobufWriter writer, object sizeCacheId)
			{
			}
			public void Deserialize(ProtobufReader reader)
			{
				int h;
				WireType wireType;
				while (reader.ReadHeader(out h, out wireType))
					reader.Skip(h, wireType);
			}
			private object cachedSizeId = null; private int cachedSize = 0;
			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				int size = 0;
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
		public partial class UserLeftRoomCaller
		{
			/// <summary>
			/// The three argument fields match UserLeftRoomArgs field for field, next to the
			/// channel and stored success callback as laid out in UpdateRoomCaller.
			/// </summary>
			public PlayerIOChannel Channel;
			private Callback onSuccess;
			public string ExtendedRoomId;
			public int NewPlayerCount;
			public bool Closed;
		}
	}
}
