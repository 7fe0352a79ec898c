using System;
using System.Net.Sockets;

namespace PlayerIOClient.Internal
{
    /// <summary>
    /// This class provides static helpers to work with the Socket class.
    /// </summary>
    internal class PlayerIONet
    {
        /// <summary>
        /// Built on the first call and reused for every socket afterwards.
        /// </summary>
        private static byte[] keepAliveValues = null;
        /// <summary>
        /// Sets keep alive on a socket as optimal as possible.
        /// </summary>
        /// <param name="socket">A socket to set the keep alive on.</param>
        public static void SetKeepAlive(Socket socket)
        {
            if (keepAliveValues == null)
            {
                // There are three uint32 values: on, then 10000 ms idle before the first probe,
                // then 3000 ms between probes.
                byte[] on = BitConverter.GetBytes((uint)1);
                byte[] time = BitConverter.GetBytes((uint)10000);    // 10 thousand milliseconds delay
                byte[] interval = BitConverter.GetBytes((uint)3000); // 3 thousand milliseconds interval
                // The bytes are reversed on big-endian hosts, so the buffer is laid out
                // little-endian either way.
                if (BitConverter.IsLittleEndian)
                {
                    keepAliveValues = new byte[3 * 4] { on[0], on[1], on[2], on[3],
                                    time[0], time[1], time[2], time[3],
                                    interval[0], interval[1], interval[2], interval[3] };
                }
                else
                {
                    keepAliveValues = new byte[3 * 4] { on[3], on[2], on[1], on[0],
                                    time[3], time[2], time[1], time[0],
                                    interval[3], interval[2], interval[1], interval[0] };
                }
            }
            try
            {
                // Where this control is not implemented or not supported (it is Windows-only:
                // Linux and macOS refuse it), the socket is left unchanged. Other exceptions
                // propagate.
                socket.IOControl(IOControlCode.KeepAliveValues, keepAliveValues, null);
            }
            catch (NotImplementedException)
            {
            }
            catch (PlatformNotSupportedException)
            {
            }

        }
    }
}
