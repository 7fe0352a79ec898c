/*
 * Names three property operations, coded as the ints 0, 1 and 2.
 */
using PlayerIOClient.Internal;

namespace PlayerIOClient.Internal
{
    enum PropertyOperation : int
    {
        Get = 0,
        Set = 1,
        Remove = 2,
    }
}
