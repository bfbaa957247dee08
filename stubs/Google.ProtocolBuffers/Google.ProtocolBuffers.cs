// Stand-in for the maker's fork of the protocol buffers runtime (namespace Google.ProtocolBuffers) that the
// 007 IxreTec message classes are generated against; no registry serves it. It is not the protobuf wire format:
// a message is written into an object[] (one element per field, by position, no tags) that travels as
// LIMessage.data; a nested message is an object[] of its own, a "Direct" one-field message stands inline, an
// enum is its int. The reader recognises a field by its CLR type. Only the members the 007 files call.
// Compiled into Logging.dll (linked source), as the host loads plug-ins without resolving their dependencies.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Google.ProtocolBuffers
{
	public abstract class GeneratedMessageLite
	{
		protected internal virtual void OnMessageSerialized()
		{
		}

		protected internal virtual void OnMessageUnserialized()
		{
		}
	}

	public static class ThrowHelper
	{
		public static void ThrowIfNull(object value)
		{
			if (value == null)
			{
				throw new ArgumentNullException("value");
			}
		}

		public static void ThrowInvalidMessageCast(int bufferPos, Exception inner)
		{
			throw new InvalidCastException("The message does not fit its type at field " + bufferPos + ".", inner);
		}
	}

	/// <summary>Immutable bytes, equal by value; written as a byte[].</summary>
	public sealed class ByteString
	{
		public static readonly ByteString Empty = new ByteString(new byte[0]);

		private readonly byte[] bytes;

		private ByteString(byte[] bytes)
		{
			this.bytes = bytes;
		}

		public static ByteString CopyFrom(byte[] bytes)
		{
			return new ByteString((byte[])bytes.Clone());
		}

		public byte[] ToByteArray()
		{
			return (byte[])bytes.Clone();
		}

		public override bool Equals(object obj)
		{
			ByteString other = obj as ByteString;
			return other != null && bytes.SequenceEqual(other.bytes);
		}

		public override int GetHashCode()
		{
			int hash = bytes.Length;
			foreach (byte b in bytes)
			{
				hash = hash * 31 + b;
			}
			return hash;
		}
	}

	public class LIOutputStream
	{
		public delegate void SerializeDelegate<T>(T msg, LIOutputStream output);

		private readonly List<object> fields = new List<object>();

		public static LIOutputStream CreateInstance()
		{
			return new LIOutputStream();
		}

		/// <summary>The fields written so far, in order.</summary>
		public object[] Buffer
		{
			get { return fields.ToArray(); }
		}

		public void WriteString(string value) { fields.Add(value); }
		public void WriteBool(bool value) { fields.Add(value); }
		public void WriteInt32(int value) { fields.Add(value); }
		public void WriteUInt32(uint value) { fields.Add(value); }
		public void WriteInt64(long value) { fields.Add(value); }
		public void WriteUInt64(ulong value) { fields.Add(value); }
		public void WriteDouble(double value) { fields.Add(value); }
		public void WriteFloat(float value) { fields.Add(value); }
		public void WriteBytes(ByteString value) { fields.Add(value.ToByteArray()); }
		public void WriteEnum<T>(T value) { fields.Add(Convert.ToInt32(value)); }
		public void WriteMappedType<T>(T value) { fields.Add(value); }
		public void WriteStringArray(IList<string> values) { fields.Add(values.ToArray()); }
		public void WriteInt32Array(IList<int> values, bool flag) { fields.Add(values.ToArray()); }

		private static object[] toBuffer<T>(T msg, SerializeDelegate<T> serialize)
		{
			LIOutputStream nested = CreateInstance();
			serialize(msg, nested);
			return nested.Buffer;
		}

		public void WriteMessage<T>(T msg, SerializeDelegate<T> serialize)
		{
			fields.Add(toBuffer(msg, serialize));
		}

		/// <summary>A message of one field: that field stands in place of the message.</summary>
		public void WriteMessageDirect<T>(T msg, SerializeDelegate<T> serialize)
		{
			fields.Add(toBuffer(msg, serialize)[0]);
		}

		/// <summary>The flag's meaning is not known; reading and writing ignore it alike.</summary>
		public void WriteMessageArray<T>(IList<T> msgs, SerializeDelegate<T> serialize, bool flag = false)
		{
			fields.Add(msgs.Select(m => (object)toBuffer(m, serialize)).ToArray());
		}

		public void WriteMessageArrayDirect<T>(IList<T> msgs, SerializeDelegate<T> serialize, bool flag)
		{
			fields.Add(msgs.Select(m => toBuffer(m, serialize)[0]).ToArray());
		}
	}

	/// <summary>Reads the fields of an object[] in order. The Is* methods only look at the next field.</summary>
	public class LIInputStream
	{
		public delegate bool TypeCheckDelegate(LIInputStream input);
		public delegate T UnserializeDelegate<T>(LIInputStream input);

		private readonly object[] fields;
		private int position;

		private LIInputStream(object[] fields)
		{
			this.fields = fields;
		}

		public static LIInputStream CreateInstance(object[] buffer)
		{
			return new LIInputStream(buffer);
		}

		/// <summary>singleField: the message's data is the one field itself, else the array of all fields.</summary>
		public static LIInputStream CreateInstance(LogistikInterface.LIMessage msg, bool singleField)
		{
			return new LIInputStream(singleField ? new object[] { msg.data } : (object[])msg.data);
		}

		public int BufferPos
		{
			get { return position; }
		}

		public bool IsAtEnd
		{
			get { return position >= fields.Length; }
		}

		public void SkipField()
		{
			position++;
		}

		private bool isNext<T>()
		{
			return !IsAtEnd && fields[position] is T;
		}

		private T read<T>()
		{
			if (IsAtEnd)
			{
				throw new InvalidCastException("No field left at " + position + ".");
			}
			return (T)fields[position++];
		}

		public bool IsString() { return !IsAtEnd && (fields[position] == null || fields[position] is string); }
		public bool IsBool() { return isNext<bool>(); }
		public bool IsInt32() { return isNext<int>(); }
		public bool IsUInt32() { return isNext<uint>(); }
		public bool IsInt64() { return isNext<long>(); }
		public bool IsUInt64() { return isNext<ulong>(); }
		public bool IsDouble() { return isNext<double>(); }
		public bool IsFloat() { return isNext<float>(); }
		public bool IsBytes() { return isNext<byte[]>(); }
		public bool IsStringArray() { return isNext<string[]>(); }
		public bool IsInt32Array(bool flag) { return isNext<int[]>(); }
		public bool IsMappedType<T>() { return !IsAtEnd && (fields[position] is T || fields[position] == null && default(T) == null); }

		/// <summary>strict: the number must also be a member of T.</summary>
		public bool IsEnum<T>(bool strict = false)
		{
			return isNext<int>() && (!strict || Enum.IsDefined(typeof(T), fields[position]));
		}

		public bool IsMessage(TypeCheckDelegate isMessage)
		{
			return isNext<object[]>() && isMessage(CreateInstance((object[])fields[position]));
		}

		public bool IsMessageDirect(TypeCheckDelegate isMessage)
		{
			return !IsAtEnd && isMessage(CreateInstance(new object[] { fields[position] }));
		}

		public bool IsMessageArray(TypeCheckDelegate isMessage, bool flag = false)
		{
			return isNext<object[]>() && ((object[])fields[position]).All(m => m is object[] && isMessage(CreateInstance((object[])m)));
		}

		public bool IsMessageArrayDirect(TypeCheckDelegate isMessage, bool flag)
		{
			return isNext<object[]>() && ((object[])fields[position]).All(m => isMessage(CreateInstance(new object[] { m })));
		}

		public string ReadString() { return read<string>(); }
		public bool ReadBool() { return read<bool>(); }
		public int ReadInt32() { return read<int>(); }
		public uint ReadUInt32() { return read<uint>(); }
		public long ReadInt64() { return read<long>(); }
		public ulong ReadUInt64() { return read<ulong>(); }
		public double ReadDouble() { return read<double>(); }
		public float ReadFloat() { return read<float>(); }
		public ByteString ReadBytes() { return ByteString.CopyFrom(read<byte[]>()); }
		public T ReadMappedType<T>() { return read<T>(); }

		public T ReadEnum<T>(bool strict = false)
		{
			int value = read<int>();
			if (strict && !Enum.IsDefined(typeof(T), value))
			{
				throw new InvalidCastException(value + " is no " + typeof(T).Name + ".");
			}
			return (T)Enum.ToObject(typeof(T), value);
		}

		public void ReadStringArray(ref IList<string> list)
		{
			list = new List<string>(read<string[]>());
		}

		public void ReadInt32Array(ref IList<int> list, bool flag)
		{
			list = new List<int>(read<int[]>());
		}

		public T ReadMessage<T>(UnserializeDelegate<T> unserialize)
		{
			return unserialize(CreateInstance(read<object[]>()));
		}

		public T ReadMessageDirect<T>(UnserializeDelegate<T> unserialize)
		{
			return unserialize(CreateInstance(new object[] { read<object>() }));
		}

		public void ReadMessageArray<T>(UnserializeDelegate<T> unserialize, ref IList<T> list, bool flag = false)
		{
			list = read<object[]>().Select(m => unserialize(CreateInstance((object[])m))).ToList();
		}

		public void ReadMessageArrayDirect<T>(UnserializeDelegate<T> unserialize, ref IList<T> list, bool flag)
		{
			list = read<object[]>().Select(m => unserialize(CreateInstance(new object[] { m }))).ToList();
		}
	}
}

// The generated files name these namespaces in using aliases (pbc, pbd) without using a member of them.
namespace Google.ProtocolBuffers.Collections
{
	internal static class NamespaceOfTheFork
	{
	}
}

namespace Google.ProtocolBuffers.Descriptors
{
	internal static class NamespaceOfTheFork
	{
	}
}
