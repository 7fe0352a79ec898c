/*
 * Defines protobuf-style request and response messages, plus caller helpers, for three channel
 * operations: one takes a table, an index, start and stop key values and a limit; one takes the
 * same fields without a limit; and one takes a game id, a username or email and a password. The
 * message types read fields by number with wire-type checks, skip unknown numbers, and size
 * themselves through CalculateSize, which caches its total against the identity of a size-cache id
 * object. The caller classes copy their public fields into a fresh args message and pass it to
 * PlayerIOChannel.Call with a method id, 97 for the limited range and 100 for the other. A caller
 * either returns the converted output synchronously or hands it to callbacks. An asynchronous
 * caller instance can start only one call, because its inUse flag is set and never cleared here.
 */
using System;
using System.Collections.Generic;
using PlayerIOClient.Internal.MPB;

namespace PlayerIOClient.Internal {
  public abstract partial class PlayerIOChannel {
    #region Nested type: LoadIndexRangeArgs

    public partial class LoadIndexRangeArgs : IMessage {
      /// <summary>
      /// Identity of the sizeCacheId object whose total is held in cachedSize; the == test on
      /// object compares references, so only the very same id object hits the cache.
      /// </summary>
      private object                              cachedSizeId = null;
      /// <summary>
      /// Byte count last computed for cachedSizeId; it is not reset when fields change, so fields
      /// must stay unchanged while the same id is in use.
      /// </summary>
      private int                                 cachedSize   = 0;

      #region IMessage Members

      /// <summary>
      /// Reads header after header until ReadHeader returns false, assigning known fields by number
      /// and passing unknown ones to Skip. A repeated scalar field overwrites the earlier value,
      /// while repeated list fields append.
      /// </summary>
      public void Deserialize(ProtobufReader reader) {
        int           fieldNumber;
        WireType wireType;
        while (reader.ReadHeader(out fieldNumber, out wireType))
          switch (fieldNumber) {
            case 1:
              // String fields must arrive length-delimited; any other wire type aborts the whole
              // read with an exception naming the field number and property.
              if (wireType != WireType.LengthDelimited)
                throw new MessageStreamException.InvalidWireTypeException(1, "Table");
              Table = reader.ReadString();
              break;
            case 2:
              if (wireType != WireType.LengthDelimited)
                throw new MessageStreamException.InvalidWireTypeException(2, "Index");
              Index = reader.ReadString();
              break;
            case 3:
              if (wireType != WireType.LengthDelimited)
                throw new MessageStreamException.InvalidWireTypeException(3, "StartIndexValue");
              // The list is created on the first field 3 entry only, so a message without start
              // values leaves StartIndexValue null rather than empty.
              if (StartIndexValue == null)
                StartIndexValue = new List<Value>();
              // Each field 3 occurrence holds one nested Value, read into a fresh instance and
              // appended in arrival order.
              StartIndexValue.Add(reader.ReadMessage(new Value()));
              break;
            case 4:
              if (wireType != WireType.LengthDelimited)
                throw new MessageStreamException.InvalidWireTypeException(4, "StopIndexValue");
              if (StopIndexValue == null)
                StopIndexValue = new List<Value>();
              StopIndexValue.Add(reader.ReadMessage(new Value()));
              break;
            case 5:
              // Limit must be a varint; any other encoding for field 5 is rejected.
              if (wireType != WireType.Varint)
                throw new MessageStreamException.InvalidWireTypeException(5, "Limit");
              Limit = reader.ReadInt32();
              break;
            default:
              reader.Skip(fieldNumber, wireType);
              break;
          }
      }

      /// <summary>
      /// Adds the tag size and payload size of every present field, then stores the total under
      /// sizeCacheId. Example under the protobuf wire format: Table "Users" alone costs 1 tag byte,
      /// 1 length byte and 5 UTF-8 bytes, 7 in all.
      /// </summary>
      public int CalculateSize(object sizeCacheId) {
        // If this is the same id object as the last computation, the stored total is returned
        // without walking the fields again.
        if (cachedSizeId == sizeCacheId)
          return cachedSize;
        var size = 0;

        if (Table != null)
          size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetStringSize(Table);
        if (Index != null)
          size += BytesSizeExtensions.GetTagSize(2) + BytesSizeExtensions.GetStringSize(Index);
        // Each non-null Value counts as its own tag plus nested-message size, and null entries add
        // nothing. The sizeCacheId is forwarded so the nested Values cache their sizes under the
        // same id.
        if (StartIndexValue != null && StartIndexValue.Count > 0)
          foreach (var item in StartIndexValue) {
            var message = item;
            if (message != null)
              size += BytesSizeExtensions.GetTagSize(3) + BytesSizeExtensions.GetMessageSize(message, sizeCacheId);
          }
        if (StopIndexValue != null && StopIndexValue.Count > 0)
          foreach (var item in StopIndexValue) {
            var message = item;
            if (message != null)
              size += BytesSizeExtensions.GetTagSize(4) + BytesSizeExtensions.GetMessageSize(message, sizeCacheId);
          }
        // A zero Limit is left out, exactly like an absent field, so a reader sees 0 either way.
        // For example, Limit 50 adds a 1-byte tag and a 1-byte varint, while Limit 200 needs a
        // 2-byte varint.
        if (Limit != 0)
          size += BytesSizeExtensions.GetTagSize(5) + BytesSizeExtensions.GetInt32Size(Limit);
        cachedSizeId = sizeCacheId;
        cachedSize = size;
        return size;
      }

      #endregion
    }

    #endregion

    #region Nested type: LoadIndexRangeOutput

    /// <summary>
    /// Response carrying a list of ObjectItem messages as repeated field 1.
    /// </summary>
    public class LoadIndexRangeOutput : IMessage {
      private object                                        cachedSizeId  = null;
      private int                                           cachedSize    = 0;
      private List<ObjectItem> objects;

      public List<ObjectItem> Objects {
        get => objects;
        set => objects = value;
      }

      #region IMessage Members

      /// <summary>
      /// Writes one tag and nested message for each non-null item, in list order. A null or empty
      /// list writes nothing, and a reader turns that back into a null Objects list.
      /// </summary>
      public void Serialize(ProtobufWriter writer, object sizeCacheId) {
        if (Objects != null && Objects.Count > 0)
          foreach (var item in Objects)
            if (item != null) {
              writer.WriteTag(1, WireType.LengthDelimited);
              // Passing the same sizeCacheId that CalculateSize used lets each nested item answer
              // from its cache for that id.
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
                throw new MessageStreamException.InvalidWireTypeException(1, "Objects");
              // Because the list is created lazily, a response with no objects leaves Objects
              // null, so code that iterates it must check for null.
              if (Objects == null)
                Objects = new List<ObjectItem>();
              Objects.Add(reader.ReadMessage(new ObjectItem()));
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

        // Counts only non-null items, as Serialize writes them: each is a field 1 tag plus its
        // nested message size.
        if (Objects != null && Objects.Count > 0)
          foreach (var item in Objects)
            if (item != null)
              size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetMessageSize(item, sizeCacheId);
        cachedSizeId = sizeCacheId;
        cachedSize = size;
        return size;
      }

      #endregion
    }

    #endregion

    #region Nested type: LoadIndexRangeCaller

    /// <summary>
    /// Holds request parameters in public fields, sends them as a LoadIndexRangeArgs under method
    /// id 97, and turns the LoadIndexRangeOutput into T through the subclass's Convert.
    /// </summary>
    public abstract class LoadIndexRangeCaller<T> {
      /// <summary>
      /// Set by the first CallAsync and never cleared in this class, so an instance can start at
      /// most one asynchronous call; a second CallAsync throws.
      /// </summary>
      private bool                              inUse = false;
      public  PlayerIOChannel                     Channel;
      /// <summary>
      /// Stored by CallAsync so that the private success handler can reach it when the channel
      /// responds.
      /// </summary>
      private Callback<T>                       onSuccess;
      public  string                            Table;
      public  string                            Index;
      public  List<Value> StartIndexValue;
      public  List<Value> StopIndexValue;
      public  int                               Limit;

      /// <summary>
      /// Supplied by subclasses to map the raw response to the result type; both the synchronous
      /// and the asynchronous path use it.
      /// </summary>
      public abstract T Convert(LoadIndexRangeOutput output);

      /// <summary>
      /// Builds a new args object from the current fields, calls the channel synchronously and
      /// converts the output. It neither checks nor sets inUse, so it can run repeatedly on one
      /// instance.
      /// </summary>
      public T Call() {
        return Convert(Channel.Call<LoadIndexRangeArgs, LoadIndexRangeOutput, PlayerIOError>(97, new LoadIndexRangeArgs() {Table = Table, Index = Index, StartIndexValue = StartIndexValue, StopIndexValue = StopIndexValue, Limit = Limit}));
      }

      public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
        if (!inUse) {
          inUse = true;
          this.onSuccess = onSuccess;
          // The args take the field values as they are at this moment, but the Value lists are the
          // same list objects the caller holds, not copies. Errors go straight to onError, and
          // successes go through success for conversion.
          Channel.Call(97, new LoadIndexRangeArgs() {
                                         Table = Table, Index = Index, StartIndexValue = StartIndexValue,
                                         StopIndexValue = StopIndexValue, Limit = Limit
                                     }, new Callback<LoadIndexRangeOutput>(success), onError);
          return;
        }
        // Reached only when inUse is already true.
        throw new Exception("Caller already in use");
      }

      /// <summary>
      /// Convert runs before onSuccess is checked, so it runs even when no success callback was
      /// given; an exception from Convert is not caught here.
      /// </summary>
      private void success(LoadIndexRangeOutput output) {
        var result = Convert(output);

        if (onSuccess != null)
          onSuccess(result);
      }
    }

    #endregion

    #region Nested type: DeleteIndexRangeArgs

    /// <summary>
    /// Request for method 100, with the same fields 1 to 4 as LoadIndexRangeArgs and no Limit.
    /// </summary>
    public class DeleteIndexRangeArgs : IMessage {
      private object cachedSizeId = null;
      private int    cachedSize   = 0;
      private string table;
      private string index;
      private List<Value> startIndexValue;
      private List<Value> stopIndexValue;

      public string Table {
        get => table;
        set => table = value;
      }

      public string Index {
        get => index;
        set => index = value;
      }

      public List<Value> StartIndexValue {
        get => startIndexValue;
        set => startIndexValue = value;
      }

      public List<Value> StopIndexValue {
        get => stopIndexValue;
        set => stopIndexValue = value;
      }

      #region IMessage Members

      /// <summary>
      /// Fields are written in ascending number order. A null string is omitted entirely, but an
      /// empty string is still written as a tag with zero length.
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
        // Each element of a key list becomes its own field 3 or field 4 entry. For example, a
        // two-part start key writes two field 3 entries, each with its own length prefix. Null
        // elements are dropped, which shortens the key as the reader sees it.
        if (StartIndexValue != null && StartIndexValue.Count > 0)
          foreach (var item in StartIndexValue) {
            var message = item;
            if (message != null) {
              writer.WriteTag(3, WireType.LengthDelimited);
              writer.WriteMessage(message, sizeCacheId);
            }
          }
        if (StopIndexValue != null && StopIndexValue.Count > 0)
          foreach (var item in StopIndexValue) {
            var message = item;
            if (message != null) {
              writer.WriteTag(4, WireType.LengthDelimited);
              writer.WriteMessage(message, sizeCacheId);
            }
          }
      }

      public void Deserialize(ProtobufReader reader) {
        int           fieldNumber;
        WireType wireType;
        // Decodes fields 1 to 4 as LoadIndexRangeArgs does; field 5 has no case here, so it falls
        // to the default branch and is skipped.
        while (reader.ReadHeader(out fieldNumber, out wireType))
          switch (fieldNumber) {
            case 1:
              if (wireType != WireType.LengthDelimited)
                throw new MessageStreamException.InvalidWireTypeException(1, "Table");
              Table = reader.ReadString();
              break;
            case 2:
              if (wireType != WireType.LengthDelimited)
                throw new MessageStreamException.InvalidWireTypeException(2, "Index");
              Index = reader.ReadString();
              break;
            case 3:
              if (wireType != WireType.LengthDelimited)
                throw new MessageStreamException.InvalidWireTypeException(3, "StartIndexValue");
              if (StartIndexValue == null)
                StartIndexValue = new List<Value>();
              StartIndexValue.Add(reader.ReadMessage(new Value()));
              break;
            case 4:
              if (wireType != WireType.LengthDelimited)
                throw new MessageStreamException.InvalidWireTypeException(4, "StopIndexValue");
              if (StopIndexValue == null)
                StopIndexValue = new List<Value>();
              StopIndexValue.Add(reader.ReadMessage(new Value()));
              break;
            default:
              reader.Skip(fieldNumber, wireType);
              break;
          }
      }

      /// <summary>
      /// Must count exactly what Serialize writes, including the null checks, because the total is
      /// cached and reused for this id.
      /// </summary>
      public int CalculateSize(object sizeCacheId) {
        if (cachedSizeId == sizeCacheId)
          return cachedSize;
        var size = 0;

        if (Table != null)
          size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetStringSize(Table);
        if (Index != null)
          size += BytesSizeExtensions.GetTagSize(2) + BytesSizeExtensions.GetStringSize(Index);
        if (StartIndexValue != null && StartIndexValue.Count > 0)
          foreach (var item in StartIndexValue) {
            var message = item;
            if (message != null)
              size += BytesSizeExtensions.GetTagSize(3) + BytesSizeExtensions.GetMessageSize(message, sizeCacheId);
          }
        if (StopIndexValue != null && StopIndexValue.Count > 0)
          foreach (var item in StopIndexValue) {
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

    #region Nested type: DeleteIndexRangeOutput

    /// <summary>
    /// Response with no fields; success carries no data.
    /// </summary>
    public class DeleteIndexRangeOutput : IMessage {
      private object cachedSizeId = null;
      private int    cachedSize   = 0;

      #region IMessage Members

      /// <summary>
      /// Writes nothing, so the encoded message is zero bytes long.
      /// </summary>
      public void Serialize(ProtobufWriter writer, object sizeCacheId) {
      }

      public void Deserialize(ProtobufReader reader) {
        int           fieldNumber;
        WireType wireType;
        // Reads and discards every field that arrives.
        while (reader.ReadHeader(out fieldNumber, out wireType))
          reader.Skip(fieldNumber, wireType);
      }

      public int CalculateSize(object sizeCacheId) {
        if (cachedSizeId == sizeCacheId)
          return cachedSize;
        // The size is always 0; the cache fields only record which id asked.
        var size = 0;
        cachedSizeId = sizeCacheId;
        cachedSize = size;
        return size;
      }

      #endregion
    }

    #endregion

    #region Nested type: DeleteIndexRangeCaller

    /// <summary>
    /// Non-generic caller for method 100. The output has no content, so there is no Convert, and
    /// the success callback takes no arguments.
    /// </summary>
    public class DeleteIndexRangeCaller {
      private bool                              inUse = false;
      public  PlayerIOChannel                     Channel;
      private Callback                          onSuccess;
      public  string                            Table;
      public  string                            Index;
      public  List<Value> StartIndexValue;
      public  List<Value> StopIndexValue;

      /// <summary>
      /// Synchronous; the returned DeleteIndexRangeOutput is discarded, and, as in the load caller,
      /// inUse is ignored.
      /// </summary>
      public void Call() {
        Channel.Call<DeleteIndexRangeArgs, DeleteIndexRangeOutput, PlayerIOError>(100, new DeleteIndexRangeArgs() {Table = Table, Index = Index, StartIndexValue = StartIndexValue, StopIndexValue = StopIndexValue});
      }

      /// <summary>
      /// Follows the same one-shot rule as LoadIndexRangeCaller.CallAsync: the first call marks the
      /// instance as used, and later calls throw.
      /// </summary>
      public void CallAsync(Callback onSuccess, Callback<PlayerIOError> onError) {
        if (!inUse) {
          inUse = true;
          this.onSuccess = onSuccess;
          Channel.Call(100, new DeleteIndexRangeArgs() {
                                        Table = Table, Index = Index, StartIndexValue = StartIndexValue,
                                        StopIndexValue = StopIndexValue
                                    }, new Callback<DeleteIndexRangeOutput>(success), onError);
          return;
        }
        throw new Exception("Caller already in use");
      }

      /// <summary>
      /// The output is ignored; only the optional onSuccess callback is invoked.
      /// </summary>
      private void success(DeleteIndexRangeOutput output) {
        if (onSuccess != null)
          onSuccess();
      }
    }

    #endregion

    #region Nested type: SimpleConnectArgs

    /// <summary>
    /// Request with a game id, a username or email, a password, segment strings, a client API
    /// string and key/value client info, as fields 1 to 6.
    /// </summary>
    public class SimpleConnectArgs : IMessage {
      private object                      cachedSizeId = null;
      private int                         cachedSize   = 0;
      private string gameId;
      private string usernameOrEmail;
      private string password;
      private List<string> playerInsightSegments;
      private string clientApi;
      private List<KeyValueItem> clientInfo;

      public string GameId {
        get => gameId;
        set => gameId = value;
      }

      public string UsernameOrEmail {
        get => usernameOrEmail;
        set => usernameOrEmail = value;
      }

      public string Password {
        get => password;
        set => password = value;
      }

      public List<string> PlayerInsightSegments {
        get => playerInsightSegments;
        set => playerInsightSegments = value;
      }

      public string ClientAPI {
        get => clientApi;
        set => clientApi = value;
      }

      public List<KeyValueItem> ClientInfo {
        get => clientInfo;
        set => clientInfo = value;
      }

      #region IMessage Members

      /// <summary>
      /// Each non-null string is written as a length-delimited field, and each list writes one
      /// entry per non-null element, so three segments produce three field 4 entries.
      /// </summary>
      public void Serialize(ProtobufWriter writer, object sizeCacheId) {
        if (GameId != null) {
          writer.WriteTag(1, WireType.LengthDelimited);
          writer.WriteString(GameId);
        }
        if (UsernameOrEmail != null) {
          writer.WriteTag(2, WireType.LengthDelimited);
          writer.WriteString(UsernameOrEmail);
        }
        if (Password != null) {
          writer.WriteTag(3, WireType.LengthDelimited);
          writer.WriteString(Password);
        }
        // Null segment strings are skipped rather than written as empty, so a reader may see fewer
        // entries than the list's Count.
        if (PlayerInsightSegments != null && PlayerInsightSegments.Count > 0)
          foreach (var item in PlayerInsightSegments)
            if (item != null) {
              writer.WriteTag(4, WireType.LengthDelimited);
              writer.WriteString(item);
            }
        if (ClientAPI != null) {
          writer.WriteTag(5, WireType.LengthDelimited);
          writer.WriteString(ClientAPI);
        }
        // Each KeyValueItem is written as a nested message under field 6, in list order.
        if (ClientInfo != null && ClientInfo.Count > 0)
          foreach (var item in ClientInfo)
            if (item != null) {
              writer.WriteTag(6, WireType.LengthDelimited);
              writer.WriteMessage(item, sizeCacheId);
            }
      }

      /// <summary>
      /// Decodes fields 1 to 6, all of which must be length-delimited. Fields 4 and 6 append in
      /// arrival order, and the others overwrite on repeat.
      /// </summary>
      public void Deserialize(ProtobufReader reader) {
        int           fieldNumber;
        WireType wireType;
        while (reader.ReadHeader(out fieldNumber, out wireType))
          switch (fieldNumber) {
            case 1:
              if (wireType != WireType.LengthDelimited)
                throw new MessageStreamException.InvalidWireTypeException(1, "GameId");
              GameId = reader.ReadString();
              break;
            case 2:
              if (wireType != WireType.LengthDelimited)
                throw new MessageStreamException.InvalidWireTypeException(2, "UsernameOrEmail");
              UsernameOrEmail = reader.ReadString();
              break;
            case 3:
              if (wireType != WireType.LengthDelimited)
                throw new MessageStreamException.InvalidWireTypeException(3, "Password");
              Password = reader.ReadString();
              break;
            case 4:
              if (wireType != WireType.LengthDelimited)
                throw new MessageStreamException.InvalidWireTypeException(4, "PlayerInsightSegments");
              if (PlayerInsightSegments == null)
                PlayerInsightSegments = new List<string>();
              PlayerInsightSegments.Add(reader.ReadString());
              break;
            case 5:
              if (wireType != WireType.LengthDelimited)
                throw new MessageStreamException.InvalidWireTypeException(5, "ClientAPI");
              ClientAPI = reader.ReadString();
              break;
            case 6:
              if (wireType != WireType.LengthDelimited)
                throw new MessageStreamException.InvalidWireTypeException(6, "ClientInfo");
              if (ClientInfo == null)
                ClientInfo = new List<KeyValueItem>();
              ClientInfo.Add(reader.ReadMessage(new KeyValueItem()));
              break;
            default:
              reader.Skip(fieldNumber, wireType);
              break;
          }
      }

      /// <summary>
      /// Follows Serialize field by field. Example: with only GameId "g" and Password "pw" set, the
      /// total is (1+1+1) + (1+1+2) = 7 bytes under the protobuf wire format.
      /// </summary>
      public int CalculateSize(object sizeCacheId) {
        if (cachedSizeId == sizeCacheId)
          return cachedSize;
        var size = 0;

        if (GameId != null)
          size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetStringSize(GameId);
        if (UsernameOrEmail != null)
          size += BytesSizeExtensions.GetTagSize(2) + BytesSizeExtensions.GetStringSize(UsernameOrEmail);
        if (Password != null)
          size += BytesSizeExtensions.GetTagSize(3) + BytesSizeExtensions.GetStringSize(Password);
        if (PlayerInsightSegments != null && PlayerInsightSegments.Count > 0)
          foreach (var item in PlayerInsightSegments)
            if (item != null)
              size += BytesSizeExtensions.GetTagSize(4) + BytesSizeExtensions.GetStringSize(item);
        if (ClientAPI != null)
          size += BytesSizeExtensions.GetTagSize(5) + BytesSizeExtensions.GetStringSize(ClientAPI);
        // ClientInfo entries are nested messages, so their sizes come from GetMessageSize with the
        // shared sizeCacheId, while segments use plain string sizes.
        if (ClientInfo != null && ClientInfo.Count > 0)
          foreach (var item in ClientInfo)
            if (item != null)
              size += BytesSizeExtensions.GetTagSize(6) + BytesSizeExtensions.GetMessageSize(item, sizeCacheId);
        cachedSizeId = sizeCacheId;
        cachedSize = size;
        return size;
      }

      #endregion
    }

    #endregion

    #region Nested type: SimpleConnectOutput

    /// <summary>
    /// Response with a token, a user id, a branding flag, a redirect map string, a partner id and a
    /// nested PlayerInsightState, as fields 1 to 6.
    /// </summary>
    public class SimpleConnectOutput : IMessage {
      private object                       cachedSizeId = null;
      private int                          cachedSize   = 0;
      private string token;
      private string userId;
      private bool showBranding;
      private string gameFSRedirectMap;
      private string partnerId;
      private PlayerInsightState playerInsightState;

      public string Token {
        get => token;
        set => token = value;
      }

      public string UserId {
        get => userId;
        set => userId = value;
      }

      public bool ShowBranding {
        get => showBranding;
        set => showBranding = value;
      }

      public string GameFSRedirectMap {
        get => gameFSRedirectMap;
        set => gameFSRedirectMap = value;
      }

      public string PartnerId {
        get => partnerId;
        set => partnerId = value;
      }

      public PlayerInsightState PlayerInsightState {
        get => playerInsightState;
        set => playerInsightState = value;
      }

      #region IMessage Members

      public void Serialize(ProtobufWriter writer, object sizeCacheId) {
        if (Token != null) {
          writer.WriteTag(1, WireType.LengthDelimited);
          writer.WriteString(Token);
        }
        if (UserId != null) {
          writer.WriteTag(2, WireType.LengthDelimited);
          writer.WriteString(UserId);
        }
        // A false ShowBranding is omitted, so a reader keeps its default of false; only true is
        // sent, as a varint.
        if (ShowBranding) {
          writer.WriteTag(3, WireType.Varint);
          writer.WriteBool(ShowBranding);
        }
        if (GameFSRedirectMap != null) {
          writer.WriteTag(4, WireType.LengthDelimited);
          writer.WriteString(GameFSRedirectMap);
        }
        if (PartnerId != null) {
          writer.WriteTag(5, WireType.LengthDelimited);
          writer.WriteString(PartnerId);
        }
        // The nested state is written only when present, so a reader that gets no field 6 leaves
        // PlayerInsightState null.
        if (PlayerInsightState != null) {
          writer.WriteTag(6, WireType.LengthDelimited);
          writer.WriteMessage(PlayerInsightState, sizeCacheId);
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
              Token = reader.ReadString();
              break;
            case 2:
              if (wireType != WireType.LengthDelimited)
                throw new MessageStreamException.InvalidWireTypeException(2, "UserId");
              UserId = reader.ReadString();
              break;
            // ShowBranding is the only varint field in this message; any other encoding for it
            // throws.
            case 3:
              if (wireType != WireType.Varint)
                throw new MessageStreamException.InvalidWireTypeException(3, "ShowBranding");
              ShowBranding = reader.ReadBool();
              break;
            case 4:
              if (wireType != WireType.LengthDelimited)
                throw new MessageStreamException.InvalidWireTypeException(4, "GameFSRedirectMap");
              GameFSRedirectMap = reader.ReadString();
              break;
            case 5:
              if (wireType != WireType.LengthDelimited)
                throw new MessageStreamException.InvalidWireTypeException(5, "PartnerId");
              PartnerId = reader.ReadString();
              break;
            case 6:
              if (wireType != WireType.LengthDelimited)
                throw new MessageStreamException.InvalidWireTypeException(6, "PlayerInsightState");
              // A repeated field 6 replaces the earlier state with a freshly read instance instead
              // of merging the two.
              PlayerInsightState = reader.ReadMessage(new PlayerInsightState());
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

        if (Token != null)
          size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetStringSize(Token);
        if (UserId != null)
          size += BytesSizeExtensions.GetTagSize(2) + BytesSizeExtensions.GetStringSize(UserId);
        // A true bool costs a 1-byte tag plus a 1-byte varint, 2 bytes in all; false costs
        // nothing, as in Serialize.
        if (ShowBranding)
          size += BytesSizeExtensions.GetTagSize(3) + BytesSizeExtensions.GetBoolSize(ShowBranding);
        if (GameFSRedirectMap != null)
          size += BytesSizeExtensions.GetTagSize(4) + BytesSizeExtensions.GetStringSize(GameFSRedirectMap);
        if (PartnerId != null)
          size += BytesSizeExtensions.GetTagSize(5) + BytesSizeExtensions.GetStringSize(PartnerId);
        if (PlayerInsightState != null)
          size += BytesSizeExtensions.GetTagSize(6) + BytesSizeExtensions.GetMessageSize(PlayerInsightState, sizeCacheId);
        cachedSizeId = sizeCacheId;
        cachedSize = size;
        return size;
      }

      #endregion
    }

    #endregion

    #region Nested type: SimpleConnectCaller

    public abstract partial class SimpleConnectCaller<T> {
      public PlayerIOChannel               Channel;
      private Callback<T> onSuccess;
      public string                      GameId;
      public string                      UsernameOrEmail;
      public string                      Password;
      public List<string>                PlayerInsightSegments;
      public string                      ClientAPI;
      /// <summary>
      /// Held as a dictionary, whereas SimpleConnectArgs.ClientInfo is a list of KeyValueItem
      /// messages, so the pairs have to become items before the args can carry them.
      /// </summary>
      public Dictionary<string, string>  ClientInfo;

      /// <summary>
      /// Maps the SimpleConnectOutput to the caller's result type, the same role Convert plays in
      /// LoadIndexRangeCaller.
      /// </summary>
      public abstract T Convert(SimpleConnectOutput output);
    }

    #endregion
  }
}
