using System.Collections.Generic;

namespace PlayerIOClient.Internal {
public abstract partial class identifier103 {
public partial class identifier243 : global::PlayerIOClient.Internal.MPB.IMessage {

  /// <summary>
  /// Writes each field as a tag followed by its value. Zero numbers and null strings or lists are
  /// left out, so a reader cannot tell zero from absent and gets the type's default either way.
  /// </summary>
  public void Serialize(global::PlayerIOClient.Internal.MPB.ProtobufWriter writer, object sizeCacheId) {
    if (this.identifier244 != null) {
      // Strings go as length-delimited fields. For example, "abc" with tag 1 takes 1 tag byte, 1
      // length byte and 3 bytes, 5 in all, which must match what CalculateSize counts for it.
      writer.WriteTag(1, global::PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
      writer.WriteString(this.identifier244);
    }
    if (this.identifier245 != null) {
      writer.WriteTag(2, global::PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
      writer.WriteString(this.identifier245);
    }
    if (this.identifier246 != 0) {
      writer.WriteTag(3, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteInt32(this.identifier246);
    }
    if (this.identifier247 != 0) {
      writer.WriteTag(4, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteInt32(this.identifier247);
    }
    if (this.identifier248 != 0) {
      writer.WriteTag(5, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteInt32(this.identifier248);
    }
    if (this.identifier249 != 0) {
      writer.WriteTag(6, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteInt32(this.identifier249);
    }
    if (this.identifier250 != 0) {
      writer.WriteTag(7, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteInt32(this.identifier250);
    }
    if (this.identifier251 != 0) {
      writer.WriteTag(8, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteInt32(this.identifier251);
    }
    if (this.identifier252 != 0) {
      writer.WriteTag(9, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteInt32(this.identifier252);
    }
    // Each list element gets its own tag 11 record, and null elements are dropped. The element
    // count on the wire can therefore be smaller than Count, and CalculateSize skips the same
    // nulls so the sizes agree.
    if (this.identifier253 != null && this.identifier253.Count > 0) {
      foreach (global::PlayerIOClient.Internal.identifier103.identifier262 i in this.identifier253) {
        if (i != null) {
          writer.WriteTag(11, global::PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
          // The same sizeCacheId is passed down so that nested messages use the sizes worked out
          // for this pass. A length prefix that differs from the bytes written would corrupt the
          // rest of the stream.
          writer.WriteMessage(i, sizeCacheId);
        }
      }
    }
    if (this.identifier254 != null && this.identifier254.Count > 0) {
      foreach (global::PlayerIOClient.Internal.identifier103.identifier268 i in this.identifier254) {
        if (i != null) {
          writer.WriteTag(12, global::PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
          writer.WriteMessage(i, sizeCacheId);
        }
      }
    }
    // Fields 13 to 18 are unsigned while 3 to 9 are signed Int32. Changing a field's type here
    // also means changing the matching Read call and the size helper, or encoder and decoder will
    // disagree.
    if (this.identifier255 != 0) {
      writer.WriteTag(13, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.identifier255);
    }
    if (this.identifier256 != 0) {
      writer.WriteTag(14, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.identifier256);
    }
    if (this.identifier257 != 0) {
      writer.WriteTag(15, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.identifier257);
    }
    if (this.identifier258 != 0) {
      writer.WriteTag(16, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.identifier258);
    }
    if (this.identifier259 != 0) {
      writer.WriteTag(17, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.identifier259);
    }
    if (this.identifier260 != 0) {
      writer.WriteTag(18, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.identifier260);
    }
    // Field 19 needs a two-byte tag, because (19 << 3) | 0 = 152 does not fit in one varint byte.
    // Fields 1 to 15 fit in a single tag byte.
    if (this.identifier261 != 0) {
      writer.WriteTag(19, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteInt64(this.identifier261);
    }
  }
  
  /// <summary>
  /// Reads tagged fields until ReadHeader reports no more input. Fields may arrive in any order,
  /// and a later duplicate of a scalar field overwrites the earlier value.
  /// </summary>
  public void Deserialize(global::PlayerIOClient.Internal.MPB.ProtobufReader reader) {
    int fieldNumber;
    global::PlayerIOClient.Internal.MPB.WireType wireType;
    // A field whose wire type does not match what is declared here throws with that field's number
    // and name. This stops a value from being read with the wrong layout.
    while (reader.ReadHeader(out fieldNumber, out wireType)) {
      switch (fieldNumber) {
        case 1: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
            this.identifier244 = reader.ReadString();
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "ClusterAccessKey");
          }
          break;
        }
        case 2: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
            this.identifier245 = reader.ReadString();
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(2, "ServerId");
          }
          break;
        }
        case 3: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.Varint) {
            this.identifier246 = reader.ReadInt32();
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(3, "AppDomains");
          }
          break;
        }
        case 4: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.Varint) {
            this.identifier247 = reader.ReadInt32();
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(4, "ServerTypes");
          }
          break;
        }
        case 5: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.Varint) {
            this.identifier248 = reader.ReadInt32();
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(5, "MachineCPU");
          }
          break;
        }
        case 6: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.Varint) {
            this.identifier249 = reader.ReadInt32();
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(6, "ProcessCPU");
          }
          break;
        }
        case 7: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.Varint) {
            this.identifier250 = reader.ReadInt32();
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(7, "MemoryUsage");
          }
          break;
        }
        case 8: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.Varint) {
            this.identifier251 = reader.ReadInt32();
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(8, "AvaliableMemory");
          }
          break;
        }
        case 9: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.Varint) {
            this.identifier252 = reader.ReadInt32();
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(9, "FreeMemory");
          }
          break;
        }
        case 11: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
            // The list is created only when the first element arrives. After decoding, an absent
            // list is null rather than empty, so callers must check for null.
            if (this.identifier253 == null) {
              this.identifier253 = new global::System.Collections.Generic.List<global::PlayerIOClient.Internal.identifier103.identifier262>();
            }
            // Elements are appended to whatever the list already holds. Decoding into an object
            // that was used before adds to its old entries instead of replacing them.
            this.identifier253.Add(reader.ReadMessage(new global::PlayerIOClient.Internal.identifier103.identifier262()));
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(11, "RunningRooms");
          }
          break;
        }
        case 12: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
            if (this.identifier254 == null) {
              this.identifier254 = new global::System.Collections.Generic.List<global::PlayerIOClient.Internal.identifier103.identifier268>();
            }
            this.identifier254.Add(reader.ReadMessage(new global::PlayerIOClient.Internal.identifier103.identifier268()));
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(12, "UsedResources");
          }
          break;
        }
        case 13: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.Varint) {
            this.identifier255 = reader.ReadUInt32();
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(13, "APIRequests");
          }
          break;
        }
        case 14: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.Varint) {
            this.identifier256 = reader.ReadUInt32();
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(14, "APIRequestsError");
          }
          break;
        }
        case 15: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.Varint) {
            this.identifier257 = reader.ReadUInt32();
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(15, "APIRequestsFailed");
          }
          break;
        }
        case 16: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.Varint) {
            this.identifier258 = reader.ReadUInt32();
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(16, "APIRequestsExecuting");
          }
          break;
        }
        case 17: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.Varint) {
            this.identifier259 = reader.ReadUInt32();
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(17, "APIRequestsQueued");
          }
          break;
        }
        case 18: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.Varint) {
            this.identifier260 = reader.ReadUInt32();
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(18, "APIRequestsTime");
          }
          break;
        }
        case 19: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.Varint) {
            this.identifier261 = reader.ReadInt64();
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(19, "ServerUnixTimeUtc");
          }
          break;
        }
        // Unknown field numbers, including 10, are skipped rather than rejected. This lets newer
        // senders add fields without breaking this reader.
        default: {
          reader.Skip(fieldNumber, wireType);
          break;
        }
      }
    }
  }
  
  /// <summary>
  /// The cached size belongs to the token compared by reference. It is reused for the same token
  /// even if fields changed since it was computed, so each new encoding pass must bring a new token
  /// object.
  /// </summary>
  private object cachedSizeId = null;
  private int cachedSize = 0;
  /// <summary>
  /// Returns the encoded byte count, which must follow the same include and skip rules as Serialize
  /// field by field. Any branch added to one method has to be added to the other.
  /// </summary>
  public int CalculateSize(object sizeCacheId) { 
    // This is a reference comparison, so two different token objects never share a cache entry. A
    // null token matches the initial null cachedSizeId and returns 0 until a size is stored.
    if (this.cachedSizeId == sizeCacheId) {
      return this.cachedSize;
    } else {
      int size = 0;
      if (this.identifier244 != null) {
        size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(1) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(this.identifier244);
      }
      if (this.identifier245 != null) {
        size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(2) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(this.identifier245);
      }
      if (this.identifier246 != 0) {
        size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(3) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetInt32Size(this.identifier246);
      }
      if (this.identifier247 != 0) {
        size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(4) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetInt32Size(this.identifier247);
      }
      if (this.identifier248 != 0) {
        size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(5) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetInt32Size(this.identifier248);
      }
      if (this.identifier249 != 0) {
        size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(6) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetInt32Size(this.identifier249);
      }
      if (this.identifier250 != 0) {
        size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(7) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetInt32Size(this.identifier250);
      }
      if (this.identifier251 != 0) {
        size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(8) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetInt32Size(this.identifier251);
      }
      if (this.identifier252 != 0) {
        size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(9) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetInt32Size(this.identifier252);
      }
      if (this.identifier253 != null && this.identifier253.Count > 0) {
        foreach (global::PlayerIOClient.Internal.identifier103.identifier262 i in this.identifier253) {
          if (i != null) {
            // The nested size is computed with the same token as this pass, which fills the
            // child's cache before Serialize asks for it again.
            size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(11) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetMessageSize(i, sizeCacheId);
          }
        }
      }
      if (this.identifier254 != null && this.identifier254.Count > 0) {
        foreach (global::PlayerIOClient.Internal.identifier103.identifier268 i in this.identifier254) {
          if (i != null) {
            size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(12) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetMessageSize(i, sizeCacheId);
          }
        }
      }
      if (this.identifier255 != 0) {
        size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(13) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetUInt32Size(this.identifier255);
      }
      if (this.identifier256 != 0) {
        size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(14) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetUInt32Size(this.identifier256);
      }
      if (this.identifier257 != 0) {
        size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(15) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetUInt32Size(this.identifier257);
      }
      if (this.identifier258 != 0) {
        size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(16) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetUInt32Size(this.identifier258);
      }
      if (this.identifier259 != 0) {
        size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(17) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetUInt32Size(this.identifier259);
      }
      if (this.identifier260 != 0) {
        size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(18) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetUInt32Size(this.identifier260);
      }
      if (this.identifier261 != 0) {
        size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(19) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetInt64Size(this.identifier261);
      }
      // Token and size are stored together, only after the full sum is known, so the cache never
      // holds a partly computed size.
      this.cachedSizeId = sizeCacheId;
      this.cachedSize = size;
      return size;
    }
  }
}

/// <summary>
/// One running room in a report: its id, online count, room data records, online user ids and
/// player tokens, each repeated field written one element per tag.
/// </summary>
public class identifier262 : global::PlayerIOClient.Internal.MPB.IMessage {
  private string extendedRoomId = null;
  public string identifier263 {
    get {
      return this.extendedRoomId;
    }
    set {
      this.extendedRoomId = value;
    }
  }
  private int onlineCount = 0;
  public int identifier264 {
    get {
      return this.onlineCount;
    }
    set {
      this.onlineCount = value;
    }
  }
  private global::System.Collections.Generic.List<global::PlayerIOClient.Internal.identifier103.identifier119> roomData = null;
  public global::System.Collections.Generic.List<global::PlayerIOClient.Internal.identifier103.identifier119> identifier265 {
    get {
      return this.roomData;
    }
    set {
      this.roomData = value;
    }
  }
  private global::System.Collections.Generic.List<uint> onlineUserIds = null;
  public global::System.Collections.Generic.List<uint> identifier266 {
    get {
      return this.onlineUserIds;
    }
    set {
      this.onlineUserIds = value;
    }
  }
  private global::System.Collections.Generic.List<string> onlinePlayerTokens = null;
  public global::System.Collections.Generic.List<string> identifier267 {
    get {
      return this.onlinePlayerTokens;
    }
    set {
      this.onlinePlayerTokens = value;
    }
  }

  public void Serialize(global::PlayerIOClient.Internal.MPB.ProtobufWriter writer, object sizeCacheId) {
    if (this.identifier263 != null) {
      writer.WriteTag(1, global::PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
      writer.WriteString(this.identifier263);
    }
    if (this.identifier264 != 0) {
      writer.WriteTag(2, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteInt32(this.identifier264);
    }
    // Null room data entries are dropped on write, and the size pass skips them the same way.
    if (this.identifier265 != null && this.identifier265.Count > 0) {
      foreach (global::PlayerIOClient.Internal.identifier103.identifier119 i in this.identifier265) {
        if (i != null) {
          writer.WriteTag(3, global::PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
          writer.WriteMessage(i, sizeCacheId);
        }
      }
    }
    // These ids are unsigned value types and cannot be null, so every element is written. Each one
    // costs one tag byte plus its varint length; for example 300 encodes as 2 bytes, 3 in total.
    if (this.identifier266 != null && this.identifier266.Count > 0) {
      foreach (uint i in this.identifier266) {
        writer.WriteTag(4, global::PlayerIOClient.Internal.MPB.WireType.Varint);
        writer.WriteUInt32(i);
      }
    }
    // Null tokens are skipped, so an empty string is the only way to send a blank entry.
    if (this.identifier267 != null && this.identifier267.Count > 0) {
      foreach (string i in this.identifier267) {
        if (i != null) {
          writer.WriteTag(5, global::PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
          writer.WriteString(i);
        }
      }
    }
  }
  
  /// <summary>
  /// As in the report message, repeated fields are appended to existing lists and created only when
  /// first seen, and unknown fields are skipped.
  /// </summary>
  public void Deserialize(global::PlayerIOClient.Internal.MPB.ProtobufReader reader) {
    int fieldNumber;
    global::PlayerIOClient.Internal.MPB.WireType wireType;
    while (reader.ReadHeader(out fieldNumber, out wireType)) {
      switch (fieldNumber) {
        case 1: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
            this.identifier263 = reader.ReadString();
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "ExtendedRoomId");
          }
          break;
        }
        case 2: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.Varint) {
            this.identifier264 = reader.ReadInt32();
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(2, "OnlineCount");
          }
          break;
        }
        case 3: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
            if (this.identifier265 == null) {
              this.identifier265 = new global::System.Collections.Generic.List<global::PlayerIOClient.Internal.identifier103.identifier119>();
            }
            this.identifier265.Add(reader.ReadMessage(new global::PlayerIOClient.Internal.identifier103.identifier119()));
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(3, "RoomData");
          }
          break;
        }
        case 4: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.Varint) {
            // Ids arrive one per tag 4 record, matching how Serialize writes them. This reader
            // does not accept a single length-delimited block for this field, and such input
            // throws.
            if (this.identifier266 == null) {
              this.identifier266 = new global::System.Collections.Generic.List<uint>();
            }
            this.identifier266.Add(reader.ReadUInt32());
          } else {
            throw new global::PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(4, "OnlineUserIds");
          }
          break;
        }
        case 5: {
          if (wireType == global::PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
            if (this.identifier267 == null) {
              this.identifier267 = new global::System.Collections.Generic.List<string>();
            }
            this.identifier267.Add(reader.ReadString());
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
  /// Uses the same reference-identity cache as the report message, so a fresh token is needed after
  /// any change to this room's fields or lists.
  /// </summary>
  public int CalculateSize(object sizeCacheId) { 
    if (this.cachedSizeId == sizeCacheId) {
      return this.cachedSize;
    } else {
      int size = 0;
      if (this.identifier263 != null) {
        size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(1) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(this.identifier263);
      }
      if (this.identifier264 != 0) {
        size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(2) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetInt32Size(this.identifier264);
      }
      if (this.identifier265 != null && this.identifier265.Count > 0) {
        foreach (global::PlayerIOClient.Internal.identifier103.identifier119 i in this.identifier265) {
          if (i != null) {
            size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(3) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetMessageSize(i, sizeCacheId);
          }
        }
      }
      if (this.identifier266 != null && this.identifier266.Count > 0) {
        // The per-element sum matches Serialize writing one tag for each id, so the two methods
        // must change together.
        foreach (uint i in this.identifier266) {
          size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(4) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetUInt32Size(i);
        }
      }
      if (this.identifier267 != null && this.identifier267.Count > 0) {
        foreach (string i in this.identifier267) {
          if (i != null) {
            size += global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(5) + global::PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(i);
          }
        }
      }
      this.cachedSizeId = sizeCacheId;
      this.cachedSize = size;
      return size;
    }
  }
}

public partial class identifier268 : global::PlayerIOClient.Internal.MPB.IMessage {
  private uint fieldTag1 = 0;
  public uint identifier269 {
    get {
      return this.fieldTag1;
    }
    set {
      this.fieldTag1 = value;
    }
  }
  private long fieldTag2 = 0;
  public long identifier270 {
    get {
      return this.fieldTag2;
    }
    set {
      this.fieldTag2 = value;
    }
  }
  private uint fieldTag3 = 0;
  public uint identifier271 {
    get {
      return this.fieldTag3;
    }
    set {
      this.fieldTag3 = value;
    }
  }
  private uint fieldTag4 = 0;
  public uint identifier272 {
    get {
      return this.fieldTag4;
    }
    set {
      this.fieldTag4 = value;
    }
  }
  private uint fieldTag10 = 0;
  public uint identifier273 {
    get {
      return this.fieldTag10;
    }
    set {
      this.fieldTag10 = value;
    }
  }
  private uint fieldTag11 = 0;
  public uint identifier274 {
    get {
      return this.fieldTag11;
    }
    set {
      this.fieldTag11 = value;
    }
  }
  private uint fieldTag5 = 0;
  public uint identifier275 {
    get {
      return this.fieldTag5;
    }
    set {
      this.fieldTag5 = value;
    }
  }
  private uint fieldTag6 = 0;
  public uint identifier276 {
    get {
      return this.fieldTag6;
    }
    set {
      this.fieldTag6 = value;
    }
  }
  private uint fieldTag14 = 0;
  public uint identifier277 {
    get {
      return this.fieldTag14;
    }
    set {
      this.fieldTag14 = value;
    }
  }
  private uint fieldTag15 = 0;
  public uint identifier278 {
    get {
      return this.fieldTag15;
    }
    set {
      this.fieldTag15 = value;
    }
  }
  private uint fieldTag16 = 0;
  public uint identifier279 {
    get {
      return this.fieldTag16;
    }
    set {
      this.fieldTag16 = value;
    }
  }
  private uint fieldTag17 = 0;
  public uint identifier280 {
    get {
      return this.fieldTag17;
    }
    set {
      this.fieldTag17 = value;
    }
  }
  private uint fieldTag7 = 0;
  public uint identifier281 {
    get {
      return this.fieldTag7;
    }
    set {
      this.fieldTag7 = value;
    }
  }
  private uint fieldTag8 = 0;
  public uint identifier282 {
    get {
      return this.fieldTag8;
    }
    set {
      this.fieldTag8 = value;
    }
  }
  private uint fieldTag12 = 0;
  public uint identifier283 {
    get {
      return this.fieldTag12;
    }
    set {
      this.fieldTag12 = value;
    }
  }
  private uint fieldTag9 = 0;
  public uint identifier284 {
    get {
      return this.fieldTag9;
    }
    set {
      this.fieldTag9 = value;
    }
  }

  /// <summary>
  /// Fields are written in the order 1, 2, 3, 4, 10, 11, 5, 6, 14 to 17, 7, 8, 12, 9 rather than by
  /// number. Readers must not depend on tag order, and reordering these blocks changes the bytes
  /// but not the decoded values.
  /// </summary>
  public void Serialize(global::PlayerIOClient.Internal.MPB.ProtobufWriter writer, object sizeCacheId) {
    if (this.identifier269 != 0) {
      writer.WriteTag(1, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.identifier269);
    }
    // Field 2 is the only 64-bit field in this record. Changing it to a 32-bit writer would
    // truncate values beyond the Int32 range.
    if (this.identifier270 != 0) {
      writer.WriteTag(2, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteInt64(this.identifier270);
    }
    if (this.identifier271 != 0) {
      writer.WriteTag(3, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.identifier271);
    }
    if (this.identifier272 != 0) {
      writer.WriteTag(4, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.identifier272);
    }
    if (this.identifier273 != 0) {
      writer.WriteTag(10, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.identifier273);
    }
    if (this.identifier274 != 0) {
      writer.WriteTag(11, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.identifier274);
    }
    if (this.identifier275 != 0) {
      writer.WriteTag(5, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.identifier275);
    }
    if (this.identifier276 != 0) {
      writer.WriteTag(6, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.identifier276);
    }
    // Fields 14 to 17 each use a one-byte tag, since (17 << 3) = 136 still needs two bytes only
    // from field 16 on. Fields 16 and 17 therefore cost one more byte than 14 and 15.
    if (this.identifier277 != 0) {
      writer.WriteTag(14, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.identifier277);
    }
    if (this.identifier278 != 0) {
      writer.WriteTag(15, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.identifier278);
    }
    if (this.identifier279 != 0) {
      writer.WriteTag(16, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.identifier279);
    }
    if (this.identifier280 != 0) {
      writer.WriteTag(17, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.identifier280);
    }
    if (this.identifier281 != 0) {
      writer.WriteTag(7, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.identifier281);
    }
    if (this.identifier282 != 0) {
      writer.WriteTag(8, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.identifier282);
    }
    if (this.identifier283 != 0) {
      writer.WriteTag(12, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.identifier283);
    }
    if (this.identifier284 != 0) {
      writer.WriteTag(9, global::PlayerIOClient.Internal.MPB.WireType.Varint);
      writer.WriteUInt32(this.identifier284);
    }
  }
}

}
}
