namespace PlayerIOClient.Internal
{
	public abstract partial class identifier103
	{
		public abstract partial class identifier305<T>
		{
			public T Call()
			{
				return Convert(Channel.Call<identifier103.identifier302, identifier103.identifier303, PlayerIOError>(533, new identifier103.identifier302()));
			}

			/// <summary>
			/// inUse is set here and no shown code clears it, so a second CallAsync on the same
			/// instance throws instead of overwriting the pending onSuccess.
			/// </summary>
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				if (!inUse)
				{
					inUse = true;
					this.onSuccess = onSuccess;
					Channel.Call<identifier103.identifier302, identifier103.identifier303, PlayerIOError>(533, new identifier103.identifier302(), success, onError);
				}
				else
				{
					throw new System.Exception("Caller already in use");
				}
			}

			/// <summary>
			/// Convert runs before the null check, so it always executes on a successful response,
			/// with or without a callback.
			/// </summary>
			void success(identifier103.identifier303 output)
			{
				T v = Convert(output);
				if (onSuccess != null) onSuccess(v);
			}

			bool inUse = false;
		}
		/// <summary>
		/// Paged request; both fields are optional on the wire and read back as 0 when absent.
		/// </summary>
		public class identifier306 : PlayerIOClient.Internal.MPB.IMessage
		{

			private uint page;
			private uint pageSize;
			public uint identifier307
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

			public uint identifier308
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

			public void Serialize(PlayerIOClient.Internal.MPB.ProtobufWriter writer, object sizeCacheId)
			{
				// Zero is not written, so a page of 0 and an absent page look the same to the
				// receiver.
				if (identifier307 != 0)
				{
					writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.Varint);
					writer.WriteUInt32(identifier307);
				}

				if (identifier308 != 0)
				{
					writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.Varint);
					writer.WriteUInt32(identifier308);
				}

			}

			/// <summary>
			/// Unknown field numbers are skipped so newer senders stay readable; a known field with
			/// the wrong wire type throws, carrying its number and name.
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
							if (wireType == PlayerIOClient.Internal.MPB.WireType.Varint)
							{
								identifier307 = reader.ReadUInt32();
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "Page");
							}

							break;
						case 2:
							if (wireType == PlayerIOClient.Internal.MPB.WireType.Varint)
							{
								identifier308 = reader.ReadUInt32();
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(2, "PageSize");
							}

							break;
						default:
							reader.Skip(fieldNumber, wireType);
							break;
					}
				}

			}

			/// <summary>
			/// The cache is keyed by reference identity of sizeCacheId. Changing a field and asking
			/// again with the same id returns the old size, so use a new id after any change. A
			/// fresh instance holds null, so passing null before any other call returns the stale
			/// 0.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
				{
					return cachedSize;
				}
				else
				{
					// The conditions here must match Serialize exactly, or the reported length
					// will disagree with the bytes written. For example, a page of 3 with page
					// size 0 counts only field 1.
					int tagsSize = 0;
					if (identifier307 != 0)
					{
						tagsSize += PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(1) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetUInt32Size(identifier307);
					}

					if (identifier308 != 0)
					{
						tagsSize += PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(2) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetUInt32Size(identifier308);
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
		/// Response carrying a repeated list of entries, each one written as its own
		/// length-delimited field 1.
		/// </summary>
		public class identifier309 : PlayerIOClient.Internal.MPB.IMessage
		{

			private System.Collections.Generic.List<identifier103.identifier311> entries;
			public System.Collections.Generic.List<identifier103.identifier311> identifier310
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

			public void Serialize(PlayerIOClient.Internal.MPB.ProtobufWriter writer, object sizeCacheId)
			{
				// Null elements are skipped, so the count read back can be smaller than the list
				// sent. For example, [a, null, b] arrives as two entries.
				if (identifier310 != null && identifier310.Count > 0)
				{
					for (int i = 0; i < identifier310.Count; i++)
					{
						if (identifier310[i] != null)
						{
							writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
							writer.WriteMessage(identifier310[i], sizeCacheId);
						}
					}

				}

			}

			public void Deserialize(PlayerIOClient.Internal.MPB.ProtobufReader reader)
			{
				int fieldNumber;
				PlayerIOClient.Internal.MPB.WireType wireType;
				// Entries are appended to any existing list, so deserializing twice into the same
				// instance accumulates entries instead of replacing them.
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1:

							{
								if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
								{
									if (identifier310 == null)
									{
										identifier310 = new System.Collections.Generic.List<identifier103.identifier311>();
									}

									identifier310.Add(reader.ReadMessage<identifier103.identifier311>(new identifier103.identifier311()));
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

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
				{
					return cachedSize;
				}
				else
				{
					int tagsSize = 0;
					// Null elements are skipped here just as in Serialize, so that the size agrees
					// with the bytes actually written.
					if (identifier310 != null && identifier310.Count > 0)
					{
						for (int i = 0; i < identifier310.Count; i++)
						{
							if (identifier310[i] != null)
							{
								// Each nested message is sized with the same sizeCacheId, so its
								// own cached size is reused when Serialize writes it.
								tagsSize += PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(1) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetMessageSize(identifier310[i], sizeCacheId);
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
		/// A single history entry. Scalar fields equal to 0 and strings that are null are omitted,
		/// and on read they come back as 0 or null.
		/// </summary>
		public class identifier311 : PlayerIOClient.Internal.MPB.IMessage
		{

			private int amount;
			private string type;
			private long timestamp;
			private System.Collections.Generic.List<string> itemKeys;
			private string reason;
			private string providerTransactionId;
			private string providerPrice;
			public int identifier312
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

			public string identifier313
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

			public long identifier314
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

			public System.Collections.Generic.List<string> identifier315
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

			public string identifier316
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

			public string identifier317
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

			public string identifier318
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

			public void Serialize(PlayerIOClient.Internal.MPB.ProtobufWriter writer, object sizeCacheId)
			{
				// An amount of 0 is not sent. A negative amount is still sent, as a signed 32-bit
				// varint.
				if (identifier312 != 0)
				{
					writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.Varint);
					writer.WriteInt32(identifier312);
				}

				// Only null is omitted. An empty string is still written, with a zero length.
				if (identifier313 != null)
				{
					writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(identifier313);
				}

				if (identifier314 != 0)
				{
					writer.WriteTag(3, PlayerIOClient.Internal.MPB.WireType.Varint);
					writer.WriteInt64(identifier314);
				}

				// Null keys are dropped. Empty or duplicate keys are written as they are, in list
				// order.
				if (identifier315 != null && identifier315.Count > 0)
				{
					for (int i = 0; i < identifier315.Count; i++)
					{
						if (identifier315[i] != null)
						{
							writer.WriteTag(4, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
							writer.WriteString(identifier315[i]);
						}
					}

				}

				if (identifier316 != null)
				{
					writer.WriteTag(5, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(identifier316);
				}

				if (identifier317 != null)
				{
					writer.WriteTag(6, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(identifier317);
				}

				if (identifier318 != null)
				{
					writer.WriteTag(7, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(identifier318);
				}

			}

			public void Deserialize(PlayerIOClient.Internal.MPB.ProtobufReader reader)
			{
				int fieldNumber;
				PlayerIOClient.Internal.MPB.WireType wireType;
				// Scalar and string fields keep the last value seen if one repeats, while field 4
				// appends to the existing list.
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1:
							if (wireType == PlayerIOClient.Internal.MPB.WireType.Varint)
							{
								identifier312 = reader.ReadInt32();
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "Amount");
							}

							break;
						case 2:
							if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
							{
								identifier313 = reader.ReadString();
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(2, "Type");
							}

							break;
						case 3:
							if (wireType == PlayerIOClient.Internal.MPB.WireType.Varint)
							{
								identifier314 = reader.ReadInt64();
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
									if (identifier315 == null)
									{
										identifier315 = new System.Collections.Generic.List<string>();
									}

									// The list is created lazily, so an entry with no keys reads
									// back as null, not as an empty list.
									identifier315.Add(reader.ReadString());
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
								identifier316 = reader.ReadString();
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(5, "Reason");
							}

							break;
						case 6:
							if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
							{
								identifier317 = reader.ReadString();
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(6, "ProviderTransactionId");
							}

							break;
						case 7:
							if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
							{
								identifier318 = reader.ReadString();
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

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
				{
					return cachedSize;
				}
				else
				{
					// Fields are counted with the same null and zero rules Serialize uses; any
					// change to one must be made to the other.
					int tagsSize = 0;
					if (identifier312 != 0)
					{
						tagsSize += PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(1) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetInt32Size(identifier312);
					}

					if (identifier313 != null)
					{
						tagsSize += PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(2) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(identifier313);
					}

					if (identifier314 != 0)
					{
						tagsSize += PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(3) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetInt64Size(identifier314);
					}

					if (identifier315 != null && identifier315.Count > 0)
					{
						for (int i = 0; i < identifier315.Count; i++)
						{
							if (identifier315[i] != null)
							{
								tagsSize += PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(4) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(identifier315[i]);
							}
						}

					}

					if (identifier316 != null)
					{
						tagsSize += PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(5) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(identifier316);
					}

					if (identifier317 != null)
					{
						tagsSize += PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(6) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(identifier317);
					}

					if (identifier318 != null)
					{
						tagsSize += PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(7) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(identifier318);
					}

					cachedSizeId = sizeCacheId;
					cachedSize = tagsSize;
					return tagsSize;
				}
			}

			object cachedSizeId = null;
			int cachedSize = 0;
		}
		public abstract class identifier319<T>
		{
			public identifier103 Channel;
			private Callback<T> onSuccess;
			/// <summary>
			/// Page and PageSize are read at call time and copied into a fresh request, so changing
			/// them afterwards does not affect a call already sent.
			/// </summary>
			public uint Page;
			public uint PageSize;
			public abstract T Convert(identifier103.identifier309 output);
			public T Call()
			{
				// The synchronous call and CallAsync below must use the same message number and
				// the same request and response types, or the two paths would reach different
				// server operations.
				return Convert(Channel.Call<identifier103.identifier306, identifier103.identifier309, PlayerIOError>(160, new identifier103.identifier306{identifier307 = Page, identifier308 = PageSize}));
			}

			/// <summary>
			/// inUse is set here and no shown code clears it, so each instance accepts exactly one
			/// CallAsync; a second one on the same instance throws.
			/// </summary>
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				if (!inUse)
				{
					inUse = true;
					this.onSuccess = onSuccess;
					Channel.Call<identifier103.identifier306, identifier103.identifier309, PlayerIOError>(160, new identifier103.identifier306{identifier307 = Page, identifier308 = PageSize}, success, onError);
				}
				else
				{
					throw new System.Exception("Caller already in use");
				}
			}

			/// <summary>
			/// Convert runs even when onSuccess is null, so any side effects of Convert happen
			/// whether or not a callback was given.
			/// </summary>
			void success(identifier103.identifier309 output)
			{
				T v = Convert(output);
				if (onSuccess != null) onSuccess(v);
			}

			bool inUse = false;
		}
		/// <summary>
		/// Request holding an optional version string; null is omitted from the output.
		/// </summary>
		public class identifier320 : PlayerIOClient.Internal.MPB.IMessage
		{

			private string lastVersion;
			public string identifier321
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
				if (identifier321 != null)
				{
					writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(identifier321);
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
								identifier321 = reader.ReadString();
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

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
				{
					return cachedSize;
				}
				else
				{
					int tagsSize = 0;
					if (identifier321 != null)
					{
						tagsSize += PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(1) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(identifier321);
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
		/// Response wrapping an optional vault; when field 1 is absent, the vault is null after
		/// reading.
		/// </summary>
		public class identifier322 : PlayerIOClient.Internal.MPB.IMessage
		{

			private identifier103.identifier324 vaultContents;
			public identifier103.identifier324 identifier323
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

			public void Serialize(PlayerIOClient.Internal.MPB.ProtobufWriter writer, object sizeCacheId)
			{
				if (identifier323 != null)
				{
					writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteMessage(identifier323, sizeCacheId);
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
								// A repeated field 1 replaces the earlier vault here; the two are
								// not merged.
								identifier323 = reader.ReadMessage<identifier103.identifier324>(new identifier103.identifier324());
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
					if (identifier323 != null)
					{
						tagsSize += PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(1) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetMessageSize(identifier323, sizeCacheId);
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
		/// Vault contents. Coins of 0 are not sent and read back as 0, and items are appended in
		/// the order they are read.
		/// </summary>
		public class identifier324 : PlayerIOClient.Internal.MPB.IMessage
		{

			private string version;
			private int coins;
			private System.Collections.Generic.List<identifier103.identifier328> items;
			public string identifier325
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

			public int identifier326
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

			public System.Collections.Generic.List<identifier103.identifier328> identifier327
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
				if (identifier325 != null)
				{
					writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(identifier325);
				}

				if (identifier326 != 0)
				{
					writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.Varint);
					writer.WriteInt32(identifier326);
				}

				// Null items are skipped both here and in CalculateSize; the two loops must stay
				// in step.
				if (identifier327 != null && identifier327.Count > 0)
				{
					for (int i = 0; i < identifier327.Count; i++)
					{
						if (identifier327[i] != null)
						{
							writer.WriteTag(3, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
							writer.WriteMessage(identifier327[i], sizeCacheId);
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
								identifier325 = reader.ReadString();
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "Version");
							}

							break;
						case 2:
							if (wireType == PlayerIOClient.Internal.MPB.WireType.Varint)
							{
								identifier326 = reader.ReadInt32();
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
									// Created lazily, so a vault with no items reads back with a
									// null list, not an empty one.
									if (identifier327 == null)
									{
										identifier327 = new System.Collections.Generic.List<identifier103.identifier328>();
									}

									identifier327.Add(reader.ReadMessage<identifier103.identifier328>(new identifier103.identifier328()));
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

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
				{
					return cachedSize;
				}
				else
				{
					int tagsSize = 0;
					if (identifier325 != null)
					{
						tagsSize += PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(1) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(identifier325);
					}

					if (identifier326 != 0)
					{
						tagsSize += PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(2) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetInt32Size(identifier326);
					}

					if (identifier327 != null && identifier327.Count > 0)
					{
						for (int i = 0; i < identifier327.Count; i++)
						{
							if (identifier327[i] != null)
							{
								tagsSize += PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(3) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetMessageSize(identifier327[i], sizeCacheId);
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
		/// A vault item. A purchase date of 0 is omitted and so cannot be told apart from an unset
		/// date.
		/// </summary>
		public class identifier328 : PlayerIOClient.Internal.MPB.IMessage
		{

			private string id;
			private string itemKey;
			private long purchaseDate;
			private System.Collections.Generic.List<identifier103.PropertyUpdate> properties;
			public string identifier329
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

			public string identifier330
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

			public long identifier331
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

			public System.Collections.Generic.List<identifier103.PropertyUpdate> identifier332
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

			public void Serialize(PlayerIOClient.Internal.MPB.ProtobufWriter writer, object sizeCacheId)
			{
				if (identifier329 != null)
				{
					writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(identifier329);
				}

				if (identifier330 != null)
				{
					writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(identifier330);
				}

				if (identifier331 != 0)
				{
					writer.WriteTag(3, PlayerIOClient.Internal.MPB.WireType.Varint);
					writer.WriteInt64(identifier331);
				}

				// Null properties are skipped, and duplicate names are all written as separate
				// entries.
				if (identifier332 != null && identifier332.Count > 0)
				{
					for (int i = 0; i < identifier332.Count; i++)
					{
						if (identifier332[i] != null)
						{
							writer.WriteTag(4, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
							writer.WriteMessage(identifier332[i], sizeCacheId);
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
								identifier329 = reader.ReadString();
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "Id");
							}

							break;
						case 2:
							if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
							{
								identifier330 = reader.ReadString();
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(2, "ItemKey");
							}

							break;
						case 3:
							if (wireType == PlayerIOClient.Internal.MPB.WireType.Varint)
							{
								identifier331 = reader.ReadInt64();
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
									// Properties are appended to any list already present, so
									// reading twice into one instance duplicates them.
									if (identifier332 == null)
									{
										identifier332 = new System.Collections.Generic.List<identifier103.PropertyUpdate>();
									}

									identifier332.Add(reader.ReadMessage<identifier103.PropertyUpdate>(new identifier103.PropertyUpdate()));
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

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
				{
					return cachedSize;
				}
				else
				{
					int tagsSize = 0;
					if (identifier329 != null)
					{
						tagsSize += PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(1) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(identifier329);
					}

					if (identifier330 != null)
					{
						tagsSize += PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(2) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(identifier330);
					}

					if (identifier331 != 0)
					{
						tagsSize += PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(3) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetInt64Size(identifier331);
					}

					if (identifier332 != null && identifier332.Count > 0)
					{
						for (int i = 0; i < identifier332.Count; i++)
						{
							if (identifier332[i] != null)
							{
								tagsSize += PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(4) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetMessageSize(identifier332[i], sizeCacheId);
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

			private string name;
			private identifier103.Value propertyValue;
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

			public identifier103.Value Value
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
			/// Name and value are each optional; a property with both null serializes to zero
			/// bytes.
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
								// A new value object is created for every field 2 read, so a
								// repeated field 2 replaces the earlier value rather than merging
								// into it.
								Value = reader.ReadMessage<identifier103.Value>(new identifier103.Value());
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
