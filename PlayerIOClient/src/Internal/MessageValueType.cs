using System;
using PlayerIOClient.Internal;

namespace PlayerIOClient.Internal
{
    public abstract partial class PlayerIOChannel {
    /// <summary>
    /// Explicit int codes, so changing or reusing a number changes how existing values are tagged.
    /// </summary>
    public enum PropertyType : int
    {
        String = 0,
        Int = 1,
        UInt = 2,
        Long = 3,
        Bool = 4,
        Float = 5,
        Double = 6,
        ByteArray = 7,
        DateTime = 8,
        Array = 9,
        Obj = 10,
        /// <summary>
        /// Only in room messages (Message.Add(ulong)); database values have no ulong.
        /// </summary>
        ULong = 11,
    }
    }
}
