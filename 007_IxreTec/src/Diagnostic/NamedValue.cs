/*
 * Pairs a string name with a nested Value message and moves the pair to and from the lightweight
 * stream classes as two positional fields: the name first, then the Value written directly.
 * SerializeMessage, UnserializeMessage and IsMessage all walk the fields in that same order. Clone
 * relies on that order by writing the instance to a temporary stream and reading it back into a
 * new one. Equality and hashing consider only fields whose Has flag is set.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace IxreTec.Diagnostic {
  
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  internal sealed partial class NamedValue : pb::GeneratedMessageLite {
    
    #region Accessors
    
    /// <summary>
    /// Changed only through the Name setter, where a null assignment clears it; so if the stream
    /// hands back a null string on reading, the flag also ends up false.
    /// </summary>
    bool hasName;
    private string _name;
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
    
    bool hasValue;
    private global::IxreTec.Diagnostic.Value _value = null;
    public bool HasValue {
      get { return hasValue; }
    }
    public global::IxreTec.Diagnostic.Value Value {
      get { return _value; }
      set { 
        // The object cast makes this a reference comparison against null, so any == operator
        // defined on Value is not consulted.
        hasValue = (object) value != null;
        _value = value; 
      }
    }
    #endregion

    public void SerializeMessage(pb::LIOutputStream output) {
      SerializeMessage(this, output);
    }
    public static void SerializeMessage(NamedValue result, pb::LIOutputStream output) {
      // Written whether or not HasName is set; the stream call receives whatever Name currently
      // holds, including null.
      output.WriteString(result.Name);
      output.WriteMessageDirect<global::IxreTec.Diagnostic.Value>(result.Value, global::IxreTec.Diagnostic.Value.SerializeMessage);
      result.OnMessageSerialized();
    }
    
    public static NamedValue UnserializeMessage(pb::LIInputStream input) {
      return UnserializeMessage(new NamedValue(), input);
    }
    public static NamedValue UnserializeMessage(NamedValue result, pb::LIInputStream input) {
      try {
        result.Name = input.ReadString();
        result.Value = input.ReadMessageDirect<global::IxreTec.Diagnostic.Value>((pb::LIInputStream.UnserializeDelegate<global::IxreTec.Diagnostic.Value>)global::IxreTec.Diagnostic.Value.UnserializeMessage);
        
      } catch (System.Exception err) {
        // Any failure while reading, including one inside the nested Value reader, is passed to
        // ThrowInvalidMessageCast together with the current BufferPos.
        pb::ThrowHelper.ThrowInvalidMessageCast(input.BufferPos, err);
      }
      result.OnMessageUnserialized();
      return result;
    }
    
    public static bool IsMessage(pb::LIInputStream input) {
      if (!input.IsString()) {
        return false;
      }
      // Each check is followed by SkipField so that the next check starts at the following field.
      input.SkipField();
      
      if (!input.IsMessageDirect((pb::LIInputStream.TypeCheckDelegate)global::IxreTec.Diagnostic.Value.IsMessage)) {
        return false;
      }
      input.SkipField();
      
      return input.IsAtEnd;
    }
    
    public NamedValue Clone() {
      NamedValue clone = new NamedValue();
      pb::LIOutputStream tempoutstream = pb::LIOutputStream.CreateInstance();
      // Because the copy is rebuilt by decoding these bytes, a field added to SerializeMessage
      // must also be added to UnserializeMessage at the same position, or Clone will misread.
      SerializeMessage(this, tempoutstream);
      pb::LIInputStream tempinstream = pb::LIInputStream.CreateInstance(tempoutstream.Buffer);
      UnserializeMessage(clone, tempinstream);
      return clone;
    }
    #region Equals and hash code
    
    public override int GetHashCode() {
      // Unset fields add nothing to the hash, which matches Equals ignoring the stored value of an
      // unset field.
      int hash = GetType().GetHashCode();
      if (HasName) {
        hash ^= _name.GetHashCode();
      }
      if (HasValue) {
        hash ^= _value.GetHashCode();
      }
      return hash;
    }
    
    public override bool Equals(object obj) {
      NamedValue other = obj as NamedValue;
      if (other == null) {
        return false;
      }
      if (HasName != other.HasName || (HasName && !_name.Equals(other._name))) {
        return false;
      }
      if (HasValue != other.HasValue || (HasValue && !_value.Equals(other._value))) {
        return false;
      }
      return true;
    }
    
    #endregion
    
  }
  
}

#pragma warning restore 1591, 0612
#endregion
