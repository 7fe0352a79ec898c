/*
 * Exception that stores an ErrorCode and builds its message as the code, "; ", then the text.
 */
namespace PlayerIOClient {
    public class PlayerIOError : System.Exception {
        public ErrorCode ErrorCode { get; private set; }

        public PlayerIOError(ErrorCode errorCode, string message) : base(errorCode + "; " + message) {
            ErrorCode = errorCode;
        }
    }
}
