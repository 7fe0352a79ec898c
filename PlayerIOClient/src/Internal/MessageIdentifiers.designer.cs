namespace PlayerIOClient.Internal
{
	using PlayerIOClient.Internal.MPB;
	using System;
	
	
	public abstract partial class PlayerIOChannel
	{
		
		/// <summary>
		/// There are no comments for ObjectWriteRequest.
		/// </summary>
		public partial class ObjectWriteRequest : MessageBase
		{
			
			/// <summary>
			/// There are no comments for Objects in the schema.
			/// </summary>
			public System.Collections.Generic.List<MessageIdentifiers.ObjectNew> Objects
			{
				get
				{
					return this._objects;
				}
				set
				{
					this._objects = value;
				}
			}
			
			/// <summary>
			/// There are no comments for LoadExisting in the schema.
			/// </summary>
			public bool LoadExisting
			{
				get
				{
					return this._loadExisting;
				}
				set
				{
					this._loadExisting = value;
				}
			}
			
			/// <summary>
			/// There are no comments for Serialize.
			/// </summary>
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
				if ((this.Objects != null))
				{
					if ((this.Objects.Count > 0))
					{
						int i = 0;
						for (; (i < this.Objects.Count); i = (i + 1))
						{
							MessageIdentifiers.ObjectNew item = this._objects[i];
							if ((item != null))
							{
								writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
								writer.WriteMessage(item, sizeCacheId);
							}
						}
					}
				}
				if ((this.LoadExisting != false))
				{
					writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.Varint);
					writer.WriteBool(this.LoadExisting);
				}
			}
			
			/// <summary>
			/// There are no comments for Deserialize.
			/// </summary>
			public void Deserialize(MessageReader reader)
			{
				int fieldSid;
				PlayerIOClient.Internal.MPB.WireType wireType;
				while (reader.ReadHeader(out fieldSid, out wireType))
				{
					switch (fieldSid)
					{
						case 1:
						{
							if ((wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited))
							{
								if ((this.Objects == null))
								{
									this.Objects = new System.Collections.Generic.List<MessageIdentifiers.ObjectNew>();
								}
								this._objects.Add(reader.ReadMessage<MessageIdentifiers.ObjectNew>(new MessageIdentifiers.ObjectNew()));
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.InvalidProtocolBufferException.InvalidWireTypeException(1, "Objects");
							}
							break;
						}
						case 2:
						{
							if ((wireType == PlayerIOClient.Internal.MPB.WireType.Varint))
							{
								this.LoadExisting = reader.ReadBool();
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.InvalidProtocolBufferException.InvalidWireTypeException(2, "LoadExisting");
							}
							break;
						}
						default:
						{
							reader.Skip(fieldSid, wireType);
							break;
						}
					}
				}
			}
			
			private object cachedSizeId = null;
			
			private int cachedSize = 0;
			
			/// <summary>
			/// There are no comments for CalculateSize.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if ((this.cachedSizeId == sizeCacheId))
				{
					return cachedSize;
				}
				int size = 0;
				if ((this.Objects != null))
				{
					if ((this.Objects.Count > 0))
					{
						int i = 0;
						for (; (i < this.Objects.Count); i = (i + 1))
						{
							MessageIdentifiers.ObjectNew item = this._objects[i];
							if ((item != null))
							{
								size = (size + (PlayerIOClient.Internal.MPB.CodedMessage.GetTagSize(1) + PlayerIOClient.Internal.MPB.CodedMessage.GetMessageSize(item, sizeCacheId)));
							}
						}
					}
				}
				if ((this.LoadExisting != false))
				{
					size = (size + (PlayerIOClient.Internal.MPB.CodedMessage.GetTagSize(2) + PlayerIOClient.Internal.MPB.CodedMessage.GetBoolSize(this.LoadExisting)));
				}
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
		}
		
		/// <summary>
		/// There are no comments for ObjectNew.
		/// </summary>
		public partial class ObjectNew : MessageBase
		{
			
			private string _table;
			
			private string _key;
			
			private System.Collections.Generic.List<MessageIdentifiers.PropertyUpdate> _properties;
			
			/// <summary>
			/// There are no comments for Table in the schema.
			/// </summary>
			public string Table
			{
				get
				{
					return this._table;
				}
				set
				{
					this._table = value;
				}
			}
			
			/// <summary>
			/// There are no comments for Key in the schema.
			/// </summary>
			public string Key
			{
				get
				{
					return this._key;
				}
				set
				{
					this._key = value;
				}
			}

			/// <summary>
			/// There are no comments for Properties in the schema.
			/// </summary>
			public System.Collections.Generic.List<MessageIdentifiers.PropertyUpdate> Properties
			{
				get
				{
					return this._properties;
				}
				set
				{
					this._properties = value;
				}
			}
			
			/// <summary>
			/// There are no comments for Serialize.
			/// </summary>
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
				if ((this.Table != null))
				{
					writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(this.Table);
				}
				if ((this.Key != null))
				{
					writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(this.Key);
				}
				if ((this.Properties != null))
				{
					if ((this.Properties.Count > 0))
					{
						int i = 0;
						for (; (i < this.Properties.Count); i = (i + 1))
						{
							MessageIdentifiers.PropertyUpdate item = this._properties[i];
							if ((item != null))
							{
								writer.WriteTag(3, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
								writer.WriteMessage(item, sizeCacheId);
							}
						}
					}
				}
			}
			
			/// <summary>
			/// There are no comments for Deserialize.
			/// </summary>
			public void Deserialize(MessageReader reader)
			{
				int fieldSid;
				PlayerIOClient.Internal.MPB.WireType wireType;
				while (reader.ReadHeader(out fieldSid, out wireType))
				{
					switch (fieldSid)
					{
						case 1:
						{
							if ((wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited))
							{
								this.Table = reader.ReadString();
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.InvalidProtocolBufferException.InvalidWireTypeException(1, "Table");
							}
							break;
						}
						case 2:
						{
							if ((wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited))
							{
								this.Key = reader.ReadString();
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.InvalidProtocolBufferException.InvalidWireTypeException(2, "Key");
							}
							break;
						}
						case 3:
						{
							if ((wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited))
							{
								if ((this.Properties == null))
								{
									this.Properties = new System.Collections.Generic.List<MessageIdentifiers.PropertyUpdate>();
								}
								this._properties.Add(reader.ReadMessage<MessageIdentifiers.PropertyUpdate>(new MessageIdentifiers.PropertyUpdate()));
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.InvalidProtocolBufferException.InvalidWireTypeException(3, "Properties");
							}
							break;
						}
						default:
						{
							reader.Skip(fieldSid, wireType);
							break;
						}
					}
				}
			}
			
			private object cachedSizeId = null;
			
			private int cachedSize = 0;
			
			/// <summary>
			/// There are no comments for CalculateSize.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if ((this.cachedSizeId == sizeCacheId))
				{
					return cachedSize;
				}
				int size = 0;
				if ((this.Table != null))
				{
					size = (size + (PlayerIOClient.Internal.MPB.CodedMessage.GetTagSize(1) + PlayerIOClient.Internal.MPB.CodedMessage.GetStringSize(this.Table)));
				}
				if ((this.Key != null))
				{
					size = (size + (PlayerIOClient.Internal.MPB.CodedMessage.GetTagSize(2) + PlayerIOClient.Internal.MPB.CodedMessage.GetStringSize(this.Key)));
				}
				if ((this.Properties != null))
				{
					if ((this.Properties.Count > 0))
					{
						int i = 0;
						for (; (i < this.Properties.Count); i = (i + 1))
						{
							MessageIdentifiers.PropertyUpdate item = this._properties[i];
							if ((item != null))
							{
								size = (size + (PlayerIOClient.Internal.MPB.CodedMessage.GetTagSize(3) + PlayerIOClient.Internal.MPB.CodedMessage.GetMessageSize(item, sizeCacheId)));
							}
						}
					}
				}
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
		}
		
		/// <summary>
		/// There are no comments for ObjectWriteResponse.
		/// </summary>
		public partial class ObjectWriteResponse : MessageBase
		{
			
			private System.Collections.Generic.List<MessageIdentifiers.ObjectItem> _objects;
			
			/// <summary>
			/// There are no comments for Objects in the schema.
			/// </summary>
			public System.Collections.Generic.List<MessageIdentifiers.ObjectItem> Objects
			{
				get
				{
					return this._objects;
				}
				set
				{
					this._objects = value;
				}
			}
			
			/// <summary>
			/// There are no comments for Serialize.
			/// </summary>
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
				if ((this.Objects != null))
				{
					if ((this.Objects.Count > 0))
					{
						int i = 0;
						for (; (i < this.Objects.Count); i = (i + 1))
						{
							MessageIdentifiers.ObjectItem item = this._objects[i];
							if ((item != null))
							{
								writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
								writer.WriteMessage(item, sizeCacheId);
							}
						}
					}
				}
			}
			
			/// <summary>
			/// There are no comments for Deserialize.
			/// </summary>
			public void Deserialize(MessageReader reader)
			{
				int fieldSid;
				PlayerIOClient.Internal.MPB.WireType wireType;
				while (reader.ReadHeader(out fieldSid, out wireType))
				{
					switch (fieldSid)
					{
						case 1:
						{
							if ((wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited))
							{
								if ((this.Objects == null))
								{
									this.Objects = new System.Collections.Generic.List<MessageIdentifiers.ObjectItem>();
								}
								this._objects.Add(reader.ReadMessage<MessageIdentifiers.ObjectItem>(new MessageIdentifiers.ObjectItem()));
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.InvalidProtocolBufferException.InvalidWireTypeException(1, "Objects");
							}
							break;
						}
						default:
						{
							reader.Skip(fieldSid, wireType);
							break;
						}
					}
				}
			}
			
			private object cachedSizeId = null;
			
			private int cachedSize = 0;
			
			/// <summary>
			/// There are no comments for CalculateSize.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if ((this.cachedSizeId == sizeCacheId))
				{
					return cachedSize;
				}
				int size = 0;
				if ((this.Objects != null))
				{
					if ((this.Objects.Count > 0))
					{
						int i = 0;
						for (; (i < this.Objects.Count); i = (i + 1))
						{
							MessageIdentifiers.ObjectItem item = this._objects[i];
							if ((item != null))
							{
								size = (size + (PlayerIOClient.Internal.MPB.CodedMessage.GetTagSize(1) + PlayerIOClient.Internal.MPB.CodedMessage.GetMessageSize(item, sizeCacheId)));
							}
						}
					}
				}
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
		}
		
		/// <summary>
		/// There are no comments for ObjectNewBase.
		/// </summary>
		public abstract partial class ObjectNewBase<T>
		{
			// ReSharper disable InconsistentNaming
			/// <summary>
			/// There are no comments for Channel.
			/// </summary>
			public MessageIdentifiers Channel;

			/// <summary>
			/// There are no comments for Objects.
			/// </summary>
			public System.Collections.Generic.List<MessageIdentifiers.ObjectNew> Objects;

			/// <summary>
			/// There are no comments for LoadExisting.
			/// </summary>
			public bool LoadExisting;

			// ReSharper restore InconsistentNaming

			/// <summary>
			/// There are no comments for Convert.
			/// </summary>
			public abstract T Convert(MessageIdentifiers.ObjectWriteResponse output);

			/// <summary>
			/// There are no comments for Call.
			/// </summary>
			public T Call()
			{
				return this.Convert(this.Channel.Call<MessageIdentifiers.ObjectWriteRequest, MessageIdentifiers.ObjectWriteResponse, PlayerIOError>(82, new MessageIdentifiers.ObjectWriteRequest() { Objects = this.Objects, LoadExisting = this.LoadExisting }));
			}

			/// <summary>
			/// There are no comments for CallAsync.
			/// </summary>
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				if (!this.inUse)
				{
					this.inUse = true;
					this.onSuccess = onSuccess;
					this.Channel.Call<MessageIdentifiers.ObjectWriteRequest, MessageIdentifiers.ObjectWriteResponse, PlayerIOError>(82, new MessageIdentifiers.ObjectWriteRequest() { Objects = this.Objects, LoadExisting = this.LoadExisting }, this.success, onError);
				}
				else
				{
					throw new Exception("Caller already in use");
				}
			}

			private bool inUse;

			private Callback<T> onSuccess;
			private void success(MessageIdentifiers.ObjectWriteResponse output)
			{
				T r = this.Convert(output);
				if (this.onSuccess != null)
				{
					this.onSuccess(r);
				}
			}
		}
		
		/// <summary>
		/// There are no comments for ObjectGetRequest.
		/// </summary>
		public partial class ObjectGetRequest : MessageBase
		{
			
			private System.Collections.Generic.List<MessageIdentifiers.ObjectId> _objectIds;
			
			/// <summary>
			/// There are no comments for ObjectIds in the schema.
			/// </summary>
			public System.Collections.Generic.List<MessageIdentifiers.ObjectId> ObjectIds
			{
				get
				{
					return this._objectIds;
				}
				set
				{
					this._objectIds = value;
				}
			}
			
			/// <summary>
			/// There are no comments for Serialize.
			/// </summary>
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
				if ((this.ObjectIds != null))
				{
					if ((this.ObjectIds.Count > 0))
					{
						int i = 0;
						for (; (i < this.ObjectIds.Count); i = (i + 1))
						{
							MessageIdentifiers.ObjectId item = this._objectIds[i];
							if ((item != null))
							{
								writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
								writer.WriteMessage(item, sizeCacheId);
							}
						}
					}
				}
			}
			
			/// <summary>
			/// There are no comments for Deserialize.
			/// </summary>
			public void Deserialize(MessageReader reader)
			{
				int fieldSid;
				PlayerIOClient.Internal.MPB.WireType wireType;
				while (reader.ReadHeader(out fieldSid, out wireType))
				{
					switch (fieldSid)
					{
						case 1:
						{
							if ((wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited))
							{
								if ((this.ObjectIds == null))
								{
									this.ObjectIds = new System.Collections.Generic.List<MessageIdentifiers.ObjectId>();
								}
								this._objectIds.Add(reader.ReadMessage<MessageIdentifiers.ObjectId>(new MessageIdentifiers.ObjectId()));
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.InvalidProtocolBufferException.InvalidWireTypeException(1, "ObjectIds");
							}
							break;
						}
						default:
						{
							reader.Skip(fieldSid, wireType);
							break;
						}
					}
				}
			}
			
			private object cachedSizeId = null;
			
			private int cachedSize = 0;
			
			/// <summary>
			/// There are no comments for CalculateSize.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if ((this.cachedSizeId == sizeCacheId))
				{
					return cachedSize;
				}
				int size = 0;
				if ((this.ObjectIds != null))
				{
					if ((this.ObjectIds.Count > 0))
					{
						int i = 0;
						for (; (i < this.ObjectIds.Count); i = (i + 1))
						{
							MessageIdentifiers.ObjectId item = this._objectIds[i];
							if ((item != null))
							{
								size = (size + (PlayerIOClient.Internal.MPB.CodedMessage.GetTagSize(1) + PlayerIOClient.Internal.MPB.CodedMessage.GetMessageSize(item, sizeCacheId)));
							}
						}
					}
				}
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
		}
		
		/// <summary>
		/// There are no comments for ObjectId.
		/// </summary>
		public partial class ObjectId : MessageBase
		{
			
			private string _table;
			
			private System.Collections.Generic.List<string> _keys;
			
			/// <summary>
			/// There are no comments for Table in the schema.
			/// </summary>
			public string Table
			{
				get
				{
					return this._table;
				}
				set
				{
					this._table = value;
				}
			}
			
			/// <summary>
			/// There are no comments for Keys in the schema.
			/// </summary>
			public System.Collections.Generic.List<string> Keys
			{
				get
				{
					return this._keys;
				}
				set
				{
					this._keys = value;
				}
			}
			
			/// <summary>
			/// There are no comments for Serialize.
			/// </summary>
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
				if ((this.Table != null))
				{
					writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(this.Table);
				}
				if ((this.Keys != null))
				{
					if ((this.Keys.Count > 0))
					{
						int i = 0;
						for (; (i < this.Keys.Count); i = (i + 1))
						{
							string item = this._keys[i];
							writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
							writer.WriteString(item);
						}
					}
				}
			}
			
			/// <summary>
			/// There are no comments for Deserialize.
			/// </summary>
			public void Deserialize(MessageReader reader)
			{
				int fieldSid;
				PlayerIOClient.Internal.MPB.WireType wireType;
				while (reader.ReadHeader(out fieldSid, out wireType))
				{
					switch (fieldSid)
					{
						case 1:
						{
							if ((wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited))
							{
								this.Table = reader.ReadString();
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.InvalidProtocolBufferException.InvalidWireTypeException(1, "Table");
							}
							break;
						}
						case 2:
						{
							if ((wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited))
							{
								if ((this.Keys == null))
								{
									this.Keys = new System.Collections.Generic.List<string>();
								}
								this._keys.Add(reader.ReadString());
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.InvalidProtocolBufferException.InvalidWireTypeException(2, "Keys");
							}
							break;
						}
						default:
						{
							reader.Skip(fieldSid, wireType);
							break;
						}
					}
				}
			}
			
			private object cachedSizeId = null;
			
			private int cachedSize = 0;
			
			/// <summary>
			/// There are no comments for CalculateSize.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if ((this.cachedSizeId == sizeCacheId))
				{
					return cachedSize;
				}
				int size = 0;
				if ((this.Table != null))
				{
					size = (size + (PlayerIOClient.Internal.MPB.CodedMessage.GetTagSize(1) + PlayerIOClient.Internal.MPB.CodedMessage.GetStringSize(this.Table)));
				}
				if ((this.Keys != null))
				{
					if ((this.Keys.Count > 0))
					{
						int i = 0;
						for (; (i < this.Keys.Count); i = (i + 1))
						{
							string item = this._keys[i];
							size = (size + (PlayerIOClient.Internal.MPB.CodedMessage.GetTagSize(2) + PlayerIOClient.Internal.MPB.CodedMessage.GetStringSize(item)));
						}
					}
				}
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
		}
		
		/// <summary>
		/// There are no comments for ObjectGetResponse.
		/// </summary>
		public partial class ObjectGetResponse : MessageBase
		{
			
			private System.Collections.Generic.List<MessageIdentifiers.ObjectItem> _objects;
			
			/// <summary>
			/// There are no comments for Objects in the schema.
			/// </summary>
			public System.Collections.Generic.List<MessageIdentifiers.ObjectItem> Objects
			{
				get
				{
					return this._objects;
				}
				set
				{
					this._objects = value;
				}
			}
			
			/// <summary>
			/// There are no comments for Serialize.
			/// </summary>
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
				if ((this.Objects != null))
				{
					if ((this.Objects.Count > 0))
					{
						int i = 0;
						for (; (i < this.Objects.Count); i = (i + 1))
						{
							MessageIdentifiers.ObjectItem item = this._objects[i];
							if ((item != null))
							{
								writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
								writer.WriteMessage(item, sizeCacheId);
							}
						}
					}
				}
			}
			
			/// <summary>
			/// There are no comments for Deserialize.
			/// </summary>
			public void Deserialize(MessageReader reader)
			{
				int fieldSid;
				PlayerIOClient.Internal.MPB.WireType wireType;
				while (reader.ReadHeader(out fieldSid, out wireType))
				{
					switch (fieldSid)
					{
						case 1:
						{
							if ((wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited))
							{
								if ((this.Objects == null))
								{
									this.Objects = new System.Collections.Generic.List<MessageIdentifiers.ObjectItem>();
								}
								this._objects.Add(reader.ReadMessage<MessageIdentifiers.ObjectItem>(new MessageIdentifiers.ObjectItem()));
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.InvalidProtocolBufferException.InvalidWireTypeException(1, "Objects");
							}
							break;
						}
						default:
						{
							reader.Skip(fieldSid, wireType);
							break;
						}
					}
				}
			}
			
			private object cachedSizeId = null;
			
			private int cachedSize = 0;
			
			/// <summary>
			/// There are no comments for CalculateSize.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if ((this.cachedSizeId == sizeCacheId))
				{
					return cachedSize;
				}
				int size = 0;
				if ((this.Objects != null))
				{
					if ((this.Objects.Count > 0))
					{
						int i = 0;
						for (; (i < this.Objects.Count); i = (i + 1))
						{
							MessageIdentifiers.ObjectItem item = this._objects[i];
							if ((item != null))
							{
								size = (size + (PlayerIOClient.Internal.MPB.CodedMessage.GetTagSize(1) + PlayerIOClient.Internal.MPB.CodedMessage.GetMessageSize(item, sizeCacheId)));
							}
						}
					}
				}
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
		}
		
		/// <summary>
		/// There are no comments for ObjectItem.
		/// </summary>
		public partial class ObjectItem : MessageBase
		{
    		
			private string _key;
			
			private System.Collections.Generic.List<MessageIdentifiers.PropertyUpdate> _properties;
			
			private string _version;
			
			private uint _creator;
			
			/// <summary>
			/// There are no comments for Key in the schema.
			/// </summary>
			public string Key
			{
				get
				{
					return this._key;
				}
				set
				{
					this._key = value;
				}
			}
			
			/// <summary>
			/// There are no comments for Version in the schema.
			/// </summary>
			public string Version
			{
				get
				{
					return this._version;
				}
				set
				{
					this._version = value;
				}
			}
			
			/// <summary>
			/// There are no comments for Properties in the schema.
			/// </summary>
			public System.Collections.Generic.List<MessageIdentifiers.PropertyUpdate> Properties
			{
				get
				{
					return this._properties;
				}
				set
				{
					this._properties = value;
				}
			}
			
			/// <summary>
			/// There are no comments for Creator in the schema.
			/// </summary>
			public uint Creator
			{
				get
				{
					return this._creator;
				}
				set
				{
					this._creator = value;
				}
			}
			
			/// <summary>
			/// There are no comments for Serialize.
			/// </summary>
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
				if ((this.Key != null))
				{
					writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(this.Key);
				}
				if ((this.Version != null))
				{
					writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(this.Version);
				}
				if ((this.Properties != null))
				{
					if ((this.Properties.Count > 0))
					{
						int i = 0;
						for (; (i < this.Properties.Count); i = (i + 1))
						{
							MessageIdentifiers.PropertyUpdate item = this._properties[i];
							if ((item != null))
							{
								writer.WriteTag(3, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
								writer.WriteMessage(item, sizeCacheId);
							}
						}
					}
				}
				if ((this.Creator != 0))
				{
					writer.WriteTag(4, PlayerIOClient.Internal.MPB.WireType.Varint);
					writer.WriteUInt32(this.Creator);
				}
			}
			
			/// <summary>
			/// There are no comments for Deserialize.
			/// </summary>
			public void Deserialize(MessageReader reader)
			{
				int fieldSid;
				PlayerIOClient.Internal.MPB.WireType wireType;
				while (reader.ReadHeader(out fieldSid, out wireType))
				{
					switch (fieldSid)
					{
						case 1:
						{
							if ((wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited))
							{
								this.Key = reader.ReadString();
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.InvalidProtocolBufferException.InvalidWireTypeException(1, "Key");
							}
							break;
						}
						case 2:
						{
							if ((wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited))
							{
								this.Version = reader.ReadString();
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.InvalidProtocolBufferException.InvalidWireTypeException(2, "Version");
							}
							break;
						}
						case 3:
						{
							if ((wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited))
							{
								if ((this.Properties == null))
								{
									this.Properties = new System.Collections.Generic.List<MessageIdentifiers.PropertyUpdate>();
								}
								this._properties.Add(reader.ReadMessage<MessageIdentifiers.PropertyUpdate>(new MessageIdentifiers.PropertyUpdate()));
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.InvalidProtocolBufferException.InvalidWireTypeException(3, "Properties");
							}
							break;
						}
						case 4:
						{
							if ((wireType == PlayerIOClient.Internal.MPB.WireType.Varint))
							{
								this.Creator = reader.ReadUInt32();
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.InvalidProtocolBufferException.InvalidWireTypeException(4, "Creator");
							}
							break;
						}
						default:
						{
							reader.Skip(fieldSid, wireType);
							break;
						}
					}
				}
			}
			
			private object cachedSizeId = null;
			
			private int cachedSize = 0;
			
			/// <summary>
			/// There are no comments for CalculateSize.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if ((this.cachedSizeId == sizeCacheId))
				{
					return cachedSize;
				}
				int size = 0;
				if ((this.Key != null))
				{
					size = (size + (PlayerIOClient.Internal.MPB.CodedMessage.GetTagSize(1) + PlayerIOClient.Internal.MPB.CodedMessage.GetStringSize(this.Key)));
				}
				if ((this.Version != null))
				{
					size = (size + (PlayerIOClient.Internal.MPB.CodedMessage.GetTagSize(2) + PlayerIOClient.Internal.MPB.CodedMessage.GetStringSize(this.Version)));
				}
				if ((this.Properties != null))
				{
					if ((this.Properties.Count > 0))
					{
						int i = 0;
						for (; (i < this.Properties.Count); i = (i + 1))
						{
							MessageIdentifiers.PropertyUpdate item = this._properties[i];
							if ((item != null))
							{
								size = (size + (PlayerIOClient.Internal.MPB.CodedMessage.GetTagSize(3) + PlayerIOClient.Internal.MPB.CodedMessage.GetMessageSize(item, sizeCacheId)));
							}
						}
					}
				}
				if ((this.Creator != 0))
				{
					size = (size + (PlayerIOClient.Internal.MPB.CodedMessage.GetTagSize(4) + PlayerIOClient.Internal.MPB.CodedMessage.GetUInt32Size(this.Creator)));
				}
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
		}
		
		/// <summary>
		/// There are no comments for ObjectGetBase.
		/// </summary>
		public abstract partial class ObjectGetBase<T>
		{

			/// <summary>
			/// There are no comments for Channel.
			/// </summary>
			public MessageIdentifiers Channel;

			/// <summary>
			/// There are no comments for ObjectIds.
			/// </summary>
			public System.Collections.Generic.List<MessageIdentifiers.ObjectId> ObjectIds;

			/// <summary>
			/// There are no comments for Convert.
			/// </summary>
			public abstract T Convert(MessageIdentifiers.ObjectGetResponse output);

			/// <summary>
			/// There are no comments for Call.
			/// </summary>
			public T Call()
			{
				return this.Convert(this.Channel.Call<MessageIdentifiers.ObjectGetRequest, MessageIdentifiers.ObjectGetResponse, PlayerIOError>(85, new MessageIdentifiers.ObjectGetRequest() { ObjectIds = this.ObjectIds }));
			}

			/// <summary>
			/// There are no comments for CallAsync.
			/// </summary>
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				if (!this.inUse)
				{
					this.inUse = true;
					this.onSuccess = onSuccess;
					this.Channel.Call<MessageIdentifiers.ObjectGetRequest, MessageIdentifiers.ObjectGetResponse, PlayerIOError>(85, new MessageIdentifiers.ObjectGetRequest() { ObjectIds = this.ObjectIds }, this.success, onError);
				}
				else
				{
					throw new Exception("Caller already in use");
				}
			}

			private bool inUse;

			private Callback<T> onSuccess;
			private void success(MessageIdentifiers.ObjectGetResponse output)
			{
				T r = this.Convert(output);
				if (this.onSuccess != null)
				{
					this.onSuccess(r);
				}
			}
		}
		
		/// <summary>
		/// There are no comments for ObjectBulkRequest.
		/// </summary>
		public partial class ObjectBulkRequest : MessageBase
		{
			
			private LockType _lockType;
			
			private System.Collections.Generic.List<MessageIdentifiers.ObjectChanges> _changesets;
			
			private bool _createIfMissing = false;
			
			/// <summary>
			/// There are no comments for LockType in the schema.
			/// </summary>
			public LockType LockType
			{
				get
				{
					return this._lockType;
				}
				set
				{
					this._lockType = value;
				}
			}
			
			/// <summary>
			/// There are no comments for Changesets in the schema.
			/// </summary>
			public System.Collections.Generic.List<MessageIdentifiers.ObjectChanges> Changesets
			{
				get
				{
					return this._changesets;
				}
				set
				{
					this._changesets = value;
				}
			}
			
			/// <summary>
			/// There are no comments for CreateIfMissing in the schema.
			/// </summary>
			public bool CreateIfMissing
			{
				get
				{
					return this._createIfMissing;
				}
				set
				{
					this._createIfMissing = value;
				}
			}
			
			/// <summary>
			/// There are no comments for Serialize.
			/// </summary>
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
				if ((this.LockType != MessageIdentifiers.LockType.NoLocks))
				{
					writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.Varint);
					writer.WriteInt32((int)this.LockType);
				}
				if ((this.Changesets != null))
				{
					if ((this.Changesets.Count > 0))
					{
						int i = 0;
						for (; (i < this.Changesets.Count); i = (i + 1))
						{
							MessageIdentifiers.ObjectChanges item = this._changesets[i];
							if ((item != null))
							{
								writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
								writer.WriteMessage(item, sizeCacheId);
							}
						}
					}
				}
				if ((this.CreateIfMissing != false))
				{
					writer.WriteTag(3, PlayerIOClient.Internal.MPB.WireType.Varint);
					writer.WriteBool(this.CreateIfMissing);
				}
			}
			
			/// <summary>
			/// There are no comments for Deserialize.
			/// </summary>
			public void Deserialize(MessageReader reader)
			{
				int fieldSid;
				PlayerIOClient.Internal.MPB.WireType wireType;
				while (reader.ReadHeader(out fieldSid, out wireType))
				{
					switch (fieldSid)
					{
						case 1:
						{
							if ((wireType == PlayerIOClient.Internal.MPB.WireType.Varint))
							{
								this.LockType = ((MessageIdentifiers.LockType)(reader.ReadInt32()));
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.InvalidProtocolBufferException.InvalidWireTypeException(1, "LockType");
							}
							break;
						}
						case 2:
						{
							if ((wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited))
							{
								if ((this.Changesets == null))
								{
									this.Changesets = new System.Collections.Generic.List<MessageIdentifiers.ObjectChanges>();
								}
								this._changesets.Add(reader.ReadMessage<MessageIdentifiers.ObjectChanges>(new MessageIdentifiers.ObjectChanges()));
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.InvalidProtocolBufferException.InvalidWireTypeException(2, "Changesets");
							}
							break;
						}
						case 3:
						{
							if ((wireType == PlayerIOClient.Internal.MPB.WireType.Varint))
							{
								this.CreateIfMissing = reader.ReadBool();
							}
							else
							{
								throw new PlayerIOClient.Internal.MPB.InvalidProtocolBufferException.InvalidWireTypeException(3, "CreateIfMissing");
							}
							break;
						}
						default:
						{
							reader.Skip(fieldSid, wireType);
							break;
						}
					}
				}
			}
			
			private object cachedSizeId = null;
			
			private int cachedSize = 0;
			
			/// <summary>
			/// There are no comments for CalculateSize.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if ((this.cachedSizeId == sizeCacheId))
				{
					return cachedSize;
				}
				int size = 0;
				if ((this.LockType != MessageIdentifiers.LockType.NoLocks))
				{
					size = (size + (PlayerIOClient.Internal.MPB.CodedMessage.GetTagSize(1) + PlayerIOClient.Internal.MPB.CodedMessage.GetInt32Size((int)this.LockType)));
				}
				if ((this.Changesets != null))
				{
					if ((this.Changesets.Count > 0))
					{
						int i = 0;
						for (; (i < this.Changesets.Count); i = (i + 1))
						{
							MessageIdentifiers.ObjectChanges item = this._changesets[i];
							if ((item != null))
							{
								size = (size + (PlayerIOClient.Internal.MPB.CodedMessage.GetTagSize(2) + PlayerIOClient.Internal.MPB.CodedMessage.GetMessageSize(item, sizeCacheId)));
							}
						}
					}
				}
				if ((this.CreateIfMissing != false))
				{
					size = (size + (PlayerIOClient.Internal.MPB.CodedMessage.GetTagSize(3) + PlayerIOClient.Internal.MPB.CodedMessage.GetBoolSize(this.CreateIfMissing)));
				}
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
		}
		
		/// <summary>
		/// There are no comments for ObjectChanges.
		/// </summary>
		public partial class ObjectChanges : MessageBase
		{
			
			private string _table;
			
			private string _key;
			
			private string _onlyIfVersion;
			
			private System.Collections.Generic.List<MessageIdentifiers.PropertyUpdate> _changes;
			
			private bool _fullOverwrite;
			
			/// <summary>
			/// There are no comments for Table in the schema.
			/// </summary>
			public string Table
			{
				get
				{
					return this._table;
				}
				set
				{
					this._table = value;
				}
			}
			
			/// <summary>
			/// There are no comments for Key in the schema.
			/// </summary>
			public string Key
			{
				get
				{
					return this._key;
				}
				set
				{
					this._key = value;
				}
			}
		}
	}
}
