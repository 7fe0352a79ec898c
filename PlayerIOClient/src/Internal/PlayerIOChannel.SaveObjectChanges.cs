/*
 * Builds wire messages and a call wrapper for saving changes to stored objects in bulk. Each
 * ObjectChanges entry names an object by Table and Key, may carry an OnlyIfVersion string, lists
 * property updates, and can set FullOverwrite. SaveObjectChangesCall packs a list of these
 * entries, together with a lock type and a create-if-missing flag, into an ObjectBulkRequest sent
 * under call number 88. The reply, ObjectBulkResponse, carries a list of version strings, which
 * the subclass's Convert turns into the result.
 */
using System;
using System.Collections.Generic;

using PlayerIOClient.Internal.MPB;

namespace PlayerIOClient.Internal {
	public abstract partial class PlayerIOChannel {
		public partial class ObjectChanges : IMessage {
			public string OnlyIfVersion { get; set; }
			public List<PropertyUpdate> Changes { get; set; }
			public bool FullOverwrite { get; set; }
			/// <summary>
			/// Strings are written only when non-null, so an empty string is still sent as a
			/// zero-length field, while null is omitted and reads back as null.
			/// </summary>
			public void Serialize(ProtobufWriter writer, object sizeCacheId) {
				if (Table != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(Table);
				}
				if (Key != null) {
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(Key);
				}
				if (OnlyIfVersion != null) {
					writer.WriteTag(3, WireType.LengthDelimited);
					writer.WriteString(OnlyIfVersion);
				}
				if (Changes != null && Changes.Count > 0) {
					foreach (PropertyUpdate identifier in Changes) {
						if (identifier != null) {
							writer.WriteTag(4, WireType.LengthDelimited);
							writer.WriteMessage(identifier, sizeCacheId);
						}
					}
				}
				// False is the default and is not written; true goes out as field 5 with varint
				// wire type, adding 2 bytes under standard sizes (one-byte key, one-byte value).
				if (FullOverwrite) {
					writer.WriteTag(5, WireType.Varint);
					writer.WriteBool(FullOverwrite);
				}
			}
			public void Deserialize(ProtobufReader reader) {
				int tag;
				WireType type;
				// Changes accumulate in arrival order. For a repeated scalar field such as 3 or 5,
				// each read overwrites the previous one, so the last value wins.
				while (reader.ReadHeader(out tag, out type)) switch (tag) {
					case 1: { if (type == WireType.LengthDelimited) { Table = reader.ReadString(); } else { throw new MessageStreamException.InvalidWireTypeException(1, "Table"); } break; }
					case 2: { if (type == WireType.LengthDelimited) { Key = reader.ReadString(); } else { throw new MessageStreamException.InvalidWireTypeException(2, "Key"); } break; }
					case 3: { if (type == WireType.LengthDelimited) { OnlyIfVersion = reader.ReadString(); } else { throw new MessageStreamException.InvalidWireTypeException(3, "OnlyIfVersion"); } break; }
					case 4: { if (type == WireType.LengthDelimited) {
							if (Changes == null) { Changes = new List<PropertyUpdate>(); }
							Changes.Add(reader.ReadMessage<PropertyUpdate>(new PropertyUpdate()));
						} else { throw new MessageStreamException.InvalidWireTypeException(4, "Changes"); } break; }
					case 5: { if (type == WireType.Varint) { FullOverwrite = reader.ReadBool(); } else { throw new MessageStreamException.InvalidWireTypeException(5, "FullOverwrite"); } break; }
					default: { reader.Skip(tag, type); break; } }
			}
			
			/// <summary>
			/// Cached per token by reference, like the other messages; a change to Changes or any
			/// other field after sizing needs a new token.
			/// </summary>
			System.Object cachedSizeId = null; Int32 cachedSize = 0;
			public Int32 CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId) { return cachedSize; }
				Int32 size = 0;
				if (Table != null) { size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetStringSize(Table); }
				if (Key != null) { size += BytesSizeExtensions.GetTagSize(2) + BytesSizeExtensions.GetStringSize(Key); }
				if (OnlyIfVersion != null) { size += BytesSizeExtensions.GetTagSize(3) + BytesSizeExtensions.GetStringSize(OnlyIfVersion); }
				if (Changes != null && Changes.Count > 0) {
					foreach (PropertyUpdate identifier in Changes) {
						if (identifier != null) { size += BytesSizeExtensions.GetTagSize(4) + BytesSizeExtensions.GetMessageSize(identifier, sizeCacheId); }
					}
				}
				if (FullOverwrite) { size += BytesSizeExtensions.GetTagSize(5) + BytesSizeExtensions.GetBoolSize(FullOverwrite); }
				cachedSizeId = sizeCacheId; cachedSize = size;
				return size;
			}
		}
		public class ObjectBulkResponse : IMessage {
			public List<string> Versions { get; set; }
			public void Serialize(ProtobufWriter writer, object sizeCacheId) {
				// Each non-null version becomes its own field-1 record, so order is kept but null
				// entries vanish; Deserialize rebuilds the list in arrival order and leaves it
				// null when none arrived.
				if (Versions != null && Versions.Count > 0) {
					foreach (String identifier in Versions) {
						if (identifier != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(identifier); }
					}
				}
			}
			public void Deserialize(ProtobufReader reader) {
				int tag;
				WireType type;
				while (reader.ReadHeader(out tag, out type)) switch (tag) {
						case 1: { if (type == WireType.LengthDelimited) {
								if (Versions == null) { Versions = new List<string>(); }
								Versions.Add(reader.ReadString());
							} else { throw new MessageStreamException.InvalidWireTypeException(1, "Versions"); } break; }
						default: { reader.Skip(tag, type); break; }
					}
			}
			
			System.Object cachedSizeId = null; Int32 cachedSize = 0;
			public Int32 CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId) { return cachedSize; }
				Int32 size = 0;
				if (Versions != null && Versions.Count > 0) {
					foreach (String identifier in Versions) {
						if (identifier != null) { size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetStringSize(identifier); }
					}
				}
				cachedSizeId = sizeCacheId; cachedSize = size;
				return size;
			}
			
		}
		
		/// <summary>
		/// Both paths send an ObjectBulkRequest built at send time from LockType, Changesets and
		/// CreateIfMissing as they stand at that moment.
		/// </summary>
		public abstract class SaveObjectChangesCall<T> {
			public PlayerIOChannel Channel;
			private Callback<T> onSuccess;
			public LockType LockType;
			public List<ObjectChanges> Changesets;
			public Boolean CreateIfMissing;
			
			public abstract T Convert(ObjectBulkResponse output);
			
			public T Call() {
				return Convert(Channel.Call<ObjectBulkRequest, ObjectBulkResponse, PlayerIOError>(88, new ObjectBulkRequest {
					LockType = LockType,
					Changesets = Changesets,
					CreateIfMissing = CreateIfMissing,
				}));
			}
			
			/// <summary>
			/// Set on the first CallAsync and never cleared, so a second CallAsync on the same
			/// instance throws; Call ignores this flag.
			/// </summary>
			bool inUse = false;
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
				if (!inUse) {
					inUse = true;
					this.onSuccess = onSuccess;
					Channel.Call<ObjectBulkRequest, ObjectBulkResponse, PlayerIOError>(88, new ObjectBulkRequest {
						LockType = LockType,
						Changesets = Changesets,
						CreateIfMissing = CreateIfMissing,
					}, success, onError);
				}
				else { throw new Exception("Caller already in use"); }
			}
			
			/// <summary>
			/// Convert runs before the callback check, so it executes even when onSuccess is null.
			/// </summary>
			void success(ObjectBulkResponse output) {
				var returnvalue = Convert(output);
				if (onSuccess != null) { onSuccess(returnvalue); }
			}

		}
	}
}
