/*
 * Wraps a ProtobufOutput for generated Serialize code, which calls WriteTag and then one untagged
 * Write method for each field value. WriteMessage writes a nested message as a varint length
 * prefix followed by its fields. It takes the length from CalculateSize with the same sizeCacheId
 * that it then passes to Serialize, so nested sizes come from the cache instead of being
 * recomputed.
 */
using System.IO;
namespace PlayerIOClient.Internal.MPB{
	public class ProtobufWriter{
		ProtobufOutput output;
	
		public ProtobufWriter(Stream output){
			this.output = ProtobufOutput.CreateInstance(output);
		}
	
		public ProtobufWriter(byte[] output){
			this.output = ProtobufOutput.CreateInstance(output);
		}
	
		/// <summary>
		/// Pushes any buffered bytes to the stream or array given at construction.
		/// </summary>
		public void Flush(){
			output.Flush();
		}
	
		public void WriteTag(int fieldNumber, WireType type){
			output.WriteTag(fieldNumber, type);
		}
	
		public void WriteDouble(double value){
			output.WriteDoubleNoTag(value);
		}
	
		public void WriteFloat(float value){
			output.WriteFloatNoTag(value);
		}
	
		public void WriteInt32(int value){
			output.WriteInt32NoTag(value);
		}
	
		public void WriteInt64(long value){
			output.WriteInt64NoTag(value);
		}
	
		public void WriteUInt32(uint value){
			output.WriteUInt32NoTag(value);
		}
	
		public void WriteUInt64(ulong value){
			output.WriteUInt64NoTag(value);
		}
	
		public void WriteSInt32(int value){
			output.WriteSInt32NoTag(value);
		}
	
		public void WriteSInt64(long value){
			output.WriteSInt64NoTag(value);
		}
	
		public void WriteFixed32(uint value){
			output.WriteFixed32NoTag(value);
		}
	
		public void WriteFixed64(ulong value){
			output.WriteFixed64NoTag(value);
		}
	
		public void WriteSFixed32(int value){
			output.WriteSFixed32NoTag(value);
		}
	
		public void WriteSFixed64(long value){
			output.WriteSFixed64NoTag(value);
		}
	
		public void WriteBool(bool value){
			output.WriteBoolNoTag(value);
		}
		
		public void WriteString(string value){
			output.WriteStringNoTag(value);
		}
	
		public void WriteBytes(byte[] value){
			output.WriteBytesNoTag(value);
		}
	
		public void WriteMessage(IProtobufMessage message, object sizeCacheId){
			int messageSize = message.CalculateSize(sizeCacheId);
			// The prefix must equal the byte count that Serialize writes next, because the reader
			// uses it as the limit for the nested message.
			output.WriteRawVarint32((uint)messageSize);
			message.Serialize(this, sizeCacheId);
		}
		
	}
}
