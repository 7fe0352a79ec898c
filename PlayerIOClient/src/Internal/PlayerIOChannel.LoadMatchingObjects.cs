/*
 * Builds protobuf messages and a call wrapper for looking up stored objects by an index. The
 * request names a table and an index, lists the index values to match, and sets a result limit;
 * the reply is a list of objects. LoadMatchingObjectsCall copies its public fields into a fresh
 * args message on every send, so changing them between sends changes the next request.
 * LoadIndexRangeArgs encodes the same table, index and limit fields, plus separate start and stop
 * value lists that describe a range.
 */
using System;
using System.Collections.Generic;

using PlayerIOClient.Internal.MPB;

namespace PlayerIOClient.Internal {
	public abstract partial class PlayerIOChannel {
		public class LoadMatchingObjectsArgs : IMessage {
			public string Table { get; set; }
			public string Index { get; set; }
			public List<Value> IndexValue { get; set; }
			public Int32 Limit { get; set; }
			/// <summary>
			/// Null strings and a null or empty value list write nothing, and Limit is written only
			/// when nonzero, so a reader cannot tell Limit 0 from an absent limit.
			/// </summary>
			public void Serialize(ProtobufWriter writer, object sizeCacheId) {
				if (Table != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(Table);
				}
				if (Index != null) {
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(Index);
				}
				// IndexValue entries go out in list order as repeated field-3 records; null
				// entries are dropped, so the receiver sees a shorter list than the sender held.
				if (IndexValue != null && IndexValue.Count > 0) {
					foreach (Value identifier in IndexValue) {
						if (identifier != null) {
							writer.WriteTag(3, WireType.LengthDelimited);
							writer.WriteMessage(identifier, sizeCacheId);
						}
					}
				}
				// Example: Limit 0 adds no bytes, while Limit 25 adds a one-byte key (field 4,
				// varint) and a one-byte value, which CalculateSize counts as 2 under standard
				// protobuf varint sizes.
				if (Limit != 0) {
					writer.WriteTag(4, WireType.Varint);
					writer.WriteInt32(Limit);
				}
			}
			public void Deserialize(ProtobufReader reader) {
				int tag;
				WireType type;
				// Tags this class does not know are skipped, but a known tag with the wrong wire
				// type throws. Repeated field 3 appends in arrival order, and a repeated scalar
				// field keeps the last value read.
				while (reader.ReadHeader(out tag, out type)) switch (tag) {
					case 1: { if (type == WireType.LengthDelimited) { Table = reader.ReadString(); } else { throw new MessageStreamException.InvalidWireTypeException(1, "Table"); } break; }
					case 2: { if (type == WireType.LengthDelimited) { Index = reader.ReadString(); } else { throw new MessageStreamException.InvalidWireTypeException(2, "Index"); } break; }
					case 3: { if (type == WireType.LengthDelimited) {
							if (IndexValue == null) { IndexValue = new List<Value>(); }
							IndexValue.Add(reader.ReadMessage<Value>(new Value()));
						} else { throw new MessageStreamException.InvalidWireTypeException(3, "IndexValue"); } break; }
					case 4: { if (type == WireType.Varint) { Limit = reader.ReadInt32(); } else { throw new MessageStreamException.InvalidWireTypeException(4, "Limit"); } break; }
					default: { reader.Skip(tag, type); break; } }
			}
			
			/// <summary>
			/// Same per-token size store as the other messages; once any field changes, sizing must
			/// use a fresh token or it will return the old number.
			/// </summary>
			System.Object cachedSizeId = null; Int32 cachedSize = 0;
			public Int32 CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId) { return cachedSize; }
				Int32 size = 0;
				if (Table != null) { size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetStringSize(Table); }
				if (Index != null) { size += BytesSizeExtensions.GetTagSize(2) + BytesSizeExtensions.GetStringSize(Index); }
				if (IndexValue != null && IndexValue.Count > 0) {
					foreach (Value identifier in IndexValue) {
						if (identifier != null) { size += BytesSizeExtensions.GetTagSize(3) + BytesSizeExtensions.GetMessageSize(identifier, sizeCacheId); }
					}
				}
				if (Limit != 0) { size += BytesSizeExtensions.GetTagSize(4) + BytesSizeExtensions.GetInt32Size(Limit); }
				cachedSizeId = sizeCacheId; cachedSize = size;
				return size;
			}
		}
		public class LoadMatchingObjectsOutput : IMessage {
			public List<ObjectItem> Objects { get; set; }
			public void Serialize(ProtobufWriter writer, object sizeCacheId) {
				if (Objects != null && Objects.Count > 0) {
					foreach (ObjectItem identifier in Objects) {
						if (identifier != null) {
							writer.WriteTag(1, WireType.LengthDelimited);
							writer.WriteMessage(identifier, sizeCacheId);
						}
					}
				}
			}
			public void Deserialize(ProtobufReader reader) {
				int tag;
				WireType type;
				while (reader.ReadHeader(out tag, out type)) switch (tag) {
						// Objects stays null when the reply holds no objects, so Convert
						// implementations need to check for null before iterating.
						case 1: { if (type == WireType.LengthDelimited) {
								if (Objects == null) { Objects = new List<ObjectItem>(); }
								Objects.Add(reader.ReadMessage<ObjectItem>(new ObjectItem()));
							} else { throw new MessageStreamException.InvalidWireTypeException(1, "Objects"); } break; }
						default: { reader.Skip(tag, type); break; }
					}
			}
			
			System.Object cachedSizeId = null; Int32 cachedSize = 0;
			public Int32 CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId) { return cachedSize; }
				Int32 size = 0;
				if (Objects != null && Objects.Count > 0) {
					foreach (ObjectItem identifier in Objects) {
						if (identifier != null) { size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetMessageSize(identifier, sizeCacheId); }
					}
				}
				cachedSizeId = sizeCacheId; cachedSize = size;
				return size;
			}
			
		}
		
		/// <summary>
		/// Limit defaults to 0, which the args message leaves off the wire entirely.
		/// </summary>
		public abstract class LoadMatchingObjectsCall<T> {
			public PlayerIOChannel Channel;
			private Callback<T> onSuccess;
			public string Table;
			public string Index;
			public List<Value> IndexValue;
			public Int32 Limit;
			
			public abstract T Convert(LoadMatchingObjectsOutput output);
			
			/// <summary>
			/// Synchronous path that does not read or set inUse; the args are rebuilt from the
			/// current field values on each call.
			/// </summary>
			public T Call() {
				return Convert(Channel.Call<LoadMatchingObjectsArgs, LoadMatchingObjectsOutput, PlayerIOError>(94, new LoadMatchingObjectsArgs {
					Table = Table,
					Index = Index,
					IndexValue = IndexValue,
					Limit = Limit,
				}));
			}
			
			/// <summary>
			/// Set once and never cleared, so an instance serves one CallAsync; a second attempt
			/// throws even after the first has completed.
			/// </summary>
			bool inUse = false;
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
				if (!inUse) {
					inUse = true;
					this.onSuccess = onSuccess;
					Channel.Call<LoadMatchingObjectsArgs, LoadMatchingObjectsOutput, PlayerIOError>(94, new LoadMatchingObjectsArgs {
						Table = Table,
						Index = Index,
						IndexValue = IndexValue,
						Limit = Limit,
					}, success, onError);
				}
				else { throw new Exception("Caller already in use"); }
			}
			
			/// <summary>
			/// Convert runs before the null check, so it executes even when onSuccess is null.
			/// </summary>
			void success(LoadMatchingObjectsOutput output) {
				var returnvalue = Convert(output);
				if (onSuccess != null) { onSuccess(returnvalue); }
			}

		}
		
		public partial class LoadIndexRangeArgs : IMessage {
			public string Table { get; set; }
			public string Index { get; set; }
			public List<Value> StartIndexValue { get; set; }
			public List<Value> StopIndexValue { get; set; }
			public Int32 Limit { get; set; }
			public void Serialize(ProtobufWriter writer, object sizeCacheId) {
				if (Table != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(Table);
				}
				if (Index != null) {
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(Index);
				}
				// One variable is reused across both loops: start values go out as field 3 and
				// stop values as field 4, each in list order with null entries dropped.
				Value identifier;
				if (StartIndexValue != null && StartIndexValue.Count > 0) {
					foreach (Value element in StartIndexValue) {
						identifier = element;
						if (identifier != null) {
							writer.WriteTag(3, WireType.LengthDelimited);
							writer.WriteMessage(identifier, sizeCacheId);
						}
					}
				}
				if (StopIndexValue != null && StopIndexValue.Count > 0) {
					foreach (Value element in StopIndexValue) {
						identifier = element;
						if (identifier != null) {
							writer.WriteTag(4, WireType.LengthDelimited);
							writer.WriteMessage(identifier, sizeCacheId);
						}
					}
				}
				// As in LoadMatchingObjectsArgs, a zero Limit is omitted and costs no bytes.
				if (Limit != 0) {
					writer.WriteTag(5, WireType.Varint);
					writer.WriteInt32(Limit);
				}
			}
		}
	}
}
