using System;
using System.Collections.Generic;

using PlayerIOClient.Internal.MPB;

namespace PlayerIOClient.Internal {
	public abstract partial class identifier103 {
		public partial class ObjectChanges : identifier800 {
			/// <summary>
			/// Fields 1 and 2 are declared in another part of this partial class; Serialize,
			/// Deserialize and CalculateSize cover fields 1 to 5 together.
			/// </summary>
			public string OnlyIfVersion { get; set; }
			public List<identifier333> Changes { get; set; }
			public bool FullOverwrite { get; set; }
			/// <summary>
			/// Writes fields in tag order, and a null string, null or empty list, or false flag
			/// writes nothing, so an unset field and its default look the same on the wire.
			/// </summary>
			public void Serialize(identifier823 writer, object sizeCacheId) {
				if (Table != null) {
					writer.WriteTag(1, identifier813.LengthDelimited);
					writer.WriteString(Table);
				}
				if (Key != null) {
					writer.WriteTag(2, identifier813.LengthDelimited);
					writer.WriteString(Key);
				}
				if (OnlyIfVersion != null) {
					writer.WriteTag(3, identifier813.LengthDelimited);
					writer.WriteString(OnlyIfVersion);
				}
				// Each non-null change is written as its own repeated field 4 entry; null entries
				// are dropped, so the receiver can see fewer entries than the list holds.
				if (Changes != null && Changes.Count > 0) {
					foreach (identifier333 identifier in Changes) {
						if (identifier != null) {
							writer.WriteTag(4, identifier813.LengthDelimited);
							writer.WriteMessage(identifier, sizeCacheId);
						}
					}
				}
				// False is never written, so a reader that finds no field 5 keeps the default of
				// false.
				if (FullOverwrite) {
					writer.WriteTag(5, identifier813.Varint);
					writer.WriteBool(FullOverwrite);
				}
			}
			/// <summary>
			/// Reads until the reader reports no more headers; a known tag with the wrong wire type
			/// throws, while unknown tags are skipped for forward compatibility.
			/// </summary>
			public void Deserialize(identifier824 reader) {
				int tag;
				identifier813 type;
				while (reader.ReadHeader(out tag, out type)) switch (tag) {
					case 1: { if (type == identifier813.LengthDelimited) { Table = reader.ReadString(); } else { throw new identifier801.identifier802(1, "Table"); } break; }
					case 2: { if (type == identifier813.LengthDelimited) { Key = reader.ReadString(); } else { throw new identifier801.identifier802(2, "Key"); } break; }
					case 3: { if (type == identifier813.LengthDelimited) { OnlyIfVersion = reader.ReadString(); } else { throw new identifier801.identifier802(3, "OnlyIfVersion"); } break; }
					case 4: { if (type == identifier813.LengthDelimited) {
							// Repeated entries are appended, so deserializing into an instance
							// whose list is already filled adds to it rather than replacing it.
							if (Changes == null) { Changes = new List<identifier333>(); }
							Changes.Add(reader.ReadMessage<identifier333>(new identifier333()));
						} else { throw new identifier801.identifier802(4, "Changes"); } break; }
					case 5: { if (type == identifier813.Varint) { FullOverwrite = reader.ReadBool(); } else { throw new identifier801.identifier802(5, "FullOverwrite"); } break; }
					default: { reader.Skip(tag, type); break; } }
			}
			
			/// <summary>
			/// The size is cached per sizeCacheId; changing a field and reusing the same id returns
			/// the stale size, so pass a fresh id after any change.
			/// </summary>
			System.Object cachedSizeId = null; Int32 cachedSize = 0;
			public Int32 CalculateSize(object sizeCacheId) {
				// Reference comparison: a null id matches the initial null cache and returns 0
				// without computing anything.
				if (cachedSizeId == sizeCacheId) { return cachedSize; }
				Int32 size = 0;
				if (Table != null) { size += identifier809.GetTagSize(1) + identifier809.GetStringSize(Table); }
				if (Key != null) { size += identifier809.GetTagSize(2) + identifier809.GetStringSize(Key); }
				if (OnlyIfVersion != null) { size += identifier809.GetTagSize(3) + identifier809.GetStringSize(OnlyIfVersion); }
				if (Changes != null && Changes.Count > 0) {
					foreach (identifier333 identifier in Changes) {
						// Must skip exactly the same null entries that Serialize skips, or the
						// length prefix will not match the bytes written.
						if (identifier != null) { size += identifier809.GetTagSize(4) + identifier809.GetMessageSize(identifier, sizeCacheId); }
					}
				}
				if (FullOverwrite) { size += identifier809.GetTagSize(5) + identifier809.GetBoolSize(FullOverwrite); }
				cachedSizeId = sizeCacheId; cachedSize = size;
				return size;
			}
		}
		public class identifier515 : identifier800 {
			public List<string> identifier516 { get; set; }
			public void Serialize(identifier823 writer, object sizeCacheId) {
				if (identifier516 != null && identifier516.Count > 0) {
					foreach (String identifier in identifier516) {
						if (identifier != null) { writer.WriteTag(1, identifier813.LengthDelimited); writer.WriteString(identifier); }
					}
				}
			}
			public void Deserialize(identifier824 reader) {
				int tag;
				identifier813 type;
				while (reader.ReadHeader(out tag, out type)) switch (tag) {
						case 1: { if (type == identifier813.LengthDelimited) {
								if (identifier516 == null) { identifier516 = new List<string>(); }
								identifier516.Add(reader.ReadString());
							} else { throw new identifier801.identifier802(1, "Versions"); } break; }
						default: { reader.Skip(tag, type); break; }
					}
			}
			
			System.Object cachedSizeId = null; Int32 cachedSize = 0;
			public Int32 CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId) { return cachedSize; }
				Int32 size = 0;
				if (identifier516 != null && identifier516.Count > 0) {
					foreach (String identifier in identifier516) {
						if (identifier != null) { size += identifier809.GetTagSize(1) + identifier809.GetStringSize(identifier); }
					}
				}
				cachedSizeId = sizeCacheId; cachedSize = size;
				return size;
			}
			
		}
		
		/// <summary>
		/// Request helper for call 88: builds the request from its public fields and passes the
		/// response through Convert.
		/// </summary>
		public abstract class identifier518<T> {
			public identifier103 Channel;
			private Callback<T> onSuccess;
			public identifier517 LockType;
			public List<identifier509> Changesets;
			public Boolean CreateIfMissing;
			
			public abstract T Convert(identifier515 output);
			
			/// <summary>
			/// Synchronous call; errors come from Channel.Call, not from this class.
			/// </summary>
			public T Call() {
				return Convert(Channel.Call<identifier505, identifier515, PlayerIOError>(88, new identifier505 {
					LockType = LockType,
					Changesets = Changesets,
					CreateIfMissing = CreateIfMissing,
				}));
			}
			
			/// <summary>
			/// Set once and never cleared, so each instance can start at most one async call; a
			/// second CallAsync throws even after the first completes.
			/// </summary>
			bool inUse = false;
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
				if (!inUse) {
					inUse = true;
					this.onSuccess = onSuccess;
					Channel.Call<identifier505, identifier515, PlayerIOError>(88, new identifier505 {
						LockType = LockType,
						Changesets = Changesets,
						CreateIfMissing = CreateIfMissing,
					}, success, onError);
				}
				else { throw new Exception("Caller already in use"); }
			}
			
			/// <summary>
			/// Convert runs even when onSuccess is null, so its side effects still happen.
			/// </summary>
			void success(identifier515 output) {
				var returnvalue = Convert(output);
				if (onSuccess != null) { onSuccess(returnvalue); }
			}

		}
	}
}
