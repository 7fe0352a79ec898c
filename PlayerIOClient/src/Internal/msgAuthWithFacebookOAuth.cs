/*
 * Holds the Facebook OAuth sign-in request and writes it in a protobuf-style tagged wire format.
 * Single strings go on tags 1, 2, 3 and 5. Repeated segment strings go on tag 4, and nested
 * client-info messages go on tag 6. Every field is length-delimited.
 */
using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
    public abstract partial class PlayerIOChannel
    {
        /// <summary>
        /// The fields and the writer of the Facebook sign-in request (418), whose reader and size
        /// stand in PlayerIOChannel.Deserialize.cs. Null strings and lists are left out.
        /// </summary>
        public partial class msgAuthWithFacebookOAuth
        {
            public string GameId { get; set; }
            public string AccessToken { get; set; }
            public string PartnerId { get; set; }
            public List<string> PlayerInsightSegments { get; set; }
            public string ClientAPI { get; set; }
            public List<msgClientInfoEntry> ClientInfo { get; set; }

            /// <summary>
            /// Fields are written in tag order. sizeCacheId is used only when WriteMessage writes
            /// the nested ClientInfo entries.
            /// </summary>
            public void Serialize(Writer writer, object sizeCacheId)
            {
                if (GameId != null) {
                    writer.WriteTag(1, Wire.LengthDelimited);
                    writer.WriteString(GameId);
                }
                if (AccessToken != null) {
                    writer.WriteTag(2, Wire.LengthDelimited);
                    writer.WriteString(AccessToken);
                }
                if (PartnerId != null) {
                    writer.WriteTag(3, Wire.LengthDelimited);
                    writer.WriteString(PartnerId);
                }
                // Each non-null segment becomes its own tag-4 field, and null entries are skipped.
                // An empty or all-null list writes nothing.
                if (PlayerInsightSegments != null)
                    foreach (string segment in PlayerInsightSegments)
                        if (segment != null) {
                            writer.WriteTag(4, Wire.LengthDelimited);
                            writer.WriteString(segment);
                        }
                if (ClientAPI != null) {
                    writer.WriteTag(5, Wire.LengthDelimited);
                    writer.WriteString(ClientAPI);
                }
                if (ClientInfo != null)
                    foreach (msgClientInfoEntry entry in ClientInfo)
                        if (entry != null) {
                            // Each entry is written as a nested message under its own tag-6 field.
                            writer.WriteTag(6, Wire.LengthDelimited);
                            writer.WriteMessage(entry, sizeCacheId);
                        }
            }
        }
    }
}
