/*
 * Reads protobuf fields from a ProtobufInput for generated message classes. Their Deserialize
 * loops on ReadHeader until it returns false, dispatches on the field number and calls the
 * matching Read method, or Skip for unknown fields. ReadMessage handles a nested message by
 * limiting the input to its length prefix and recursing into the instance's Deserialize. One depth
 * counter is shared by every nesting level.
 */
using System;
using System.IO;

namespace PlayerIOClient.Internal.MPB{
	public class ProtobufReader{
		private const int TagTypeBits = 3;
		/// <summary>
		/// The low three bits of a tag hold the wire type, so the mask is 7.
		/// </summary>
		private const uint TagTypeMask = (1 << TagTypeBits) - 1;
		private ProtobufInput input;
		
		private int recursionDepth = 0;
		private int recursionLimit = 100;
		
		public ProtobufReader(Stream input){
			this.input = ProtobufInput.CreateInstance(input);
		}
		
		public ProtobufReader(ProtobufInput input){
			this.input = input;
		}
		
		public bool ReadHeader(out int fieldNumber, out WireType wireType){
		    uint value = input.ReadTag();
		    // A zero tag ends the generated Deserialize loop; otherwise, for example, tag 10 gives
		    // field 10>>3 = 1 and wire type 10&7 = 2.
		    if (value != 0) {
		        fieldNumber = (int)(value >> TagTypeBits);
		        wireType = (WireType)(value & TagTypeMask);
		        return true;
		    } else {
		        fieldNumber = 0;
		        wireType = WireType.Varint;
		        return false;
		    }
		}
		
		public void Skip(int fieldNumber, WireType wireType){
		    input.SkipField(ProtobufSizeCalculator.MakeTag(fieldNumber, wireType));
		}
		
        public double ReadDouble()
        {
            return input.ReadDouble();
        }

        public float ReadFloat()
        {
            return input.ReadFloat();
        }

       public int ReadInt32()
        {
            return input.ReadInt32();
        }

        public long ReadInt64()
        {
            return input.ReadInt64();
        }

        public uint ReadUInt32()
        {
            return input.ReadUInt32();
        }

        public ulong ReadUInt64()
        {
            return input.ReadUInt64();
        }

        public int ReadSInt32()
        {
            return input.ReadSInt32();
        }

        public long ReadSInt64()
        {
            return input.ReadSInt64();
        }

        public uint ReadFixed32()
        {
            return input.ReadFixed32();
        }

        public ulong ReadFixed64()
        {
            return input.ReadFixed64();
        }

        public int ReadSFixed32()
        {
            return input.ReadSFixed32();
        }

        public long ReadSFixed64()
        {
            return input.ReadSFixed64();
        }

        public bool ReadBool()
        {
            return input.ReadBool();
        }
        
        public String ReadString()
        {
            return input.ReadString();
        }
        
        public byte[] ReadBytes()
        {
            return input.ReadBytes();
        }

        public T ReadMessage<T>(T instance) where T:IProtobufMessage
        {
            int length = (int)input.ReadRawVarint32(); // length prefix always 32 bit unsigned
            // Depth is checked before the limit is pushed, so nesting beyond 100 levels throws
            // RecursionLimitExceeded before any further bytes are consumed.
            if(recursionDepth >= recursionLimit){throw new ProtobufException.RecursionLimitExceeded("Exceeded the maximum recursion limit of "+recursionLimit+" when trying to deserialized deeply nested message of type "+typeof(T).FullName);}
            var oldLimit = input.PushLimit(length);
            recursionDepth++;
            instance.Deserialize(this);
            // Requires the nested Deserialize to have stopped on a zero tag, that is, at the end
            // of its limited range, before the outer limit is restored.
            input.CheckLastTagWas(0);
            recursionDepth--;
            input.PopLimit(oldLimit);
            return instance;
        }


	}
}
