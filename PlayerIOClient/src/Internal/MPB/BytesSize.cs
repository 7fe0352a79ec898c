using System;
using System.Collections.Generic;
using PlayerIOClient.Internal.MPB;

namespace PlayerIOClient.Internal.MPB
{
    /// <summary>
    /// Size helpers over CodedOutputStream. Apart from GetTagSize and GetMessageSize, each result
    /// is the encoded value alone, without the field's tag.
    /// </summary>
    class BytesSizeExtensions
    {

        /// <summary>
        /// Makes a field key: the field number above the three wire-type bits.
        /// </summary>
        public static uint MakeTag(int fieldNumber, WireType wireType)
        {
            return ((uint)fieldNumber << 3) | (uint)wireType;
        }

        /// <summary>
        /// Gets the computed size of a tag in bytes.
        /// </summary>
        public static int GetTagSize(int fieldNumber)
        {
            // Depends only on the field number, never on the value or its wire type.
            return CodedOutputStream.ComputeTagSize(fieldNumber);
        }


        /// <summary>
        /// Gets the computed size of a double in bytes.
        /// </summary>
        public static int GetDoubleSize(double value)
        {
            return CodedOutputStream.ComputeDoubleSizeNoTag(value);
        }

        /// <summary>
        /// Gets the computed size of a float in bytes.
        /// </summary>
        public static int GetFloatSize(float value)
        {
            return CodedOutputStream.ComputeFloatSizeNoTag(value);
        }
        /// <summary>
        /// Gets the computed size of an int32 in bytes.
        /// </summary>
        public static int GetInt32Size(int value)
        {
            return CodedOutputStream.ComputeInt32SizeNoTag(value);
        }
        /// <summary>
        /// Gets the computed size of an int64 in bytes.
        /// </summary>
        public static int GetInt64Size(long value)
        {
            return CodedOutputStream.ComputeInt64SizeNoTag(value);
        }
        /// <summary>
        /// Gets the computed size of a uint32 in bytes.
        /// </summary>
        public static int GetUInt32Size(uint value)
        {
            return CodedOutputStream.ComputeUInt32SizeNoTag(value);
        }
        /// <summary>
        /// Gets the computed size of a uint64 in bytes.
        /// </summary>
        public static int GetUInt64Size(ulong value)
        {
            return CodedOutputStream.ComputeUInt64SizeNoTag(value);
        }
        /// <summary>
        /// Gets the computed size of a sint32 in bytes.
        /// </summary>
        public static int GetSInt32Size(int value)
        {
            return CodedOutputStream.ComputeSInt32SizeNoTag(value);
        }
        /// <summary>
        /// Gets the computed size of a sint64 in bytes.
        /// </summary>
        public static int GetSInt64Size(long value)
        {
            return CodedOutputStream.ComputeSInt64SizeNoTag(value);
        }
        /// <summary>
        /// Gets the computed size of a fixed32 in bytes.
        /// </summary>
        public static int GetFixed32Size(uint value)
        {
            return CodedOutputStream.ComputeFixed32SizeNoTag(value);
        }
        /// <summary>
        /// Gets the computed size of a fixed64 in bytes.
        /// </summary>
        public static int GetFixed64Size(ulong value)
        {
            return CodedOutputStream.ComputeFixed64SizeNoTag(value);
        }
        /// <summary>
        /// Gets the computed size of a sfixed32 in bytes.
        /// </summary>
        public static int GetSFixed32Size(int value)
        {
            return CodedOutputStream.ComputeSFixed32SizeNoTag(value);
        }
        /// <summary>
        /// Gets the computed size of a sfixed64 in bytes.
        /// </summary>
        public static int GetSFixed64Size(long value)
        {
            return CodedOutputStream.ComputeSFixed64SizeNoTag(value);
        }
        /// <summary>
        /// Gets the computed size of a bool in bytes.
        /// </summary>
        public static int GetBoolSize(bool value)
        {
            return CodedOutputStream.ComputeBoolSizeNoTag(value);
        }

        /// <summary>
        /// Gets the computed size of a string in bytes.
        /// </summary>
        public static int GetStringSize(string value)
        {
            return CodedOutputStream.ComputeStringSizeNoTag(value);
        }

        /// <summary>
        /// Gets the computed size of a bytes typed field in bytes.
        /// </summary>
        public static int GetBytesSize(byte[] value)
        {
            return CodedOutputStream.ComputeBytesSizeNoTag(value);
        }

        /// <summary>
        /// Gets the computed size of a message typed field in bytes; also, a size cache identifier must be provided 
        /// to support the memoized size computation strategy.
        /// </summary>
        public static int GetMessageSize(IMessageSerializer message, object sizeCacheId)
        {
            // CalculateSize must run first so that sizeCacheId can memoize the body size. The
            // int32 length prefix is then added, so a 300-byte body gives GetInt32Size(300) + 300.
            int size = message.CalculateSize(sizeCacheId);
            return GetInt32Size(size) + size;
        }
    }


    /// <summary>
    /// wire-type and schema for a field
    /// </summary>
    abstract class Field
    {
        public readonly string Name;
        public readonly string CSharpType;
        public readonly WireType WireType;
        public readonly int FieldNumber;
        public readonly FieldOption Option;
        public readonly bool CSharpTypeCanBeNull;
        /// <summary>
        /// Every field is checked once here and is immutable afterwards.
        /// </summary>
        public Field(string name, string cSharpType, WireType wireType, int fieldNumber, FieldOption option, bool cSharpTypeCanBeNull)
        {
            // Numbers below 1 and the block 19000–19999 are refused. For example, 0 and 19500
            // throw, while 1, 18999 and 20000 are accepted.
            if (fieldNumber < 1 || 
                (fieldNumber >= 19000 && fieldNumber <= 19999))
            {
                throw new ArgumentOutOfRangeException("Invalid protobuf field number: " + fieldNumber);
            }
            Name = name;
            CSharpType = cSharpType;
            CSharpTypeCanBeNull = cSharpTypeCanBeNull;
            WireType = wireType;
            FieldNumber = fieldNumber;
            Option = option;
        }
    }
    /// <summary>
    /// The C# type, wire type and nullability are all derived from FieldType. Adding a FieldType
    /// needs a case in both getCSharpType and getWireType, or the constructor throws
    /// InvalidProtocolBufferException.
    /// </summary>
    class ValueTypeField : Field
    {
        public readonly FieldType Type;
        public ValueTypeField(string name, FieldType type, int tag, FieldOption option)
            : base(name, getCSharpType(type), getWireType(type), tag, option, getCanBeNull(type))
        {
            Type = type;
        }

        public static string getCSharpType(FieldType type)
        {
            switch (type)
            {
                case FieldType.Double: return "double";
                case FieldType.Float: return "float";
                case FieldType.Int32: return "int";
                case FieldType.Int64: return "long";
                case FieldType.UInt32: return "uint";
                case FieldType.UInt64: return "ulong";
                // SInt32, Fixed32 and SFixed32 share C# types with Int32 and UInt32. They differ
                // only in how the value is encoded, which is why the size helpers are separate.
                case FieldType.SInt32: return "int";
                case FieldType.SInt64: return "long";
                case FieldType.Fixed32: return "uint";
                case FieldType.Fixed64: return "ulong";
                case FieldType.SFixed32: return "int";
                case FieldType.SFixed64: return "long";
                case FieldType.Bool: return "bool";
                case FieldType.String: return "string";
                case FieldType.Bytes: return "byte[]";
                default: throw new InvalidProtocolBufferException("unknown type:" + type);
            }
        }

        public static WireType getWireType(FieldType type)
        {
            switch (type)
            {
                // Double and the 64-bit fixed types use 8-byte Fixed64. Float and the 32-bit fixed
                // types use 4-byte Fixed32.
                case FieldType.Double: return WireType.Fixed64;
                case FieldType.Float: return WireType.Fixed32;
                case FieldType.Int32: return WireType.Varint;
                case FieldType.Int64: return WireType.Varint;
                case FieldType.UInt32: return WireType.Varint;
                case FieldType.UInt64: return WireType.Varint;
                case FieldType.SInt32: return WireType.Varint;
                case FieldType.SInt64: return WireType.Varint;
                case FieldType.Fixed32: return WireType.Fixed32;
                case FieldType.Fixed64: return WireType.Fixed64;
                case FieldType.SFixed32: return WireType.Fixed32;
                case FieldType.SFixed64: return WireType.Fixed64;
                case FieldType.Bool: return WireType.Varint;
                case FieldType.String: return WireType.LengthDelimited;
                case FieldType.Bytes: return WireType.LengthDelimited;
                default: throw new InvalidProtocolBufferException("unknown type:" + type);
            }
        }
        /// <summary>
        /// Only String and Bytes map to reference types. Every other value type defaults to false.
        /// </summary>
        public static bool getCanBeNull(FieldType type)
        {
            switch (type)
            {
                case FieldType.String: return true;
                case FieldType.Bytes: return true;
                default: return false;
            }
        }
    }
    class MessageField : Field
    {
        /// <summary>
        /// Nested messages are always length-delimited and may be null.
        /// </summary>
        public MessageField(string name, string cSharpType, int tag, FieldOption option)
            : base(name, cSharpType, WireType.LengthDelimited, tag, option, true)
        {
        }
    }
    class EnumField : Field
    {
        /// <summary>
        /// Enums travel as varints, and this constructor always passes true for nullability.
        /// </summary>
        public EnumField(string name, string enumCSharpType, int tag, FieldOption option)
            : base(name, enumCSharpType, WireType.Varint, tag, option, true)
        {
        }
    }
    class Schema
    {
        public readonly string Name;
        public IEnumerable<Field> Fields
        {
            get
            {
                return fields.Values;
            }
        }
        /// <summary>
        /// Fields are keyed by field number. Enumeration order follows the dictionary, not the
        /// order of Add calls.
        /// </summary>
        Dictionary<int, Field> fields = new Dictionary<int, Field>();
        public Schema(string name)
        {
            Name = name;
        }
        public Schema Add(Field field)
        {
            // Adding a second field with the same number silently replaces the first. The method
            // returns this so calls can be chained.
            fields[field.FieldNumber] = field;
            return this;
        }
    }

}
