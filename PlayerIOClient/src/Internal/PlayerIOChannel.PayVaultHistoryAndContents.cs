/*
 * Encodes and decodes the protobuf-style messages for reading a vault's history and refreshing its
 * contents, and sends those requests over PlayerIOChannel. Each message class writes only
 * non-default fields in field-number order, reads fields back by number and skips numbers it does
 * not know, and caches its encoded size against a size-cache id. Nesting runs history output to
 * entry messages, and refresh output to contents, then items, then property updates; Serialize
 * hands the same id down to nested messages just as CalculateSize does. PayVaultReadHistoryCall
 * copies its Page and PageSize fields into a request, calls Channel.Call either blocking or with
 * callbacks, and passes the reply to a subclass's Convert.
 */
namespace PlayerIOClient.Internal
{
	public abstract partial class PlayerIOChannel
	{
		public abstract partial class WebserviceOnlineTestCall<T>
		{
			/// <summary>
			/// Blocking path: builds a field-less WebserviceOnlineTestArgs, waits for Channel.Call
			/// with call id 533 to return the output, and runs it through Convert. It neither
			/// checks nor sets inUse, so it can run while an asynchronous call is pending.
			/// </summary>
			public T Call()
			{
				return Convert(Channel.Call<PlayerIOChannel.WebserviceOnlineTestArgs, PlayerIOChannel.WebserviceOnlineTestOutput, PlayerIOError>(533, new PlayerIOChannel.WebserviceOnlineTestArgs()));
			}

			/// <summary>
			/// Starts the asynchronous form of the same request. inUse is tested and set before
			/// anything is sent, so while it is set a further CallAsync throws instead of
			/// overwriting the stored onSuccess. onError goes to the channel unchanged, so failures
			/// bypass Convert.
			/// </summary>
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				if (!inUse)
				{
					inUse = true;
					// Must be stored before the request goes out, because success reads this field
					// when the reply arrives.
					this.onSuccess = onSuccess;
					Channel.Call<PlayerIOChannel.WebserviceOnlineTestArgs, PlayerIOChannel.WebserviceOnlineTestOutput, PlayerIOError>(533, new PlayerIOChannel.WebserviceOnlineTestArgs(), success, onError);
				}
				else
				{
					throw new System.Exception("Caller already in use");
				}
			}

			/// <summary>
			/// Channel callback for a successful reply: converts the output to T first, then
			/// invokes the caller's callback only if one was given, so Convert still runs when
			/// onSuccess is null.
			/// </summary>
			void success(PlayerIOChannel.WebserviceOnlineTestOutput output)
			{
				T v = Convert(output);
				if (onSuccess != null) onSuccess(v);
			}

			bool inUse = false;
		}
		/// <summary>
		/// Request message with two unsigned varint fields, Page as field 1 and PageSize as field
		/// 2; 0 is the default for both and is left off the wire.
		/// </summary>
		public class PayVaultReadHistoryArgs : PlayerIOClient.Internal.MPB.IMessage
		{

			private uint page;
			private uint pageSize;
			public uint Page
			{
				get
				{
					return page;
				}

				set
				{
					page = value;
				}
			}

			public uint PageSize
			{
				get
				{
					return pageSize;
				}

				set
				{
					pageSize = value;
				}
			}

			/// <summary>
			/// Each field is written as a tag followed by a varint, and only when non-zero, so Page
			/// 0 with PageSize 0 encodes to zero bytes and reads back as the same defaults.
			/// </summary>
			public void Serialize(PlayerIOClient.Internal.MPB.ProtobufWriter writer, object sizeCacheId)
			{
				if (Page != 0)
				{
					writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.Varint);
					writer.WriteUInt32(Page);
				}

				if (PageSize != 0)
				{
					writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.Varint);
					writer.WriteUInt32(PageSize);
				}

			}

			public void Deserialize(PlayerIOClient.Internal.MPB.ProtobufReader reader)
			{
				int fieldNumber;
				PlayerIOClient.Internal.MPB.WireType wireType;
				// Loops until the reader reports no further header; each pass handles one field
				// record.
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1:
							// Field 1 must arrive as a varint; any other wire type throws an
							// InvalidWireTypeException naming the field number and property.
							if (wireType == PlayerIOClient.Internal.MPB.WireType.Varint)
							{
								// A repeated occurrence of field 1 overwrites the earlier value,
								// so the last one read wins.
								Page = reader.ReadUInt32();
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "Page");
							}

							break;
						case 2:
							if (wireType == PlayerIOClient.Internal.MPB.WireType.Varint)
							{
								PageSize = reader.ReadUInt32();
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(2, "PageSize");
							}

							break;
						default:
							// Unknown field numbers are skipped, not rejected, so extra fields in
							// a reply do not stop parsing.
							reader.Skip(fieldNumber, wireType);
							break;
					}
				}

			}

			/// <summary>
			/// Returns the byte count Serialize will write; both test the same non-zero conditions,
			/// so they agree. Example in standard protobuf encoding: Page 300 and PageSize 0 give a
			/// one-byte tag plus a two-byte varint, 3 bytes in total.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				// The id is an object compared by reference, so only the same instance counts as a
				// hit. A second call with that id returns the stored number even if Page or
				// PageSize changed in between; use a new id after changing fields.
				if (cachedSizeId == sizeCacheId)
				{
					return cachedSize;
				}
				else
				{
					int tagsSize = 0;
					if (Page != 0)
					{
						tagsSize += PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(1) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetUInt32Size(Page);
					}

					if (PageSize != 0)
					{
						tagsSize += PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(2) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetUInt32Size(PageSize);
					}

					cachedSizeId = sizeCacheId;
					cachedSize = tagsSize;
					return tagsSize;
				}
			}

			/// <summary>
			/// Id of the size pass whose total cachedSize holds; both are replaced on every cache
			/// miss.
			/// </summary>
			object cachedSizeId = null;
			int cachedSize = 0;
		}
		/// <summary>
		/// Reply to the read-history request: repeated field 1, each PayVaultHistoryEntryMessage
		/// sent as its own length-delimited nested message. Entries stays null until an entry
		/// arrives, so a fresh instance that reads an empty history keeps a null list, not an empty
		/// one.
		/// </summary>
		public class PayVaultReadHistoryOutput : PlayerIOClient.Internal.MPB.IMessage
		{

			private System.Collections.Generic.List<PlayerIOChannel.PayVaultHistoryEntryMessage> entries;
			public System.Collections.Generic.List<PlayerIOChannel.PayVaultHistoryEntryMessage> Entries
			{
				get
				{
					return entries;
				}

				set
				{
					entries = value;
				}
			}

			/// <summary>
			/// Writes one tag-and-message pair per non-null entry, in list order; null slots are
			/// dropped, and a null or empty list writes nothing. The sizeCacheId goes to
			/// WriteMessage, matching the id CalculateSize passed to GetMessageSize for the same
			/// entries.
			/// </summary>
			public void Serialize(PlayerIOClient.Internal.MPB.ProtobufWriter writer, object sizeCacheId)
			{
				if (Entries != null && Entries.Count > 0)
				{
					for (int i = 0; i < Entries.Count; i++)
					{
						if (Entries[i] != null)
						{
							writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
							writer.WriteMessage(Entries[i], sizeCacheId);
						}
					}

				}

			}

			public void Deserialize(PlayerIOClient.Internal.MPB.ProtobufReader reader)
			{
				int fieldNumber;
				PlayerIOClient.Internal.MPB.WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1:

							{
								if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
								{
									if (Entries == null)
									{
										// Created lazily on the first field-1 record.
										Entries = new System.Collections.Generic.List<PlayerIOChannel.PayVaultHistoryEntryMessage>();
									}

									// Each record appends a newly parsed entry, so entries keep
									// wire order; if Entries already held items before
									// Deserialize, they are kept and the new ones follow.
									Entries.Add(reader.ReadMessage<PlayerIOChannel.PayVaultHistoryEntryMessage>(new PlayerIOChannel.PayVaultHistoryEntryMessage()));
								}
								else
								{
									throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "Entries");
								}
							}

							break;
						default:
							reader.Skip(fieldNumber, wireType);
							break;
					}
				}

			}

			/// <summary>
			/// Sums a tag plus nested-message size for every non-null entry, skipping nulls exactly
			/// as Serialize does, so the computed length matches the bytes written. The same
			/// sizeCacheId is passed to GetMessageSize for each entry.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
				{
					return cachedSize;
				}
				else
				{
					int tagsSize = 0;
					if (Entries != null && Entries.Count > 0)
					{
						for (int i = 0; i < Entries.Count; i++)
						{
							if (Entries[i] != null)
							{
								tagsSize += PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(1) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetMessageSize(Entries[i], sizeCacheId);
							}
						}

					}

					cachedSizeId = sizeCacheId;
					cachedSize = tagsSize;
					return tagsSize;
				}
			}

			object cachedSizeId = null;
			int cachedSize = 0;
		}
		/// <summary>
		/// One history record with seven fields: Amount (1, signed 32-bit varint), Type (2,
		/// string), Timestamp (3, signed 64-bit varint), ItemKeys (4, repeated string), and Reason,
		/// ProviderTransactionId and ProviderPrice (5 to 7, strings).
		/// </summary>
		public class PayVaultHistoryEntryMessage : PlayerIOClient.Internal.MPB.IMessage
		{

			private int amount;
			private string type;
			private long timestamp;
			private System.Collections.Generic.List<string> itemKeys;
			private string reason;
			private string providerTransactionId;
			private string providerPrice;
			public int Amount
			{
				get
				{
					return amount;
				}

				set
				{
					amount = value;
				}
			}

			public string Type
			{
				get
				{
					return type;
				}

				set
				{
					type = value;
				}
			}

			public long Timestamp
			{
				get
				{
					return timestamp;
				}

				set
				{
					timestamp = value;
				}
			}

			public System.Collections.Generic.List<string> ItemKeys
			{
				get
				{
					return itemKeys;
				}

				set
				{
					itemKeys = value;
				}
			}

			public string Reason
			{
				get
				{
					return reason;
				}

				set
				{
					reason = value;
				}
			}

			public string ProviderTransactionId
			{
				get
				{
					return providerTransactionId;
				}

				set
				{
					providerTransactionId = value;
				}
			}

			public string ProviderPrice
			{
				get
				{
					return providerPrice;
				}

				set
				{
					providerPrice = value;
				}
			}

			/// <summary>
			/// Writes fields in number order 1 to 7, omitting zero numbers and null strings. In
			/// standard protobuf encoding a negative Amount such as -1 takes a ten-byte varint,
			/// because int32 values are sign-extended to 64 bits.
			/// </summary>
			public void Serialize(PlayerIOClient.Internal.MPB.ProtobufWriter writer, object sizeCacheId)
			{
				if (Amount != 0)
				{
					writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.Varint);
					writer.WriteInt32(Amount);
				}

				if (Type != null)
				{
					writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(Type);
				}

				if (Timestamp != 0)
				{
					writer.WriteTag(3, PlayerIOClient.Internal.MPB.WireType.Varint);
					writer.WriteInt64(Timestamp);
				}

				// One field-4 string record per non-null key: a list of three keys with one null
				// yields two records, and the null is lost on the round trip.
				if (ItemKeys != null && ItemKeys.Count > 0)
				{
					for (int i = 0; i < ItemKeys.Count; i++)
					{
						if (ItemKeys[i] != null)
						{
							writer.WriteTag(4, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
							writer.WriteString(ItemKeys[i]);
						}
					}

				}

				if (Reason != null)
				{
					writer.WriteTag(5, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(Reason);
				}

				if (ProviderTransactionId != null)
				{
					writer.WriteTag(6, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(ProviderTransactionId);
				}

				if (ProviderPrice != null)
				{
					writer.WriteTag(7, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(ProviderPrice);
				}

			}

			public void Deserialize(PlayerIOClient.Internal.MPB.ProtobufReader reader)
			{
				int fieldNumber;
				PlayerIOClient.Internal.MPB.WireType wireType;
				// Each field's wire type is checked before it is read: varint for 1 and 3,
				// length-delimited for the rest. A mismatch throws with that field's number and
				// name.
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1:
							if (wireType == PlayerIOClient.Internal.MPB.WireType.Varint)
							{
								Amount = reader.ReadInt32();
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "Amount");
							}

							break;
						case 2:
							if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
							{
								Type = reader.ReadString();
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(2, "Type");
							}

							break;
						case 3:
							if (wireType == PlayerIOClient.Internal.MPB.WireType.Varint)
							{
								Timestamp = reader.ReadInt64();
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(3, "Timestamp");
							}

							break;
						case 4:

							{
								if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
								{
									// The key list is created on the first field-4 record and then
									// appended to in wire order.
									if (ItemKeys == null)
									{
										ItemKeys = new System.Collections.Generic.List<string>();
									}

									ItemKeys.Add(reader.ReadString());
								}
								else
								{
									throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(4, "ItemKeys");
								}
							}

							break;
						case 5:
							if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
							{
								Reason = reader.ReadString();
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(5, "Reason");
							}

							break;
						case 6:
							if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
							{
								ProviderTransactionId = reader.ReadString();
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(6, "ProviderTransactionId");
							}

							break;
						case 7:
							if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
							{
								ProviderPrice = reader.ReadString();
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(7, "ProviderPrice");
							}

							break;
						default:
							reader.Skip(fieldNumber, wireType);
							break;
					}
				}

			}

			/// <summary>
			/// Mirrors Serialize condition by condition. A new field must be added to Serialize,
			/// Deserialize and here together, or the cached size will not match the written bytes.
			/// Example in standard encoding: Amount 5 and Type "abc" alone give 1+1 for field 1 and
			/// 1+1+3 for field 2, 7 bytes.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
				{
					return cachedSize;
				}
				else
				{
					int tagsSize = 0;
					if (Amount != 0)
					{
						tagsSize += PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(1) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetInt32Size(Amount);
					}

					if (Type != null)
					{
						tagsSize += PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(2) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(Type);
					}

					if (Timestamp != 0)
					{
						tagsSize += PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(3) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetInt64Size(Timestamp);
					}

					if (ItemKeys != null && ItemKeys.Count > 0)
					{
						for (int i = 0; i < ItemKeys.Count; i++)
						{
							// Null keys are skipped here too, just as in Serialize.
							if (ItemKeys[i] != null)
							{
								tagsSize += PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(4) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(ItemKeys[i]);
							}
						}

					}

					if (Reason != null)
					{
						tagsSize += PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(5) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(Reason);
					}

					if (ProviderTransactionId != null)
					{
						tagsSize += PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(6) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(ProviderTransactionId);
					}

					if (ProviderPrice != null)
					{
						tagsSize += PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(7) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(ProviderPrice);
					}

					cachedSizeId = sizeCacheId;
					cachedSize = tagsSize;
					return tagsSize;
				}
			}

			object cachedSizeId = null;
			int cachedSize = 0;
		}
		/// <summary>
		/// Caller-facing wrapper: set Channel, Page and PageSize, then use Call or CallAsync. A
		/// subclass supplies Convert to turn the reply into T.
		/// </summary>
		public abstract class PayVaultReadHistoryCall<T>
		{
			public PlayerIOChannel Channel;
			private Callback<T> onSuccess;
			public uint Page;
			public uint PageSize;
			public abstract T Convert(PlayerIOChannel.PayVaultReadHistoryOutput output);
			/// <summary>
			/// Reads Page and PageSize at the moment of the call into a fresh args object, blocks
			/// on Channel.Call with call id 160, and converts the output. It ignores inUse.
			/// </summary>
			public T Call()
			{
				return Convert(Channel.Call<PlayerIOChannel.PayVaultReadHistoryArgs, PlayerIOChannel.PayVaultReadHistoryOutput, PlayerIOError>(160, new PlayerIOChannel.PayVaultReadHistoryArgs{Page = Page, PageSize = PageSize}));
			}

			/// <summary>
			/// inUse is only ever set to true in this class, so each instance can start a single
			/// asynchronous request, and any later CallAsync throws; create a new instance per
			/// request. onError is handed to the channel unchanged.
			/// </summary>
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				if (!inUse)
				{
					inUse = true;
					this.onSuccess = onSuccess;
					// Page and PageSize are copied now, so changing the public fields after this
					// line does not alter the request already sent.
					Channel.Call<PlayerIOChannel.PayVaultReadHistoryArgs, PlayerIOChannel.PayVaultReadHistoryOutput, PlayerIOError>(160, new PlayerIOChannel.PayVaultReadHistoryArgs{Page = Page, PageSize = PageSize}, success, onError);
				}
				else
				{
					throw new System.Exception("Caller already in use");
				}
			}

			/// <summary>
			/// Runs on a successful reply: Convert is applied even when onSuccess is null, and an
			/// exception thrown by Convert is not caught here.
			/// </summary>
			void success(PlayerIOChannel.PayVaultReadHistoryOutput output)
			{
				T v = Convert(output);
				if (onSuccess != null) onSuccess(v);
			}

			bool inUse = false;
		}
		/// <summary>
		/// Request with one optional string, LastVersion, as field 1; null leaves the field off the
		/// wire.
		/// </summary>
		public class PayVaultRefreshArgs : PlayerIOClient.Internal.MPB.IMessage
		{

			private string lastVersion;
			public string LastVersion
			{
				get
				{
					return lastVersion;
				}

				set
				{
					lastVersion = value;
				}
			}

			public void Serialize(PlayerIOClient.Internal.MPB.ProtobufWriter writer, object sizeCacheId)
			{
				if (LastVersion != null)
				{
					writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(LastVersion);
				}

			}

			/// <summary>
			/// Field 1 is accepted only as length-delimited; other field numbers are skipped.
			/// </summary>
			public void Deserialize(PlayerIOClient.Internal.MPB.ProtobufReader reader)
			{
				int fieldNumber;
				PlayerIOClient.Internal.MPB.WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1:
							if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
							{
								LastVersion = reader.ReadString();
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "LastVersion");
							}

							break;
						default:
							reader.Skip(fieldNumber, wireType);
							break;
					}
				}

			}

			/// <summary>
			/// Single-field size, cached by reference on sizeCacheId in the same way as the other
			/// messages here.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
				{
					return cachedSize;
				}
				else
				{
					int tagsSize = 0;
					if (LastVersion != null)
					{
						tagsSize += PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(1) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(LastVersion);
					}

					cachedSizeId = sizeCacheId;
					cachedSize = tagsSize;
					return tagsSize;
				}
			}

			object cachedSizeId = null;
			int cachedSize = 0;
		}
		/// <summary>
		/// Reply wrapping one nested PayVaultContents in field 1. VaultContents stays null when the
		/// reply leaves it out, so readers must test it before use.
		/// </summary>
		public class PayVaultRefreshOutput : PlayerIOClient.Internal.MPB.IMessage
		{

			private PlayerIOChannel.PayVaultContents vaultContents;
			public PlayerIOChannel.PayVaultContents VaultContents
			{
				get
				{
					return vaultContents;
				}

				set
				{
					vaultContents = value;
				}
			}

			/// <summary>
			/// The contents are written as a tag plus WriteMessage, which gets the same sizeCacheId
			/// that CalculateSize passes to GetMessageSize.
			/// </summary>
			public void Serialize(PlayerIOClient.Internal.MPB.ProtobufWriter writer, object sizeCacheId)
			{
				if (VaultContents != null)
				{
					writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteMessage(VaultContents, sizeCacheId);
				}

			}

			public void Deserialize(PlayerIOClient.Internal.MPB.ProtobufReader reader)
			{
				int fieldNumber;
				PlayerIOClient.Internal.MPB.WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1:
							if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
							{
								// Each field-1 record parses into a new PayVaultContents, so if
								// the field appears twice the later message replaces the earlier
								// one instead of merging with it.
								VaultContents = reader.ReadMessage<PlayerIOChannel.PayVaultContents>(new PlayerIOChannel.PayVaultContents());
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "VaultContents");
							}

							break;
						default:
							reader.Skip(fieldNumber, wireType);
							break;
					}
				}

			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
				{
					return cachedSize;
				}
				else
				{
					int tagsSize = 0;
					if (VaultContents != null)
					{
						tagsSize += PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(1) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetMessageSize(VaultContents, sizeCacheId);
					}

					cachedSizeId = sizeCacheId;
					cachedSize = tagsSize;
					return tagsSize;
				}
			}

			object cachedSizeId = null;
			int cachedSize = 0;
		}
		/// <summary>
		/// Vault snapshot: Version string (1), Coins as a signed 32-bit varint (2), and repeated
		/// PayVaultItem messages (3).
		/// </summary>
		public class PayVaultContents : PlayerIOClient.Internal.MPB.IMessage
		{

			private string version;
			private int coins;
			private System.Collections.Generic.List<PlayerIOChannel.PayVaultItem> items;
			public string Version
			{
				get
				{
					return version;
				}

				set
				{
					version = value;
				}
			}

			public int Coins
			{
				get
				{
					return coins;
				}

				set
				{
					coins = value;
				}
			}

			public System.Collections.Generic.List<PlayerIOChannel.PayVaultItem> Items
			{
				get
				{
					return items;
				}

				set
				{
					items = value;
				}
			}

			public void Serialize(PlayerIOClient.Internal.MPB.ProtobufWriter writer, object sizeCacheId)
			{
				if (Version != null)
				{
					writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(Version);
				}

				// Coins of 0 is omitted, so zero and absent both read back as 0.
				if (Coins != 0)
				{
					writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.Varint);
					writer.WriteInt32(Coins);
				}

				if (Items != null && Items.Count > 0)
				{
					for (int i = 0; i < Items.Count; i++)
					{
						if (Items[i] != null)
						{
							writer.WriteTag(3, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
							writer.WriteMessage(Items[i], sizeCacheId);
						}
					}

				}

			}

			public void Deserialize(PlayerIOClient.Internal.MPB.ProtobufReader reader)
			{
				int fieldNumber;
				PlayerIOClient.Internal.MPB.WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1:
							if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
							{
								Version = reader.ReadString();
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "Version");
							}

							break;
						case 2:
							if (wireType == PlayerIOClient.Internal.MPB.WireType.Varint)
							{
								Coins = reader.ReadInt32();
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(2, "Coins");
							}

							break;
						case 3:

							{
								if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
								{
									// Items is created on the first field-3 record and appended to
									// afterwards; a snapshot with no items leaves it null.
									if (Items == null)
									{
										Items = new System.Collections.Generic.List<PlayerIOChannel.PayVaultItem>();
									}

									Items.Add(reader.ReadMessage<PlayerIOChannel.PayVaultItem>(new PlayerIOChannel.PayVaultItem()));
								}
								else
								{
									throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(3, "Items");
								}
							}

							break;
						default:
							reader.Skip(fieldNumber, wireType);
							break;
					}
				}

			}

			/// <summary>
			/// Example in standard encoding: Version null, Coins 200 and no items give a one-byte
			/// tag plus a two-byte varint, 3 bytes; each non-null item then adds a tag and its
			/// nested size.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
				{
					return cachedSize;
				}
				else
				{
					int tagsSize = 0;
					if (Version != null)
					{
						tagsSize += PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(1) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(Version);
					}

					if (Coins != 0)
					{
						tagsSize += PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(2) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetInt32Size(Coins);
					}

					if (Items != null && Items.Count > 0)
					{
						for (int i = 0; i < Items.Count; i++)
						{
							if (Items[i] != null)
							{
								tagsSize += PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(3) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetMessageSize(Items[i], sizeCacheId);
							}
						}

					}

					cachedSizeId = sizeCacheId;
					cachedSize = tagsSize;
					return tagsSize;
				}
			}

			object cachedSizeId = null;
			int cachedSize = 0;
		}
		/// <summary>
		/// One vault item: Id (1) and ItemKey (2) strings, PurchaseDate (3) as a signed 64-bit
		/// varint, and repeated PropertyUpdate messages (4).
		/// </summary>
		public class PayVaultItem : PlayerIOClient.Internal.MPB.IMessage
		{

			private string id;
			private string itemKey;
			private long purchaseDate;
			private System.Collections.Generic.List<PlayerIOChannel.PropertyUpdate> properties;
			public string Id
			{
				get
				{
					return id;
				}

				set
				{
					id = value;
				}
			}

			public string ItemKey
			{
				get
				{
					return itemKey;
				}

				set
				{
					itemKey = value;
				}
			}

			public long PurchaseDate
			{
				get
				{
					return purchaseDate;
				}

				set
				{
					purchaseDate = value;
				}
			}

			public System.Collections.Generic.List<PlayerIOChannel.PropertyUpdate> Properties
			{
				get
				{
					return properties;
				}

				set
				{
					properties = value;
				}
			}

			/// <summary>
			/// Null strings, a zero PurchaseDate and null entries in Properties are left out; each
			/// remaining property becomes its own field-4 record, in list order.
			/// </summary>
			public void Serialize(PlayerIOClient.Internal.MPB.ProtobufWriter writer, object sizeCacheId)
			{
				if (Id != null)
				{
					writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(Id);
				}

				if (ItemKey != null)
				{
					writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(ItemKey);
				}

				if (PurchaseDate != 0)
				{
					writer.WriteTag(3, PlayerIOClient.Internal.MPB.WireType.Varint);
					writer.WriteInt64(PurchaseDate);
				}

				if (Properties != null && Properties.Count > 0)
				{
					for (int i = 0; i < Properties.Count; i++)
					{
						if (Properties[i] != null)
						{
							writer.WriteTag(4, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
							writer.WriteMessage(Properties[i], sizeCacheId);
						}
					}

				}

			}

			public void Deserialize(PlayerIOClient.Internal.MPB.ProtobufReader reader)
			{
				int fieldNumber;
				PlayerIOClient.Internal.MPB.WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1:
							if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
							{
								Id = reader.ReadString();
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "Id");
							}

							break;
						case 2:
							if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
							{
								ItemKey = reader.ReadString();
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(2, "ItemKey");
							}

							break;
						case 3:
							if (wireType == PlayerIOClient.Internal.MPB.WireType.Varint)
							{
								PurchaseDate = reader.ReadInt64();
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(3, "PurchaseDate");
							}

							break;
						case 4:

							{
								if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
								{
									if (Properties == null)
									{
										Properties = new System.Collections.Generic.List<PlayerIOChannel.PropertyUpdate>();
									}

									// Each field-4 record parses into a new PropertyUpdate through
									// ReadMessage and is appended, so properties keep wire order.
									Properties.Add(reader.ReadMessage<PlayerIOChannel.PropertyUpdate>(new PlayerIOChannel.PropertyUpdate()));
								}
								else
								{
									throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(4, "Properties");
								}
							}

							break;
						default:
							reader.Skip(fieldNumber, wireType);
							break;
					}
				}

			}

			/// <summary>
			/// Skips exactly the values Serialize skips, so the total equals the bytes Serialize
			/// writes for the same field values under the same id.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
				{
					return cachedSize;
				}
				else
				{
					int tagsSize = 0;
					if (Id != null)
					{
						tagsSize += PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(1) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(Id);
					}

					if (ItemKey != null)
					{
						tagsSize += PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(2) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(ItemKey);
					}

					if (PurchaseDate != 0)
					{
						tagsSize += PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(3) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetInt64Size(PurchaseDate);
					}

					if (Properties != null && Properties.Count > 0)
					{
						for (int i = 0; i < Properties.Count; i++)
						{
							if (Properties[i] != null)
							{
								tagsSize += PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(4) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetMessageSize(Properties[i], sizeCacheId);
							}
						}

					}

					cachedSizeId = sizeCacheId;
					cachedSize = tagsSize;
					return tagsSize;
				}
			}

			object cachedSizeId = null;
			int cachedSize = 0;
		}
		public partial class PropertyUpdate : PlayerIOClient.Internal.MPB.IMessage
		{

			/// <summary>
			/// Name goes out as field 1 and the nested Value as field 2.
			/// </summary>
			private string name;
			private PlayerIOChannel.Value propertyValue;
			public string Name
			{
				get
				{
					return name;
				}

				set
				{
					name = value;
				}
			}

			public PlayerIOChannel.Value Value
			{
				get
				{
					return propertyValue;
				}

				set
				{
					propertyValue = value;
				}
			}

			/// <summary>
			/// Writes Name, then Value as a nested message with the caller's sizeCacheId; each is
			/// left out when null.
			/// </summary>
			public void Serialize(PlayerIOClient.Internal.MPB.ProtobufWriter writer, object sizeCacheId)
			{
				if (Name != null)
				{
					writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(Name);
				}

				if (Value != null)
				{
					writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteMessage(Value, sizeCacheId);
				}

			}

			public void Deserialize(PlayerIOClient.Internal.MPB.ProtobufReader reader)
			{
				int fieldNumber;
				PlayerIOClient.Internal.MPB.WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1:
							if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
							{
								Name = reader.ReadString();
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "Name");
							}

							break;
						case 2:
							if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
							{
								// A fresh Value is parsed on each field-2 record, so a later
								// occurrence replaces the earlier one.
								Value = reader.ReadMessage<PlayerIOChannel.Value>(new PlayerIOChannel.Value());
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(2, "Value");
							}

							break;
						default:
							reader.Skip(fieldNumber, wireType);
							break;
					}
				}

			}

		}
	}
}
