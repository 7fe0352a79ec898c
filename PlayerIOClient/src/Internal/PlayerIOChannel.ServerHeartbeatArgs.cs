/*
 * Encodes and decodes a server heartbeat report in the protobuf wire format, as numbered fields
 * tagged with a wire type. ServerHeartbeatArgs and HeartbeatRunningRoom each have Serialize,
 * Deserialize and CalculateSize. HeartbeatUsedResources has its properties and a Serialize method.
 * Serialize writes each set field as a tag followed by its value, and leaves out null strings,
 * zero numbers, null or empty lists and null list entries. CalculateSize sums the same fields
 * under the same conditions and caches the total against the sizeCacheId object, so a size
 * computed once is reused for later calls with that id. Deserialize loops over field headers,
 * rejects a known field with the wrong wire type, skips unknown fields, and appends repeated
 * fields to lists it creates on first use.
 */
using System.Collections.Generic;

namespace PlayerIOClient.Internal {
public abstract partial class PlayerIOChannel {
public partial class ServerHeartbeatArgs : global::PlayerIOClient.Internal.MPB.IMessage {

  /// <summary>
  /// Writes fields 1 to 9, then 11 to 19, in ascending order; field 10 is never written. Every
  /// condition here has a twin in CalculateSize with the same field number and test. Any field
  /// added or changed must change in both places, or the size computed for this message will not
  /// match the bytes written.
  /// </summary>
  public void Serialize(global::PlayerIOClient.Internal.MPB.ProtobufWriter writer, object sizeCacheId) {
    // A null string means the field is absent and nothing is emitted. An empty string is not null,
    // so it is still written as tag 1 with a zero-length body.
    if (this.ClusterAccessKey != null) {
      writer.WriteTag(1, global::PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
      writer.WriteString(this.ClusterAccessKey);
    }
    // Same rule as ClusterAccessKey. On decode, a missing ServerId leaves the property at whatever
    // the receiving object already held.
    if (this.ServerId != null) {
      writer.WriteTag(2, global::PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
      writer.WriteString(this.ServerId);
    }
    // Zero counts as unset for every numeric field below, so a real reading of 0 and no reading
    // look the same on the wire. Example: MachineCPU = 5 writes the key (5<<3)|0 = 40 and then the
    // varint 5; MachineCPU = 0 writes nothing.
    if (this.AppDomains != 0) {
      writer.WriteTag(3, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteInt32(this.AppDomains);
    }
    if (this.ServerTypes != 0) {
      writer.WriteTag(4, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteInt32(this.ServerTypes);
    }
    if (this.MachineCPU != 0) {
      writer.WriteTag(5, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteInt32(this.MachineCPU);
    }
    if (this.ProcessCPU != 0) {
      writer.WriteTag(6, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteInt32(this.ProcessCPU);
    }
    if (this.MemoryUsage != 0) {
      writer.WriteTag(7, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteInt32(this.MemoryUsage);
    }
    if (this.AvaliableMemory != 0) {
      writer.WriteTag(8, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteInt32(this.AvaliableMemory);
    }
    if (this.FreeMemory != 0) {
      writer.WriteTag(9, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteInt32(this.FreeMemory);
    }
    // Repeated field: each room gets its own tag 11 and a length-delimited body. A null list and
    // an empty list both write nothing, so after a round trip the receiver's RunningRooms stays
    // null rather than becoming an empty list.
    if (this.RunningRooms != null && this.RunningRooms.Count > 0) {
      foreach (global::PlayerIOClient.Internal.PlayerIOChannel.HeartbeatRunningRoom i in this.RunningRooms) {
        // Null entries are dropped silently, so a list of three rooms with one null arrives as two
        // rooms.
        if (i != null) {
          writer.WriteTag(11, global::PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
          // The caller's sizeCacheId is handed down to the nested room, so its size is looked up
          // under the same id that this pass's CalculateSize used.
          writer.WriteMessage(i, sizeCacheId);
        }
      }
    }
    // Same pattern as RunningRooms under field 12, for HeartbeatUsedResources entries; null
    // entries are skipped.
    if (this.UsedResources != null && this.UsedResources.Count > 0) {
      foreach (global::PlayerIOClient.Internal.PlayerIOChannel.HeartbeatUsedResources i in this.UsedResources) {
        if (i != null) {
          writer.WriteTag(12, global::PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
          writer.WriteMessage(i, sizeCacheId);
        }
      }
    }
    // Fields 13 to 18 are unsigned 32-bit varints, unlike the signed int32 fields 3 to 9. The last
    // field, ServerUnixTimeUtc, is a signed 64-bit value.
    if (this.APIRequests != 0) {
      writer.WriteTag(13, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.APIRequests);
    }
    if (this.APIRequestsError != 0) {
      writer.WriteTag(14, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.APIRequestsError);
    }
    if (this.APIRequestsFailed != 0) {
      writer.WriteTag(15, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.APIRequestsFailed);
    }
    if (this.APIRequestsExecuting != 0) {
      writer.WriteTag(16, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.APIRequestsExecuting);
    }
    if (this.APIRequestsQueued != 0) {
      writer.WriteTag(17, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.APIRequestsQueued);
    }
    if (this.APIRequestsTime != 0) {
      writer.WriteTag(18, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.APIRequestsTime);
    }
    // Field 19 is above 15, so in the protobuf wire format its key (19<<3)|0 = 152 takes two
    // varint bytes instead of one.
    if (this.ServerUnixTimeUtc != 0) {
      writer.WriteTag(19, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteInt64(this.ServerUnixTimeUtc);
    }
  }
  
  /// <summary>
  /// Reads headers until ReadHeader reports that none are left. Fields may come in any order: a
  /// scalar seen twice keeps its last value, and a repeated field appends. Nothing is reset first,
  /// so fields missing from the input keep their current values. Decode into a fresh instance to
  /// get only what was sent.
  /// </summary>
  public void Deserialize(global::PlayerIOClient.Internal.MPB.ProtobufReader reader) {
    int fieldNumber;
    global::PlayerIOClient.Internal.MPB.WireType wireType;
    while (reader.ReadHeader(out fieldNumber, out wireType)) {
      switch (fieldNumber) {
        case 1: {
          // A known field with the wrong wire type stops the whole decode with
          // InvalidWireTypeException, which carries the field number and property name. Values
          // assigned before the throw stay assigned.
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
            this.ClusterAccessKey = reader.ReadString();
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "ClusterAccessKey");
          }
          break;
        }
        case 2: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
            this.ServerId = reader.ReadString();
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(2, "ServerId");
          }
          break;
        }
        case 3: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.Varint) {
            this.AppDomains = reader.ReadInt32();
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(3, "AppDomains");
          }
          break;
        }
        case 4: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.Varint) {
            this.ServerTypes = reader.ReadInt32();
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(4, "ServerTypes");
          }
          break;
        }
        case 5: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.Varint) {
            this.MachineCPU = reader.ReadInt32();
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(5, "MachineCPU");
          }
          break;
        }
        case 6: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.Varint) {
            this.ProcessCPU = reader.ReadInt32();
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(6, "ProcessCPU");
          }
          break;
        }
        case 7: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.Varint) {
            this.MemoryUsage = reader.ReadInt32();
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(7, "MemoryUsage");
          }
          break;
        }
        case 8: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.Varint) {
            this.AvaliableMemory = reader.ReadInt32();
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(8, "AvaliableMemory");
          }
          break;
        }
        case 9: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.Varint) {
            this.FreeMemory = reader.ReadInt32();
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(9, "FreeMemory");
          }
          break;
        }
        case 11: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
            // The list is created only when its first element arrives, so a heartbeat with no
            // rooms leaves RunningRooms null. If the list already exists, decoded rooms are added
            // to the end of it.
            if (this.RunningRooms == null) {
              this.RunningRooms = new global::System.Collections.Generic.List<global::PlayerIOClient.Internal.PlayerIOChannel.HeartbeatRunningRoom>();
            }
            // ReadMessage fills a new HeartbeatRunningRoom from the length-delimited body, and
            // that room's own Deserialize handles its inner fields.
            this.RunningRooms.Add(reader.ReadMessage(new global::PlayerIOClient.Internal.PlayerIOChannel.HeartbeatRunningRoom()));
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(11, "RunningRooms");
          }
          break;
        }
        case 12: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
            if (this.UsedResources == null) {
              this.UsedResources = new global::System.Collections.Generic.List<global::PlayerIOClient.Internal.PlayerIOChannel.HeartbeatUsedResources>();
            }
            // Same lazy creation and append as RunningRooms, with HeartbeatUsedResources as the
            // element type.
            this.UsedResources.Add(reader.ReadMessage(new global::PlayerIOClient.Internal.PlayerIOChannel.HeartbeatUsedResources()));
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(12, "UsedResources");
          }
          break;
        }
        case 13: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.Varint) {
            this.APIRequests = reader.ReadUInt32();
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(13, "APIRequests");
          }
          break;
        }
        case 14: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.Varint) {
            this.APIRequestsError = reader.ReadUInt32();
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(14, "APIRequestsError");
          }
          break;
        }
        case 15: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.Varint) {
            this.APIRequestsFailed = reader.ReadUInt32();
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(15, "APIRequestsFailed");
          }
          break;
        }
        case 16: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.Varint) {
            this.APIRequestsExecuting = reader.ReadUInt32();
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(16, "APIRequestsExecuting");
          }
          break;
        }
        case 17: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.Varint) {
            this.APIRequestsQueued = reader.ReadUInt32();
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(17, "APIRequestsQueued");
          }
          break;
        }
        case 18: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.Varint) {
            this.APIRequestsTime = reader.ReadUInt32();
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(18, "APIRequestsTime");
          }
          break;
        }
        case 19: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.Varint) {
            // Read as a signed 64-bit varint, the counterpart of WriteInt64 in Serialize.
            this.ServerUnixTimeUtc = reader.ReadInt64();
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(19, "ServerUnixTimeUtc");
          }
          break;
        }
        // Any other field number is skipped according to its wire type. That includes 10, which
        // has no case here, and fields this code does not know, so a sender that adds fields does
        // not break this reader.
        default: {
          reader.Skip(fieldNumber, wireType);
          break;
        }
      }
    }
  }
  
  /// <summary>
  /// Holds the object that identifies the sizing pass whose total is stored in cachedSize. It is
  /// compared by reference, not by value.
  /// </summary>
  private object cachedSizeId = null;
  private int cachedSize = 0;
  /// <summary>
  /// Returns the byte count of the fields that Serialize would write for this message. When this
  /// message is nested, the parent adds the outer tag itself with GetTagSize.
  /// </summary>
  public int CalculateSize(object sizeCacheId) { 
    // When the same id object comes back, the stored total is returned without looking at any
    // field. If a property changes after sizing, the next pass must use a new id object, or the
    // old total is returned.
    if (this.cachedSizeId == sizeCacheId) {
      return this.cachedSize;
    } else {
      // Worked example: with only MachineCPU = 5 set, the standard protobuf sizes give one byte
      // for the field-5 key plus one byte for the varint 5, so the total is 2.
      int size = 0;
      if (this.ClusterAccessKey != null) {
        size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(1) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(this.ClusterAccessKey);
      }
      if (this.ServerId != null) {
        size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(2) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(this.ServerId);
      }
      if (this.AppDomains != 0) {
        size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(3) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetInt32Size(this.AppDomains);
      }
      if (this.ServerTypes != 0) {
        size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(4) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetInt32Size(this.ServerTypes);
      }
      if (this.MachineCPU != 0) {
        size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(5) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetInt32Size(this.MachineCPU);
      }
      if (this.ProcessCPU != 0) {
        size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(6) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetInt32Size(this.ProcessCPU);
      }
      if (this.MemoryUsage != 0) {
        size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(7) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetInt32Size(this.MemoryUsage);
      }
      if (this.AvaliableMemory != 0) {
        size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(8) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetInt32Size(this.AvaliableMemory);
      }
      if (this.FreeMemory != 0) {
        size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(9) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetInt32Size(this.FreeMemory);
      }
      // Each nested room is sized with the same sizeCacheId, so it caches its own total under this
      // pass's id too. Null entries are skipped, as in Serialize.
      if (this.RunningRooms != null && this.RunningRooms.Count > 0) {
        foreach (global::PlayerIOClient.Internal.PlayerIOChannel.HeartbeatRunningRoom i in this.RunningRooms) {
          if (i != null) {
            size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(11) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetMessageSize(i, sizeCacheId);
          }
        }
      }
      if (this.UsedResources != null && this.UsedResources.Count > 0) {
        foreach (global::PlayerIOClient.Internal.PlayerIOChannel.HeartbeatUsedResources i in this.UsedResources) {
          if (i != null) {
            size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(12) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetMessageSize(i, sizeCacheId);
          }
        }
      }
      // Uses the unsigned size functions to match WriteUInt32 in Serialize, keeping the computed
      // length equal to the written bytes.
      if (this.APIRequests != 0) {
        size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(13) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetUInt32Size(this.APIRequests);
      }
      if (this.APIRequestsError != 0) {
        size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(14) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetUInt32Size(this.APIRequestsError);
      }
      if (this.APIRequestsFailed != 0) {
        size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(15) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetUInt32Size(this.APIRequestsFailed);
      }
      if (this.APIRequestsExecuting != 0) {
        size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(16) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetUInt32Size(this.APIRequestsExecuting);
      }
      if (this.APIRequestsQueued != 0) {
        size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(17) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetUInt32Size(this.APIRequestsQueued);
      }
      if (this.APIRequestsTime != 0) {
        size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(18) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetUInt32Size(this.APIRequestsTime);
      }
      if (this.ServerUnixTimeUtc != 0) {
        size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(19) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetInt64Size(this.ServerUnixTimeUtc);
      }
      // The cache is updated only after the full sum is done, so an exception partway through
      // leaves the previous cached pair in place.
      this.cachedSizeId = sizeCacheId;
      this.cachedSize = size;
      return size;
    }
  }
}

/// <summary>
/// One room entry in a heartbeat, written under field 11 of ServerHeartbeatArgs. Its rules match
/// the parent's: null strings and zero numbers are left out, repeated fields get one tag per
/// element, and lists are created on first decode.
/// </summary>
public class HeartbeatRunningRoom : global::PlayerIOClient.Internal.MPB.IMessage {
  private string extendedRoomId = null;
  public string ExtendedRoomId {
    get {
      return this.extendedRoomId;
    }
    set {
      this.extendedRoomId = value;
    }
  }
  private int onlineCount = 0;
  public int OnlineCount {
    get {
      return this.onlineCount;
    }
    set {
      this.onlineCount = value;
    }
  }
  /// <summary>
  /// Nested key/value messages, written under tag 3, one per non-null item.
  /// </summary>
  private global::System.Collections.Generic.List<global::PlayerIOClient.Internal.PlayerIOChannel.KeyValueItem> roomData = null;
  public global::System.Collections.Generic.List<global::PlayerIOClient.Internal.PlayerIOChannel.KeyValueItem> RoomData {
    get {
      return this.roomData;
    }
    set {
      this.roomData = value;
    }
  }
  /// <summary>
  /// Each id is written under its own tag 4 instead of as one packed block.
  /// </summary>
  private global::System.Collections.Generic.List<uint> onlineUserIds = null;
  public global::System.Collections.Generic.List<uint> OnlineUserIds {
    get {
      return this.onlineUserIds;
    }
    set {
      this.onlineUserIds = value;
    }
  }
  private global::System.Collections.Generic.List<string> onlinePlayerTokens = null;
  public global::System.Collections.Generic.List<string> OnlinePlayerTokens {
    get {
      return this.onlinePlayerTokens;
    }
    set {
      this.onlinePlayerTokens = value;
    }
  }

  public void Serialize(global::PlayerIOClient.Internal.MPB.ProtobufWriter writer, object sizeCacheId) {
    if (this.ExtendedRoomId != null) {
      writer.WriteTag(1, global::PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
      writer.WriteString(this.ExtendedRoomId);
    }
    // A count of zero is not written, so the reader cannot tell it from a room that sent no count.
    if (this.OnlineCount != 0) {
      writer.WriteTag(2, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteInt32(this.OnlineCount);
    }
    // An empty RoomData list writes nothing, like a null list; a receiver then sees RoomData as
    // null.
    if (this.RoomData != null && this.RoomData.Count > 0) {
      foreach (global::PlayerIOClient.Internal.PlayerIOChannel.KeyValueItem i in this.RoomData) {
        if (i != null) {
          writer.WriteTag(3, global::PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
          writer.WriteMessage(i, sizeCacheId);
        }
      }
    }
    // No null check is needed because the elements are uint values. Unlike the scalar fields, an
    // id of 0 is still written here, because the zero test applies only to whole fields and not to
    // list elements.
    if (this.OnlineUserIds != null && this.OnlineUserIds.Count > 0) {
      foreach (uint i in this.OnlineUserIds) {
        writer.WriteTag(4, global::PlayerIOClient.Internal.MPB.WireType.Varint);
        writer.WriteUInt32(i);
      }
    }
    // Only null tokens are dropped; empty strings are still written as zero-length values under
    // tag 5.
    if (this.OnlinePlayerTokens != null && this.OnlinePlayerTokens.Count > 0) {
      foreach (string i in this.OnlinePlayerTokens) {
        if (i != null) {
          writer.WriteTag(5, global::PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
          writer.WriteString(i);
        }
      }
    }
  }
  
  /// <summary>
  /// Works like the heartbeat's Deserialize: tags 1 and 2 overwrite, tags 3, 4 and 5 append to
  /// lists created on first use, and unknown tags are skipped.
  /// </summary>
  public void Deserialize(global::PlayerIOClient.Internal.MPB.ProtobufReader reader) {
    int fieldNumber;
    global::PlayerIOClient.Internal.MPB.WireType wireType;
    while (reader.ReadHeader(out fieldNumber, out wireType)) {
      switch (fieldNumber) {
        case 1: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
            this.ExtendedRoomId = reader.ReadString();
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "ExtendedRoomId");
          }
          break;
        }
        case 2: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.Varint) {
            this.OnlineCount = reader.ReadInt32();
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(2, "OnlineCount");
          }
          break;
        }
        case 3: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
            if (this.RoomData == null) {
              this.RoomData = new global::System.Collections.Generic.List<global::PlayerIOClient.Internal.PlayerIOChannel.KeyValueItem>();
            }
            // Each tag-3 occurrence adds one KeyValueItem, decoded by ReadMessage from its
            // length-delimited body.
            this.RoomData.Add(reader.ReadMessage(new global::PlayerIOClient.Internal.PlayerIOChannel.KeyValueItem()));
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(3, "RoomData");
          }
          break;
        }
        case 4: {
          // Only the varint wire type is accepted for field 4. A packed encoding, with all ids in
          // one length-delimited block, is rejected with InvalidWireTypeException instead of being
          // decoded.
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.Varint) {
            if (this.OnlineUserIds == null) {
              this.OnlineUserIds = new global::System.Collections.Generic.List<uint>();
            }
            this.OnlineUserIds.Add(reader.ReadUInt32());
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(4, "OnlineUserIds");
          }
          break;
        }
        case 5: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
            if (this.OnlinePlayerTokens == null) {
              this.OnlinePlayerTokens = new global::System.Collections.Generic.List<string>();
            }
            // ReadString returns the decoded string, which is appended in arrival order, so the
            // token order matches the sender's list.
            this.OnlinePlayerTokens.Add(reader.ReadString());
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(5, "OnlinePlayerTokens");
          }
          break;
        }
        default: {
          reader.Skip(fieldNumber, wireType);
          break;
        }
      }
    }
  }
  
  private object cachedSizeId = null;
  private int cachedSize = 0;
  /// <summary>
  /// Uses the same reference-compared cache as the heartbeat's CalculateSize, and must change
  /// together with Serialize above.
  /// </summary>
  public int CalculateSize(object sizeCacheId) { 
    if (this.cachedSizeId == sizeCacheId) {
      return this.cachedSize;
    } else {
      int size = 0;
      // The string size is added to the one-byte key size for field 1, following Serialize's null
      // test.
      if (this.ExtendedRoomId != null) {
        size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(1) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(this.ExtendedRoomId);
      }
      if (this.OnlineCount != 0) {
        size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(2) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetInt32Size(this.OnlineCount);
      }
      if (this.RoomData != null && this.RoomData.Count > 0) {
        foreach (global::PlayerIOClient.Internal.PlayerIOChannel.KeyValueItem i in this.RoomData) {
          if (i != null) {
            size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(3) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetMessageSize(i, sizeCacheId);
          }
        }
      }
      // Each id adds its own key plus its varint size. With the standard protobuf sizes, ids 1 and
      // 300 cost (1+1) + (1+2) = 5 bytes.
      if (this.OnlineUserIds != null && this.OnlineUserIds.Count > 0) {
        foreach (uint i in this.OnlineUserIds) {
          size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(4) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetUInt32Size(i);
        }
      }
      if (this.OnlinePlayerTokens != null && this.OnlinePlayerTokens.Count > 0) {
        foreach (string i in this.OnlinePlayerTokens) {
          if (i != null) {
            size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(5) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(i);
          }
        }
      }
      // The total is stored with its id so that a later call with the same id, for example from
      // the parent's pass, returns it directly.
      this.cachedSizeId = sizeCacheId;
      this.cachedSize = size;
      return size;
    }
  }
}

public partial class HeartbeatUsedResources : global::PlayerIOClient.Internal.MPB.IMessage {
  /// <summary>
  /// Each property has a backing field named by its tag number. The properties are not declared in
  /// tag order: ServerToClientMessagesSent (tag 10) comes right after tag 4.
  /// </summary>
  private uint fieldTag1 = 0;
  public uint GameId {
    get {
      return this.fieldTag1;
    }
    set {
      this.fieldTag1 = value;
    }
  }
  /// <summary>
  /// CodeTicks is the only 64-bit field and is written as a signed int64 varint; every other field
  /// in this message is an unsigned 32-bit varint.
  /// </summary>
  private long fieldTag2 = 0;
  public long CodeTicks {
    get {
      return this.fieldTag2;
    }
    set {
      this.fieldTag2 = value;
    }
  }
  private uint fieldTag3 = 0;
  public uint ServerToClientBytesSent {
    get {
      return this.fieldTag3;
    }
    set {
      this.fieldTag3 = value;
    }
  }
  private uint fieldTag4 = 0;
  public uint ServerToClientBytesReceived {
    get {
      return this.fieldTag4;
    }
    set {
      this.fieldTag4 = value;
    }
  }
  private uint fieldTag10 = 0;
  public uint ServerToClientMessagesSent {
    get {
      return this.fieldTag10;
    }
    set {
      this.fieldTag10 = value;
    }
  }
  private uint fieldTag11 = 0;
  public uint ServerToClientMessagesReceived {
    get {
      return this.fieldTag11;
    }
    set {
      this.fieldTag11 = value;
    }
  }
  private uint fieldTag5 = 0;
  public uint ServerToWebserviceBytesSent {
    get {
      return this.fieldTag5;
    }
    set {
      this.fieldTag5 = value;
    }
  }
  private uint fieldTag6 = 0;
  public uint ServerToWebserviceBytesReceived {
    get {
      return this.fieldTag6;
    }
    set {
      this.fieldTag6 = value;
    }
  }
  private uint fieldTag14 = 0;
  public uint ServerToWebserviceRequests {
    get {
      return this.fieldTag14;
    }
    set {
      this.fieldTag14 = value;
    }
  }
  private uint fieldTag15 = 0;
  public uint ServerToWebserviceRequestsError {
    get {
      return this.fieldTag15;
    }
    set {
      this.fieldTag15 = value;
    }
  }
  private uint fieldTag16 = 0;
  public uint ServerToWebserviceRequestsFailed {
    get {
      return this.fieldTag16;
    }
    set {
      this.fieldTag16 = value;
    }
  }
  private uint fieldTag17 = 0;
  public uint ServerToWebserviceRequestsTime {
    get {
      return this.fieldTag17;
    }
    set {
      this.fieldTag17 = value;
    }
  }
  private uint fieldTag7 = 0;
  public uint ServerToExternalSiteBytesSent {
    get {
      return this.fieldTag7;
    }
    set {
      this.fieldTag7 = value;
    }
  }
  private uint fieldTag8 = 0;
  public uint ServerToExternalSiteBytesReceived {
    get {
      return this.fieldTag8;
    }
    set {
      this.fieldTag8 = value;
    }
  }
  private uint fieldTag12 = 0;
  public uint ServerToExternalSiteRequests {
    get {
      return this.fieldTag12;
    }
    set {
      this.fieldTag12 = value;
    }
  }
  private uint fieldTag9 = 0;
  public uint ServerCPUAborts {
    get {
      return this.fieldTag9;
    }
    set {
      this.fieldTag9 = value;
    }
  }

  /// <summary>
  /// Writes fields in property order, so the tags go out as 1, 2, 3, 4, 10, 11, 5, 6, 14, 15, 16,
  /// 17, 7, 8, 12, 9. Protobuf readers accept fields in any order, so decoding is not affected, but
  /// the byte sequence differs from a tag-sorted encoding. Every field is left out when it is zero.
  /// </summary>
  public void Serialize(global::PlayerIOClient.Internal.MPB.ProtobufWriter writer, object sizeCacheId) {
    if (this.GameId != 0) {
      writer.WriteTag(1, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.GameId);
    }
    if (this.CodeTicks != 0) {
      writer.WriteTag(2, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteInt64(this.CodeTicks);
    }
    if (this.ServerToClientBytesSent != 0) {
      writer.WriteTag(3, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.ServerToClientBytesSent);
    }
    if (this.ServerToClientBytesReceived != 0) {
      writer.WriteTag(4, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.ServerToClientBytesReceived);
    }
    // Tags 10 and 11 follow tag 4 here because the write order follows the property declarations,
    // not the field numbers.
    if (this.ServerToClientMessagesSent != 0) {
      writer.WriteTag(10, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.ServerToClientMessagesSent);
    }
    if (this.ServerToClientMessagesReceived != 0) {
      writer.WriteTag(11, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.ServerToClientMessagesReceived);
    }
    if (this.ServerToWebserviceBytesSent != 0) {
      writer.WriteTag(5, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.ServerToWebserviceBytesSent);
    }
    if (this.ServerToWebserviceBytesReceived != 0) {
      writer.WriteTag(6, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.ServerToWebserviceBytesReceived);
    }
    if (this.ServerToWebserviceRequests != 0) {
      writer.WriteTag(14, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.ServerToWebserviceRequests);
    }
    if (this.ServerToWebserviceRequestsError != 0) {
      writer.WriteTag(15, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.ServerToWebserviceRequestsError);
    }
    // Tags 16 and 17 are above 15, so each key takes two varint bytes; for example (16<<3)|0 =
    // 128.
    if (this.ServerToWebserviceRequestsFailed != 0) {
      writer.WriteTag(16, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.ServerToWebserviceRequestsFailed);
    }
    if (this.ServerToWebserviceRequestsTime != 0) {
      writer.WriteTag(17, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.ServerToWebserviceRequestsTime);
    }
    if (this.ServerToExternalSiteBytesSent != 0) {
      writer.WriteTag(7, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.ServerToExternalSiteBytesSent);
    }
    if (this.ServerToExternalSiteBytesReceived != 0) {
      writer.WriteTag(8, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.ServerToExternalSiteBytesReceived);
    }
    if (this.ServerToExternalSiteRequests != 0) {
      writer.WriteTag(12, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.ServerToExternalSiteRequests);
    }
    // Tag 9 is written last even though its number falls between 8 and 10; its position has no
    // effect on how it is read.
    if (this.ServerCPUAborts != 0) {
      writer.WriteTag(9, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.ServerCPUAborts);
    }
  }
}

}
}
