/*
 * Defines wire messages and caller wrappers for a set of remote operations sent through a
 * PlayerIOChannel, which is aliased here as MPService. Each message class implements IMessage.
 * Serialize writes each present field as a tag plus a value, and Deserialize reads tagged fields
 * until the reader reports no more headers, skipping field numbers it does not know. CalculateSize
 * totals the same fields that Serialize writes and caches the result per sizeCacheId. Each caller
 * copies its public fields into a fresh Args message and sends it with Channel.Call under a fixed
 * number. Call returns the converted result directly, while CallAsync routes it to callbacks.
 * Generic callers leave the mapping from output message to T to a subclass's Convert, and
 * non-generic callers only signal completion.
 */
using System;
using System.Collections.Generic;
using PlayerIOClient.Internal.MPB;
using MPService = PlayerIOClient.Internal.PlayerIOChannel;
using Profile = PlayerIOClient.Internal.PlayerIOChannel.Profile;
using GetRequestResultsArgs = PlayerIOClient.Internal.PlayerIOChannel.GameRequestsDeleteArgs;
using GetRequestResultsOutput = PlayerIOClient.Internal.PlayerIOChannel.GameRequestsDeleteOutput;

namespace PlayerIOClient.Internal {
public abstract partial class PlayerIOChannel {
    public abstract partial class GameRequestsDeleteCall<T> {
        /// <summary>
        /// CallAsync sets this flag, and neither CallAsync nor success resets it, so one instance
        /// can start a single asynchronous call; a second CallAsync throws.
        /// </summary>
        bool inUse = false;
        /// <summary>
        /// Stores onSuccess before issuing the request so that success can hand on the converted
        /// value when the channel invokes it. Errors go straight to onError and never reach
        /// success.
        /// </summary>
        public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
            if (inUse) throw new Exception("Caller already in use");
            inUse = true;
            this.onSuccess = onSuccess;
            // The RequestIds reference is captured into a new args object here, so reassigning the
            // field after this line does not change this request.
            Channel.Call<GetRequestResultsArgs, GetRequestResultsOutput, PlayerIOError>(247, new GetRequestResultsArgs(){RequestIds = RequestIds}, success, onError);
        }
        /// <summary>
        /// Convert runs before onSuccess is checked, so the subclass's conversion still happens
        /// when no success callback was supplied.
        /// </summary>
        void success(GetRequestResultsOutput output) {
            T convertedOutput = this.Convert(output);
            if (onSuccess != null) onSuccess(convertedOutput);
        }
    }


    /// <summary>
    /// Request with no fields. Serialize writes nothing, Deserialize consumes and skips every field
    /// it meets, and CalculateSize always yields 0.
    /// </summary>
    public class GetStateArgs:IMessage {
        public void Serialize(Writer writer, object sizeCacheId) {}
        public void Deserialize(Reader reader) {
            int fieldId;
            WireType wireType;
            while(reader.ReadHeader(out fieldId, out wireType)) reader.Skip(fieldId, wireType);
        }
                /// <summary>
                /// The size cache holds the sizeCacheId object of the last calculation, compared by
                /// reference, together with the size computed for it.
                /// </summary>
                object cachedSizeId = null;
        int cachedSize = 0;
        /// <summary>
        /// A repeat call with the same sizeCacheId object returns the stored size without looking
        /// at the fields. Any other id recomputes the size and records the new id.
        /// </summary>
        public int CalculateSize(object sizeCacheId) {
            if (cachedSizeId == sizeCacheId)
                return cachedSize;
            int size = 0;
            cachedSizeId = sizeCacheId;
            cachedSize = size;
            return size;
        }}

    /// <summary>
    /// Response holding one optional ConnectionState, carried in field 1 as a nested,
    /// length-delimited message.
    /// </summary>
    public class GetStateOutput:IMessage {private ConnectionState state;
        public ConnectionState State {
            get {
                return this.state;
            }
            set {
                this.state = value;
            }
        }
        /// <summary>
        /// Field 1 is left out entirely when State is null, so on the wire a null State and an
        /// absent field look the same.
        /// </summary>
        public void Serialize(Writer writer, object sizeCacheId){
            if (State != null) {
                writer.WriteTag(1, WireType.LengthDelimited);
                writer.WriteMessage(State, sizeCacheId);
            }
        }

        /// <summary>
        /// Reads headers until ReadHeader returns false. Field 1 must be length-delimited,
        /// otherwise InvalidWireType is thrown. Any other field number is skipped, so extra fields
        /// do not break parsing. If field 1 appears twice, the last one read wins.
        /// </summary>
        public void Deserialize(Reader reader) {
            int fieldId;
            WireType wireType;
            while(reader.ReadHeader(out fieldId, out wireType)) {
                switch (fieldId) {
                    case 1:
                    {
                        if (wireType != WireType.LengthDelimited)
                            throw new SerializationException.InvalidWireType(1, "State");
                        // ReadMessage is handed a new ConnectionState to fill, so an existing
                        // State object is replaced rather than merged into.
                        State = reader.ReadMessage<ConnectionState>(new ConnectionState());
                        break;
                    }
                    default: {
                        reader.Skip(fieldId, wireType);
                        break;
                    }
                }
            }
        }
                object cachedSizeId = null;
        int cachedSize = 0;
        /// <summary>
        /// Adds the tag size of field 1 to the nested message size. The same sizeCacheId is passed
        /// down so the nested message can reuse its own cached size in this pass. This total must
        /// match what Serialize writes.
        /// </summary>
        public int CalculateSize(object sizeCacheId) {
            if (cachedSizeId == sizeCacheId)
                return cachedSize;
            int size = 0;
            if (State != null) {
                size += MPB.Serializer.GetTagSize(1) + MPB.Serializer.GetMessageSize(State, sizeCacheId);
            }
            cachedSizeId = sizeCacheId;
            cachedSize = size;
            return size;
        }}

    /// <summary>
    /// Subclasses supply Convert; the caller sends an empty GetStateArgs and turns the returned
    /// GetStateOutput into T.
    /// </summary>
    public abstract class GetStateCaller<T> {
        public MPService Channel;
        bool inUse = false;
        Callback<T> onSuccess;
        public abstract T Convert(GetStateOutput output);
        /// <summary>
        /// The synchronous path neither checks nor sets inUse, so it can be called repeatedly, even
        /// after CallAsync.
        /// </summary>
        public T Call() {
            return Convert(Channel.Call<GetStateArgs, GetStateOutput, PlayerIOError>(301, new GetStateArgs()));
        }
        /// <summary>
        /// Throws if this instance has already started an async call. The flag stays set
        /// afterwards, so use a new caller for each asynchronous request.
        /// </summary>
        public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
            if (inUse) throw new Exception("Caller already in use");
            inUse = true;
            this.onSuccess = onSuccess;
            Channel.Call<GetStateArgs, GetStateOutput, PlayerIOError>(301, new GetStateArgs(), success, onError);
        }
        /// <summary>
        /// Invoked by the channel on success only; the onError callback is handed directly to
        /// Channel.Call and does not pass through this class.
        /// </summary>
        void success(GetStateOutput output) {
            T convertedOutput = this.Convert(output);
            if (onSuccess != null) onSuccess(convertedOutput);
        }
    }


    /// <summary>
    /// Request carrying a repeated string in field 1, with a separate tag for each segment rather
    /// than one packed block.
    /// </summary>
    public class SetSegmentsArgs:IMessage {private List<string> segments;
        public List<string> Segments {
            get {
                return this.segments;
            }
            set {
                this.segments = value;
            }
        }
        /// <summary>
        /// A null or empty list writes nothing, and null entries are skipped. Example: ["a", null,
        /// "b"] writes two field-1 entries, "a" then "b".
        /// </summary>
        public void Serialize(Writer writer, object sizeCacheId){
            if (Segments != null && Segments.Count > 0) {
                foreach (string value in Segments) {
                        if (value == null)
                            continue;
                        writer.WriteTag(1, WireType.LengthDelimited);
                        writer.WriteString((string) value);
                }
            }
        }

        /// <summary>
        /// Each field-1 entry is appended to Segments, and the list is created on first use.
        /// Segments stays null when no entry arrives. Deserializing into an instance that already
        /// has a list adds to that list.
        /// </summary>
        public void Deserialize(Reader reader) {
            int fieldId;
            WireType wireType;
            while(reader.ReadHeader(out fieldId, out wireType)) {
                switch (fieldId) {
                    case 1:
                    {
                        if (wireType != WireType.LengthDelimited)
                            throw new SerializationException.InvalidWireType(1, "Segments");
                        if (Segments == null)
                            Segments = new List<string>();
                        Segments.Add(reader.ReadString());
                        break;
                    }
                    default: {
                        reader.Skip(fieldId, wireType);
                        break;
                    }
                }
            }
        }
                object cachedSizeId = null;
        int cachedSize = 0;
        public int CalculateSize(object sizeCacheId) {
            if (cachedSizeId == sizeCacheId)
                return cachedSize;
            int size = 0;
            // Skips null entries exactly as Serialize does, which keeps the computed size equal to
            // the bytes actually written.
            if (Segments != null && Segments.Count > 0) {
                foreach (string value in Segments) {
                        if (value == null)
                            continue;
                        size += MPB.Serializer.GetTagSize(1) + MPB.Serializer.GetStringSize((string) value);
                }
            }
            cachedSizeId = sizeCacheId;
            cachedSize = size;
            return size;
        }}

    /// <summary>
    /// Same layout as GetStateOutput: one optional ConnectionState in field 1.
    /// </summary>
    public class SetSegmentsOutput:IMessage {private ConnectionState state;
        public ConnectionState State {
            get {
                return this.state;
            }
            set {
                this.state = value;
            }
        }
        public void Serialize(Writer writer, object sizeCacheId){
            if (State != null) {
                writer.WriteTag(1, WireType.LengthDelimited);
                writer.WriteMessage(State, sizeCacheId);
            }
        }

        /// <summary>
        /// The wire type of field 1 is checked before reading; every other field number is skipped.
        /// </summary>
        public void Deserialize(Reader reader) {
            int fieldId;
            WireType wireType;
            while(reader.ReadHeader(out fieldId, out wireType)) {
                switch (fieldId) {
                    case 1:
                    {
                        if (wireType != WireType.LengthDelimited)
                            throw new SerializationException.InvalidWireType(1, "State");
                        State = reader.ReadMessage<ConnectionState>(new ConnectionState());
                        break;
                    }
                    default: {
                        reader.Skip(fieldId, wireType);
                        break;
                    }
                }
            }
        }
                object cachedSizeId = null;
        int cachedSize = 0;
        /// <summary>
        /// Counts field 1 only when State is set, matching Serialize's null check.
        /// </summary>
        public int CalculateSize(object sizeCacheId) {
            if (cachedSizeId == sizeCacheId)
                return cachedSize;
            int size = 0;
            if (State != null) {
                size += MPB.Serializer.GetTagSize(1) + MPB.Serializer.GetMessageSize(State, sizeCacheId);
            }
            cachedSizeId = sizeCacheId;
            cachedSize = size;
            return size;
        }}

    /// <summary>
    /// Segments is copied into a new SetSegmentsArgs on each Call or CallAsync; the list reference
    /// is passed on, not a copy of its items.
    /// </summary>
    public abstract class SetSegmentsCaller<T> {
        public MPService Channel;
        bool inUse = false;
        Callback<T> onSuccess;
        public List<string> Segments;
        public abstract T Convert(SetSegmentsOutput output);
        /// <summary>
        /// Returns the converted output directly; this path ignores inUse.
        /// </summary>
        public T Call() {
            return Convert(Channel.Call<SetSegmentsArgs, SetSegmentsOutput, PlayerIOError>(304, new SetSegmentsArgs(){Segments = Segments}));
        }
        /// <summary>
        /// Single use per instance, like the other callers: a second CallAsync throws.
        /// </summary>
        public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
            if (inUse) throw new Exception("Caller already in use");
            inUse = true;
            this.onSuccess = onSuccess;
            Channel.Call<SetSegmentsArgs, SetSegmentsOutput, PlayerIOError>(304, new SetSegmentsArgs(){Segments = Segments}, success, onError);
        }
        /// <summary>
        /// Converts first, then calls onSuccess only if one was given.
        /// </summary>
        void success(SetSegmentsOutput output) {
            T convertedOutput = this.Convert(output);
            if (onSuccess != null) onSuccess(convertedOutput);
        }
    }


    /// <summary>
    /// Request with two optional strings: InvitingUserId in field 1 and InvitationChannel in field
    /// 2.
    /// </summary>
    public class AcceptInvitationArgs:IMessage {private string invitingUserId;
        public string InvitingUserId {
            get {
                return this.invitingUserId;
            }
            set {
                this.invitingUserId = value;
            }
        }
        private string invitationChannel;
        public string InvitationChannel {
            get {
                return this.invitationChannel;
            }
            set {
                this.invitationChannel = value;
            }
        }
        /// <summary>
        /// Each string is checked for null only, so an empty string is still written with its tag.
        /// Field 1 is always written before field 2.
        /// </summary>
        public void Serialize(Writer writer, object sizeCacheId){
            if (InvitingUserId != null) {
                writer.WriteTag(1, WireType.LengthDelimited);
                writer.WriteString((string) InvitingUserId);
            }
            if (InvitationChannel != null) {
                writer.WriteTag(2, WireType.LengthDelimited);
                writer.WriteString((string) InvitationChannel);
            }
        }

        /// <summary>
        /// Fields may arrive in any order, and a repeated field number overwrites the earlier
        /// value. A wrong wire type on either field throws.
        /// </summary>
        public void Deserialize(Reader reader) {
            int fieldId;
            WireType wireType;
            while(reader.ReadHeader(out fieldId, out wireType)) {
                switch (fieldId) {
                    case 1:
                    {
                        if (wireType != WireType.LengthDelimited)
                            throw new SerializationException.InvalidWireType(1, "InvitingUserId");
                        InvitingUserId = reader.ReadString();
                        break;
                    }
                    case 2:
                    {
                        if (wireType != WireType.LengthDelimited)
                            throw new SerializationException.InvalidWireType(2, "InvitationChannel");
                        InvitationChannel = reader.ReadString();
                        break;
                    }
                    default: {
                        reader.Skip(fieldId, wireType);
                        break;
                    }
                }
            }
        }
                object cachedSizeId = null;
        int cachedSize = 0;
        /// <summary>
        /// Each non-null string adds its tag size plus its string size; null fields add nothing, as
        /// in Serialize.
        /// </summary>
        public int CalculateSize(object sizeCacheId) {
            if (cachedSizeId == sizeCacheId)
                return cachedSize;
            int size = 0;
            if (InvitingUserId != null) {
                size += MPB.Serializer.GetTagSize(1) + MPB.Serializer.GetStringSize(InvitingUserId);
            }
            if (InvitationChannel != null) {
                size += MPB.Serializer.GetTagSize(2) + MPB.Serializer.GetStringSize(InvitationChannel);
            }
            cachedSizeId = sizeCacheId;
            cachedSize = size;
            return size;
        }}

    /// <summary>
    /// Empty response. Deserialize reads and discards any fields present, and the size is always 0.
    /// </summary>
    public class AcceptInvitationOutput:IMessage {
        public void Serialize(Writer writer, object sizeCacheId) {}
        public void Deserialize(Reader reader) {
            int fieldId;
            WireType wireType;
            while(reader.ReadHeader(out fieldId, out wireType)) reader.Skip(fieldId, wireType);
        }
                object cachedSizeId = null;
        int cachedSize = 0;
        public int CalculateSize(object sizeCacheId) {
            if (cachedSizeId == sizeCacheId)
                return cachedSize;
            int size = 0;
            cachedSizeId = sizeCacheId;
            cachedSize = size;
            return size;
        }}

    /// <summary>
    /// Non-generic caller: the response carries no data, so nothing is converted and onSuccess
    /// takes no arguments.
    /// </summary>
    public class AcceptInvitationCaller {
        public MPService Channel;
        bool inUse = false;
        Callback onSuccess;
        public string InvitingUserId;
        public string InvitationChannel;
        /// <summary>
        /// Sends both strings as they are when this line runs; the empty output is discarded.
        /// </summary>
        public void Call() {
            Channel.Call<AcceptInvitationArgs, AcceptInvitationOutput, PlayerIOError>(307, new AcceptInvitationArgs(){InvitingUserId = InvitingUserId, InvitationChannel = InvitationChannel});
        }
        /// <summary>
        /// The inUse guard allows one asynchronous call per instance.
        /// </summary>
        public void CallAsync(Callback onSuccess, Callback<PlayerIOError> onError) {
            if (inUse) throw new Exception("Caller already in use");
            inUse = true;
            this.onSuccess = onSuccess;
            Channel.Call<AcceptInvitationArgs, AcceptInvitationOutput, PlayerIOError>(307, new AcceptInvitationArgs(){InvitingUserId = InvitingUserId, InvitationChannel = InvitationChannel}, success, onError);
        }
        /// <summary>
        /// The output has no fields and is ignored; only completion is reported.
        /// </summary>
        void success(AcceptInvitationOutput output) {
            if (onSuccess != null) onSuccess();
        }
    }


    /// <summary>
    /// Request carrying a repeated nested IngestMetricEvent in field 1.
    /// </summary>
    public class TrackEventsArgs:IMessage {private List<IngestMetricEvent> events;
        public List<IngestMetricEvent> Events {
            get {
                return this.events;
            }
            set {
                this.events = value;
            }
        }
        /// <summary>
        /// Null events are skipped. Each non-null event is written as its own length-delimited
        /// field-1 entry and receives the shared sizeCacheId.
        /// </summary>
        public void Serialize(Writer writer, object sizeCacheId){
            if (Events != null && Events.Count > 0) {
                foreach (IngestMetricEvent value in Events) {
                        if (value == null)
                            continue;
                        writer.WriteTag(1, WireType.LengthDelimited);
                        writer.WriteMessage(value, sizeCacheId);
                }
            }
        }

        /// <summary>
        /// Each field-1 entry is parsed into a new IngestMetricEvent and appended; Events is
        /// created only when the first entry arrives.
        /// </summary>
        public void Deserialize(Reader reader) {
            int fieldId;
            WireType wireType;
            while(reader.ReadHeader(out fieldId, out wireType)) {
                switch (fieldId) {
                    case 1:
                    {
                        if (wireType != WireType.LengthDelimited)
                            throw new SerializationException.InvalidWireType(1, "Events");
                        if (Events == null)
                            Events = new List<IngestMetricEvent>();
                        Events.Add(reader.ReadMessage<IngestMetricEvent>(new IngestMetricEvent()));
                        break;
                    }
                    default: {
                        reader.Skip(fieldId, wireType);
                        break;
                    }
                }
            }
        }
                object cachedSizeId = null;
        int cachedSize = 0;
        /// <summary>
        /// Sums the tag size plus the nested size for each non-null event. With the same
        /// sizeCacheId, each event can return its own cached size.
        /// </summary>
        public int CalculateSize(object sizeCacheId) {
            if (cachedSizeId == sizeCacheId)
                return cachedSize;
            int size = 0;
            if (Events != null && Events.Count > 0) {
                foreach (IngestMetricEvent value in Events) {
                        if (value == null)
                            continue;
                        size += MPB.Serializer.GetTagSize(1) + MPB.Serializer.GetMessageSize(value, sizeCacheId);
                }
            }
            cachedSizeId = sizeCacheId;
            cachedSize = size;
            return size;
        }}

    /// <summary>
    /// One metric event: EventType as a string in field 1 and Value as a varint int32 in field 2.
    /// </summary>
    public class IngestMetricEvent:IMessage {private string eventType;
        public string EventType {
            get {
                return this.eventType;
            }
            set {
                this.eventType = value;
            }
        }
        private int value;
        public int Value {
            get {
                return this.value;
            }
            set {
                this.value = value;
            }
        }
        /// <summary>
        /// Value is omitted when it is 0, so an event with Value 0 writes only EventType, and a
        /// reader falls back to the field's default of 0. Example: EventType "x" with Value 3
        /// writes field 1 with "x", then field 2 with 3.
        /// </summary>
        public void Serialize(Writer writer, object sizeCacheId){
            if (EventType != null) {
                writer.WriteTag(1, WireType.LengthDelimited);
                writer.WriteString((string) EventType);
            }
            if (Value != default(int)) {
                writer.WriteTag(2, WireType.Varint);
                writer.WriteInt32((int) Value);
            }
        }

        /// <summary>
        /// Field 1 must be length-delimited and field 2 must be a varint; a mismatch throws
        /// InvalidWireType naming the field.
        /// </summary>
        public void Deserialize(Reader reader) {
            int fieldId;
            WireType wireType;
            while(reader.ReadHeader(out fieldId, out wireType)) {
                switch (fieldId) {
                    case 1:
                    {
                        if (wireType != WireType.LengthDelimited)
                            throw new SerializationException.InvalidWireType(1, "EventType");
                        EventType = reader.ReadString();
                        break;
                    }
                    case 2:
                    {
                        if (wireType != WireType.Varint)
                            throw new SerializationException.InvalidWireType(2, "Value");
                        Value = reader.ReadInt32();
                        break;
                    }
                    default: {
                        reader.Skip(fieldId, wireType);
                        break;
                    }
                }
            }
        }
                object cachedSizeId = null;
        int cachedSize = 0;
        /// <summary>
        /// Applies the same zero check as Serialize, so a Value of 0 adds nothing to the size.
        /// </summary>
        public int CalculateSize(object sizeCacheId) {
            if (cachedSizeId == sizeCacheId)
                return cachedSize;
            int size = 0;
            if (EventType != null) {
                size += MPB.Serializer.GetTagSize(1) + MPB.Serializer.GetStringSize(EventType);
            }
            if (Value != default(int)) {
                size += MPB.Serializer.GetTagSize(2) + MPB.Serializer.GetInt32Size((int) Value);
            }
            cachedSizeId = sizeCacheId;
            cachedSize = size;
            return size;
        }}

    /// <summary>
    /// Empty response whose fields, if any, are skipped on read.
    /// </summary>
    public class TrackEventsOutput:IMessage {
        public void Serialize(Writer writer, object sizeCacheId) {}
        public void Deserialize(Reader reader) {
            int fieldId;
            WireType wireType;
            while(reader.ReadHeader(out fieldId, out wireType)) reader.Skip(fieldId, wireType);
        }
                object cachedSizeId = null;
        int cachedSize = 0;
        public int CalculateSize(object sizeCacheId) {
            if (cachedSizeId == sizeCacheId)
                return cachedSize;
            int size = 0;
            cachedSizeId = sizeCacheId;
            cachedSize = size;
            return size;
        }}

    /// <summary>
    /// Non-generic caller that sends the Events list and reports completion without data.
    /// </summary>
    public class TrackEventsCaller {
        public MPService Channel;
        bool inUse = false;
        Callback onSuccess;
        public List<IngestMetricEvent> Events;
        /// <summary>
        /// The result is empty and discarded; this path does not use inUse.
        /// </summary>
        public void Call() {
            Channel.Call<TrackEventsArgs, TrackEventsOutput, PlayerIOError>(311, new TrackEventsArgs(){Events = Events});
        }
        /// <summary>
        /// Throws on a second asynchronous use of the same instance.
        /// </summary>
        public void CallAsync(Callback onSuccess, Callback<PlayerIOError> onError) {
            if (inUse) throw new Exception("Caller already in use");
            inUse = true;
            this.onSuccess = onSuccess;
            Channel.Call<TrackEventsArgs, TrackEventsOutput, PlayerIOError>(311, new TrackEventsArgs(){Events = Events}, success, onError);
        }
        /// <summary>
        /// Ignores the empty output and signals completion if a callback was set.
        /// </summary>
        void success(TrackEventsOutput output) {
            if (onSuccess != null) onSuccess();
        }
    }


    /// <summary>
    /// Request with a currency string in field 1 and an int amount in field 2.
    /// </summary>
    public class CurrencyAmountArgs:IMessage {private string currency;
        public string Currency {
            get {
                return this.currency;
            }
            set {
                this.currency = value;
            }
        }
        private int amount;
        public int Amount {
            get {
                return this.amount;
            }
            set {
                this.amount = value;
            }
        }
        /// <summary>
        /// Only an Amount of exactly 0 is left out. Any other value is written as a varint,
        /// negative ones included. Example: Amount -5 is written, and Amount 0 is not.
        /// </summary>
        public void Serialize(Writer writer, object sizeCacheId){
            if (Currency != null) {
                writer.WriteTag(1, WireType.LengthDelimited);
                writer.WriteString((string) Currency);
            }
            if (Amount != default(int)) {
                writer.WriteTag(2, WireType.Varint);
                writer.WriteInt32((int) Amount);
            }
        }

        /// <summary>
        /// Parses fields in any order, rejects a wrong wire type and skips unknown field numbers.
        /// </summary>
        public void Deserialize(Reader reader) {
            int fieldId;
            WireType wireType;
            while(reader.ReadHeader(out fieldId, out wireType)) {
                switch (fieldId) {
                    case 1:
                    {
                        if (wireType != WireType.LengthDelimited)
                            throw new SerializationException.InvalidWireType(1, "Currency");
                        Currency = reader.ReadString();
                        break;
                    }
                    case 2:
                    {
                        if (wireType != WireType.Varint)
                            throw new SerializationException.InvalidWireType(2, "Amount");
                        Amount = reader.ReadInt32();
                        break;
                    }
                    default: {
                        reader.Skip(fieldId, wireType);
                        break;
                    }
                }
            }
        }
                object cachedSizeId = null;
        int cachedSize = 0;
        /// <summary>
        /// Mirrors Serialize: the string is counted when it is non-null, and the amount when it is
        /// non-zero.
        /// </summary>
        public int CalculateSize(object sizeCacheId) {
            if (cachedSizeId == sizeCacheId)
                return cachedSize;
            int size = 0;
            if (Currency != null) {
                size += MPB.Serializer.GetTagSize(1) + MPB.Serializer.GetStringSize(Currency);
            }
            if (Amount != default(int)) {
                size += MPB.Serializer.GetTagSize(2) + MPB.Serializer.GetInt32Size((int) Amount);
            }
            cachedSizeId = sizeCacheId;
            cachedSize = size;
            return size;
        }}

    /// <summary>
    /// Empty response; size is always 0, and any incoming fields are skipped.
    /// </summary>
    public class CurrencyAmountOutput:IMessage {
        public void Serialize(Writer writer, object sizeCacheId) {}
        public void Deserialize(Reader reader) {
            int fieldId;
            WireType wireType;
            while(reader.ReadHeader(out fieldId, out wireType)) reader.Skip(fieldId, wireType);
        }
                object cachedSizeId = null;
        int cachedSize = 0;
        public int CalculateSize(object sizeCacheId) {
            if (cachedSizeId == sizeCacheId)
                return cachedSize;
            int size = 0;
            cachedSizeId = sizeCacheId;
            cachedSize = size;
            return size;
        }}

    /// <summary>
    /// Currency and Amount are copied into the request on each call. Because Amount defaults to 0,
    /// it is left off the wire unless set.
    /// </summary>
    public class CurrencyAmountCaller {
        public MPService Channel;
        bool inUse = false;
        Callback onSuccess;
        public string Currency;
        public int Amount;
        /// <summary>
        /// Synchronous send; the empty result is discarded.
        /// </summary>
        public void Call() {
            Channel.Call<CurrencyAmountArgs, CurrencyAmountOutput, PlayerIOError>(314, new CurrencyAmountArgs(){Currency = Currency, Amount = Amount});
        }
        /// <summary>
        /// Single-use asynchronous path guarded by inUse.
        /// </summary>
        public void CallAsync(Callback onSuccess, Callback<PlayerIOError> onError) {
            if (inUse) throw new Exception("Caller already in use");
            inUse = true;
            this.onSuccess = onSuccess;
            Channel.Call<CurrencyAmountArgs, CurrencyAmountOutput, PlayerIOError>(314, new CurrencyAmountArgs(){Currency = Currency, Amount = Amount}, success, onError);
        }
        /// <summary>
        /// Completion only; the output carries nothing.
        /// </summary>
        void success(CurrencyAmountOutput output) {
            if (onSuccess != null) onSuccess();
        }
    }


    /// <summary>
    /// Request with no fields, used only to trigger the operation; size is always 0.
    /// </summary>
    public class SocialRefreshArgs:IMessage {
        public void Serialize(Writer writer, object sizeCacheId) {}
        public void Deserialize(Reader reader) {
            int fieldId;
            WireType wireType;
            while(reader.ReadHeader(out fieldId, out wireType)) reader.Skip(fieldId, wireType);
        }
                object cachedSizeId = null;
        int cachedSize = 0;
        public int CalculateSize(object sizeCacheId) {
            if (cachedSizeId == sizeCacheId)
                return cachedSize;
            int size = 0;
            cachedSizeId = sizeCacheId;
            cachedSize = size;
            return size;
        }}

    public partial class SocialRefreshOutput:IMessage {private Profile myProfile;
        /// <summary>
        /// Response holding the caller's own Profile in field 1, a repeated Profile list of friends
        /// in field 2, and a repeated string list of ignored entries in field 3.
        /// </summary>
        public Profile MyProfile {
            get {
                return this.myProfile;
            }
            set {
                this.myProfile = value;
            }
        }
        private List<Profile> friends;
        public List<Profile> Friends {
            get {
                return this.friends;
            }
            set {
                this.friends = value;
            }
        }
        private List<string> ignored;
        public List<string> Ignored {
            get {
                return this.ignored;
            }
            set {
                this.ignored = value;
            }
        }
        /// <summary>
        /// Writes fields in number order: MyProfile if it is set, then each non-null friend as
        /// field 2, then each non-null ignored string as field 3.
        /// </summary>
        public void Serialize(Writer writer, object sizeCacheId){
            if (MyProfile != null) {
                writer.WriteTag(1, WireType.LengthDelimited);
                writer.WriteMessage(MyProfile, sizeCacheId);
            }
            if (Friends != null && Friends.Count > 0) {
                foreach (Profile value in Friends) {
                        if (value == null)
                            continue;
                        writer.WriteTag(2, WireType.LengthDelimited);
                        writer.WriteMessage(value, sizeCacheId);
                }
            }
            if (Ignored != null && Ignored.Count > 0) {
                foreach (string value in Ignored) {
                        if (value == null)
                            continue;
                        writer.WriteTag(3, WireType.LengthDelimited);
                        writer.WriteString((string) value);
                }
            }
        }

        /// <summary>
        /// Friends and Ignored are created on their first entry and appended to, while MyProfile is
        /// replaced if field 1 repeats. A list with no incoming entries stays null rather than
        /// empty.
        /// </summary>
        public void Deserialize(Reader reader) {
            int fieldId;
            WireType wireType;
            while(reader.ReadHeader(out fieldId, out wireType)) {
                switch (fieldId) {
                    case 1:
                    {
                        if (wireType != WireType.LengthDelimited)
                            throw new SerializationException.InvalidWireType(1, "MyProfile");
                        MyProfile = reader.ReadMessage<Profile>(new Profile());
                        break;
                    }
                    case 2:
                    {
                        if (wireType != WireType.LengthDelimited)
                            throw new SerializationException.InvalidWireType(2, "Friends");
                        if (Friends == null)
                            Friends = new List<Profile>();
                        // Each friend is read into a new Profile, so the entries never share an
                        // instance.
                        Friends.Add(reader.ReadMessage<Profile>(new Profile()));
                        break;
                    }
                    case 3:
                    {
                        if (wireType != WireType.LengthDelimited)
                            throw new SerializationException.InvalidWireType(3, "Ignored");
                        if (Ignored == null)
                            Ignored = new List<string>();
                        Ignored.Add(reader.ReadString());
                        break;
                    }
                    default: {
                        reader.Skip(fieldId, wireType);
                        break;
                    }
                }
            }
        }
    }
}

}
