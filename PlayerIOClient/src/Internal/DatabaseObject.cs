using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using PlayerIOClient.Internal;

namespace PlayerIOClient.Internal {
	/// <summary>
	/// Supplies the initial named properties of an object read from the channel, keyed by property
	/// name.
	/// </summary>
	internal class ObjectPropertyProvider : InitialValueProvider<string> {
		private List<PlayerIOChannel.PropertyUpdate> properties;
		public ObjectPropertyProvider(List<PlayerIOChannel.PropertyUpdate> properties) {
			// Marks these values as belonging to an object graph received from the channel.
			InObjectGraph = true;
			this.properties = properties;
		}
		/// <summary>
		/// A null property list adds nothing, leaving the object empty. A repeated key keeps the
		/// value listed last.
		/// </summary>
		public override void AddInitialValues(IDictionary<string,DbValue> dict) {
			if (properties != null) {
				foreach (var kv in properties) {
					dict[kv.Name] = new ChannelValue(kv.Value);
				}
			}
		}

		/// <summary>
		/// Object keys are the property names themselves, so no conversion is needed.
		/// </summary>
		public override string MakeKey(string value) {
			return value;
		}
	}

	/// <summary>
	/// Supplies the initial elements of an array read from the channel, keyed by index.
	/// </summary>
	internal class ArrayPropertyProvider : InitialValueProvider<int> {
		private List<PlayerIOChannel.ArrayUpdate> properties;
		public ArrayPropertyProvider(List<PlayerIOChannel.ArrayUpdate> properties) {
			InObjectGraph = true;
			this.properties = properties;
		}

		/// <summary>
		/// A null list adds nothing. A repeated index keeps the value listed last.
		/// </summary>
		public override void AddInitialValues(IDictionary<int, DbValue> dict) {
			if (properties != null) {
				foreach (var kv in properties) {
					dict[kv.Index] = new ChannelValue(kv.Value);
				}
			}
		}

		/// <summary>
		/// A key that is not an integer, such as "abc", maps to -1 instead of throwing.
		/// </summary>
		public override int MakeKey(string value) {
			int key;
			return int.TryParse(value, out key) ? key : -1;
		}
	}

	/// <summary>
	/// Represents a dynamic value in the database.
	/// </summary>
	public abstract class DbValue {
		public abstract DbValueType Type { get; }

		/// <summary>
		/// Builds the error rather than throwing it, so each getter can write "throw
		/// WrongType(...)".
		/// </summary>
		protected PlayerIOError WrongType(string type) {
			return new PlayerIOError(ErrorCode.GeneralError, "The value is not " + type + ", it's type is: " + Type);
		}

		/// <summary>
		/// Gets the current value as a string value, this will raise a PlayerIOError if the type of the value isn't a string
		/// </summary>
		public virtual string GetString() {
			throw WrongType("a string");
		}

		/// <summary>
		/// Gets the current value as an integer, this will raise a PlayerIOError if the type of the value isn't an integer
		/// </summary>
		public virtual int GetInt() {
			throw WrongType("an integer");
		}

		/// <summary>
		/// Gets the current value as a uint, this will raise a PlayerIOError if the type of the value isn't a uint
		/// </summary>
		public virtual uint GetUInt() {
			throw WrongType("an uint");
		}

		/// <summary>
		/// Gets the current value as a long, this will raise a PlayerIOError if the type of the value isn't a long
		/// </summary>
		public virtual long GetLong() {
			throw WrongType("a long");
		}
		
		/// <summary>
		/// Gets the current value as a bool, this will raise a PlayerIOError if the type of the value isn't a bool
		/// </summary>
		public virtual bool GetBool() {
			throw WrongType("a boolean");
		}
		
		/// <summary>
		/// Gets the current value as a float, this will raise a PlayerIOError if the type of the value isn't a float
		/// </summary>
		public virtual float GetFloat() {
			throw WrongType("a float");
		}
		
		/// <summary>
		/// Gets the current value as a double, this will raise a PlayerIOError if the type of the value isn't a double
		/// </summary>
		public virtual double GetDouble() {
			throw WrongType("a double");
		}
		
		/// <summary>
		/// Gets the current value as a byte[], this will raise a PlayerIOError if the type of the value isn't a byte[]
		/// </summary>
		public virtual byte[] GetBytes() {
			throw WrongType("a byte array (byte[])");
		}
		
		/// <summary>
		/// Gets the current value as a DateTime, this will raise a PlayerIOError if the type of the value isn't a DateTime
		/// </summary>
		public virtual DateTime GetDateTime() {
			throw WrongType("a datetime");
		}
		
		/// <summary>
		/// Gets the current value as a DatabaseObject, this will raise a PlayerIOError if the type of the value isn't a DatabaseObject
		/// </summary>
		public virtual DatabaseObject GetObject() {
			throw WrongType("an object");
		}
		
		/// <summary>
		/// Gets the current value as a DatabaseArray, this will raise a PlayerIOError if the type of the value isn't a DatabaseArray
		/// </summary>
		public virtual DatabaseArray GetArray() {
			throw WrongType("an array");
		}

		/// <summary>
		/// Boxes the value through the getter that matches Type. Value types such as int come back
		/// boxed.
		/// </summary>
		public object GetAsObject() {
			switch (Type) {
				case DbValueType.String: return GetString();
				case DbValueType.Int: return GetInt();
				case DbValueType.UInt: return GetUInt();
				case DbValueType.Long: return GetLong();
				case DbValueType.Bool: return GetBool();
				case DbValueType.Float: return GetFloat();
				case DbValueType.Double: return GetDouble();
				case DbValueType.ByteArray: return GetBytes();
				case DbValueType.DateTime: return GetDateTime();
				case DbValueType.Obj: return GetObject();
				case DbValueType.Array: return GetArray();
				// Reached only when Type holds a value outside the cases listed.
				default: throw new PlayerIOError(ErrorCode.GeneralError, "Unknown DbValueType:" + Type);
			}
		}

		/// <summary>
		/// Nested objects and arrays pass the same indention down, so the output of the whole graph
		/// stays aligned.
		/// </summary>
		internal void ToString(string indention, StringBuilder sb) {
			switch (Type) {
				case DbValueType.String: sb.Append('"').Append(GetString()).Append('"'); break;
				case DbValueType.Int: sb.Append(GetInt()); break;
				case DbValueType.UInt: sb.Append(GetUInt()); break;
				case DbValueType.Long: sb.Append(GetLong()); break;
				case DbValueType.Bool: sb.Append(GetBool()); break;
				case DbValueType.Float: sb.Append(GetFloat()); break;
				case DbValueType.Double: sb.Append(GetDouble()); break;
				// Byte arrays are shown only as a placeholder, not as their contents.
				case DbValueType.ByteArray: sb.Append("(byte array)"); break;
				case DbValueType.DateTime: sb.Append(GetDateTime().ToString()); break;
				case DbValueType.Obj: GetObject().Core.ToString(indention, sb); break;
				case DbValueType.Array: GetArray().Core.ToString(indention, sb); break;
			}
		}

		/// <summary>
		/// Stores one value together with a fixed type tag. Each subclass overrides only the getter
		/// that matches its tag.
		/// </summary>
		public class TypedValue<T> : DbValue {
			protected T Value;
			protected DbValueType type;
			public override DbValueType Type {
				get { return type; }
			}
			public TypedValue(DbValueType type, T value) { this.type = type; this.Value = value; }
		}

		public class StringValue : TypedValue<string> {
			public StringValue(string value) : base(DbValueType.String, value) { }
			public override string GetString() { return Value; }
		}
		public class IntValue : TypedValue<int> {
			public IntValue(int value) : base(DbValueType.Int, value) { }
			public override int GetInt() { return Value; }
		}
		public class UIntValue : TypedValue<uint> {
			public UIntValue(uint value) : base(DbValueType.UInt, value) { }
			public override uint GetUInt() { return Value; }
		}
		public class LongValue : TypedValue<long> {
			public LongValue(long value) : base(DbValueType.Long, value) { }
			public override long GetLong() { return Value; }
		}
		public class BoolValue : TypedValue<bool> {
			public BoolValue(bool value) : base(DbValueType.Bool, value) { }
			public override bool GetBool() { return Value; }
		}
		public class FloatValue : TypedValue<float> {
			public FloatValue(float value) : base(DbValueType.Float, value) { }
			public override float GetFloat() { return Value; }
		}
		public class DoubleValue : TypedValue<double> {
			public DoubleValue(double value) : base(DbValueType.Double, value) { }
			public override double GetDouble() { return Value; }
		}
		public class DateTimeValue : TypedValue<DateTime> {
			public DateTimeValue(DateTime value) : base(DbValueType.DateTime, value) { }
			public override DateTime GetDateTime() { return Value; }
		}
		public class BytesValue : TypedValue<byte[]> {
			public BytesValue(byte[] value) : base(DbValueType.ByteArray, value) { }
			public override byte[] GetBytes() { return Value; }
		}
		public class ObjectValue : TypedValue<DatabaseObject> {
			public ObjectValue(DatabaseObject value) : base(DbValueType.Obj, value) { }
			public override DatabaseObject GetObject() { return Value; }
		}
		public class ArrayValue : TypedValue<DatabaseArray> {
			public ArrayValue(DatabaseArray value) : base(DbValueType.Array, value) { }
			public override DatabaseArray GetArray() { return Value; }
		}
	}

	/// <summary>
	/// Represents a dynamic value in the database, read from a value received over the channel.
	/// </summary>
	internal class ChannelValue : DbValue {
		PlayerIOChannel.Value value;
		private byte[] clone;
		private DatabaseObject obj;
		private DatabaseArray array;

		public ChannelValue(PlayerIOChannel.Value value) { this.value = value; }

		/// <summary>
		/// Gets the type of the current value
		/// </summary>
		public override DbValueType Type {
			get {
				switch (value.ValueType) {
					case PlayerIOChannel.PropertyType.String: return DbValueType.String;
					case PlayerIOChannel.PropertyType.Int: return DbValueType.Int;
					case PlayerIOChannel.PropertyType.UInt: return DbValueType.UInt;
					case PlayerIOChannel.PropertyType.Long: return DbValueType.Long;
					case PlayerIOChannel.PropertyType.Bool: return DbValueType.Bool;
					case PlayerIOChannel.PropertyType.Float: return DbValueType.Float;
					case PlayerIOChannel.PropertyType.Double: return DbValueType.Double;
					case PlayerIOChannel.PropertyType.ByteArray: return DbValueType.ByteArray;
					case PlayerIOChannel.PropertyType.DateTime: return DbValueType.DateTime;
					case PlayerIOChannel.PropertyType.Obj: return DbValueType.Obj;
					case PlayerIOChannel.PropertyType.Array: return DbValueType.Array;
					// Unlike the base class, this throws a plain Exception rather than a
					// PlayerIOError.
					default: throw new Exception("Unexpected PlayerIOChannel.PropertyType:" + value.ValueType);
				}
			}
		}

		public override string GetString() {
			if (value.ValueType == PlayerIOChannel.PropertyType.String) return value.String;
			throw WrongType("a string");
		}

		public override int GetInt() {
			if (value.ValueType == PlayerIOChannel.PropertyType.Int) return value.Int;
			throw WrongType("an integer");
		}

		public override uint GetUInt() {
			if (value.ValueType == PlayerIOChannel.PropertyType.UInt) return value.UInt;
			throw WrongType("an uint");
		}

		public override long GetLong() {
			if (value.ValueType == PlayerIOChannel.PropertyType.Long) return value.Long;
			throw WrongType("a long");
		}

		public override bool GetBool() {
			if (value.ValueType == PlayerIOChannel.PropertyType.Bool) return value.Bool;
			throw WrongType("a boolean");
		}

		public override float GetFloat() {
			if (value.ValueType == PlayerIOChannel.PropertyType.Float) return value.Float;
			throw WrongType("a float");
		}

		public override double GetDouble() {
			if (value.ValueType == PlayerIOChannel.PropertyType.Double) return value.Double;
			throw WrongType("a double");
		}

		public override byte[] GetBytes() {
			if (value.ValueType == PlayerIOChannel.PropertyType.ByteArray) {
				// Copies the bytes once, on the first call, and returns the same copy afterwards.
				// Changes made through the returned array therefore never reach value.ByteArray,
				// but later callers do see them.
				if (clone == null) {
					byte[] byteBuf = value.ByteArray;
					clone = new byte[byteBuf.Length];
					Array.Copy(byteBuf, clone, byteBuf.Length);
				}
				return clone;
			}
			throw WrongType("a byte array (byte[])");
		}

		public override DateTime GetDateTime() {
			// The stored number counts milliseconds since 1970-01-01. For example, 86400000 gives
			// 1970-01-02. The result's Kind is Unspecified.
			if (value.ValueType == PlayerIOChannel.PropertyType.DateTime) return new DateTime(1970,1,1).AddMilliseconds(value.DateTime);
			throw WrongType("a datetime");
		}

		public override DatabaseObject GetObject() {
			// Built on the first call and cached, so repeated calls return the same instance,
			// along with any changes made to it.
			if (value.ValueType == PlayerIOChannel.PropertyType.Obj) return obj ?? (obj = new LoadedDatabaseObject(new ObjectPropertyProvider(value.ObjectProperties)));
			throw WrongType("an object");
		}

		public override DatabaseArray GetArray() {
			// Cached the same way as GetObject, so every call shares one array instance.
			if (value.ValueType == PlayerIOChannel.PropertyType.Array) return array ?? (array = new LoadedDatabaseArray(new ArrayPropertyProvider(value.ArrayProperties)));
			throw WrongType("an array");
		}
	}
}
