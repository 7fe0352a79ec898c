/*
 * Defines the wire messages for a server setup exchange and holds the values of a server
 * heartbeat. Each message encodes fields as tag and wire-type pairs. Fields left at their default
 * (null, false, zero, or an empty list) are left out of the encoding and out of the size count. On
 * reading, unknown field ids are skipped. SetupArguments is read and sized here, and SetupOutput
 * is written, read and sized; each caches its computed size against a caller-supplied token
 * object. Setup<T> copies its public fields into a SetupArguments, sends them as operation 504
 * over its Channel, either blocking or with callbacks, and turns the SetupOutput into T through
 * the abstract Convert.
 */
using System;
using System.Collections.Generic;

using PlayerIOClient.Internal.MPB;

namespace PlayerIOClient.Internal {
  using ServerEndpoint = PlayerIOChannel.ServerEndpointMessage;
  public abstract partial class PlayerIOChannel {

    /// <summary>
    /// Arguments of the setup call
    /// </summary>
    public partial class SetupArguments : Serializable {
       #region Meta
    /// <summary>
    /// Reads field headers until ReadHeader reports no more, filling the matching member for each
    /// known field id. A field whose wire type does not match throws ValueDeserializationException
    /// carrying the id and member name. A scalar field that appears twice keeps the last value
    /// read.
    /// </summary>
    public void Deserialize(PacketReader reader) {
        int fieldId;
      WireType wireType;

        // The loop has no other exit besides a thrown exception, so every remaining header in the
        // reader is consumed.
        while (reader.ReadHeader(out fieldId, out wireType)) {
            switch (fieldId) {
                case 1:
                    //Check if type matches
                    if (wireType != WireType.LengthDelimited) throw new SerializationErrors.ValueDeserializationException(1, "ClusterAccessKey");
                    //Read the value and assign it to the instance
                    this.ClusterAccessKey = reader.ReadString();
                    break;
                case 2:
                    // Booleans travel as varints, so a length-delimited value under tag 2 is
                    // rejected rather than read.
                    if (wireType != WireType.Varint) throw new SerializationErrors.ValueDeserializationException(2, "IsDevelopmentServer");
                    this.IsDevelopmentServer = reader.ReadBool();
                    break;
                case 3:
                    // Ports is repeated and unpacked: each tag-3 entry carries exactly one varint,
                    // so a non-varint entry is rejected.
                    if (wireType != WireType.Varint) throw new SerializationErrors.ValueDeserializationException(3, "Ports");
                    // The list is created lazily, so Ports stays null unless at least one tag-3
                    // entry arrives; if the instance already holds a list, new values are appended
                    // to it rather than replacing it.
                    if (this.Ports == null) this.Ports = new List<int>();
                    this.Ports.Add(reader.ReadInt32());
                    break;
                case 4:
                    if (wireType != WireType.LengthDelimited) throw new SerializationErrors.ValueDeserializationException(4, "MachineName");
                    this.MachineName = reader.ReadString();
                    break;
                case 5:
                    if (wireType != WireType.LengthDelimited) throw new SerializationErrors.ValueDeserializationException(5, "Version");
                    this.Version = reader.ReadString();
                    break;
                // Tags 6 through 9 have no case here, so such entries reach the default branch and
                // are skipped.
                case 10:
                    if (wireType != WireType.LengthDelimited) throw new SerializationErrors.ValueDeserializationException(10, "MachineId");
                    this.MachineId = reader.ReadString();
                    break;
                case 11:
                    if (wireType != WireType.LengthDelimited) throw new SerializationErrors.ValueDeserializationException(11, "os");
                    this.os = reader.ReadString();
                    break;
                case 12:
                    if (wireType != WireType.LengthDelimited) throw new SerializationErrors.ValueDeserializationException(12, "cpu");
                    this.cpu = reader.ReadString();
                    break;
                case 13:
                    if (wireType != WireType.Varint) throw new SerializationErrors.ValueDeserializationException(13, "cpuCores");
                    // The hardware counters 13 to 18 are read as unsigned 32-bit varints into uint
                    // members.
                    this.cpuCores = reader.ReadUInt32();
                    break;
                case 14:
                    if (wireType != WireType.Varint) throw new SerializationErrors.ValueDeserializationException(14, "cpuLogicalCores");
                    this.cpuLogicalCores = reader.ReadUInt32();
                    break;
                case 15:
                    if (wireType != WireType.Varint) throw new SerializationErrors.ValueDeserializationException(15, "cpuAddressWidth");
                    this.cpuAddressWidth = reader.ReadUInt32();
                    break;
                case 16:
                    if (wireType != WireType.Varint) throw new SerializationErrors.ValueDeserializationException(16, "cpuMaxClockSpeed");
                    this.cpuMaxClockSpeed = reader.ReadUInt32();
                    break;
                case 17:
                    if (wireType != WireType.Varint) throw new SerializationErrors.ValueDeserializationException(17, "ramMegabytes");
                    this.ramMegabytes = reader.ReadUInt32();
                    break;
                case 18:
                    if (wireType != WireType.Varint) throw new SerializationErrors.ValueDeserializationException(18, "ramSpeed");
                    this.ramSpeed = reader.ReadUInt32();
                    break;

                // Skip consumes the value according to its wire type, so reading stays aligned on
                // the next header.
                default:
                    //We don't know how to read this
                    //Either this is a newer version with added data or something went wrong
                    reader.Skip(fieldId, wireType);
                    break;
            }
        }
      }
    /// <summary>
    /// Adds tag size plus value size for each field that would be written, and remembers the total
    /// against sizeCacheId. A later call with the same token object returns the stored total
    /// without looking at the fields again, so a caller that changes fields must pass a different
    /// token to get a fresh count.
    /// </summary>
    public int CalculateSize(object sizeCacheId) {
        // The comparison is reference equality on object, so only the very same token instance
        // hits the cache; an equal but distinct token recomputes.
        if (this.cachedSizeId == sizeCacheId) return this.cachedSize;

        int packetByteSize = 0;

        // A null string adds nothing, but an empty string still counts its tag and length prefix.
        // For example, a ClusterAccessKey of "abc" adds the size of tag 1 plus the string size
        // reported for three characters.
        if (this.ClusterAccessKey != null) {
          packetByteSize += Serializer.GetTagSize(1);
          packetByteSize += Serializer.GetStringSize(this.ClusterAccessKey);
        }
        // False is the default and is omitted, so only a true flag adds its tag and one bool
        // value.
        if (this.IsDevelopmentServer) {
          packetByteSize += Serializer.GetTagSize(2);
          packetByteSize += Serializer.GetBoolSize(this.IsDevelopmentServer);
        }
        if (this.Ports != null && this.Ports.Count > 0) {
          // Each port pays for its own tag because entries are not packed. For example, three
          // ports add three tag-3 sizes plus the three Int32 sizes.
          foreach (var rep in this.Ports) {
            packetByteSize += Serializer.GetTagSize(3);
            packetByteSize += Serializer.GetInt32Size(rep);
          }
        }
        if (this.MachineName != null) {
          packetByteSize += Serializer.GetTagSize(4);
          packetByteSize += Serializer.GetStringSize(this.MachineName);
        }
        if (this.Version != null) {
          packetByteSize += Serializer.GetTagSize(5);
          packetByteSize += Serializer.GetStringSize(this.Version);
        }
        if (this.MachineId != null) {
          packetByteSize += Serializer.GetTagSize(10);
          packetByteSize += Serializer.GetStringSize(this.MachineId);
        }
        if (this.os != null) {
          packetByteSize += Serializer.GetTagSize(11);
          packetByteSize += Serializer.GetStringSize(this.os);
        }
        if (this.cpu != null) {
          packetByteSize += Serializer.GetTagSize(12);
          packetByteSize += Serializer.GetStringSize(this.cpu);
        }
        // Zero is treated as absent for every uint field, matching how a reader leaves an unsent
        // uint at zero.
        if (this.cpuCores != 0U) {
          packetByteSize += Serializer.GetTagSize(13);
          packetByteSize += Serializer.GetUInt32Size(this.cpuCores);
        }
        if (this.cpuLogicalCores != 0U) {
          packetByteSize += Serializer.GetTagSize(14);
          packetByteSize += Serializer.GetUInt32Size(this.cpuLogicalCores);
        }
        if (this.cpuAddressWidth != 0U) {
          packetByteSize += Serializer.GetTagSize(15);
          packetByteSize += Serializer.GetUInt32Size(this.cpuAddressWidth);
        }
        if (this.cpuMaxClockSpeed != 0U) {
          packetByteSize += Serializer.GetTagSize(16);
          packetByteSize += Serializer.GetUInt32Size(this.cpuMaxClockSpeed);
        }
        if (this.ramMegabytes != 0U) {
          packetByteSize += Serializer.GetTagSize(17);
          packetByteSize += Serializer.GetUInt32Size(this.ramMegabytes);
        }
        if (this.ramSpeed != 0U) {
          packetByteSize += Serializer.GetTagSize(18);
          packetByteSize += Serializer.GetUInt32Size(this.ramSpeed);
        }



        // Token and size are stored together so the next call can check the token before trusting
        // the size.
        this.cachedSizeId = sizeCacheId;
        this.cachedSize = packetByteSize;
        return packetByteSize;
      }
    /// <summary>
    /// Token of the last size calculation; it starts null, before any size has been computed.
    /// </summary>
    private object cachedSizeId = null;
    /// <summary>
    /// Byte count that goes with cachedSizeId; only meaningful when the token matches.
    /// </summary>
    private int cachedSize = 0;

    #endregion
  }

    /// <summary>
    /// Output of the setup call
    /// </summary>
    public class SetupOutput : Serializable {
      /// <summary>
      /// Unique Id for this instance (cross cluster)
      /// Tag: 1, Type: String
      /// </summary>
      public string InstanceId { get; set; }


      /// <summary>
      /// Name of the cluster that this instance is connecting to
      /// Tag: 2, Type: String
      /// </summary>
      public string JoinedClusterName { get; set; }


      /// <summary>
      /// Max number of players this machine allows per room
      /// Tag: 3, Type: UInt
      /// </summary>
      public uint MaxPlayersPerRoom { get; set; }


      /// <summary>
      /// Tag: 4, Type: UInt
      /// </summary>
      public uint MaxCPUWatchTime { get; set; }


      /// <summary>
      /// Tag: 5, Type: UInt
      /// </summary>
      public uint MaxRoomMB { get; set; }


      /// <summary>
      /// Whether the default rooms should have codescan enabled
      /// Tag: 6, Type: Bool
      /// </summary>
      public bool CodescanGameCode { get; set; }


      /// <summary>
      /// Channel encryption key
      /// Tag: 7, Type: ByteArray
      /// </summary>
      public byte[] EncryptionKey { get; set; }


      /// <summary>
      /// List of valid endpoints
      /// Tag: 8, Type: Repeated Serializable
      /// </summary>
      public List<ServerEndpoint> ValidEndpoints { get; set; }


      /// <summary>
      /// Development server required version (PlayerIO library)
      /// Tag: 9, Type: String
      /// </summary>
      public string DevelopmentServerRequiredVersion { get; set; }


      /// <summary>
      /// Development server latest version (PlayerIO library)
      /// Tag: 10, Type: String
      /// </summary>
      public string DevelopmentServerLatestVersion { get; set; }


      /// <summary>
      /// Development server download url (PlayerIO library)
      /// Tag: 11, Type: String
      /// </summary>
      public string DevelopmentServerDownloadUrl { get; set; }


      /// <summary>
      /// Development server release notes (PlayerIO library)
      /// Tag: 12, Type: String
      /// </summary>
      public string DevelopmentServerReleaseNotes { get; set; }


      /// <summary>
      /// List of endpoints to call game api
      /// Tag: 13, Type: Repeated String
      /// </summary>
      public List<string> APIEndpoints { get; set; }

      #region Meta
      /// <summary>
      /// Writes fields in ascending tag order, using the same omission rules that CalculateSize
      /// applies, so the bytes written match the counted size. sizeCacheId is passed on to
      /// WriteMessage for the nested endpoints.
      /// </summary>
      public void Serialize(PacketWriter writer, object sizeCacheId) {
        //Go through all fields and write them to the stream
        if (this.InstanceId != null) {
          writer.WriteTag(1, WireType.LengthDelimited);
          writer.WriteString(this.InstanceId);
        }
        if (this.JoinedClusterName != null) {
          writer.WriteTag(2, WireType.LengthDelimited);
          writer.WriteString(this.JoinedClusterName);
        }
        // Uint limits of zero are not written, so a reader sees them as zero either way.
        if (this.MaxPlayersPerRoom != 0U) {
          writer.WriteTag(3, WireType.Varint);
          writer.WriteUInt32(this.MaxPlayersPerRoom);
        }
        if (this.MaxCPUWatchTime != 0U) {
          writer.WriteTag(4, WireType.Varint);
          writer.WriteUInt32(this.MaxCPUWatchTime);
        }
        if (this.MaxRoomMB != 0U) {
          writer.WriteTag(5, WireType.Varint);
          writer.WriteUInt32(this.MaxRoomMB);
        }
        if (this.CodescanGameCode) {
          writer.WriteTag(6, WireType.Varint);
          writer.WriteBool(this.CodescanGameCode);
        }
        // Only a null key is omitted; a non-null empty array is still written as a tag and a
        // zero-length value.
        if (this.EncryptionKey != null) {
          writer.WriteTag(7, WireType.LengthDelimited);
          writer.WriteBytes(this.EncryptionKey);
        }
        // Each endpoint is written as its own length-delimited tag-8 entry.
        if (this.ValidEndpoints != null && this.ValidEndpoints.Count > 0) {
          foreach (var rep in this.ValidEndpoints) {
            // Null entries are skipped here and in CalculateSize alike, so the counted size and
            // the written bytes stay equal.
            if (rep != null) {
              writer.WriteTag(8, WireType.LengthDelimited);
              writer.WriteMessage(rep, sizeCacheId);
            }
          }
        }
        if (this.DevelopmentServerRequiredVersion != null) {
          writer.WriteTag(9, WireType.LengthDelimited);
          writer.WriteString(this.DevelopmentServerRequiredVersion);
        }
        if (this.DevelopmentServerLatestVersion != null) {
          writer.WriteTag(10, WireType.LengthDelimited);
          writer.WriteString(this.DevelopmentServerLatestVersion);
        }
        if (this.DevelopmentServerDownloadUrl != null) {
          writer.WriteTag(11, WireType.LengthDelimited);
          writer.WriteString(this.DevelopmentServerDownloadUrl);
        }
        if (this.DevelopmentServerReleaseNotes != null) {
          writer.WriteTag(12, WireType.LengthDelimited);
          writer.WriteString(this.DevelopmentServerReleaseNotes);
        }
        // API endpoints follow the same rule: one tag-13 string per non-null entry, in list order.
        if (this.APIEndpoints != null && this.APIEndpoints.Count > 0) {
          foreach (var rep in this.APIEndpoints) {
            if (rep != null) {
              writer.WriteTag(13, WireType.LengthDelimited);
              writer.WriteString(rep);
            }
          }
        }
    }
      /// <summary>
      /// Mirror of Serialize. Every known tag is checked against its expected wire type before
      /// reading, and unknown tags are skipped.
      /// </summary>
      public void Deserialize(PacketReader reader) {
        int fieldId;
      WireType wireType;

        while (reader.ReadHeader(out fieldId, out wireType)) {
            switch (fieldId) {
                case 1:
                    //Check if type matches
                    if (wireType != PlayerIOClient.Internal.MPB.WireType.LengthDelimited) throw new PlayerIOClient.Internal.MPB.SerializationErrors.ValueDeserializationException(1, "InstanceId");
                    //Read the value and assign it to the instance
                    this.InstanceId = reader.ReadString();
                    break;
                case 2:
                    if (wireType != PlayerIOClient.Internal.MPB.WireType.LengthDelimited) throw new PlayerIOClient.Internal.MPB.SerializationErrors.ValueDeserializationException(2, "JoinedClusterName");
                    this.JoinedClusterName = reader.ReadString();
                    break;
                case 3:
                    if (wireType != PlayerIOClient.Internal.MPB.WireType.Varint) throw new PlayerIOClient.Internal.MPB.SerializationErrors.ValueDeserializationException(3, "MaxPlayersPerRoom");
                    this.MaxPlayersPerRoom = reader.ReadUInt32();
                    break;
                case 4:
                    if (wireType != PlayerIOClient.Internal.MPB.WireType.Varint) throw new PlayerIOClient.Internal.MPB.SerializationErrors.ValueDeserializationException(4, "MaxCPUWatchTime");
                    this.MaxCPUWatchTime = reader.ReadUInt32();
                    break;
                case 5:
                    if (wireType != PlayerIOClient.Internal.MPB.WireType.Varint) throw new PlayerIOClient.Internal.MPB.SerializationErrors.ValueDeserializationException(5, "MaxRoomMB");
                    this.MaxRoomMB = reader.ReadUInt32();
                    break;
                case 6:
                    if (wireType != PlayerIOClient.Internal.MPB.WireType.Varint) throw new PlayerIOClient.Internal.MPB.SerializationErrors.ValueDeserializationException(6, "CodescanGameCode");
                    this.CodescanGameCode = reader.ReadBool();
                    break;
                case 7:
                    // The key is read as a length-delimited byte array and replaces any earlier
                    // value.
                    if (wireType != PlayerIOClient.Internal.MPB.WireType.LengthDelimited) throw new PlayerIOClient.Internal.MPB.SerializationErrors.ValueDeserializationException(7, "EncryptionKey");
                    this.EncryptionKey = reader.ReadBytes();
                    break;
                case 8:
                    if (wireType != PlayerIOClient.Internal.MPB.WireType.LengthDelimited) throw new PlayerIOClient.Internal.MPB.SerializationErrors.ValueDeserializationException(8, "ValidEndpoints");
                    // As with Ports, the list is created only when the first endpoint arrives and
                    // is otherwise appended to.
                    if (this.ValidEndpoints == null) this.ValidEndpoints = new List<ServerEndpoint>();
                    //Throw data through the serializer
                    this.ValidEndpoints.Add(reader.ReadMessage(new ServerEndpoint()));
                    break;
                case 9:
                    if (wireType != PlayerIOClient.Internal.MPB.WireType.LengthDelimited) throw new PlayerIOClient.Internal.MPB.SerializationErrors.ValueDeserializationException(9, "DevelopmentServerRequiredVersion");
                    this.DevelopmentServerRequiredVersion = reader.ReadString();
                    break;
                case 10:
                    if (wireType != PlayerIOClient.Internal.MPB.WireType.LengthDelimited) throw new PlayerIOClient.Internal.MPB.SerializationErrors.ValueDeserializationException(10, "DevelopmentServerLatestVersion");
                    this.DevelopmentServerLatestVersion = reader.ReadString();
                    break;
                case 11:
                    if (wireType != PlayerIOClient.Internal.MPB.WireType.LengthDelimited) throw new PlayerIOClient.Internal.MPB.SerializationErrors.ValueDeserializationException(11, "DevelopmentServerDownloadUrl");
                    this.DevelopmentServerDownloadUrl = reader.ReadString();
                    break;
                case 12:
                    if (wireType != PlayerIOClient.Internal.MPB.WireType.LengthDelimited) throw new PlayerIOClient.Internal.MPB.SerializationErrors.ValueDeserializationException(12, "DevelopmentServerReleaseNotes");
                    this.DevelopmentServerReleaseNotes = reader.ReadString();
                    break;
                case 13:
                    if (wireType != PlayerIOClient.Internal.MPB.WireType.LengthDelimited) throw new PlayerIOClient.Internal.MPB.SerializationErrors.ValueDeserializationException(13, "APIEndpoints");
                    // Each tag-13 entry adds one string, in the order received.
                    if (this.APIEndpoints == null) this.APIEndpoints = new List<string>();
                    this.APIEndpoints.Add(reader.ReadString());
                    break;

                // Unknown tags are consumed and dropped, keeping the reader aligned.
                default:
                    reader.Skip(fieldId, wireType);
                    break;
            }
        }
      }
    /// <summary>
    /// Same caching scheme as SetupArguments.CalculateSize: a hit on the identical token returns
    /// the stored total, and otherwise every non-default field is counted.
    /// </summary>
    public int CalculateSize(object sizeCacheId) {
        if (this.cachedSizeId == sizeCacheId) return this.cachedSize;

        int packetByteSize = 0;

        if (this.InstanceId != null) {
          packetByteSize += Serializer.GetTagSize(1);
          packetByteSize += Serializer.GetStringSize(this.InstanceId);
        }
        if (this.JoinedClusterName != null) {
          packetByteSize += Serializer.GetTagSize(2);
          packetByteSize += Serializer.GetStringSize(this.JoinedClusterName);
        }
        if (this.MaxPlayersPerRoom != 0U) {
          packetByteSize += Serializer.GetTagSize(3);
          packetByteSize += Serializer.GetUInt32Size(this.MaxPlayersPerRoom);
        }
        if (this.MaxCPUWatchTime != 0U) {
          packetByteSize += Serializer.GetTagSize(4);
          packetByteSize += Serializer.GetUInt32Size(this.MaxCPUWatchTime);
        }
        if (this.MaxRoomMB != 0U) {
          packetByteSize += Serializer.GetTagSize(5);
          packetByteSize += Serializer.GetUInt32Size(this.MaxRoomMB);
        }
        if (this.CodescanGameCode) {
          packetByteSize += Serializer.GetTagSize(6);
          packetByteSize += Serializer.GetBoolSize(this.CodescanGameCode);
        }
        if (this.EncryptionKey != null) {
          packetByteSize += Serializer.GetTagSize(7);
          // The byte array size is counted whenever the key is non-null, including when it is
          // empty, in line with Serialize.
          packetByteSize += Serializer.GetBytesSize(this.EncryptionKey);
        }
        if (this.ValidEndpoints != null && this.ValidEndpoints.Count > 0) {
          foreach (var rep in this.ValidEndpoints) {
            if (rep != null) {
              packetByteSize += Serializer.GetTagSize(8);
              // Nested endpoint sizes are computed with the same token, so those messages can use
              // their own caches during the same pass.
              packetByteSize += Serializer.GetMessageSize(rep, sizeCacheId);
            }
          }
        }
        if (this.DevelopmentServerRequiredVersion != null) {
          packetByteSize += Serializer.GetTagSize(9);
          packetByteSize += Serializer.GetStringSize(this.DevelopmentServerRequiredVersion);
        }
        if (this.DevelopmentServerLatestVersion != null) {
          packetByteSize += Serializer.GetTagSize(10);
          packetByteSize += Serializer.GetStringSize(this.DevelopmentServerLatestVersion);
        }
        if (this.DevelopmentServerDownloadUrl != null) {
          packetByteSize += Serializer.GetTagSize(11);
          packetByteSize += Serializer.GetStringSize(this.DevelopmentServerDownloadUrl);
        }
        if (this.DevelopmentServerReleaseNotes != null) {
          packetByteSize += Serializer.GetTagSize(12);
          packetByteSize += Serializer.GetStringSize(this.DevelopmentServerReleaseNotes);
        }
        if (this.APIEndpoints != null && this.APIEndpoints.Count > 0) {
          foreach (var rep in this.APIEndpoints) {
            if (rep != null) {
              packetByteSize += Serializer.GetTagSize(13);
              packetByteSize += Serializer.GetStringSize(rep);
            }
          }
        }

        // Stored so that a following pass with this token can reuse the total.
        this.cachedSizeId = sizeCacheId;
        this.cachedSize = packetByteSize;
        return packetByteSize;
      }
    private object cachedSizeId = null;
    private int cachedSize = 0;

    #endregion
  }

    /// <summary>
    /// Callable wrapper
    /// </summary>
    public abstract class Setup<T> {
      /// <summary>
      /// Must be assigned before Call or CallAsync, because both calls dereference it without a
      /// check.
      /// </summary>
      public PlayerIOChannel Channel;
      /// <summary>
      /// Held between CallAsync and the success callback so that success can deliver the converted
      /// result.
      /// </summary>
      private Callback<T> onSuccess;
      /// <summary>
      /// Public fields from here to ramSpeed are copied into a new SetupArguments on every call, so
      /// they can be changed between calls on the same instance.
      /// </summary>
      public string ClusterAccessKey;
      public bool IsDevelopmentServer;
      public List<int> Ports;
      public string MachineName;
      public string Version;
      public string MachineId;
      public string os;
      public string cpu;
      public uint cpuCores;
      public uint cpuLogicalCores;
      public uint cpuAddressWidth;
      public uint cpuMaxClockSpeed;
      public uint ramMegabytes;
      public uint ramSpeed;

      /// <summary>
      /// Converts the operation output to the result type
      /// </summary>
      public abstract T Convert(SetupOutput output);

      /// <summary>
      /// Call the remote operation - returns the result
      /// </summary>
      public T Call() {
        // Builds the arguments, runs operation 504 through the channel and passes the returned
        // SetupOutput to Convert. The Ports list is handed over by reference, not copied. This
        // path does not read or set inUse.
        return Convert(Channel.Call<SetupArguments, SetupOutput, PlayerIOError>(504, new SetupArguments() {ClusterAccessKey = this.ClusterAccessKey, IsDevelopmentServer = this.IsDevelopmentServer, Ports = this.Ports, MachineName = this.MachineName, Version = this.Version, MachineId = this.MachineId, os = this.os, cpu = this.cpu, cpuCores = this.cpuCores, cpuLogicalCores = this.cpuLogicalCores, cpuAddressWidth = this.cpuAddressWidth, cpuMaxClockSpeed = this.cpuMaxClockSpeed, ramMegabytes = this.ramMegabytes, ramSpeed = this.ramSpeed}));
      }

      /// <summary>
      /// Call the remote operation asynchronously
      /// </summary>
      /// <param name="onSuccess">Method to be called upon success</param>
      /// <param name="onError">Method to be called upon error</param>
      public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
        // Once CallAsync has run on an instance, any later CallAsync on it throws, because the
        // flag is set before the request is sent.
        if (inUse) throw new Exception("Caller already in use");
        this.inUse = true;
        // Stored before the request is made, so the callback is in place even if the channel
        // answers at once.
        this.onSuccess = onSuccess;
        
        // The response goes to success, which converts it; onError is passed to the channel
        // unchanged, so errors never pass through Convert.
        this.Channel.Call<SetupArguments, SetupOutput, PlayerIOError>(504, new SetupArguments() {ClusterAccessKey = this.ClusterAccessKey, IsDevelopmentServer = this.IsDevelopmentServer, Ports = this.Ports, MachineName = this.MachineName, Version = this.Version, MachineId = this.MachineId, os = this.os, cpu = this.cpu, cpuCores = this.cpuCores, cpuLogicalCores = this.cpuLogicalCores, cpuAddressWidth = this.cpuAddressWidth, cpuMaxClockSpeed = this.cpuMaxClockSpeed, ramMegabytes = this.ramMegabytes, ramSpeed = this.ramSpeed}, new Callback<SetupOutput>(success), onError);
      }

      /// <summary>
      /// Converts the output first and then hands the result to the stored callback, if one was
      /// given. Any exception from Convert therefore happens before the callback runs.
      /// </summary>
      private void success(SetupOutput output) {
        T result = Convert(output);
        if (this.onSuccess != null) this.onSuccess(result);
      }
      
      /// <summary>
      /// Guard flag checked and set by CallAsync; the blocking Call ignores it.
      /// </summary>
      private bool inUse = false;
    }

    public partial class ServerHeartbeatArgs : Serializable {
      /// <summary>
      /// Heartbeat values for a server: identification strings, int resource readings, lists of
      /// running rooms and used resources, uint API request counters and a long time value.
      /// </summary>
      public string ClusterAccessKey { get; set; }

      public string ServerId { get; set; }

      public int AppDomains { get; set; }

      public int ServerTypes { get; set; }

      public int MachineCPU { get; set; }

      public int ProcessCPU { get; set; }

      public int MemoryUsage { get; set; }

      public int AvaliableMemory { get; set; }

      public int FreeMemory { get; set; }

      /// <summary>
      /// List of HeartbeatRunningRoom entries; it can be null, since nothing here assigns it.
      /// </summary>
      public List<HeartbeatRunningRoom> RunningRooms { get; set; }

      public List<HeartbeatUsedResources> UsedResources { get; set; }

      /// <summary>
      /// The API request counters are unsigned, unlike the int CPU and memory readings above them.
      /// </summary>
      public uint APIRequests { get; set; }

      public uint APIRequestsError { get; set; }

      public uint APIRequestsFailed { get; set; }

      public uint APIRequestsExecuting { get; set; }

      public uint APIRequestsQueued { get; set; }

      public uint APIRequestsTime { get; set; }

      /// <summary>
      /// A long rather than an int, so values beyond the 32-bit range fit.
      /// </summary>
      public long ServerUnixTimeUtc { get; set; }
    }
  }
}
