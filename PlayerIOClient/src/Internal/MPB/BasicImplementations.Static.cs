using System.Collections.Generic;
using System.IO;

namespace PlayerIOClient.Internal.MPB
{
    internal class Serializer : BytesSizeExtensions
    {
        /// <summary>
        /// Reads length-prefixed entries until input ends. The field number and wire type of each
        /// header are ignored, and every entry becomes a T. Empty input gives an empty list.
        /// </summary>
        public static List<T> DeserializeList<T>(byte[] bytes) where T : MessageObject,new()
        {
            var bytesInput = InputWithBytes.CreateInstance(bytes);
            var streamInput = new StreamInput(bytesInput);

            var list = new List<T>();
            int fieldNumber;
            WireType wireType;
            while (streamInput.ReadHeader(out fieldNumber, out wireType))
            {
                // Limits reads to this entry's length, so T stops at the entry's end. For example,
                // a prefix of 5 lets the instance read exactly 5 bytes. PopLimit then restores the
                // outer limit.
                var oldLength = bytesInput.PushLimit((int)bytesInput.ReadRawVarint32());
                
                var instance = new T();
                instance.Deserialize(streamInput);
                list.Add(instance);

                bytesInput.PopLimit(oldLength);
            }
            return list;
        }

        /// <summary>
        /// Deserializes a MessageObject from the specified Input.
        /// The return type is explicetly given, and the type-check is done by CLR.
        /// This overload avoid casting on return.
        /// </summary>
        public static T Deserialize<T>(Stream stream) where T : MessageObject, new()
        {
            var instance = new T();
            Deserialize(stream, instance);
            return instance;
        }


        /// <summary>
        /// Deserializes a MessageObject from the specified Input.
        /// The return type is explicetly given, and the type-check is done by CLR.
        /// This overload avoid casting on return.
        /// </summary>
        public static T Deserialize<T>(byte[] bytes) where T : MessageObject, new()
        {
            var instance = new T();
            Deserialize(bytes, instance);
            return instance;
        }

        /// <summary>
        /// Deserializes a MessageObject from the specified Input into the given instance.
        /// </summary>
        public static void Deserialize(Stream stream, MessageObject instance)
        {
            // Reads from the stream's current position.
            instance.Deserialize(new StreamInput(stream));
        }

        public static void Deserialize(byte[] bytes, MessageObject instance)
        {
            using (var memory = new MemoryStream(bytes))
            {
                Deserialize(memory, instance);
            }
        }

        /// <summary>
        /// Flush makes sure output still buffered in CodedOutput reaches the stream before
        /// returning.
        /// </summary>
        public static void Serialize<T>(Stream stream, T msg) where T : MessageObject
        {
            var output = new CodedOutput(stream);
            var state = new object();
            msg.Serialize(output, state);
            output.Flush();
        }

        public static void Serialize(Stream stream, MessageObject msg)
        {
            var output = new CodedOutput(stream);
            var state = new object();
            msg.Serialize(output, state);
            output.Flush();
        }
        /// <summary>
        /// The same state object is passed to CalculateSize and Serialize. The array is sized
        /// exactly to the computed size, so the output must match it.
        /// </summary>
        public static byte[] Serialize(MessageObject msg)
        {
            var state = new object();
            var bytes = new byte[msg.CalculateSize(state)];
            {
                var output = new CodedOutput(bytes);
                msg.Serialize(output, state);
                output.Flush();
                return bytes;
            }
        }
    }
}
