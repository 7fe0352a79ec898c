/*
 * Wraps a growable in-memory stream as an Output, so serializers can write single bytes or byte
 * ranges, read or move the write position, and then take the finished bytes as one array.
 */
using System;
using System.IO;

namespace PlayerIOClient.Internal
{
    /// <summary>
    /// Provides a "bridge" between IOutput and a memorystream
    /// so we can serialize nested/repeated messages.
    /// </summary>
    internal class StreamOutput : Output, IDisposable
    {
        System.IO.MemoryStream stream;

        public override long Position {
            get { return stream.Position; }
        }

        public void SetPosition(int position)
        {
            stream.Position = position;
        }


        public StreamOutput()
        {
            stream = new MemoryStream(128);
        }

        /// <summary>
        /// Returns a copy of only the bytes written up to the stream's length, never the unused
        /// capacity.
        /// </summary>
        public byte[] GetBytes()
        {
            stream.Flush();
            return stream.ToArray();
        }

        public override void Write(byte value)
        {
            stream.WriteByte(value);
        }

        public override void Write(byte[] bytes, int offset, int count)
        {
            stream.Write(bytes, offset, count);
        }

        public void Dispose()
        {
            stream.Dispose();
        }
    }
}
