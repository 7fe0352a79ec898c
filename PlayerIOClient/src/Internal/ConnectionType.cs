/*
 * Lists connection kinds, each pinned to an explicit byte value rather than declaration order.
 */
using UnityEngine;
using PlayerIOClient.Internal;

namespace PlayerIOClient.Internal
{
    enum ConnectionType : byte
    {
        Binary = 0,
        Http = 71,
        Auto = 255,
        WebsocketRfc6544Binary = 11,
        WebsocketV76Base64 = 12,
    }
}
