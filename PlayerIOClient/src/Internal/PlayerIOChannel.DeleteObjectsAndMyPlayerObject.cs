/*
 * Builds the wire messages and call wrappers for two requests: deleting a list of object ids, and
 * loading the caller's own player object. Each message class writes its set fields as tagged
 * protobuf records, reads them back by tag while skipping tags it does not know, and stores its
 * encoded size per size-cache token. Each call class copies its public fields into a new args
 * message and sends it through Channel.Call under a fixed call number. For the load request, the
 * reply then goes through the abstract Convert before being returned or passed to the success
 * callback.
 */
using System;
using System.Collections.Generic;

using PlayerIOClient.Internal.MPB;

namespace PlayerIOClient.Internal {
	public abstract partial class PlayerIOChannel {
		public class DeleteObjectsArgs : IMessage {
			public List<ObjectId> ObjectIds { get; set; }
			public void Serialize(ProtobufWriter writer, object sizeCacheId) {
				// Null entries are skipped here and in CalculateSize alike, so the reported size
				// matches the bytes actually written; a null or empty list writes nothing at all.
				if (ObjectIds != null && ObjectIds.Count > 0) {
					foreach (ObjectId identifier in ObjectIds) {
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
				// Each field-1 record appends one ObjectId, and the list is created on first use,
				// so a message with no ids leaves ObjectIds null rather than empty. A field 1
				// arriving with any wire type other than length-delimited throws instead of being
				// skipped.
				while (reader.ReadHeader(out tag, out type)) switch (tag) {
						case 1: { if (type == WireType.LengthDelimited) {
								if (ObjectIds == null) { ObjectIds = new List<ObjectId>(); }
								ObjectIds.Add(reader.ReadMessage<ObjectId>(new ObjectId()));
							} else { throw new MessageStreamException.InvalidWireTypeException(1, "ObjectIds"); } break; }
						default: { reader.Skip(tag, type); break; }
					}
			}
			
			/// <summary>
			/// The size is stored against the token's reference identity: a later call with the
			/// same token returns the stored value even if ObjectIds changed since, so edits made
			/// after sizing need a new token.
			/// </summary>
			System.Object cachedSizeId = null; Int32 cachedSize = 0;
			public Int32 CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId) { return cachedSize; }
				Int32 size = 0;
				if (ObjectIds != null && ObjectIds.Count > 0) {
					foreach (ObjectId identifier in ObjectIds) {
						if (identifier != null) { size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetMessageSize(identifier, sizeCacheId); }
					}
				}
				cachedSizeId = sizeCacheId; cachedSize = size;
				return size;
			}
		}
		/// <summary>
		/// Carries no fields: it writes nothing, its size is always 0, and reading it skips every
		/// record it meets.
		/// </summary>
		public class DeleteObjectsOutput : IMessage {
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
		
		public class DeleteObjectsCall {
			public PlayerIOChannel Channel;
			private Callback onSuccess;
			public List<ObjectId> ObjectIds;
			
			/// <summary>
			/// Blocking form that ignores whatever Channel.Call returns; it neither reads nor sets
			/// inUse, so it can be called any number of times.
			/// </summary>
			public void Call() {
				Channel.Call<DeleteObjectsArgs, DeleteObjectsOutput, PlayerIOError>(91, new DeleteObjectsArgs {
					ObjectIds = ObjectIds,
				});
			}
			
			/// <summary>
			/// Set in CallAsync and never cleared, so each instance accepts a single CallAsync and
			/// any later attempt throws, even after the first has finished.
			/// </summary>
			bool inUse = false;
			public void CallAsync(Callback onSuccess, Callback<PlayerIOError> onError) {
				if (!inUse) {
					inUse = true;
					this.onSuccess = onSuccess;
					Channel.Call<DeleteObjectsArgs, DeleteObjectsOutput, PlayerIOError>(91, new DeleteObjectsArgs {
						ObjectIds = ObjectIds,
					}, success, onError);
				}
				else { throw new Exception("Caller already in use"); }
			}
			
			/// <summary>
			/// Adapts the typed reply to the parameterless success callback; the empty output is
			/// dropped, and a null onSuccess is allowed.
			/// </summary>
			void success(DeleteObjectsOutput output) {
				if (onSuccess != null) { onSuccess(); }
			}

		}
		public class LoadMyPlayerObjectArgs : IMessage {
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
		/// Response for call 103; when field 1 is absent, PlayerObject stays null, and Convert
		/// must handle that.
		/// </summary>
		public class LoadMyPlayerObjectOutput : IMessage {
			public ObjectItem PlayerObject { get; set; }
			public void Serialize(ProtobufWriter writer, object sizeCacheId) {
				if (PlayerObject != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteMessage(PlayerObject, sizeCacheId);
				}
			}
			public void Deserialize(ProtobufReader reader) {
				int tag;
				WireType type;
				while (reader.ReadHeader(out tag, out type)) switch (tag) {
						case 1: { if (type == WireType.LengthDelimited) {
								PlayerObject = reader.ReadMessage<ObjectItem>(new ObjectItem());
							} else { throw new MessageStreamException.InvalidWireTypeException(1, "PlayerObject"); } break; }
						default: { reader.Skip(tag, type); break; }
					}
			}
			
			System.Object cachedSizeId = null; Int32 cachedSize = 0;
			public Int32 CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId) { return cachedSize; }
				Int32 size = 0;
				if (PlayerObject != null) { size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetMessageSize(PlayerObject, sizeCacheId); }
				cachedSizeId = sizeCacheId; cachedSize = size;
				return size;
			}
		}
		
		/// <summary>
		/// Subclasses supply Convert, which turns the raw reply into T; Call returns that result
		/// directly, while CallAsync hands it to the callback.
		/// </summary>
		public abstract class LoadMyPlayerObjectCall<T> {
			public PlayerIOChannel Channel;
			private Callback<T> onSuccess;
			
			public abstract T Convert(LoadMyPlayerObjectOutput output);
			
			public T Call() {
				return Convert(Channel.Call<LoadMyPlayerObjectArgs, LoadMyPlayerObjectOutput, PlayerIOError>(103, new LoadMyPlayerObjectArgs {
				}));
			}
			
			bool inUse = false;
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
				if (!inUse) {
					inUse = true;
					this.onSuccess = onSuccess;
					Channel.Call<LoadMyPlayerObjectArgs, LoadMyPlayerObjectOutput, PlayerIOError>(103, new LoadMyPlayerObjectArgs {
					}, success, onError);
				}
				else { throw new Exception("Caller already in use"); }
			}
			
			/// <summary>
			/// Convert runs before the null check, so it executes even when no success callback was
			/// given.
			/// </summary>
			void success(LoadMyPlayerObjectOutput output) {
				var returnvalue = Convert(output);
				if (onSuccess != null) { onSuccess(returnvalue); }
			}

		}
	}
}
