/*
 * Defines the wire messages and call helpers for four vault operations inside PlayerIOChannel:
 * debit, buy, give and payment info, plus the serializing half of a use-payment-info request. Each
 * Args or Output class writes its fields as protobuf-style tag/value pairs, reads them back in a
 * loop over headers, and computes its encoded size. The abstract *Call<T> classes copy their
 * public fields into a fresh Args object, pass it with a fixed number to Channel.Call, and turn
 * the returned Output into T through the subclass's Convert. The synchronous Call returns that T
 * directly. CallAsync instead routes the Output through a private success method to the caller's
 * callback, while errors go straight to onError.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace PlayerIOClient.Internal {
	using MPB;
	using Message = MPB.IMessage;
	
	public abstract partial class PlayerIOChannel {
		public partial class PayVaultDebitArgs : Message { 
			/// <summary>
			/// Writes only fields that differ from their type default, so Amount 0 and a null
			/// Reason add no bytes at all. The field numbers and wire types here must match
			/// Deserialize and CalculateSize.
			/// </summary>
			public void Serialize(Writer writer, object sizeCacheId) {
				// Amount uses field 1 as a varint. Under standard protobuf encoding, Amount = 5
				// costs one tag byte and one value byte, and Amount = 300 costs one tag byte and
				// two value bytes.
				if (this.Amount != default(uint)) {
					writer.WriteTag(1, WireType.Varint);
					writer.WriteUInt32(this.Amount);
				}
				// Reason uses field 2 as length-delimited. Only null is skipped, because
				// default(string) is null.
				if (this.Reason != default(string)) {
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(this.Reason);
				}
			}

			/// <summary>
			/// Reads headers until the reader reports none are left, filling properties as their
			/// tags appear. If a scalar tag repeats, the later value overwrites the earlier one. A
			/// field that never appears keeps whatever value the object already held.
			/// </summary>
			public void Deserialize(Reader reader) {
				int tagNumber;
				WireType wireType;
				// ReadHeader supplies both the field number and the wire type. The switch keys on
				// the number alone, and each case then checks the type itself.
				while (reader.ReadHeader(out tagNumber, out wireType)) {
					switch (tagNumber) {
						
						// A known field number arriving with an unexpected wire type is treated as
						// corrupt. The exception carries that field's number and name and stops
						// the rest of the read.
						case 1:
							if (wireType == WireType.Varint) {
								this.Amount = reader.ReadUInt32();
							} else
								throw new Errors.FieldCorruptInvalidTypeException(1, "Amount");
						break;
						
						case 2:
							if (wireType == WireType.LengthDelimited) {
								this.Reason = reader.ReadString();
							} else
								throw new Errors.FieldCorruptInvalidTypeException(2, "Reason");
						break;
						
						// Unknown field numbers are skipped instead of rejected, so a message
						// holding extra fields still deserializes into the known ones.
						default:
							reader.Skip(tagNumber, wireType);
						break;
					}
				}
			}

			/// <summary>
			/// The size cache is keyed by reference equality on the caller's sizeCacheId. Passing
			/// the same id after changing a property returns the old size, so a new id is needed
			/// for each encoding pass. Because both fields start as null and 0, a null id on an
			/// untouched object returns 0 without computing anything.
			/// </summary>
			object cachedSizeId = null;
			int cachedSize = 0;
			/// <summary>
			/// Mirrors Serialize field by field with the same default checks, so the total matches
			/// the bytes Serialize writes. For Amount = 5 and Reason = null under standard protobuf
			/// sizes, the result is 1 + 1 = 2.
			/// </summary>
			public int CalculateSize(object sizeCacheId) {
				// A hit returns the stored total without walking the fields again.
				if (cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;
				
				if (this.Amount != default(uint)) {
					size += SizeCalculator.GetTagSize(1);
					size += SizeCalculator.GetUInt32Size(this.Amount);
				}
				
				if (this.Reason != default(string)) {
					size += SizeCalculator.GetTagSize(2);
					size += SizeCalculator.GetStringSize(this.Reason);
				}
				
				// The id and the total are stored together, so later calls with this same id take
				// the early return above.
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
		/// <summary>
		/// Result of a debit: one optional nested PayVaultContents in field 1, written
		/// length-delimited only when it is not null.
		/// </summary>
		public class PayVaultDebitOutput : Message { 
			PayVaultContents vaultContents_ = default(PayVaultContents);
			
			public PayVaultContents VaultContents { get { return vaultContents_; } set { vaultContents_ = value; } }
			
			public void Serialize(Writer writer, object sizeCacheId) {
				if (this.VaultContents != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteMessage(this.VaultContents, sizeCacheId);
				}
			}

			public void Deserialize(Reader reader) {
				int tagNumber;
				WireType wireType;
				while (reader.ReadHeader(out tagNumber, out wireType)) {
					switch (tagNumber) {
						
						case 1:
							if (wireType == WireType.LengthDelimited) {
								// Each occurrence of field 1 reads into a new PayVaultContents
								// instance. A second occurrence replaces the first rather than
								// merging into it.
								this.VaultContents = reader.ReadMessage<PayVaultContents>(new PayVaultContents());
							} else
								throw new Errors.FieldCorruptInvalidTypeException(1, "VaultContents");
						break;
						
						default:
							reader.Skip(tagNumber, wireType);
						break;
					}
				}
			}

			object cachedSizeId = null;
			int cachedSize = 0;
			public int CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;
				
				if (this.VaultContents != null) {
					size += SizeCalculator.GetTagSize(1);
					size += SizeCalculator.GetMessageSize(this.VaultContents, sizeCacheId);
				}
				
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
		/// <summary>
		/// Wraps the debit request. A subclass supplies Convert; callers set Channel, Amount and
		/// Reason and then use Call or CallAsync.
		/// </summary>
		public abstract class PayVaultDebitCall<T> {
			public PlayerIOChannel Channel;
			Callback<T> onSuccess;
			public uint Amount;
			public string Reason;
			/// <summary>
			/// Set by CallAsync before sending and not cleared anywhere in this class, so a second
			/// CallAsync on the same instance throws. Call does not read or change this flag.
			/// </summary>
			bool inUse = false;
			
			/// <summary>
			/// Turns the raw Output into the value handed to callers. Call and success both run it,
			/// so it produces the result in both paths.
			/// </summary>
			public abstract T Convert(PayVaultDebitOutput output);
			
			/// <summary>
			/// Builds the args from the public fields at the moment of the call and returns Convert
			/// of the Output that Channel.Call gives back.
			/// </summary>
			public T Call() {
				PayVaultDebitArgs args = new PayVaultDebitArgs();
				args.Amount = this.Amount;
				args.Reason = this.Reason;
				// 172 is passed with the args as the first argument to Channel.Call. The two
				// generic parameters after the args type tell the channel which Output and error
				// types to decode.
				return Convert(Channel.Call<PayVaultDebitArgs, PayVaultDebitOutput, PlayerIOError>(172, args));
			}
			
			/// <summary>
			/// The onSuccess callback is stored in a field because success runs later and needs it.
			/// onError goes to the channel unchanged and never passes through Convert.
			/// </summary>
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
				// This check and the assignment below make each instance a one-shot asynchronous
				// caller.
				if (inUse)
					throw new Exception("Caller already in use");
				// The flag is set before the request is built, so an exception thrown while
				// building args still leaves the instance marked as used.
				inUse = true;
				this.onSuccess = onSuccess;
				PayVaultDebitArgs args = new PayVaultDebitArgs();
				args.Amount = this.Amount;
				args.Reason = this.Reason;
				// The channel calls success with the decoded Output. Errors go directly to
				// onError.
				Channel.Call<PayVaultDebitArgs, PayVaultDebitOutput, PlayerIOError>(172, args, new Callback<PayVaultDebitOutput>(success), onError);
			}
			
			/// <summary>
			/// Convert runs even when onSuccess is null, so any side effects it has still happen.
			/// The result is delivered only if a callback was given.
			/// </summary>
			void success(PayVaultDebitOutput output) {
				T result = Convert(output);
				if (onSuccess != null) {
					onSuccess(result);
				}
			}
		}
		/// <summary>
		/// Buy request: field 1 holds a repeated list of item infos and field 2 holds the
		/// StoreItems flag as a varint bool.
		/// </summary>
		public class PayVaultBuyArgs : Message { 
			List<PayVaultBuyItemInfo> items_ = default(List<PayVaultBuyItemInfo>);
			bool storeItems_ = default(bool);
			
			public List<PayVaultBuyItemInfo> Items { get { return items_; } set { items_ = value; } }
			public bool StoreItems { get { return storeItems_; } set { storeItems_ = value; } }
			
			public void Serialize(Writer writer, object sizeCacheId) {
				// Both a null list and an empty list write nothing. Each element gets its own tag,
				// so three items produce three field-1 entries.
				if (this.Items != null && this.Items.Count > 0) {
					foreach (PayVaultBuyItemInfo m in this.Items) {
						// Null entries are dropped without error. The receiver therefore sees
						// fewer items than the list's Count.
						if (m != null) {
							writer.WriteTag(1, WireType.LengthDelimited);
							writer.WriteMessage(m, sizeCacheId);
						}
					}
				}
				// false is the default and is omitted, so only true is put on the wire.
				if (this.StoreItems != default(bool)) {
					writer.WriteTag(2, WireType.Varint);
					writer.WriteBool(this.StoreItems);
				}
			}

			public void Deserialize(Reader reader) {
				int tagNumber;
				WireType wireType;
				while (reader.ReadHeader(out tagNumber, out wireType)) {
					switch (tagNumber) {
						
						case 1:
							if (wireType == WireType.LengthDelimited) {
								// The list is created only when the first field-1 entry arrives.
								// An input without items leaves Items null rather than empty.
								if (this.Items == null) {
									this.Items = new List<PayVaultBuyItemInfo>();
								}
								// Each entry is appended, so items keep their wire order. If Items
								// already held elements before Deserialize, the new ones are added
								// after them.
								this.Items.Add(reader.ReadMessage<PayVaultBuyItemInfo>(new PayVaultBuyItemInfo()));
							} else
								throw new Errors.FieldCorruptInvalidTypeException(1, "Items");
						break;
						
						case 2:
							if (wireType == WireType.Varint) {
								this.StoreItems = reader.ReadBool();
							} else
								throw new Errors.FieldCorruptInvalidTypeException(2, "StoreItems");
						break;
						
						default:
							reader.Skip(tagNumber, wireType);
						break;
					}
				}
			}

			object cachedSizeId = null;
			int cachedSize = 0;
			/// <summary>
			/// Adds one tag plus one nested size per non-null item, then the bool when it is true.
			/// These are the same conditions Serialize uses, so both agree on the total.
			/// </summary>
			public int CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;
				
				// The same null-list, empty-list and null-element rules as Serialize apply here.
				if (this.Items != null && this.Items.Count > 0) {
					foreach (PayVaultBuyItemInfo m in this.Items) {
						if (m != null) {
							size += SizeCalculator.GetTagSize(1);
							size += SizeCalculator.GetMessageSize(m, sizeCacheId);
						}
					}
				}
				
				if (this.StoreItems != default(bool)) {
					size += SizeCalculator.GetTagSize(2);
					size += SizeCalculator.GetBoolSize(this.StoreItems);
				}
				
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
		/// <summary>
		/// Describes one item: an ItemKey string in field 1 and a repeated list of ObjectProperty
		/// entries in field 2. The buy, give and payment-info args all share this type.
		/// </summary>
		public class PayVaultBuyItemInfo : Message { 
			string itemKey_ = default(string);
			List<ObjectProperty> payload_ = default(List<ObjectProperty>);
			
			public string ItemKey { get { return itemKey_; } set { itemKey_ = value; } }
			public List<ObjectProperty> Payload { get { return payload_; } set { payload_ = value; } }
			
			/// <summary>
			/// The key is written only when it is not null. Payload entries are written one tag
			/// each, and null entries are skipped.
			/// </summary>
			public void Serialize(Writer writer, object sizeCacheId) {
				if (this.ItemKey != default(string)) {
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(this.ItemKey);
				}
				if (this.Payload != null && this.Payload.Count > 0) {
					foreach (ObjectProperty m in this.Payload) {
						if (m != null) {
							writer.WriteTag(2, WireType.LengthDelimited);
							writer.WriteMessage(m, sizeCacheId);
						}
					}
				}
			}

			public void Deserialize(Reader reader) {
				int tagNumber;
				WireType wireType;
				while (reader.ReadHeader(out tagNumber, out wireType)) {
					switch (tagNumber) {
						
						case 1:
							if (wireType == WireType.LengthDelimited) {
								this.ItemKey = reader.ReadString();
							} else
								throw new Errors.FieldCorruptInvalidTypeException(1, "ItemKey");
						break;
						
						case 2:
							if (wireType == WireType.LengthDelimited) {
								if (this.Payload == null) {
									this.Payload = new List<ObjectProperty>();
								}
								// Payload entries are appended in arrival order to a list that is
								// created on first use.
								this.Payload.Add(reader.ReadMessage<ObjectProperty>(new ObjectProperty()));
							} else
								throw new Errors.FieldCorruptInvalidTypeException(2, "Payload");
						break;
						
						default:
							reader.Skip(tagNumber, wireType);
						break;
					}
				}
			}

			object cachedSizeId = null;
			int cachedSize = 0;
			/// <summary>
			/// The total is the key's tag and string size, plus one tag and nested size for each
			/// non-null payload entry.
			/// </summary>
			public int CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;
				
				if (this.ItemKey != default(string)) {
					size += SizeCalculator.GetTagSize(1);
					size += SizeCalculator.GetStringSize(this.ItemKey);
				}
				
				if (this.Payload != null && this.Payload.Count > 0) {
					foreach (ObjectProperty m in this.Payload) {
						if (m != null) {
							size += SizeCalculator.GetTagSize(2);
							size += SizeCalculator.GetMessageSize(m, sizeCacheId);
						}
					}
				}
				
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
		/// <summary>
		/// Result of a buy: an optional PayVaultContents in field 1, encoded the same way as the
		/// debit and give outputs.
		/// </summary>
		public class PayVaultBuyOutput : Message { 
			PayVaultContents vaultContents_ = default(PayVaultContents);
			
			public PayVaultContents VaultContents { get { return vaultContents_; } set { vaultContents_ = value; } }
			
			public void Serialize(Writer writer, object sizeCacheId) {
				if (this.VaultContents != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteMessage(this.VaultContents, sizeCacheId);
				}
			}

			/// <summary>
			/// Unknown fields are skipped, and a wrong wire type for field 1 throws. A repeated
			/// field 1 keeps only the last contents.
			/// </summary>
			public void Deserialize(Reader reader) {
				int tagNumber;
				WireType wireType;
				while (reader.ReadHeader(out tagNumber, out wireType)) {
					switch (tagNumber) {
						
						case 1:
							if (wireType == WireType.LengthDelimited) {
								this.VaultContents = reader.ReadMessage<PayVaultContents>(new PayVaultContents());
							} else
								throw new Errors.FieldCorruptInvalidTypeException(1, "VaultContents");
						break;
						
						default:
							reader.Skip(tagNumber, wireType);
						break;
					}
				}
			}

			object cachedSizeId = null;
			int cachedSize = 0;
			public int CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;
				
				if (this.VaultContents != null) {
					size += SizeCalculator.GetTagSize(1);
					size += SizeCalculator.GetMessageSize(this.VaultContents, sizeCacheId);
				}
				
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
		/// <summary>
		/// Wraps the buy request. Items and StoreItems are copied into the args on each call, with
		/// 175 passed to Channel.Call.
		/// </summary>
		public abstract class PayVaultBuyCall<T> {
			public PlayerIOChannel Channel;
			Callback<T> onSuccess;
			public List<PayVaultBuyItemInfo> Items;
			public bool StoreItems;
			bool inUse = false;
			
			public abstract T Convert(PayVaultBuyOutput output);
			
			public T Call() {
				PayVaultBuyArgs args = new PayVaultBuyArgs();
				args.Items = this.Items;
				args.StoreItems = this.StoreItems;
				// args.Items refers to the same list object as this.Items. Changes made to that
				// list before the channel serializes it appear in the request.
				return Convert(Channel.Call<PayVaultBuyArgs, PayVaultBuyOutput, PlayerIOError>(175, args));
			}
			
			/// <summary>
			/// Follows the same single-use pattern as the debit caller, throwing on reuse once
			/// inUse is set.
			/// </summary>
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
				if (inUse)
					throw new Exception("Caller already in use");
				inUse = true;
				this.onSuccess = onSuccess;
				PayVaultBuyArgs args = new PayVaultBuyArgs();
				args.Items = this.Items;
				args.StoreItems = this.StoreItems;
				Channel.Call<PayVaultBuyArgs, PayVaultBuyOutput, PlayerIOError>(175, args, new Callback<PayVaultBuyOutput>(success), onError);
			}
			
			/// <summary>
			/// Converts the buy output and passes it on only when a success callback exists.
			/// </summary>
			void success(PayVaultBuyOutput output) {
				T result = Convert(output);
				if (onSuccess != null) {
					onSuccess(result);
				}
			}
		}
		/// <summary>
		/// Give request: only a repeated item list in field 1, with the same element type as in a
		/// buy.
		/// </summary>
		public class PayVaultGiveArgs : Message { 
			List<PayVaultBuyItemInfo> items_ = default(List<PayVaultBuyItemInfo>);
			
			public List<PayVaultBuyItemInfo> Items { get { return items_; } set { items_ = value; } }
			
			public void Serialize(Writer writer, object sizeCacheId) {
				// A null list, an empty list and null entries all contribute nothing to the
				// output.
				if (this.Items != null && this.Items.Count > 0) {
					foreach (PayVaultBuyItemInfo m in this.Items) {
						if (m != null) {
							writer.WriteTag(1, WireType.LengthDelimited);
							writer.WriteMessage(m, sizeCacheId);
						}
					}
				}
			}

			public void Deserialize(Reader reader) {
				int tagNumber;
				WireType wireType;
				while (reader.ReadHeader(out tagNumber, out wireType)) {
					switch (tagNumber) {
						
						case 1:
							if (wireType == WireType.LengthDelimited) {
								if (this.Items == null) {
									this.Items = new List<PayVaultBuyItemInfo>();
								}
								this.Items.Add(reader.ReadMessage<PayVaultBuyItemInfo>(new PayVaultBuyItemInfo()));
							} else
								throw new Errors.FieldCorruptInvalidTypeException(1, "Items");
						break;
						
						default:
							reader.Skip(tagNumber, wireType);
						break;
					}
				}
			}

			object cachedSizeId = null;
			int cachedSize = 0;
			public int CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;
				
				if (this.Items != null && this.Items.Count > 0) {
					foreach (PayVaultBuyItemInfo m in this.Items) {
						if (m != null) {
							size += SizeCalculator.GetTagSize(1);
							size += SizeCalculator.GetMessageSize(m, sizeCacheId);
						}
					}
				}
				
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
		/// <summary>
		/// Result of a give: an optional PayVaultContents in field 1.
		/// </summary>
		public class PayVaultGiveOutput : Message { 
			PayVaultContents vaultContents_ = default(PayVaultContents);
			
			public PayVaultContents VaultContents { get { return vaultContents_; } set { vaultContents_ = value; } }
			
			public void Serialize(Writer writer, object sizeCacheId) {
				if (this.VaultContents != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteMessage(this.VaultContents, sizeCacheId);
				}
			}

			public void Deserialize(Reader reader) {
				int tagNumber;
				WireType wireType;
				while (reader.ReadHeader(out tagNumber, out wireType)) {
					switch (tagNumber) {
						
						case 1:
							if (wireType == WireType.LengthDelimited) {
								this.VaultContents = reader.ReadMessage<PayVaultContents>(new PayVaultContents());
							} else
								throw new Errors.FieldCorruptInvalidTypeException(1, "VaultContents");
						break;
						
						default:
							reader.Skip(tagNumber, wireType);
						break;
					}
				}
			}

			object cachedSizeId = null;
			int cachedSize = 0;
			public int CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;
				
				if (this.VaultContents != null) {
					size += SizeCalculator.GetTagSize(1);
					size += SizeCalculator.GetMessageSize(this.VaultContents, sizeCacheId);
				}
				
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
		/// <summary>
		/// Wraps the give request. Its only input is Items, sent with 178 to Channel.Call.
		/// </summary>
		public abstract class PayVaultGiveCall<T> {
			public PlayerIOChannel Channel;
			Callback<T> onSuccess;
			public List<PayVaultBuyItemInfo> Items;
			bool inUse = false;
			
			public abstract T Convert(PayVaultGiveOutput output);
			
			public T Call() {
				PayVaultGiveArgs args = new PayVaultGiveArgs();
				args.Items = this.Items;
				// The synchronous path returns whatever Convert makes of the decoded output.
				return Convert(Channel.Call<PayVaultGiveArgs, PayVaultGiveOutput, PlayerIOError>(178, args));
			}
			
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
				if (inUse)
					throw new Exception("Caller already in use");
				inUse = true;
				this.onSuccess = onSuccess;
				PayVaultGiveArgs args = new PayVaultGiveArgs();
				args.Items = this.Items;
				// success receives the output, while onError is handed straight to the channel.
				Channel.Call<PayVaultGiveArgs, PayVaultGiveOutput, PlayerIOError>(178, args, new Callback<PayVaultGiveOutput>(success), onError);
			}
			
			void success(PayVaultGiveOutput output) {
				T result = Convert(output);
				if (onSuccess != null) {
					onSuccess(result);
				}
			}
		}
		/// <summary>
		/// Payment-info request: Provider in field 1, repeated key/value PurchaseArguments in field
		/// 2, and repeated Items in field 3.
		/// </summary>
		public class PayVaultPaymentInfoArgs : Message { 
			string provider_ = default(string);
			List<KeyValueItem> purchaseArguments_ = default(List<KeyValueItem>);
			List<PayVaultBuyItemInfo> items_ = default(List<PayVaultBuyItemInfo>);
			
			public string Provider { get { return provider_; } set { provider_ = value; } }
			public List<KeyValueItem> PurchaseArguments { get { return purchaseArguments_; } set { purchaseArguments_ = value; } }
			public List<PayVaultBuyItemInfo> Items { get { return items_; } set { items_ = value; } }
			
			/// <summary>
			/// Fields are written in number order, 1, 2, 3. Null or empty values are left out, and
			/// so are null list elements.
			/// </summary>
			public void Serialize(Writer writer, object sizeCacheId) {
				if (this.Provider != default(string)) {
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(this.Provider);
				}
				if (this.PurchaseArguments != null && this.PurchaseArguments.Count > 0) {
					foreach (KeyValueItem m in this.PurchaseArguments) {
						if (m != null) {
							writer.WriteTag(2, WireType.LengthDelimited);
							writer.WriteMessage(m, sizeCacheId);
						}
					}
				}
				// Items use field 3 here, while the buy and give args use field 1 for the same
				// kind of list.
				if (this.Items != null && this.Items.Count > 0) {
					foreach (PayVaultBuyItemInfo m in this.Items) {
						if (m != null) {
							writer.WriteTag(3, WireType.LengthDelimited);
							writer.WriteMessage(m, sizeCacheId);
						}
					}
				}
			}

			/// <summary>
			/// Each field number has its own case. Both repeated fields create their lists lazily
			/// and append in arrival order.
			/// </summary>
			public void Deserialize(Reader reader) {
				int tagNumber;
				WireType wireType;
				while (reader.ReadHeader(out tagNumber, out wireType)) {
					switch (tagNumber) {
						
						case 1:
							if (wireType == WireType.LengthDelimited) {
								this.Provider = reader.ReadString();
							} else
								throw new Errors.FieldCorruptInvalidTypeException(1, "Provider");
						break;
						
						case 2:
							if (wireType == WireType.LengthDelimited) {
								if (this.PurchaseArguments == null) {
									this.PurchaseArguments = new List<KeyValueItem>();
								}
								// Each key/value entry is read into a new KeyValueItem and added
								// to the list.
								this.PurchaseArguments.Add(reader.ReadMessage<KeyValueItem>(new KeyValueItem()));
							} else
								throw new Errors.FieldCorruptInvalidTypeException(2, "PurchaseArguments");
						break;
						
						case 3:
							if (wireType == WireType.LengthDelimited) {
								if (this.Items == null) {
									this.Items = new List<PayVaultBuyItemInfo>();
								}
								this.Items.Add(reader.ReadMessage<PayVaultBuyItemInfo>(new PayVaultBuyItemInfo()));
							} else
								throw new Errors.FieldCorruptInvalidTypeException(3, "Items");
						break;
						
						default:
							reader.Skip(tagNumber, wireType);
						break;
					}
				}
			}

			object cachedSizeId = null;
			int cachedSize = 0;
			/// <summary>
			/// The total covers Provider's tag and string, one tag and nested size per non-null
			/// argument, and one tag and nested size per non-null item.
			/// </summary>
			public int CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;
				
				if (this.Provider != default(string)) {
					size += SizeCalculator.GetTagSize(1);
					size += SizeCalculator.GetStringSize(this.Provider);
				}
				
				if (this.PurchaseArguments != null && this.PurchaseArguments.Count > 0) {
					foreach (KeyValueItem m in this.PurchaseArguments) {
						if (m != null) {
							size += SizeCalculator.GetTagSize(2);
							size += SizeCalculator.GetMessageSize(m, sizeCacheId);
						}
					}
				}
				
				if (this.Items != null && this.Items.Count > 0) {
					foreach (PayVaultBuyItemInfo m in this.Items) {
						if (m != null) {
							size += SizeCalculator.GetTagSize(3);
							size += SizeCalculator.GetMessageSize(m, sizeCacheId);
						}
					}
				}
				
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
		/// <summary>
		/// Payment-info result: a repeated list of KeyValueItem entries in field 1.
		/// </summary>
		public class PayVaultPaymentInfoOutput : Message { 
			List<KeyValueItem> providerArguments_ = default(List<KeyValueItem>);
			
			public List<KeyValueItem> ProviderArguments { get { return providerArguments_; } set { providerArguments_ = value; } }
			
			public void Serialize(Writer writer, object sizeCacheId) {
				if (this.ProviderArguments != null && this.ProviderArguments.Count > 0) {
					foreach (KeyValueItem m in this.ProviderArguments) {
						if (m != null) {
							writer.WriteTag(1, WireType.LengthDelimited);
							writer.WriteMessage(m, sizeCacheId);
						}
					}
				}
			}

			/// <summary>
			/// ProviderArguments stays null when no field-1 entry arrives, and each entry that does
			/// arrive is appended.
			/// </summary>
			public void Deserialize(Reader reader) {
				int tagNumber;
				WireType wireType;
				while (reader.ReadHeader(out tagNumber, out wireType)) {
					switch (tagNumber) {
						
						case 1:
							if (wireType == WireType.LengthDelimited) {
								if (this.ProviderArguments == null) {
									this.ProviderArguments = new List<KeyValueItem>();
								}
								this.ProviderArguments.Add(reader.ReadMessage<KeyValueItem>(new KeyValueItem()));
							} else
								throw new Errors.FieldCorruptInvalidTypeException(1, "ProviderArguments");
						break;
						
						default:
							reader.Skip(tagNumber, wireType);
						break;
					}
				}
			}

			object cachedSizeId = null;
			int cachedSize = 0;
			public int CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;
				
				if (this.ProviderArguments != null && this.ProviderArguments.Count > 0) {
					foreach (KeyValueItem m in this.ProviderArguments) {
						if (m != null) {
							size += SizeCalculator.GetTagSize(1);
							size += SizeCalculator.GetMessageSize(m, sizeCacheId);
						}
					}
				}
				
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
		/// <summary>
		/// Wraps the payment-info request with 181. Unlike the other callers, it takes
		/// PurchaseArguments as a dictionary.
		/// </summary>
		public abstract class PayVaultPaymentInfoCall<T> {
			public PlayerIOChannel Channel;
			Callback<T> onSuccess;
			public string Provider;
			/// <summary>
			/// Stored as a dictionary here and turned into a List&lt;KeyValueItem&gt; only when a
			/// call builds its args.
			/// </summary>
			public Dictionary<string, string> PurchaseArguments;
			public List<PayVaultBuyItemInfo> Items;
			bool inUse = false;
			
			public abstract T Convert(PayVaultPaymentInfoOutput output);
			
			public T Call() {
				PayVaultPaymentInfoArgs args = new PayVaultPaymentInfoArgs();
				args.Provider = this.Provider;
				// DictionaryConverter.Convert runs on every call. Changes to the dictionary
				// between calls therefore show up in the next request.
				args.PurchaseArguments = DictionaryConverter.Convert(this.PurchaseArguments);
				args.Items = this.Items;
				return Convert(Channel.Call<PayVaultPaymentInfoArgs, PayVaultPaymentInfoOutput, PlayerIOError>(181, args));
			}
			
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
				if (inUse)
					throw new Exception("Caller already in use");
				inUse = true;
				this.onSuccess = onSuccess;
				PayVaultPaymentInfoArgs args = new PayVaultPaymentInfoArgs();
				args.Provider = this.Provider;
				// The async path uses the same conversion, so both paths send equal args for equal
				// inputs.
				args.PurchaseArguments = DictionaryConverter.Convert(this.PurchaseArguments);
				args.Items = this.Items;
				Channel.Call<PayVaultPaymentInfoArgs, PayVaultPaymentInfoOutput, PlayerIOError>(181, args, new Callback<PayVaultPaymentInfoOutput>(success), onError);
			}
			
			/// <summary>
			/// Convert runs before the null check on onSuccess, as in the other callers.
			/// </summary>
			void success(PayVaultPaymentInfoOutput output) {
				T result = Convert(output);
				if (onSuccess != null) {
					onSuccess(result);
				}
			}
		}
		public partial class PayVaultUsePaymentInfoArgs : Message { 
			/// <summary>
			/// Holds Provider and a list of key/value ProviderArguments for a use-payment-info
			/// request.
			/// </summary>
			string provider_ = default(string);
			List<KeyValueItem> providerArguments_ = default(List<KeyValueItem>);
			
			public string Provider { get { return provider_; } set { provider_ = value; } }
			public List<KeyValueItem> ProviderArguments { get { return providerArguments_; } set { providerArguments_ = value; } }
			
			/// <summary>
			/// Provider goes in field 1 and each non-null argument in field 2. Both are omitted
			/// when null, and the list is also omitted when empty.
			/// </summary>
			public void Serialize(Writer writer, object sizeCacheId) {
				if (this.Provider != default(string)) {
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(this.Provider);
				}
				// Each element gets its own length-delimited tag, and null elements are skipped.
				if (this.ProviderArguments != null && this.ProviderArguments.Count > 0) {
					foreach (KeyValueItem m in this.ProviderArguments) {
						if (m != null) {
							writer.WriteTag(2, WireType.LengthDelimited);
							writer.WriteMessage(m, sizeCacheId);
						}
					}
				}
			}
		}
	}
}
