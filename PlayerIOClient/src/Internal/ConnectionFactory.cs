/*
 * Declares the signature for turning a type string and object array into a Message.
 */
namespace PlayerIOClient.Internal
{
    internal delegate Message MessageFactory(string type, object[] objects);
}
