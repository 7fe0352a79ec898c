using System;
using System.Collections.Generic;
using System.Text;
using PlayerIOClient.Internal;

namespace PlayerIOClient {
	/// <summary>
	/// A message of a room connection: a type and an ordered list of values, each a string, int,
	/// uint, long, ulong, bool, float, double or byte[]. The getters read a value by its index and
	/// throw a PlayerIOError when it has another type or is missing.
	/// </summary>
	public class Message {
		private readonly List<object> values = new List<object>();

		/// <summary>
		/// The bytes of the message in the binary socket format, kept once a connection has
		/// serialized it; adding a value drops them.
		/// </summary>
		internal SerializedBytes SerializedCache_Binary;

		public string Type { get; private set; }

		/// <summary>
		/// The number of values.
		/// </summary>
		public uint Count { get { return (uint)values.Count; } }

		public Message(string type) {
			Type = type;
		}

		public Message(string type, params object[] parameters) : this(type) {
			Add(parameters);
		}

		public static Message Create(string type, params object[] parameters) {
			return new Message(type, parameters);
		}

		#region Add

		public void Add(string value) { add(value); }
		public void Add(int value) { add(value); }
		public void Add(uint value) { add(value); }
		public void Add(long value) { add(value); }
		public void Add(ulong value) { add(value); }
		public void Add(bool value) { add(value); }
		public void Add(float value) { add(value); }
		public void Add(double value) { add(value); }
		public void Add(byte[] value) { add(value); }

		/// <summary>
		/// Adds each value in order; a null or a value of another type throws a PlayerIOError
		/// before anything is added.
		/// </summary>
		public void Add(params object[] parameters) {
			foreach (object value in parameters) {
				if (value == null) throw new PlayerIOError(ErrorCode.InvalidArgument, "A message can't hold null values (message type: " + Type + ")");
				if (!(value is string || value is int || value is uint || value is long || value is ulong || value is bool || value is float || value is double || value is byte[]))
					throw new PlayerIOError(ErrorCode.InvalidArgument, "A message can't hold values of type " + value.GetType().Name + " (message type: " + Type + ")");
			}
			foreach (object value in parameters) add(value);
		}

		private void add(object value) {
			if (value == null) throw new PlayerIOError(ErrorCode.InvalidArgument, "A message can't hold null values (message type: " + Type + ")");
			values.Add(value);
			SerializedCache_Binary = null;
		}

		#endregion

		#region Get

		/// <summary>
		/// The value at index, boxed.
		/// </summary>
		public object this[uint index] { get { return get<object>(index, "a value"); } }

		public string GetString(uint index) { return get<string>(index, "a string"); }
		public int GetInt(uint index) { return get<int>(index, "an int"); }
		public uint GetUInt(uint index) { return get<uint>(index, "a uint"); }
		public long GetLong(uint index) { return get<long>(index, "a long"); }
		public ulong GetULong(uint index) { return get<ulong>(index, "a ulong"); }
		public bool GetBoolean(uint index) { return get<bool>(index, "a bool"); }
		public float GetFloat(uint index) { return get<float>(index, "a float"); }
		public double GetDouble(uint index) { return get<double>(index, "a double"); }
		public byte[] GetByteArray(uint index) { return get<byte[]>(index, "a byte array"); }

		private T get<T>(uint index, string what) {
			if (index >= values.Count) throw new PlayerIOError(ErrorCode.GeneralError, "The message '" + Type + "' has no value at index " + index + ", it has " + values.Count);
			object value = values[(int)index];
			if (!(value is T)) throw new PlayerIOError(ErrorCode.GeneralError, "The value at index " + index + " of the message '" + Type + "' is not " + what + ", it's a " + value.GetType().Name);
			return (T)value;
		}

		#endregion

		public override string ToString() {
			StringBuilder sb = new StringBuilder("msg.Type = ").Append(Type);
			for (int i = 0; i != values.Count; i++) {
				object value = values[i];
				sb.Append(", msg[").Append(i).Append("] = ").Append(value is byte[] ? "byte[" + ((byte[])value).Length + "]" : value).Append(" (").Append(value.GetType().Name).Append(')');
			}
			return sb.ToString();
		}

		/// <summary>
		/// A part of a byte array: the serialized form of a message.
		/// </summary>
		internal class SerializedBytes {
			public readonly byte[] Array;
			public readonly int Start;
			public readonly int Count;

			public SerializedBytes(byte[] bytes) : this(bytes, 0, bytes.Length) { }

			public SerializedBytes(byte[] array, int start, int count) {
				Array = array;
				Start = start;
				Count = count;
			}
		}
	}
}
