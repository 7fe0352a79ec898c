using System;
using System.Collections.Generic;

using PlayerIOClient.Internal.MPB;

namespace PlayerIOClient.Internal {
	public abstract partial class identifier103 {
		/// <summary>
		/// Request for call 94: table, index name, index values and a limit.
		/// </summary>
		public class identifier527 : IMessage {
			public string identifier528 { get; set; }
			public string identifier529 { get; set; }
			public List<identifier336> identifier530 { get; set; }
			public Int32 identifier531 { get; set; }
			public void Serialize(ProtobufWriter writer, object sizeCacheId) {
				if (identifier528 != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(identifier528);
				}
				if (identifier529 != null) {
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(identifier529);
				}
				if (identifier530 != null && identifier530.Count > 0) {
					foreach (identifier336 identifier in identifier530) {
						if (identifier != null) {
							writer.WriteTag(3, WireType.LengthDelimited);
							writer.WriteMessage(identifier, sizeCacheId);
						}
					}
				}
				// A limit of 0 is not sent, so it cannot be told apart from an unset limit; a
				// negative limit is sent as a varint.
				if (identifier531 != 0) {
					writer.WriteTag(4, WireType.Varint);
					writer.WriteInt32(identifier531);
				}
			}
			public void Deserialize(ProtobufReader reader) {
				int tag;
				WireType type;
				while (reader.ReadHeader(out tag, out type)) switch (tag) {
					case 1: { if (type == WireType.LengthDelimited) { identifier528 = reader.ReadString(); } else { throw new MessageStreamException.InvalidWireTypeException(1, "Table"); } break; }
					case 2: { if (type == WireType.LengthDelimited) { identifier529 = reader.ReadString(); } else { throw new MessageStreamException.InvalidWireTypeException(2, "Index"); } break; }
					// Index values keep their wire order, which matters when they are matched to
					// index properties.
					case 3: { if (type == WireType.LengthDelimited) {
							if (identifier530 == null) { identifier530 = new List<identifier336>(); }
							identifier530.Add(reader.ReadMessage<identifier336>(new identifier336()));
						} else { throw new MessageStreamException.InvalidWireTypeException(3, "IndexValue"); } break; }
					// Reads a varint of Int32; a later occurrence overwrites an earlier one.
					case 4: { if (type == WireType.Varint) { identifier531 = reader.ReadInt32(); } else { throw new MessageStreamException.InvalidWireTypeException(4, "Limit"); } break; }
					default: { reader.Skip(tag, type); break; } }
			}
			
			System.Object cachedSizeId = null; Int32 cachedSize = 0;
			public Int32 CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId) { return cachedSize; }
				Int32 size = 0;
				if (identifier528 != null) { size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetStringSize(identifier528); }
				if (identifier529 != null) { size += BytesSizeExtensions.GetTagSize(2) + BytesSizeExtensions.GetStringSize(identifier529); }
				if (identifier530 != null && identifier530.Count > 0) {
					foreach (identifier336 identifier in identifier530) {
						if (identifier != null) { size += BytesSizeExtensions.GetTagSize(3) + BytesSizeExtensions.GetMessageSize(identifier, sizeCacheId); }
					}
				}
				// Must use the same non-zero test as Serialize, so that the sizes agree.
				if (identifier531 != 0) { size += BytesSizeExtensions.GetTagSize(4) + BytesSizeExtensions.GetInt32Size(identifier531); }
				cachedSizeId = sizeCacheId; cachedSize = size;
				return size;
			}
		}
		/// <summary>
		/// Response for call 94: returned objects come as repeated tag 1 entries.
		/// </summary>
		public class identifier532 : IMessage {
			public List<identifier491> identifier533 { get; set; }
			public void Serialize(ProtobufWriter writer, object sizeCacheId) {
				if (identifier533 != null && identifier533.Count > 0) {
					foreach (identifier491 identifier in identifier533) {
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
						case 1: { if (type == WireType.LengthDelimited) {
								// Created lazily, so an empty result leaves the list null instead
								// of empty.
								if (identifier533 == null) { identifier533 = new List<identifier491>(); }
								identifier533.Add(reader.ReadMessage<identifier491>(new identifier491()));
							} else { throw new MessageStreamException.InvalidWireTypeException(1, "Objects"); } break; }
						default: { reader.Skip(tag, type); break; }
					}
			}
			
			System.Object cachedSizeId = null; Int32 cachedSize = 0;
			public Int32 CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId) { return cachedSize; }
				Int32 size = 0;
				if (identifier533 != null && identifier533.Count > 0) {
					foreach (identifier491 identifier in identifier533) {
						if (identifier != null) { size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetMessageSize(identifier, sizeCacheId); }
					}
				}
				cachedSizeId = sizeCacheId; cachedSize = size;
				return size;
			}
			
		}
		
		/// <summary>
		/// Helper for call 94; the public fields are copied into a new request on each call.
		/// </summary>
		public abstract class identifier534<T> {
			public identifier103 Channel;
			private Callback<T> onSuccess;
			public string Table;
			public string Index;
			public List<identifier336> IndexValue;
			public Int32 Limit;
			
			public abstract T Convert(identifier532 output);
			
			public T Call() {
				return Convert(Channel.Call<identifier527, identifier532, PlayerIOError>(94, new identifier527 {
					identifier528 = Table,
					identifier529 = Index,
					identifier530 = IndexValue,
					identifier531 = Limit,
				}));
			}
			
			/// <summary>
			/// Never reset, so each instance is single-use for async calls.
			/// </summary>
			bool inUse = false;
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
				if (!inUse) {
					inUse = true;
					this.onSuccess = onSuccess;
					Channel.Call<identifier527, identifier532, PlayerIOError>(94, new identifier527 {
						identifier528 = Table,
						identifier529 = Index,
						identifier530 = IndexValue,
						identifier531 = Limit,
					}, success, onError);
				}
				else { throw new Exception("Caller already in use"); }
			}
			
			void success(identifier532 output) {
				var returnvalue = Convert(output);
				if (onSuccess != null) { onSuccess(returnvalue); }
			}

		}
		
		public partial class identifier535 : IMessage {
			public string identifier536 { get; set; }
			public string identifier537 { get; set; }
			public List<identifier336> identifier538 { get; set; }
			public List<identifier336> identifier539 { get; set; }
			public Int32 identifier540 { get; set; }
			public void Serialize(ProtobufWriter writer, object sizeCacheId) {
				if (identifier536 != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(identifier536);
				}
				if (identifier537 != null) {
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(identifier537);
				}
				// One variable is shared by both loops; it only holds the current element.
				identifier336 identifier;
				if (identifier538 != null && identifier538.Count > 0) {
					foreach (identifier336 element in identifier538) {
						identifier = element;
						if (identifier != null) {
							writer.WriteTag(3, WireType.LengthDelimited);
							writer.WriteMessage(identifier, sizeCacheId);
						}
					}
				}
				if (identifier539 != null && identifier539.Count > 0) {
					foreach (identifier336 element in identifier539) {
						identifier = element;
						if (identifier != null) {
							writer.WriteTag(4, WireType.LengthDelimited);
							writer.WriteMessage(identifier, sizeCacheId);
						}
					}
				}
				// Zero is left out, as in the other requests.
				if (identifier540 != 0) {
					writer.WriteTag(5, WireType.Varint);
					writer.WriteInt32(identifier540);
				}
			}
		}
	}
}
