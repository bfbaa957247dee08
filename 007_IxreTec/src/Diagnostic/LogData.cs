/*
 * Defines message types for diagnostic log data: a single-value container that holds one of nine
 * scalar kinds at a time, an enumeration definition made of named integer members, and a reference
 * to one member of a named enumeration. Every type writes its fields to an LIOutputStream in a
 * fixed sequence, reads them back in that same sequence, and has a static IsMessage probe that
 * checks whether a stream holds exactly that shape. Clone copies by serializing into a fresh
 * stream and reading it back into a new instance. Equals and GetHashCode look at optional fields
 * only when their Has flag is set.
 */
using pb = global::Google.ProtocolBuffers;
using pc = global::System.Collections.Generic;
using pd = global::System.Diagnostics;
using pg = global::System.Collections;
using pio = global::System.IO;
using scg = global::System.Collections.Generic;
namespace IxreTec.Diagnostic
{
  #region Messages
 
    
    /// <summary>
    /// Tagged union of scalar values. TypeOneofCaseActive records which of the nine value
    /// properties holds the current value, and every setter switches it. Assigning IntValue after
    /// DoubleValue leaves HasDoubleValue false and HasIntValue true, while the old double stays in
    /// its backing field.
    /// </summary>
    [pd::DebuggerNonUserCodeAttribute()]
  internal sealed class ScalarValue : pb::GeneratedMessageLite  {
      /// <summary>
      /// TypeOneofNotSet (0) is what a new instance reports, since the auto property starts at the
      /// enum's zero value.
      /// </summary>
      public enum TypeOneofCase {
        DoubleValue = 1,
        FloatValue = 2,
        IntValue = 3,
        UintValue = 4,
        LongValue = 5,
        UlongValue = 6,
        BoolValue = 7,
        StringValue = 8,
        ByteArrayValue = 9,
        TypeOneofNotSet = 0
      }
      
      public ScalarValue.TypeOneofCase TypeOneofCaseActive { get; private set; }
      /// <summary>
      /// Only resets the active case. The stored values are kept, but every Has property then
      /// reports false, so serialization and equality ignore them.
      /// </summary>
      public void ClearTypeOneofCase() {
        TypeOneofCaseActive = TypeOneofCase.TypeOneofNotSet;
      }
      
      /// <summary>
      /// True when the next item in the stream passes any of the nine scalar type tests; IsMessage
      /// uses it before skipping that item.
      /// </summary>
      private static bool IsTypeOneof(pb::LIInputStream input) {
        if (input.IsDouble()) {
          return true;
        }
        if (input.IsFloat()) {
          return true;
        }
        if (input.IsInt32()) {
          return true;
        }
        if (input.IsUInt32()) {
          return true;
        }
        if (input.IsInt64()) {
          return true;
        }
        if (input.IsUInt64()) {
          return true;
        }
        if (input.IsBool()) {
          return true;
        }
        if (input.IsString()) {
          return true;
        }
        if (input.IsBytes()) {
          return true;
        }
        return false;
      }
      
      /// <summary>
      /// Starts as the empty byte string, unlike the string field, which starts null, so
      /// ByteArrayValue returns null only if null is assigned.
      /// </summary>
      private Google.ProtocolBuffers.ByteString _byteArrayValue = pb::ByteString.Empty;
      
      public bool HasDoubleValue {
        get { return TypeOneofCaseActive == TypeOneofCase.DoubleValue; }
      }
      private double _doubleValue;
      public double DoubleValue {
        get { return _doubleValue; }
        set {
          TypeOneofCaseActive = TypeOneofCase.DoubleValue;
          _doubleValue = value;
        }
      }
      
      public bool HasFloatValue {
        get { return TypeOneofCaseActive == TypeOneofCase.FloatValue; }
      }
      private float _floatValue;
      public float FloatValue {
        get { return _floatValue; }
        set {
          TypeOneofCaseActive = TypeOneofCase.FloatValue;
          _floatValue = value;
        }
      }
      
      public bool HasIntValue {
        get { return TypeOneofCaseActive == TypeOneofCase.IntValue; }
      }
      private int _intValue;
      public int IntValue {
        get { return _intValue; }
        set {
          TypeOneofCaseActive = TypeOneofCase.IntValue;
          _intValue = value;
        }
      }
      
      public bool HasUintValue {
        get { return TypeOneofCaseActive == TypeOneofCase.UintValue; }
      }
      private uint _uintValue;
      public uint UintValue {
        get { return _uintValue; }
        set {
          TypeOneofCaseActive = TypeOneofCase.UintValue;
          _uintValue = value;
        }
      }
      
      public bool HasLongValue {
        get { return TypeOneofCaseActive == TypeOneofCase.LongValue; }
      }
      private long _longValue;
      public long LongValue {
        get { return _longValue; }
        set {
          TypeOneofCaseActive = TypeOneofCase.LongValue;
          _longValue = value;
        }
      }
      
      public bool HasUlongValue {
        get { return TypeOneofCaseActive == TypeOneofCase.UlongValue; }
      }
      private ulong _ulongValue;
      public ulong UlongValue {
        get { return _ulongValue; }
        set {
          TypeOneofCaseActive = TypeOneofCase.UlongValue;
          _ulongValue = value;
        }
      }
      
      public bool HasBoolValue {
        get { return TypeOneofCaseActive == TypeOneofCase.BoolValue; }
      }
      private bool _boolValue;
      public bool BoolValue {
        get { return _boolValue; }
        set {
          TypeOneofCaseActive = TypeOneofCase.BoolValue;
          _boolValue = value;
        }
      }
      
      public bool HasStringValue {
        get { return TypeOneofCaseActive == TypeOneofCase.StringValue; }
      }
      private string _stringValue;
      public string StringValue {
        get { return _stringValue; }
        set {
          TypeOneofCaseActive = TypeOneofCase.StringValue;
          _stringValue = value;
        }
      }
      
      public bool HasByteArrayValue {
        get { return TypeOneofCaseActive == TypeOneofCase.ByteArrayValue; }
      }
      public pb::ByteString ByteArrayValue {
        get { return _byteArrayValue; }
        set {
          TypeOneofCaseActive = TypeOneofCase.ByteArrayValue;
          _byteArrayValue = value;
        }
      }
    
    
    
    public void SerializeMessage(pb::LIOutputStream output) {
      SerializeMessage(this, output);
    }

    /// <summary>
    /// Writes only the value of the active case; since only one case can be active, at most one
    /// value branch runs. With no case set, a null string is written in place of a value.
    /// OnMessageSerialized runs after every branch.
    /// </summary>
    public static void SerializeMessage(ScalarValue result, pb::LIOutputStream output) {
      if (result.HasDoubleValue) {
        output.WriteDouble(result.DoubleValue);
      } else
      if (result.HasFloatValue) {
        output.WriteFloat(result.FloatValue);
      } else
      if (result.HasIntValue) {
        output.WriteInt32(result.IntValue);
      } else
      if (result.HasUintValue) {
        output.WriteUInt32(result.UintValue);
      } else
      if (result.HasLongValue) {
        output.WriteInt64(result.LongValue);
      } else
      if (result.HasUlongValue) {
        output.WriteUInt64(result.UlongValue);
      } else
      if (result.HasBoolValue) {
        output.WriteBool(result.BoolValue);
      } else
      if (result.HasStringValue) {
        output.WriteString(result.StringValue);
      } else
      if (result.HasByteArrayValue) {
        output.WriteBytes(result.ByteArrayValue);
      } else {
        output.WriteString(null);
      }
      
      result.OnMessageSerialized();
    }

    public static ScalarValue UnserializeMessage(pb::LIInputStream input) {
      return UnserializeMessage(new ScalarValue(), input);
    }
    
    /// <summary>
    /// Fills result from the next item of the stream. The type tests run in this order, and the
    /// first one that accepts the item decides both the read call and the active case. Reordering
    /// them changes the case a value lands in whenever more than one test would accept it.
    /// </summary>
    public static ScalarValue UnserializeMessage(ScalarValue result, pb::LIInputStream input) {
      try {
        if (input.IsDouble()) {
          result.DoubleValue = input.ReadDouble();
        } else
        if (input.IsFloat()) {
          result.FloatValue = input.ReadFloat();
        } else
        if (input.IsInt32()) {
          result.IntValue = input.ReadInt32();
        } else
        if (input.IsUInt32()) {
          result.UintValue = input.ReadUInt32();
        } else
        if (input.IsInt64()) {
          result.LongValue = input.ReadInt64();
        } else
        if (input.IsUInt64()) {
          result.UlongValue = input.ReadUInt64();
        } else
        if (input.IsBool()) {
          result.BoolValue = input.ReadBool();
        } else
        if (input.IsString()) {
          result.StringValue = input.ReadString();
        } else
        if (input.IsBytes()) {
          result.ByteArrayValue = input.ReadBytes();
        } else {
          // No scalar type matched; the exception is caught just below and handled like any read
          // failure.
          throw new System.InvalidCastException();
        }
      }
      catch (System.Exception e) {
        // Any failure inside the try block, including the InvalidCastException above, is passed on
        // together with the current buffer position.
        Google.ProtocolBuffers.ThrowHelper.ThrowInvalidMessageCast(input.BufferPos, e);
      }
      // The hook runs once the value has been stored.
      result.OnMessageUnserialized();
      return result;
    }

    /// <summary>
    /// Accepts only a stream holding one scalar item and nothing after it. The item must pass
    /// IsTypeOneof, it is then skipped, and IsAtEnd must be true.
    /// </summary>
    public static bool IsMessage(pb::LIInputStream input) {
      if (!IsTypeOneof(input)) return false;
      input.SkipField();
      return input.IsAtEnd;
    }


    
    
    /// <summary>
    /// Copy by round trip: this value is written to a new output stream, and that stream's buffer
    /// is read back into a fresh instance. The copy gets exactly the active case and value that
    /// serialization carries.
    /// </summary>
    public ScalarValue Clone() {
      var result = new ScalarValue();
      
      var output = pb::LIOutputStream.CreateInstance();
      SerializeMessage(this, output);
      var input = pb::LIInputStream.CreateInstance(output.Buffer);
      UnserializeMessage(result, input);
      return result;
    }

    /// <summary>
    /// Starts from the type's hash and XORs in only the active case's value. The null check keeps a
    /// StringValue case holding null from throwing.
    /// </summary>
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      if (HasDoubleValue) hash ^= DoubleValue.GetHashCode();
      if (HasFloatValue) hash ^= FloatValue.GetHashCode();
      if (HasIntValue) hash ^= IntValue.GetHashCode();
      if (HasUintValue) hash ^= UintValue.GetHashCode();
      if (HasLongValue) hash ^= LongValue.GetHashCode();
      if (HasUlongValue) hash ^= UlongValue.GetHashCode();
      if (HasBoolValue) hash ^= BoolValue.GetHashCode();
      if (HasStringValue && StringValue != null) hash ^= StringValue.GetHashCode();
      if (HasByteArrayValue) hash ^= ByteArrayValue.GetHashCode();
      return hash;
    }
    
    /// <summary>
    /// Requires the same active case and an equal value in it. double.Equals and float.Equals treat
    /// NaN as equal to NaN, so two ScalarValues that both hold NaN are equal.
    /// </summary>
    public override bool Equals(object obj) {
      ScalarValue other = obj as ScalarValue;
      if (other == null) return false;
      if (HasDoubleValue != other.HasDoubleValue || (HasDoubleValue && !DoubleValue.Equals(other.DoubleValue))) return false;
      if (HasFloatValue != other.HasFloatValue || (HasFloatValue && !FloatValue.Equals(other.FloatValue))) return false;
      if (HasIntValue != other.HasIntValue || (HasIntValue && !IntValue.Equals(other.IntValue))) return false;
      if (HasUintValue != other.HasUintValue || (HasUintValue && !UintValue.Equals(other.UintValue))) return false;
      if (HasLongValue != other.HasLongValue || (HasLongValue && !LongValue.Equals(other.LongValue))) return false;
      if (HasUlongValue != other.HasUlongValue || (HasUlongValue && !UlongValue.Equals(other.UlongValue))) return false;
      if (HasBoolValue != other.HasBoolValue || (HasBoolValue && !BoolValue.Equals(other.BoolValue))) return false;
      if (HasStringValue != other.HasStringValue || (HasStringValue && !string.Equals(StringValue, other.StringValue))) return false;
      if (HasByteArrayValue != other.HasByteArrayValue || (HasByteArrayValue && !ByteArrayValue.Equals(other.ByteArrayValue))) return false;
      return true;
    }
    
    #region Constructors
    public ScalarValue() {}
    #endregion
    
  }

  /// <summary>
  /// Named enumeration definition: a name plus an ordered list of EnumerationMember entries.
  /// </summary>
  [pd::DebuggerNonUserCodeAttribute()]
  internal sealed class Enumeration : pb::GeneratedMessageLite  {
    
    private string _name;
    /// <summary>
    /// This list reference is replaced by the MemberList setter and is passed by ref to
    /// ReadMessageArray when reading.
    /// </summary>
    private pc::IList<global::IxreTec.Diagnostic.EnumerationMember> _member = new pc::List<global::IxreTec.Diagnostic.EnumerationMember> ();

    private bool hasName;
    public bool HasName {
      get { return hasName; }
    }
    /// <summary>
    /// Assigning null clears HasName, so a null name counts as absent in Equals and GetHashCode.
    /// </summary>
    public string Name {
      get { return _name; }
      set {
        hasName = value != null;
        _name = value;
      }
    }

    public pc::IList<global::IxreTec.Diagnostic.EnumerationMember> MemberList {
      get { return _member; }
      set {
        // The value is checked with ThrowIfNull and then stored as the given list itself, not a
        // copy, so later changes by the caller show up here.
        pb::ThrowHelper.ThrowIfNull(value);
        _member = value;
      }
    }
    public int MemberCount {
      get { return _member.Count; }
    }
    public global::IxreTec.Diagnostic.EnumerationMember GetMember(int index) {
      return _member[index];
    }
    public void AddMember(global::IxreTec.Diagnostic.EnumerationMember item)
    {
      _member.Add(item);
    }
    public bool RemoveMember(global::IxreTec.Diagnostic.EnumerationMember item)
    {
      return _member.Remove(item);
    }
    public void RemoveMemberAt(int index)
    {
      _member.RemoveAt(index);
    }
    public void ClearMemberList()
    {
      _member.Clear();
    }
    
    
    
    public void SerializeMessage(pb::LIOutputStream output) {
      SerializeMessage(this, output);
    }

    /// <summary>
    /// Writes the name and then the member array, each member through
    /// EnumerationMember.SerializeMessage. UnserializeMessage and IsMessage expect this same order.
    /// </summary>
    public static void SerializeMessage(Enumeration result, pb::LIOutputStream output) {
      output.WriteString(result.Name);
      output.WriteMessageArray<global::IxreTec.Diagnostic.EnumerationMember>(result._member, EnumerationMember.SerializeMessage);
      result.OnMessageSerialized();
    }

    public static Enumeration UnserializeMessage(pb::LIInputStream input) {
      return UnserializeMessage(new Enumeration(), input);
    }
    
    /// <summary>
    /// Reads the name and then the member array, in the order SerializeMessage wrote them.
    /// </summary>
    public static Enumeration UnserializeMessage(Enumeration result, pb::LIInputStream input) {
      try {
        result.Name = input.ReadString();
        input.ReadMessageArray<global::IxreTec.Diagnostic.EnumerationMember>(EnumerationMember.UnserializeMessage, ref result._member);
      }
      catch (global::System.Exception e) {
        pb::ThrowHelper.ThrowInvalidMessageCast(input.BufferPos, e);
      }
      result.OnMessageUnserialized();
      return result;
    }

    /// <summary>
    /// Checks the shape field by field in write order: a string, then an array whose elements pass
    /// EnumerationMember.IsMessage, then the end of the stream. Any mismatch returns false at once.
    /// </summary>
    public static bool IsMessage(pb::LIInputStream input) {
      if (!input.IsString()) return false;
      input.SkipField();
      if (!input.IsMessageArray(global::IxreTec.Diagnostic.EnumerationMember.IsMessage)) return false;
      input.SkipField();
      return input.IsAtEnd;
    }


    
    
    /// <summary>
    /// Copies by serializing into a new stream and reading it back, so the members are rebuilt by
    /// EnumerationMember.UnserializeMessage rather than shared with the original.
    /// </summary>
    public Enumeration Clone() {
      var result = new Enumeration();
      
      var output = pb::LIOutputStream.CreateInstance();
      SerializeMessage(this, output);
      var input = pb::LIInputStream.CreateInstance(output.Buffer);
      UnserializeMessage(result, input);
      return result;
    }

    /// <summary>
    /// XOR over the members makes the hash independent of member order. This stays consistent with
    /// the order-sensitive Equals, because equal lists always hash alike.
    /// </summary>
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      if (HasName) hash ^= Name.GetHashCode();
      foreach (EnumerationMember i in MemberList)
        hash ^= i.GetHashCode();
      return hash;
    }
    
    /// <summary>
    /// Names must both be absent or be equal. Lists are compared element by element in order, and
    /// the reference check skips the loop when both sides share one list.
    /// </summary>
    public override bool Equals(object obj) {
      Enumeration other = obj as Enumeration;
      if (other == null) return false;
      if (HasName != other.HasName || (HasName && !Name.Equals(other.Name))) return false;
      if (_member != other._member) {
        if (_member == null ^ other._member == null) return false;
        if (_member.Count != other._member.Count) return false;
        for (int ix = 0; ix < _member.Count; ix++)
          if ((_member[ix] == null ^ other._member[ix] == null) || 
              (_member[ix] != null && !_member[ix].Equals(other._member[ix]))) return false;
      }
      return true;
    }
    
    #region Constructors
    public Enumeration() {}
    #endregion
    
  }

  /// <summary>
  /// One name and integer value pair inside an Enumeration.
  /// </summary>
  [pd::DebuggerNonUserCodeAttribute()]
  internal sealed class EnumerationMember : pb::GeneratedMessageLite  {
    
    private string _name;
    private int _value;

    private bool hasName;
    public bool HasName {
      get { return hasName; }
    }
    public string Name {
      get { return _name; }
      set {
        hasName = value != null;
        _name = value;
      }
    }

    private bool hasValue;
    public bool HasValue {
      get { return hasValue; }
    }
    /// <summary>
    /// The setter always marks HasValue, so every instance built by UnserializeMessage reports
    /// HasValue true. This includes one read back from a writer whose value was never set and
    /// therefore went out as 0.
    /// </summary>
    public int Value {
      get { return _value; }
      set {
        hasValue = true;
        _value = value;
      }
    }
    
    
    
    public void SerializeMessage(pb::LIOutputStream output) {
      SerializeMessage(this, output);
    }

    /// <summary>
    /// Both fields are written whether or not their Has flag is set: an unset name goes out as null
    /// and an unset value as 0.
    /// </summary>
    public static void SerializeMessage(EnumerationMember result, pb::LIOutputStream output) {
      output.WriteString(result.Name);
      output.WriteInt32(result.Value);
      result.OnMessageSerialized();
    }

    public static EnumerationMember UnserializeMessage(pb::LIInputStream input) {
      return UnserializeMessage(new EnumerationMember(), input);
    }
    
    public static EnumerationMember UnserializeMessage(EnumerationMember result, pb::LIInputStream input) {
      try {
        result.Name = input.ReadString();
        result.Value = input.ReadInt32();
      }
      catch (global::System.Exception e) {
        pb::ThrowHelper.ThrowInvalidMessageCast(input.BufferPos, e);
      }
      result.OnMessageUnserialized();
      return result;
    }

    /// <summary>
    /// Accepts exactly a string followed by an Int32 and then the end of the stream.
    /// </summary>
    public static bool IsMessage(pb::LIInputStream input) {
      if (!input.IsString()) return false;
      input.SkipField();
      if (!input.IsInt32()) return false;
      input.SkipField();
      return input.IsAtEnd;
    }


    
    
    public EnumerationMember Clone() {
      var result = new EnumerationMember();
      
      var output = pb::LIOutputStream.CreateInstance();
      SerializeMessage(this, output);
      var input = pb::LIInputStream.CreateInstance(output.Buffer);
      UnserializeMessage(result, input);
      return result;
    }

    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      if (HasName) hash ^= Name.GetHashCode();
      if (HasValue) hash ^= Value.GetHashCode();
      return hash;
    }
    
    /// <summary>
    /// Compares name and value only where present; Name.Equals is an ordinal string comparison.
    /// </summary>
    public override bool Equals(object obj) {
      EnumerationMember other = obj as EnumerationMember;
      if (other == null) return false;
      if (HasName != other.HasName || (HasName && !Name.Equals(other.Name))) return false;
      if (HasValue != other.HasValue || (HasValue && !Value.Equals(other.Value))) return false;
      return true;
    }
    
    #region Constructors
    public EnumerationMember() {}
    #endregion
    
  }

  /// <summary>
  /// Refers to one member of a named enumeration by the enumeration's name and the member's integer
  /// value, not by the member's name.
  /// </summary>
  [pd::DebuggerNonUserCodeAttribute()]
  internal sealed class EnumerationValue : pb::GeneratedMessageLite  {
    
    private string _enumerationName;
    private int _enumerationMemberValue;

    private bool hasEnumerationName;
    public bool HasEnumerationName {
      get { return hasEnumerationName; }
    }
    public string EnumerationName {
      get { return _enumerationName; }
      set {
        hasEnumerationName = value != null;
        _enumerationName = value;
      }
    }

    private bool hasEnumerationMemberValue;
    public bool HasEnumerationMemberValue {
      get { return hasEnumerationMemberValue; }
    }
    public int EnumerationMemberValue {
      get { return _enumerationMemberValue; }
      set {
        hasEnumerationMemberValue = true;
        _enumerationMemberValue = value;
      }
    }
    
    
    
    public void SerializeMessage(pb::LIOutputStream output) {
      SerializeMessage(this, output);
    }

    /// <summary>
    /// Same layout as EnumerationMember, a string then an Int32, so the IsMessage of either type
    /// accepts the other's serialized bytes.
    /// </summary>
    public static void SerializeMessage(EnumerationValue result, pb::LIOutputStream output) {
      output.WriteString(result.EnumerationName);
      output.WriteInt32(result.EnumerationMemberValue);
      result.OnMessageSerialized();
    }

    public static EnumerationValue UnserializeMessage(pb::LIInputStream input) {
      return UnserializeMessage(new EnumerationValue(), input);
    }
    
    public static EnumerationValue UnserializeMessage(EnumerationValue result, pb::LIInputStream input) {
      try {
        result.EnumerationName = input.ReadString();
        result.EnumerationMemberValue = input.ReadInt32();
      }
      catch (global::System.Exception e) {
        pb::ThrowHelper.ThrowInvalidMessageCast(input.BufferPos, e);
      }
      result.OnMessageUnserialized();
      return result;
    }

    public static bool IsMessage(pb::LIInputStream input) {
      if (!input.IsString()) return false;
      input.SkipField();
      if (!input.IsInt32()) return false;
      input.SkipField();
      return input.IsAtEnd;
    }


    
    
    /// <summary>
    /// Reading goes through the setters, so after the round trip the copy's
    /// HasEnumerationMemberValue is true even if the source never set it.
    /// </summary>
    public EnumerationValue Clone() {
      var result = new EnumerationValue();
      
      var output = pb::LIOutputStream.CreateInstance();
      SerializeMessage(this, output);
      var input = pb::LIInputStream.CreateInstance(output.Buffer);
      UnserializeMessage(result, input);
      return result;
    }

    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      if (HasEnumerationName) hash ^= EnumerationName.GetHashCode();
      if (HasEnumerationMemberValue) hash ^= EnumerationMemberValue.GetHashCode();
      return hash;
    }
    
    public override bool Equals(object obj) {
      EnumerationValue other = obj as EnumerationValue;
      if (other == null) return false;
      if (HasEnumerationName != other.HasEnumerationName || (HasEnumerationName && !EnumerationName.Equals(other.EnumerationName))) return false;
      if (HasEnumerationMemberValue != other.HasEnumerationMemberValue || (HasEnumerationMemberValue && !EnumerationMemberValue.Equals(other.EnumerationMemberValue))) return false;
      return true;
    }
    
    #region Constructors
    public EnumerationValue() {}
    #endregion
    
  }

  #endregion
  
}
