using System;
using System.Collections.Generic;

using PlayerIOClient.Internal.MPB;

namespace PlayerIOClient.Internal {
	public abstract partial class identifier103 {
		/// <summary>
		/// Request body for call 91: a repeated list of object ids under tag 1, with null entries
		/// left out.
		/// </summary>
		public class identifier519 : IMessage {
			public List<identifier499> identifier520 { get; set; }
			public void Serialize(ProtobufWriter writer, object sizeCacheId) {
				if (identifier520 != null && identifier520.Count > 0) {
					foreach (identifier499 identifier in identifier520) {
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
						// Ids from repeated tag 1 entries are appended in wire order.
						case 1: { if (type == WireType.LengthDelimited) {
								if (identifier520 == null) { identifier520 = new List<identifier499>(); }
								identifier520.Add(reader.ReadMessage<identifier499>(new identifier499()));
							} else { throw new MessageStreamException.InvalidWireTypeException(1, "ObjectIds"); } break; }
						default: { reader.Skip(tag, type); break; }
					}
			}
			
			System.Object cachedSizeId = null; Int32 cachedSize = 0;
			public Int32 CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId) { return cachedSize; }
				Int32 size = 0;
				if (identifier520 != null && identifier520.Count > 0) {
					foreach (identifier499 identifier in identifier520) {
						if (identifier != null) { size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetMessageSize(identifier, sizeCacheId); }
					}
				}
				cachedSizeId = sizeCacheId; cachedSize = size;
				return size;
			}
		}
		/// <summary>
		/// Empty response for call 91: it writes nothing and sizes to 0, and Deserialize skips
		/// every field, so unknown server fields are ignored.
		/// </summary>
		public class identifier521 : IMessage {
			public void Serialize(ProtobufWriter writer, object sizeCacheId) {
			}
			public void Deserialize(ProtobufReader reader) {
				int tag;
				WireType type;
				while (reader.ReadHeader(out tag, out type)) reader.Skip(tag, type);
			}
			
			System.Object cachedSizeId = null; Int32 cachedSize = 0;
			public Int32 CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId) { return cachedSize; }
				Int32 size = 0;
				cachedSizeId = sizeCacheId; cachedSize = size;
				return size;
			}
		}
		
		/// <summary>
		/// Delete helper for call 91; the response carries no data, so success only signals
		/// completion.
		/// </summary>
		public class identifier522 {
			public identifier103 Channel;
			private Callback onSuccess;
			public List<identifier499> ObjectIds;
			
			/// <summary>
			/// Any response content is discarded and nothing is returned.
			/// </summary>
			public void Call() {
				Channel.Call<identifier519, identifier521, PlayerIOError>(91, new identifier519 {
					identifier520 = ObjectIds,
				});
			}
			
			/// <summary>
			/// Never reset, so each instance allows only one async call.
			/// </summary>
			bool inUse = false;
			public void CallAsync(Callback onSuccess, Callback<PlayerIOError> onError) {
				if (!inUse) {
					inUse = true;
					this.onSuccess = onSuccess;
					Channel.Call<identifier519, identifier521, PlayerIOError>(91, new identifier519 {
						identifier520 = ObjectIds,
					}, success, onError);
				}
				else { throw new Exception("Caller already in use"); }
			}
			
			void success(identifier521 output) {
				if (onSuccess != null) { onSuccess(); }
			}

		}
		/// <summary>
		/// Empty request for call 103, which carries no arguments.
		/// </summary>
		public class identifier523 : IMessage {
			public void Serialize(ProtobufWriter writer, object sizeCacheId) {
			}
			public void Deserialize(ProtobufReader reader) {
				int tag;
				WireType type;
				while (reader.ReadHeader(out tag, out type)) reader.Skip(tag, type);
			}
			
			System.Object cachedSizeId = null; Int32 cachedSize = 0;
			public Int32 CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId) { return cachedSize; }
				Int32 size = 0;
				cachedSizeId = sizeCacheId; cachedSize = size;
				return size;
			}
		}
		
		/// <summary>
		/// Response for call 103; when field 1 is absent, identifier525 stays null, and Convert
		/// must handle that.
		/// </summary>
		public class identifier524 : IMessage {
			public identifier491 identifier525 { get; set; }
			public void Serialize(ProtobufWriter writer, object sizeCacheId) {
				if (identifier525 != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteMessage(identifier525, sizeCacheId);
				}
			}
			public void Deserialize(ProtobufReader reader) {
				int tag;
				WireType type;
				while (reader.ReadHeader(out tag, out type)) switch (tag) {
						case 1: { if (type == WireType.LengthDelimited) {
								// If tag 1 appears more than once, the last occurrence replaces
								// the earlier ones instead of being merged.
								identifier525 = reader.ReadMessage<identifier491>(new identifier491());
							} else { throw new MessageStreamException.InvalidWireTypeException(1, "PlayerObject"); } break; }
						default: { reader.Skip(tag, type); break; }
					}
			}
			
			System.Object cachedSizeId = null; Int32 cachedSize = 0;
			public Int32 CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId) { return cachedSize; }
				Int32 size = 0;
				if (identifier525 != null) { size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetMessageSize(identifier525, sizeCacheId); }
				cachedSizeId = sizeCacheId; cachedSize = size;
				return size;
			}
		}
		
		/// <summary>
		/// Helper for call 103 that loads the current player's object with no input fields.
		/// </summary>
		public abstract class identifier526<T> {
			public identifier103 Channel;
			private Callback<T> onSuccess;
			
			public abstract T Convert(identifier524 output);
			
			public T Call() {
				return Convert(Channel.Call<identifier523, identifier524, PlayerIOError>(103, new identifier523 {
				}));
			}
			
			/// <summary>
			/// Never cleared, so each instance can start only one async call.
			/// </summary>
			bool inUse = false;
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
				if (!inUse) {
					inUse = true;
					this.onSuccess = onSuccess;
					Channel.Call<identifier523, identifier524, PlayerIOError>(103, new identifier523 {
					}, success, onError);
				}
				else { throw new Exception("Caller already in use"); }
			}
			
			void success(identifier524 output) {
				var returnvalue = Convert(output);
				if (onSuccess != null) { onSuccess(returnvalue); }
			}

		}
	}
}
