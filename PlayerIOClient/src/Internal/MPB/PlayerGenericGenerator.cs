/*
 * Emits C# source text for protobuf message classes described by GenMessage. GetComplete wraps the
 * output of Get between GetStart's usings and namespace opening and GetEnd's closing brace, so
 * callers using the pieces separately must pair GetStart with GetEnd. For each message, write
 * emits properties plus Serialize, Deserialize and CalculateSize methods. The per-field statements
 * come from getWriteValue, getReadValue and getCalculateSize, which branch on the field's subclass
 * and throw ProtobufException for any other kind.
 */
using System;
using System.Text;
using System.CodeDom;
using System.Collections.Generic;

namespace PlayerIOClient.Internal.MPB{
	class PlayerGenericGenerator{
		public string GetStart(string @namespace){
			var sb = new StringBuilder();
			sb.AppendLine("using System;");
			sb.AppendLine("using MicroProtobuf;");
			sb.AppendLine("using System.Collections.Generic;");
			sb.AppendLine("");
			sb.AppendLine("namespace "+@namespace+"{");

			return sb.ToString();
		}

		public string GetComplete(string @namespace, GenMessage message, string indention){
			return GetComplete(@namespace, new[]{message}, indention);
		}
		public string GetComplete(string @namespace, IEnumerable<GenMessage> messages, string indention){
			return GetStart(@namespace)+Get(messages, indention)+GetEnd();
		}

		public string Get(GenMessage message, string indention){
			return Get(new[]{message}, indention);
		}

		public string Get(IEnumerable<GenMessage> messages, string indention){
			var sb = new StringBuilder();
			bool first = false;
			foreach (var msg in messages){
				// Puts a blank line between consecutive classes but not before the first one.
				if(first){sb.AppendLine("");}else{first=true;}
				write(msg, sb, indention);
			}
			return sb.ToString();
		}

		public string GetEnd(){
			return "}";
		}

		private void write(GenMessage msg, StringBuilder output, string indention){
			string ind = indention;

			output.AppendLine(ind+"#region Protobuf: " + msg.Name);
			output.AppendLine(ind+"public class " + msg.Name + " : IProtobufMessage{");
			
			foreach (var field in msg.Fields){
				if(field.Option == FieldOption.Repeated){
					output.AppendLine(ind+"\tpublic List<" + field.CSharpType + "> " + field.Name+"{get;set;} //FieldNumber="+field.FieldNumber);
				}else{
					output.AppendLine(ind+"\tpublic " + field.CSharpType + " " + field.Name+" {get;set;} //FieldNumber="+field.FieldNumber);
				}
			}
			
			output.AppendLine("");
			output.AppendLine(ind+"\t#region IProtobufMessage Members");
			output.AppendLine(ind+"\tpublic void Serialize(ProtobufWriter writer, object sizeCacheId) {");
			foreach (var field in msg.Fields){
				switch (field.Option){
					case FieldOption.Optional:
						// Optional fields are written only when they differ from the type's
						// default, so an optional 0, false or null never reaches the stream and
						// reads back as the default anyway.
						output.AppendLine(ind+"\t\tif( "+field.Name+" != default("+field.CSharpType+") ){ "+getWriteValue(field, field.Name)+" }");
						break;
				case FieldOption.Required:
						// A required reference-type field that is null makes the generated
						// Serialize throw RequiredField; value-type required fields are written
						// unconditionally.
						if(field.CSharpTypeCanBeNull){
							output.AppendLine(ind+"\t\tif( "+field.Name+" != null ){ "+getWriteValue(field, field.Name)+" }else{throw new ProtobufException.RequiredField(\"Required protobuf field was null: "+field.Name+"\"); }");							
						}else{
							output.AppendLine(ind+"\t\t"+getWriteValue(field, field.Name));							
						}
						break;
					case FieldOption.Repeated:
						// Each repeated element is written with its own tag, one tag per element;
						// null elements of nullable types are skipped.
						string csharp = getWriteValue(field,"x")+";";
						if(field.CSharpTypeCanBeNull){
							csharp = "if(x!=null){ "+csharp+" }";
						}
						output.AppendLine(ind+"\t\tif( "+field.Name+"!=null && "+field.Name+".Count>0 ){ foreach(var x in "+field.Name+" ){ "+csharp+" } }");
						break;
					default:
						throw new ProtobufException("Unknown option: "+field.Option);
				}
			}
			output.AppendLine(ind+"\t}");
			output.AppendLine("");
			output.AppendLine(ind+"\tpublic void Deserialize(ProtobufReader reader) {");
			output.AppendLine(ind+"\t\tint fieldNumber; WireType wireType;");
			output.AppendLine(ind+"\t\twhile(reader.ReadHeader(out fieldNumber, out wireType)) {");
			output.AppendLine(ind+"\t\t\tswitch(fieldNumber) {");
			foreach (var field in msg.Fields){
				// Repeated lists are created on the first matching read, so a message with no
				// occurrences of that field keeps a null list.
				string addition = field.Option != FieldOption.Repeated ? "" : (" if("+field.Name+"==null){"+field.Name+"=new List<"+field.CSharpType+">();}; ");
				// Each case accepts only the wire type recorded for the field and otherwise throws
				// InvalidProtobufStream; field numbers with no case go to the default branch and
				// are skipped.
				output.AppendLine(ind+"\t\t\t\tcase "+field.FieldNumber+": if(wireType==WireType."+field.WireType+"){ "+addition+getReadValue(field)+" }else{throw new ProtobufException.InvalidProtobufStream("+field.FieldNumber+",\""+field.Name+"\");};break;");
			}
			output.AppendLine(ind+"\t\t\t\tdefault:");
			output.AppendLine(ind+"\t\t\t\t\treader.Skip(fieldNumber, wireType);break;//skip field");
			output.AppendLine(ind+"\t\t\t}");
			output.AppendLine(ind+"\t\t}");
			output.AppendLine(ind+"\t}");
			output.AppendLine("");
			output.AppendLine(ind+"\tprivate object cachedSizeId = null;");
			output.AppendLine(ind+"\tprivate int cachedSize = 0;");
			output.AppendLine(ind+"\tpublic int CalculateSize(object sizeCacheId) {");
			// The generated size cache compares sizeCacheId by reference: the same token returns
			// the stored size without walking the fields, so a message changed after sizing needs
			// a new token.
			output.AppendLine(ind+"\t\tif(cachedSizeId == sizeCacheId) { return cachedSize; }");
			output.AppendLine(ind+"\t\tint size = 0;");
			foreach (var field in msg.Fields){
				switch (field.Option){
					case FieldOption.Optional:
						// The size branches mirror the Serialize branches one for one, so the
						// length prefix written by WriteMessage matches the bytes that Serialize
						// then writes.
						output.AppendLine(ind+"\t\tif( "+field.Name+" != default("+field.CSharpType+") ){ size += "+getCalculateSize(field, field.Name)+"; }");
						break;
				case FieldOption.Required:
						if(field.CSharpTypeCanBeNull){
							output.AppendLine(ind+"\t\tif( "+field.Name+" != null ){ size += "+getCalculateSize(field, field.Name)+"; }else{throw new ProtobufException.RequiredField(\"Required protobuf field was null: "+field.Name+"\"); }");
						}else{
							output.AppendLine(ind+"\t\tsize += "+getCalculateSize(field, field.Name)+";");
						}
						break;
					case FieldOption.Repeated:
						string csharp = "size += "+getCalculateSize(field,"x")+";";
						if(field.CSharpTypeCanBeNull){
							csharp = "if(x!=null){ "+csharp+" }";
						}
						output.AppendLine(ind+"\t\tif( "+field.Name+"!=null && "+field.Name+".Count>0 ){ foreach(var x in "+field.Name+" ){ "+csharp+" } }");
						break;
					default:
						throw new ProtobufException("Unknown option: "+field.Option);
				}
			}
			output.AppendLine(ind+"\t\tcachedSizeId = sizeCacheId;");
			output.AppendLine(ind+"\t\tcachedSize = size;");
			output.AppendLine(ind+"\t\treturn size;");
			output.AppendLine(ind+"\t}");
			output.AppendLine(ind+"\t#endregion");
			output.AppendLine(ind+"}");
			output.AppendLine(ind+"#endregion");
		}
		
		private string getReadValue(GenField field){
			// Builds an assignment for single fields or an Add call for repeated ones; for
			// example, a repeated built-in field Score with Type Int32 yields
			// "Score.Add(reader.ReadInt32());".
			string fieldOrAdd = field.Option != FieldOption.Repeated ? (field.Name+" = ") : (field.Name+".Add(");
			string endParenthesisOrNot = field.Option != FieldOption.Repeated ? ";" : ");";
			if(field is GenBuildinField){
				var buildin = (GenBuildinField)field;
				return fieldOrAdd+"reader.Read"+buildin.Type+"()" + endParenthesisOrNot;
			}else if (field is GenCustomField){
				// Nested messages are read into a newly constructed instance, so the generated
				// type needs a parameterless constructor.
				return fieldOrAdd+"reader.ReadMessage(new "+field.CSharpType+"())" + endParenthesisOrNot;
			}else if (field is GenEnumField){
				// Enums travel as Int32 and are cast back with no check that the number is a
				// defined member.
				return fieldOrAdd+"("+field.CSharpType+")reader.ReadInt32()" + endParenthesisOrNot;
			}else{
				throw new ProtobufException("Unexpected field:"+field.GetType().FullName);
			}
		}
		
		private string getWriteValue(GenField field, string variableName){
			if(field is GenBuildinField){
				var buildin = (GenBuildinField)field;
				// Tag and value are emitted as two statements, because the ProtobufWriter Write
				// methods write no tag of their own.
				return "writer.WriteTag("+field.FieldNumber+",WireType."+field.WireType+"); writer.Write"+buildin.Type+"("+variableName+");";
			}else if (field is GenCustomField){
				// Passes sizeCacheId through so the nested message reuses the size cached by the
				// preceding CalculateSize.
				return "writer.WriteTag("+field.FieldNumber+",WireType."+field.WireType+"); writer.WriteMessage("+variableName+", sizeCacheId);";
			}else if (field is GenEnumField){
				return "writer.WriteTag("+field.FieldNumber+",WireType."+field.WireType+"); writer.WriteInt32((int)"+variableName+");";
			}else{
				throw new ProtobufException("Unexpected field:"+field.GetType().FullName);
			}
		}
		
		private string getCalculateSize(GenField field, string variableName){
			// Produces a parenthesised sum of tag size and value size; for an enum field number 3
			// on variable x it yields
			// (ProtobufSizeCalculator.GetTagSize(3)+ProtobufSizeCalculator.GetInt32Size((int)x)).
			string code = "(ProtobufSizeCalculator.GetTagSize("+field.FieldNumber+")+";
			if(field is GenBuildinField){
				var buildin = (GenBuildinField)field;
				code += "ProtobufSizeCalculator.Get"+buildin.Type+"Size("+variableName+")";
			}else if (field is GenCustomField){
				code += "ProtobufSizeCalculator.GetMessageSize("+variableName+", sizeCacheId)";
			}else if (field is GenEnumField){
				code += "ProtobufSizeCalculator.GetInt32Size((int)"+variableName+")";
			}else{
				throw new ProtobufException("Unexpected field:"+field.GetType().FullName);
			}
			return code+")";
		}
		
	}
}
