// Other names under which the files of this library call the protobuf runtime (Internal/MPB)
// and the RPC channel (identifier103); each alias names one existing type.

// Messages, writer and reader
global using IProtobufMessage = PlayerIOClient.Internal.MPB.IMessage;
global using MessageBase = PlayerIOClient.Internal.MPB.IMessage;
global using MessageObject = PlayerIOClient.Internal.MPB.IMessage;
global using Serializable = PlayerIOClient.Internal.MPB.IMessage;
global using MPBSerializable = PlayerIOClient.Internal.MPB.IMessage;
global using IMessageSerializer = PlayerIOClient.Internal.MPB.IMessage;
global using Writer = PlayerIOClient.Internal.MPB.ProtobufWriter;
global using IWriter = PlayerIOClient.Internal.MPB.ProtobufWriter;
global using MessageWriter = PlayerIOClient.Internal.MPB.ProtobufWriter;
global using PacketWriter = PlayerIOClient.Internal.MPB.ProtobufWriter;
global using CodedOutput = PlayerIOClient.Internal.MPB.ProtobufWriter;
global using Reader = PlayerIOClient.Internal.MPB.ProtobufReader;
global using IReader = PlayerIOClient.Internal.MPB.ProtobufReader;
global using MessageReader = PlayerIOClient.Internal.MPB.ProtobufReader;
global using PacketReader = PlayerIOClient.Internal.MPB.ProtobufReader;
global using StreamInput = PlayerIOClient.Internal.MPB.ProtobufReader;
global using Wire = PlayerIOClient.Internal.MPB.WireType;
global using ProtobufOutput = PlayerIOClient.Internal.MPB.CodedOutputStream;
global using InputWithBytes = PlayerIOClient.Internal.MPB.ProtobufInput;

// Sizes and (de)serialisation
global using SizeUtil = PlayerIOClient.Internal.MPB.BytesSizeExtensions;
global using SizeCalculator = PlayerIOClient.Internal.MPB.BytesSizeExtensions;
global using ProtocolParser = PlayerIOClient.Internal.MPB.BytesSizeExtensions;
global using ProtobufSizeCalculator = PlayerIOClient.Internal.MPB.BytesSizeExtensions;
global using identifier796 = PlayerIOClient.Internal.MPB.Serializer;

// Decoding errors (see MessageStreamException)
global using Errors = PlayerIOClient.Internal.MPB.MessageStreamException;
global using SerializationException = PlayerIOClient.Internal.MPB.MessageStreamException;
global using MessageProtocol = PlayerIOClient.Internal.MPB.MessageStreamException;
global using ProtocolBufferException = PlayerIOClient.Internal.MPB.MessageStreamException.ProtocolBufferException;

// The schema model under the names PlayerGenericGenerator uses
global using FieldOption = PlayerIOClient.Internal.MPB.FieldRepetition;
global using GenMessage = PlayerIOClient.Internal.MPB.Schema;
global using GenField = PlayerIOClient.Internal.MPB.Field;
global using GenBuildinField = PlayerIOClient.Internal.MPB.ValueTypeField;
global using GenCustomField = PlayerIOClient.Internal.MPB.MessageField;
global using GenEnumField = PlayerIOClient.Internal.MPB.EnumField;

// Messages of the channel that its files call by a second name
global using ClientInfo_Entry = PlayerIOClient.Internal.identifier103.identifier119;
global using KeyValueItem = PlayerIOClient.Internal.identifier103.identifier119;
global using msgClientInfoEntry = PlayerIOClient.Internal.identifier103.identifier119;
global using identifier129 = PlayerIOClient.Internal.identifier103.PlayerInsightState;
global using ConnectionState = PlayerIOClient.Internal.identifier103.PlayerInsightState;
global using msg_PlayerInsightState = PlayerIOClient.Internal.identifier103.PlayerInsightState;
global using PlayerProfile = PlayerIOClient.Internal.identifier103.PlayerInsightState;
global using identifier336 = PlayerIOClient.Internal.identifier103.Value;
global using identifier333 = PlayerIOClient.Internal.identifier103.PropertyUpdate;
global using ObjectProperty = PlayerIOClient.Internal.identifier103.PropertyUpdate;
global using identifier438 = PlayerIOClient.Internal.identifier103.IngestMetricEvent;
global using identifier482 = PlayerIOClient.Internal.identifier103.ObjectWriteRequest;
global using identifier485 = PlayerIOClient.Internal.identifier103.ObjectNew;
global using identifier489 = PlayerIOClient.Internal.identifier103.ObjectWriteResponse;
global using identifier491 = PlayerIOClient.Internal.identifier103.ObjectItem;
global using identifier497 = PlayerIOClient.Internal.identifier103.ObjectGetRequest;
global using identifier499 = PlayerIOClient.Internal.identifier103.ObjectId;
global using identifier502 = PlayerIOClient.Internal.identifier103.ObjectGetResponse;
global using identifier505 = PlayerIOClient.Internal.identifier103.ObjectBulkRequest;
global using identifier509 = PlayerIOClient.Internal.identifier103.ObjectChanges;
global using identifier517 = PlayerIOClient.Internal.identifier103.LockType;
global using identifier601 = PlayerIOClient.Internal.identifier103.SendPasswordResetMailRequest;
global using identifier604 = PlayerIOClient.Internal.identifier103.SendPasswordResetMailResponse;
global using identifier606 = PlayerIOClient.Internal.identifier103.CreateLoginMessage;
global using identifier613 = PlayerIOClient.Internal.identifier103.CreateLoginFromLoginTokenResponse;
global using identifier620 = PlayerIOClient.Internal.identifier103.msgAuthWithFacebookOAuth;
global using identifier627 = PlayerIOClient.Internal.identifier103.msgAuthWithFacebookOAuthOutput;
global using identifier636 = PlayerIOClient.Internal.identifier103.msgAuthWithSteam;
global using identifier643 = PlayerIOClient.Internal.identifier103.msgAuthWithSteamOutput;
global using identifier426 = PlayerIOClient.Internal.identifier103.SetSegmentsArgs;
global using identifier428 = PlayerIOClient.Internal.identifier103.SetSegmentsOutput;
global using identifier431 = PlayerIOClient.Internal.identifier103.AcceptInvitationArgs;
global using identifier434 = PlayerIOClient.Internal.identifier103.AcceptInvitationOutput;
global using identifier436 = PlayerIOClient.Internal.identifier103.TrackEventsArgs;
global using identifier441 = PlayerIOClient.Internal.identifier103.TrackEventsOutput;
global using identifier443 = PlayerIOClient.Internal.identifier103.CurrencyAmountArgs;
global using identifier446 = PlayerIOClient.Internal.identifier103.CurrencyAmountOutput;

// The key/value converter
global using DictionaryStringString = PlayerIOClient.Internal.identifier726;
global using ClientInfoConverter = PlayerIOClient.Internal.identifier726;
global using Helper = PlayerIOClient.Internal.identifier726;
global using EncodableDictionaryMessage = PlayerIOClient.Internal.identifier726;
global using DictionaryConverter = PlayerIOClient.Internal.identifier726;

// The channel under the other names of its fragments (not Connection, PlayerIO or Message: the
// public room client, the public PlayerIO and the room message have those names)
global using PlayerIOChannel = PlayerIOClient.Internal.identifier103;
global using MessageIdentifiers = PlayerIOClient.Internal.identifier103;
global using Reflection = PlayerIOClient.Internal.identifier103;
global using Channel = PlayerIOClient.Internal.identifier103;
global using RPCChannel = PlayerIOClient.Internal.identifier103;
global using PayVaultContents = PlayerIOClient.Internal.identifier103.identifier324;

// The list conversions under their other name
global using ListHelper = PlayerIOClient.Internal.ConvertHelper;

// The coroutine pump that runs the HTTP channel's calls
global using identifier19 = PlayerIOClient.Internal.Unity3dMessagePump;

// The database value model under its other names (DatabaseObject.cs, BigDBImpl.cs, Shared.cs, VaultItem.cs)
global using DbValueType = PlayerIOClient.Internal.identifier103.PropertyType;
global using MessageValueType = PlayerIOClient.Internal.identifier103.PropertyType;
global using DeepOperation = PlayerIOClient.Internal.PropertyOperation;
global using DatabaseProp = PlayerIOClient.Internal.DbValue;
global using ValueMapper = PlayerIOClient.Internal.DbValue;
global using Helpers = PlayerIOClient.Internal.BigDBImpl;

// The façade's helpers under the names their callers use
global using PlayerInsightManager = PlayerIOClient.Internal.identifier103;
global using PlayerIODialogs = PlayerIOClient.Internal.Yahoo_optional;
global using CrypterOutputStream = PlayerIOClient.Internal.DictionarySerializer;
global using YahooProfiles_Impl = PlayerIOClient.Internal.YahooImpl;
global using YahooProfile_Impl = PlayerIOClient.Internal.YahooProfileImpl;

// The room socket code under its other names (abstract_optional.Connection.cs, PlayerIOClient.Multiplayer.cs)
global using Protocol = PlayerIOClient.Internal.ConnectionType;
global using ThreadSafeQueue = PlayerIOClient.Internal.Unity3dMessagePump;
