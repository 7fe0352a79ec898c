using System;
using System.Collections.Generic;
using PlayerIOClient.Internal.MPB;

namespace PlayerIOClient.Internal {
  public abstract partial class identifier103 {
    #region Nested type: identifier535

    public partial class identifier535 : IMessage {
      /// <summary>
      /// The size cache is keyed by reference identity of the caller's token, so any mutation of
      /// fields after a CalculateSize call with the same token returns a stale size; pass a fresh
      /// token per serialization pass.
      /// </summary>
      private object                              cachedSizeId = null;
      private int                                 cachedSize   = 0;

      #region IMessage Members

      /// <summary>
      /// Decodes fields 1 to 5, where 1 and 2 are strings, 3 and 4 are repeated messages and 5 is a
      /// varint. Unknown field numbers are skipped so newer senders stay readable, but a known
      /// number with the wrong wire type throws.
      /// </summary>
      public void Deserialize(ProtobufReader reader) {
        int           fieldNumber;
        WireType wireType;
        while (reader.ReadHeader(out fieldNumber, out wireType))
          switch (fieldNumber) {
            case 1:
              if (wireType != WireType.LengthDelimited)
                throw new MessageStreamException.InvalidWireTypeException(1, "Table");
              identifier536 = reader.ReadString();
              break;
            case 2:
              if (wireType != WireType.LengthDelimited)
                throw new MessageStreamException.InvalidWireTypeException(2, "Index");
              identifier537 = reader.ReadString();
              break;
            case 3:
              if (wireType != WireType.LengthDelimited)
                throw new MessageStreamException.InvalidWireTypeException(3, "StartIndexValue");
              // Repeated fields append across occurrences; the list is created lazily, so it stays
              // null when the field never appears.
              if (identifier538 == null)
                identifier538 = new List<identifier336>();
              identifier538.Add(reader.ReadMessage(new identifier336()));
              break;
            case 4:
              if (wireType != WireType.LengthDelimited)
                throw new MessageStreamException.InvalidWireTypeException(4, "StopIndexValue");
              if (identifier539 == null)
                identifier539 = new List<identifier336>();
              identifier539.Add(reader.ReadMessage(new identifier336()));
              break;
            case 5:
              if (wireType != WireType.Varint)
                throw new MessageStreamException.InvalidWireTypeException(5, "Limit");
              identifier540 = reader.ReadInt32();
              break;
            default:
              reader.Skip(fieldNumber, wireType);
              break;
          }
      }

      /// <summary>
      /// Each present field costs its tag size plus its payload size. For example, a string field
      /// with tag 1 holding "abc" typically costs 1 tag byte, 1 length byte and 3 data bytes, 5 in
      /// all.
      /// </summary>
      public int CalculateSize(object sizeCacheId) {
        if (cachedSizeId == sizeCacheId)
          return cachedSize;
        var size = 0;

        if (identifier536 != null)
          size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetStringSize(identifier536);
        if (identifier537 != null)
          size += BytesSizeExtensions.GetTagSize(2) + BytesSizeExtensions.GetStringSize(identifier537);
        // Null entries in the list are skipped here, so Serialize must skip them too, or the
        // written byte count will not match this size.
        if (identifier538 != null && identifier538.Count > 0)
          foreach (var item in identifier538) {
            var message = item;
            if (message != null)
              size += BytesSizeExtensions.GetTagSize(3) + BytesSizeExtensions.GetMessageSize(message, sizeCacheId);
          }
        if (identifier539 != null && identifier539.Count > 0)
          foreach (var item in identifier539) {
            var message = item;
            if (message != null)
              size += BytesSizeExtensions.GetTagSize(4) + BytesSizeExtensions.GetMessageSize(message, sizeCacheId);
          }
        // A zero limit is treated as absent and contributes no bytes, so zero and "not set" cannot
        // be told apart on the wire.
        if (identifier540 != 0)
          size += BytesSizeExtensions.GetTagSize(5) + BytesSizeExtensions.GetInt32Size(identifier540);
        cachedSizeId = sizeCacheId;
        cachedSize = size;
        return size;
      }

      #endregion
    }

    #endregion

    #region Nested type: identifier541

    /// <summary>
    /// This is the response that carries a list of objects under field 1. An empty list and a null
    /// list both serialize to zero bytes.
    /// </summary>
    public class identifier541 : IMessage {
      private object                                        cachedSizeId  = null;
      private int                                           cachedSize    = 0;
      private List<identifier491> objects;

      public List<identifier491> identifier542 {
        get => objects;
        set => objects = value;
      }

      #region IMessage Members

      public void Serialize(ProtobufWriter writer, object sizeCacheId) {
        if (identifier542 != null && identifier542.Count > 0)
          foreach (var item in identifier542)
            if (item != null) {
              writer.WriteTag(1, WireType.LengthDelimited);
              writer.WriteMessage(item, sizeCacheId);
            }
      }

      /// <summary>
      /// Each field 1 occurrence appends one decoded object, preserving wire order.
      /// </summary>
      public void Deserialize(ProtobufReader reader) {
        int           fieldNumber;
        WireType wireType;
        while (reader.ReadHeader(out fieldNumber, out wireType))
          switch (fieldNumber) {
            case 1:
              if (wireType != WireType.LengthDelimited)
                throw new MessageStreamException.InvalidWireTypeException(1, "Objects");
              if (identifier542 == null)
                identifier542 = new List<identifier491>();
              identifier542.Add(reader.ReadMessage(new identifier491()));
              break;
            default:
              reader.Skip(fieldNumber, wireType);
              break;
          }
      }

      public int CalculateSize(object sizeCacheId) {
        if (cachedSizeId == sizeCacheId)
          return cachedSize;
        var size = 0;

        if (identifier542 != null && identifier542.Count > 0)
          foreach (var item in identifier542)
            if (item != null)
              size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetMessageSize(item, sizeCacheId);
        cachedSizeId = sizeCacheId;
        cachedSize = size;
        return size;
      }

      #endregion
    }

    #endregion

    #region Nested type: identifier543

    /// <summary>
    /// This caller wraps method 97. Call blocks and returns the converted result, while CallAsync
    /// routes the result through Convert before invoking the success callback.
    /// </summary>
    public abstract class identifier543<T> {
      private bool                              inUse = false;
      public  identifier103                     Channel;
      private Callback<T>                       onSuccess;
      public  string                            Table;
      public  string                            Index;
      public  List<identifier336> StartIndexValue;
      public  List<identifier336> StopIndexValue;
      public  int                               Limit;

      public abstract T Convert(identifier541 output);

      /// <summary>
      /// Call does not check or set inUse, so it can run alongside a pending CallAsync on the same
      /// instance.
      /// </summary>
      public T Call() {
        return Convert(Channel.Call<identifier535, identifier541, PlayerIOError>(97, new identifier535() {identifier536 = Table, identifier537 = Index, identifier538 = StartIndexValue, identifier539 = StopIndexValue, identifier540 = Limit}));
      }

      /// <summary>
      /// A single instance accepts only one async call for its lifetime: inUse is set and never
      /// cleared, so a second CallAsync throws even after the first one completes.
      /// </summary>
      public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
        if (!inUse) {
          inUse = true;
          this.onSuccess = onSuccess;
          // The request is built from the public fields at this moment, and the lists are passed
          // by reference rather than copied.
          Channel.Call(97, new identifier535() {
                                         identifier536 = Table, identifier537 = Index, identifier538 = StartIndexValue,
                                         identifier539 = StopIndexValue, identifier540 = Limit
                                     }, new Callback<identifier541>(success), onError);
          return;
        }
        throw new Exception("Caller already in use");
      }

      /// <summary>
      /// Convert runs before the callback, so an exception in Convert prevents onSuccess from being
      /// called. A null onSuccess still runs Convert.
      /// </summary>
      private void success(identifier541 output) {
        var result = Convert(output);

        if (onSuccess != null)
          onSuccess(result);
      }
    }

    #endregion

    #region Nested type: identifier544

    /// <summary>
    /// This is the request for method 100, with the same table, index and range fields as the load
    /// request but without a limit.
    /// </summary>
    public class identifier544 : IMessage {
      private object cachedSizeId = null;
      private int    cachedSize   = 0;
      private string table;
      private string index;
      private List<identifier336> startIndexValue;
      private List<identifier336> stopIndexValue;

      public string identifier545 {
        get => table;
        set => table = value;
      }

      public string identifier546 {
        get => index;
        set => index = value;
      }

      public List<identifier336> identifier547 {
        get => startIndexValue;
        set => startIndexValue = value;
      }

      public List<identifier336> identifier548 {
        get => stopIndexValue;
        set => stopIndexValue = value;
      }

      #region IMessage Members

      /// <summary>
      /// Fields are written in ascending tag order. The null checks and null-item skips here must
      /// stay in step with CalculateSize, or the length prefixes will be wrong.
      /// </summary>
      public void Serialize(ProtobufWriter writer, object sizeCacheId) {
        if (identifier545 != null) {
          writer.WriteTag(1, WireType.LengthDelimited);
          writer.WriteString(identifier545);
        }
        if (identifier546 != null) {
          writer.WriteTag(2, WireType.LengthDelimited);
          writer.WriteString(identifier546);
        }
        if (identifier547 != null && identifier547.Count > 0)
          foreach (var item in identifier547) {
            var message = item;
            if (message != null) {
              writer.WriteTag(3, WireType.LengthDelimited);
              writer.WriteMessage(message, sizeCacheId);
            }
          }
        if (identifier548 != null && identifier548.Count > 0)
          foreach (var item in identifier548) {
            var message = item;
            if (message != null) {
              writer.WriteTag(4, WireType.LengthDelimited);
              writer.WriteMessage(message, sizeCacheId);
            }
          }
      }

      /// <summary>
      /// Unknown fields are skipped, while a known field with the wrong wire type throws.
      /// </summary>
      public void Deserialize(ProtobufReader reader) {
        int           fieldNumber;
        WireType wireType;
        while (reader.ReadHeader(out fieldNumber, out wireType))
          switch (fieldNumber) {
            case 1:
              if (wireType != WireType.LengthDelimited)
                throw new MessageStreamException.InvalidWireTypeException(1, "Table");
              identifier545 = reader.ReadString();
              break;
            case 2:
              if (wireType != WireType.LengthDelimited)
                throw new MessageStreamException.InvalidWireTypeException(2, "Index");
              identifier546 = reader.ReadString();
              break;
            case 3:
              if (wireType != WireType.LengthDelimited)
                throw new MessageStreamException.InvalidWireTypeException(3, "StartIndexValue");
              if (identifier547 == null)
                identifier547 = new List<identifier336>();
              identifier547.Add(reader.ReadMessage(new identifier336()));
              break;
            case 4:
              if (wireType != WireType.LengthDelimited)
                throw new MessageStreamException.InvalidWireTypeException(4, "StopIndexValue");
              if (identifier548 == null)
                identifier548 = new List<identifier336>();
              identifier548.Add(reader.ReadMessage(new identifier336()));
              break;
            default:
              reader.Skip(fieldNumber, wireType);
              break;
          }
      }

      /// <summary>
      /// This is cached per sizeCacheId reference, just like the other messages.
      /// </summary>
      public int CalculateSize(object sizeCacheId) {
        if (cachedSizeId == sizeCacheId)
          return cachedSize;
        var size = 0;

        if (identifier545 != null)
          size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetStringSize(identifier545);
        if (identifier546 != null)
          size += BytesSizeExtensions.GetTagSize(2) + BytesSizeExtensions.GetStringSize(identifier546);
        if (identifier547 != null && identifier547.Count > 0)
          foreach (var item in identifier547) {
            var message = item;
            if (message != null)
              size += BytesSizeExtensions.GetTagSize(3) + BytesSizeExtensions.GetMessageSize(message, sizeCacheId);
          }
        if (identifier548 != null && identifier548.Count > 0)
          foreach (var item in identifier548) {
            var message = item;
            if (message != null)
              size += BytesSizeExtensions.GetTagSize(4) + BytesSizeExtensions.GetMessageSize(message, sizeCacheId);
          }
        cachedSizeId = sizeCacheId;
        cachedSize = size;
        return size;
      }

      #endregion
    }

    #endregion

    #region Nested type: identifier549

    /// <summary>
    /// This is an empty response message. Every incoming field is skipped, and its size is always
    /// 0.
    /// </summary>
    public class identifier549 : IMessage {
      private object cachedSizeId = null;
      private int    cachedSize   = 0;

      #region IMessage Members

      public void Serialize(ProtobufWriter writer, object sizeCacheId) {
      }

      public void Deserialize(ProtobufReader reader) {
        int           fieldNumber;
        WireType wireType;
        while (reader.ReadHeader(out fieldNumber, out wireType))
          reader.Skip(fieldNumber, wireType);
      }

      public int CalculateSize(object sizeCacheId) {
        if (cachedSizeId == sizeCacheId)
          return cachedSize;
        var size = 0;
        cachedSizeId = sizeCacheId;
        cachedSize = size;
        return size;
      }

      #endregion
    }

    #endregion

    #region Nested type: identifier550

    /// <summary>
    /// This caller wraps method 100, which has no result value. As with the generic caller, one
    /// instance allows only one CallAsync because inUse is never reset.
    /// </summary>
    public class identifier550 {
      private bool                              inUse = false;
      public  identifier103                     Channel;
      private Callback                          onSuccess;
      public  string                            Table;
      public  string                            Index;
      public  List<identifier336> StartIndexValue;
      public  List<identifier336> StopIndexValue;

      /// <summary>
      /// The response carries no data and is discarded; errors surface however Channel.Call reports
      /// them.
      /// </summary>
      public void Call() {
        Channel.Call<identifier544, identifier549, PlayerIOError>(100, new identifier544() {identifier545 = Table, identifier546 = Index, identifier547 = StartIndexValue, identifier548 = StopIndexValue});
      }

      public void CallAsync(Callback onSuccess, Callback<PlayerIOError> onError) {
        if (!inUse) {
          inUse = true;
          this.onSuccess = onSuccess;
          Channel.Call(100, new identifier544() {
                                        identifier545 = Table, identifier546 = Index, identifier547 = StartIndexValue,
                                        identifier548 = StopIndexValue
                                    }, new Callback<identifier549>(success), onError);
          return;
        }
        throw new Exception("Caller already in use");
      }

      /// <summary>
      /// The decoded response is ignored, since only completion is signalled.
      /// </summary>
      private void success(identifier549 output) {
        if (onSuccess != null)
          onSuccess();
      }
    }

    #endregion

    #region Nested type: identifier551

    /// <summary>
    /// This is a login request. Strings go in fields 1 to 3 and 5, repeated strings in field 4, and
    /// repeated nested messages in field 6.
    /// </summary>
    public class identifier551 : IMessage {
      private object                      cachedSizeId = null;
      private int                         cachedSize   = 0;
      private string gameId;
      private string usernameOrEmail;
      private string password;
      private List<string> playerInsightSegments;
      private string clientApi;
      private List<identifier119> clientInfo;

      public string identifier552 {
        get => gameId;
        set => gameId = value;
      }

      public string identifier553 {
        get => usernameOrEmail;
        set => usernameOrEmail = value;
      }

      public string identifier554 {
        get => password;
        set => password = value;
      }

      public List<string> identifier555 {
        get => playerInsightSegments;
        set => playerInsightSegments = value;
      }

      public string identifier556 {
        get => clientApi;
        set => clientApi = value;
      }

      public List<identifier119> identifier557 {
        get => clientInfo;
        set => clientInfo = value;
      }

      #region IMessage Members

      public void Serialize(ProtobufWriter writer, object sizeCacheId) {
        if (identifier552 != null) {
          writer.WriteTag(1, WireType.LengthDelimited);
          writer.WriteString(identifier552);
        }
        if (identifier553 != null) {
          writer.WriteTag(2, WireType.LengthDelimited);
          writer.WriteString(identifier553);
        }
        if (identifier554 != null) {
          writer.WriteTag(3, WireType.LengthDelimited);
          writer.WriteString(identifier554);
        }
        // Each non-null string in the list gets its own tag, and null entries are dropped without
        // any placeholder.
        if (identifier555 != null && identifier555.Count > 0)
          foreach (var item in identifier555)
            if (item != null) {
              writer.WriteTag(4, WireType.LengthDelimited);
              writer.WriteString(item);
            }
        if (identifier556 != null) {
          writer.WriteTag(5, WireType.LengthDelimited);
          writer.WriteString(identifier556);
        }
        if (identifier557 != null && identifier557.Count > 0)
          foreach (var item in identifier557)
            if (item != null) {
              writer.WriteTag(6, WireType.LengthDelimited);
              writer.WriteMessage(item, sizeCacheId);
            }
      }

      public void Deserialize(ProtobufReader reader) {
        int           fieldNumber;
        WireType wireType;
        while (reader.ReadHeader(out fieldNumber, out wireType))
          switch (fieldNumber) {
            case 1:
              if (wireType != WireType.LengthDelimited)
                throw new MessageStreamException.InvalidWireTypeException(1, "GameId");
              identifier552 = reader.ReadString();
              break;
            case 2:
              if (wireType != WireType.LengthDelimited)
                throw new MessageStreamException.InvalidWireTypeException(2, "UsernameOrEmail");
              identifier553 = reader.ReadString();
              break;
            case 3:
              if (wireType != WireType.LengthDelimited)
                throw new MessageStreamException.InvalidWireTypeException(3, "Password");
              identifier554 = reader.ReadString();
              break;
            case 4:
              if (wireType != WireType.LengthDelimited)
                throw new MessageStreamException.InvalidWireTypeException(4, "PlayerInsightSegments");
              if (identifier555 == null)
                identifier555 = new List<string>();
              identifier555.Add(reader.ReadString());
              break;
            case 5:
              if (wireType != WireType.LengthDelimited)
                throw new MessageStreamException.InvalidWireTypeException(5, "ClientAPI");
              identifier556 = reader.ReadString();
              break;
            case 6:
              if (wireType != WireType.LengthDelimited)
                throw new MessageStreamException.InvalidWireTypeException(6, "ClientInfo");
              if (identifier557 == null)
                identifier557 = new List<identifier119>();
              identifier557.Add(reader.ReadMessage(new identifier119()));
              break;
            default:
              reader.Skip(fieldNumber, wireType);
              break;
          }
      }

      /// <summary>
      /// The field order and skip rules must match Serialize exactly, because the writer relies on
      /// this size for length prefixes.
      /// </summary>
      public int CalculateSize(object sizeCacheId) {
        if (cachedSizeId == sizeCacheId)
          return cachedSize;
        var size = 0;

        if (identifier552 != null)
          size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetStringSize(identifier552);
        if (identifier553 != null)
          size += BytesSizeExtensions.GetTagSize(2) + BytesSizeExtensions.GetStringSize(identifier553);
        if (identifier554 != null)
          size += BytesSizeExtensions.GetTagSize(3) + BytesSizeExtensions.GetStringSize(identifier554);
        if (identifier555 != null && identifier555.Count > 0)
          foreach (var item in identifier555)
            if (item != null)
              size += BytesSizeExtensions.GetTagSize(4) + BytesSizeExtensions.GetStringSize(item);
        if (identifier556 != null)
          size += BytesSizeExtensions.GetTagSize(5) + BytesSizeExtensions.GetStringSize(identifier556);
        if (identifier557 != null && identifier557.Count > 0)
          foreach (var item in identifier557)
            if (item != null)
              size += BytesSizeExtensions.GetTagSize(6) + BytesSizeExtensions.GetMessageSize(item, sizeCacheId);
        cachedSizeId = sizeCacheId;
        cachedSize = size;
        return size;
      }

      #endregion
    }

    #endregion

    #region Nested type: identifier558

    /// <summary>
    /// This is the login response. Field 3 is a bool that is written only when true, so false and
    /// absent decode the same way and leave the default false.
    /// </summary>
    public class identifier558 : IMessage {
      private object                       cachedSizeId = null;
      private int                          cachedSize   = 0;
      private string token;
      private string userId;
      private bool showBranding;
      private string gameFSRedirectMap;
      private string partnerId;
      private identifier129 playerInsightState;

      public string identifier559 {
        get => token;
        set => token = value;
      }

      public string identifier560 {
        get => userId;
        set => userId = value;
      }

      public bool identifier561 {
        get => showBranding;
        set => showBranding = value;
      }

      public string identifier562 {
        get => gameFSRedirectMap;
        set => gameFSRedirectMap = value;
      }

      public string identifier563 {
        get => partnerId;
        set => partnerId = value;
      }

      public identifier129 identifier564 {
        get => playerInsightState;
        set => playerInsightState = value;
      }

      #region IMessage Members

      public void Serialize(ProtobufWriter writer, object sizeCacheId) {
        if (identifier559 != null) {
          writer.WriteTag(1, WireType.LengthDelimited);
          writer.WriteString(identifier559);
        }
        if (identifier560 != null) {
          writer.WriteTag(2, WireType.LengthDelimited);
          writer.WriteString(identifier560);
        }
        // Writing false is skipped to match CalculateSize, and a reader that receives nothing will
        // default to false.
        if (identifier561) {
          writer.WriteTag(3, WireType.Varint);
          writer.WriteBool(identifier561);
        }
        if (identifier562 != null) {
          writer.WriteTag(4, WireType.LengthDelimited);
          writer.WriteString(identifier562);
        }
        if (identifier563 != null) {
          writer.WriteTag(5, WireType.LengthDelimited);
          writer.WriteString(identifier563);
        }
        if (identifier564 != null) {
          writer.WriteTag(6, WireType.LengthDelimited);
          writer.WriteMessage(identifier564, sizeCacheId);
        }
      }

      public void Deserialize(ProtobufReader reader) {
        int           fieldNumber;
        WireType wireType;
        while (reader.ReadHeader(out fieldNumber, out wireType))
          switch (fieldNumber) {
            case 1:
              if (wireType != WireType.LengthDelimited)
                throw new MessageStreamException.InvalidWireTypeException(1, "Token");
              identifier559 = reader.ReadString();
              break;
            case 2:
              if (wireType != WireType.LengthDelimited)
                throw new MessageStreamException.InvalidWireTypeException(2, "UserId");
              identifier560 = reader.ReadString();
              break;
            case 3:
              if (wireType != WireType.Varint)
                throw new MessageStreamException.InvalidWireTypeException(3, "ShowBranding");
              identifier561 = reader.ReadBool();
              break;
            case 4:
              if (wireType != WireType.LengthDelimited)
                throw new MessageStreamException.InvalidWireTypeException(4, "GameFSRedirectMap");
              identifier562 = reader.ReadString();
              break;
            case 5:
              if (wireType != WireType.LengthDelimited)
                throw new MessageStreamException.InvalidWireTypeException(5, "PartnerId");
              identifier563 = reader.ReadString();
              break;
            case 6:
              if (wireType != WireType.LengthDelimited)
                throw new MessageStreamException.InvalidWireTypeException(6, "PlayerInsightState");
              // Field 6 replaces any earlier value rather than merging, so if it appears twice the
              // last occurrence wins.
              identifier564 = reader.ReadMessage(new identifier129());
              break;
            default:
              reader.Skip(fieldNumber, wireType);
              break;
          }
      }

      /// <summary>
      /// The bool contributes bytes only when true, mirroring Serialize.
      /// </summary>
      public int CalculateSize(object sizeCacheId) {
        if (cachedSizeId == sizeCacheId)
          return cachedSize;
        var size = 0;

        if (identifier559 != null)
          size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetStringSize(identifier559);
        if (identifier560 != null)
          size += BytesSizeExtensions.GetTagSize(2) + BytesSizeExtensions.GetStringSize(identifier560);
        if (identifier561)
          size += BytesSizeExtensions.GetTagSize(3) + BytesSizeExtensions.GetBoolSize(identifier561);
        if (identifier562 != null)
          size += BytesSizeExtensions.GetTagSize(4) + BytesSizeExtensions.GetStringSize(identifier562);
        if (identifier563 != null)
          size += BytesSizeExtensions.GetTagSize(5) + BytesSizeExtensions.GetStringSize(identifier563);
        if (identifier564 != null)
          size += BytesSizeExtensions.GetTagSize(6) + BytesSizeExtensions.GetMessageSize(identifier564, sizeCacheId);
        cachedSizeId = sizeCacheId;
        cachedSize = size;
        return size;
      }

      #endregion
    }

    #endregion

    #region Nested type: identifier565

    public abstract partial class identifier565<T> {
      public identifier103               Channel;
      private Callback<T> onSuccess;
      public string                      GameId;
      public string                      UsernameOrEmail;
      public string                      Password;
      public List<string>                PlayerInsightSegments;
      public string                      ClientAPI;
      /// <summary>
      /// This is a dictionary here, while the request message holds a list of nested messages in
      /// field 6. The conversion between the two is not part of this class.
      /// </summary>
      public Dictionary<string, string>  ClientInfo;

      public abstract T Convert(identifier558 output);
    }

    #endregion
  }
}
