// Other names under which the files of this library call the protobuf runtime (Internal/MPB)
// and the RPC channel (PlayerIOChannel); each alias names one existing type.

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
global using ClientInfo_Entry = PlayerIOClient.Internal.PlayerIOChannel.KeyValueItem;
global using msgClientInfoEntry = PlayerIOClient.Internal.PlayerIOChannel.KeyValueItem;
global using ConnectionState = PlayerIOClient.Internal.PlayerIOChannel.PlayerInsightState;
global using msg_PlayerInsightState = PlayerIOClient.Internal.PlayerIOChannel.PlayerInsightState;
global using PlayerProfile = PlayerIOClient.Internal.PlayerIOChannel.PlayerInsightState;
global using ObjectProperty = PlayerIOClient.Internal.PlayerIOChannel.PropertyUpdate;

// The key/value converter
global using DictionaryStringString = PlayerIOClient.Internal.Converters;
global using ClientInfoConverter = PlayerIOClient.Internal.Converters;
global using Helper = PlayerIOClient.Internal.Converters;
global using EncodableDictionaryMessage = PlayerIOClient.Internal.Converters;
global using DictionaryConverter = PlayerIOClient.Internal.Converters;

// The channel under the other names of its fragments (not Connection, PlayerIO or Message: the
// public room client, the public PlayerIO and the room message have those names)
global using MessageIdentifiers = PlayerIOClient.Internal.PlayerIOChannel;
global using Reflection = PlayerIOClient.Internal.PlayerIOChannel;
global using Channel = PlayerIOClient.Internal.PlayerIOChannel;
global using RPCChannel = PlayerIOClient.Internal.PlayerIOChannel;

// The list conversions under their other name
global using ListHelper = PlayerIOClient.Internal.ConvertHelper;

// The database value model under its other names (DatabaseObject.cs, BigDBImpl.cs, Shared.cs, VaultItem.cs)
global using DbValueType = PlayerIOClient.Internal.PlayerIOChannel.PropertyType;
global using MessageValueType = PlayerIOClient.Internal.PlayerIOChannel.PropertyType;
global using DeepOperation = PlayerIOClient.Internal.PropertyOperation;
global using DatabaseProp = PlayerIOClient.Internal.DbValue;
global using ValueMapper = PlayerIOClient.Internal.DbValue;
global using Helpers = PlayerIOClient.Internal.BigDBImpl;

// The façade's helpers under the names their callers use
global using PlayerInsightManager = PlayerIOClient.Internal.PlayerIOChannel;
global using PlayerIODialogs = PlayerIOClient.Internal.Yahoo_optional;
global using CrypterOutputStream = PlayerIOClient.Internal.DictionarySerializer;
global using YahooProfiles_Impl = PlayerIOClient.Internal.YahooImpl;
global using YahooProfile_Impl = PlayerIOClient.Internal.YahooProfileImpl;

// The room socket code under its other names (abstract_optional.Connection.cs, PlayerIOClient.Multiplayer.cs)
global using Protocol = PlayerIOClient.Internal.ConnectionType;
global using ThreadSafeQueue = PlayerIOClient.Internal.Unity3dMessagePump;
