/*
 * Holds one HTTP response's status, body bytes, headers and content type; a new instance starts as
 * 200 "OK" with no body.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace PlayerIOClient.Internal
{
    class HttpResult
    {
        public int StatusCode = 200;
        public string StatusText = "OK";
        public byte[] Content = null;
        public Dictionary<string, string> Headers = new Dictionary<string, string>();
        public string ContentType = "text/text";
    }
}
