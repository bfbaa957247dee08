/*
 * Groups two independent lists, NamedValue members and MemberProperties entries, and writes them
 * as two message arrays, members first. The list fields are shared by the accessors, the readers
 * and the equality code. Getters hand out the live list, setters replace it by reference, and
 * UnserializeMessage passes each field to the stream by ref. IsMessage checks the two arrays in
 * the same order and requires the input to end after them, and Clone copies by writing to a
 * temporary stream and reading back.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace IxreTec.Diagnostic {
  
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  internal sealed partial class ReportObject : pb::GeneratedMessageLite {
    
    #region Accessors
    
    /// <summary>
    /// Starts as an empty List, so Count and the accessors work on a new instance without any
    /// setup.
    /// </summary>
    private scg::IList<global::IxreTec.Diagnostic.NamedValue> _member = new scg::List<global::IxreTec.Diagnostic.NamedValue>();
    public scg::IList<global::IxreTec.Diagnostic.NamedValue> MemberList {
      get { return _member; }
      // Rejects null through ThrowIfNull and then keeps the caller's own list, so later changes
      // the caller makes to that list show up in this message.
      set { 
        pb::ThrowHelper.ThrowIfNull(value);
        _member = value; 
      }
    }
    public int MemberCount {
      get { return _member.Count; }
    }
    /// <summary>
    /// Indexes the live list, so an index outside 0..MemberCount-1 fails with the list's own
    /// exception.
    /// </summary>
    public global::IxreTec.Diagnostic.NamedValue GetMember(int index) {
      return _member[index];
    }
    public void AddMember(global::IxreTec.Diagnostic.NamedValue item) {
      _member.Add(item);
    }
    /// <summary>
    /// For the default List, removal finds the first element that NamedValue.Equals matches, so an
    /// equal but distinct instance is removed too; the result tells whether anything was removed.
    /// </summary>
    public bool RemoveMember(global::IxreTec.Diagnostic.NamedValue item) {
      return _member.Remove(item);
    }
    public void RemoveMemberAt(int index) {
      _member.RemoveAt(index);
    }
    public void ClearMemberList() {
      _member.Clear();
    }
    
    /// <summary>
    /// Kept as a separate list; nothing in this class ties an entry here to a member at the same
    /// index.
    /// </summary>
    private scg::IList<global::IxreTec.Diagnostic.MemberProperties> _memberProperties = new scg::List<global::IxreTec.Diagnostic.MemberProperties>();
    public scg::IList<global::IxreTec.Diagnostic.MemberProperties> MemberPropertiesList {
      get { return _memberProperties; }
      set { 
        pb::ThrowHelper.ThrowIfNull(value);
        _memberProperties = value; 
      }
    }
    public int MemberPropertiesCount {
      get { return _memberProperties.Count; }
    }
    public global::IxreTec.Diagnostic.MemberProperties GetMemberProperties(int index) {
      return _memberProperties[index];
    }
    public void AddMemberProperties(global::IxreTec.Diagnostic.MemberProperties item) {
      _memberProperties.Add(item);
    }
    public bool RemoveMemberProperties(global::IxreTec.Diagnostic.MemberProperties item) {
      return _memberProperties.Remove(item);
    }
    public void RemoveMemberPropertiesAt(int index) {
      _memberProperties.RemoveAt(index);
    }
    public void ClearMemberPropertiesList() {
      _memberProperties.Clear();
    }
    #endregion

    public void SerializeMessage(pb::LIOutputStream output) {
      SerializeMessage(this, output);
    }
    public static void SerializeMessage(ReportObject result, pb::LIOutputStream output) {
      // These two writes fix the layout; UnserializeMessage and IsMessage must take the arrays in
      // this same order.
      output.WriteMessageArray<global::IxreTec.Diagnostic.NamedValue>(result._member, global::IxreTec.Diagnostic.NamedValue.SerializeMessage, false);
      output.WriteMessageArray<global::IxreTec.Diagnostic.MemberProperties>(result._memberProperties, global::IxreTec.Diagnostic.MemberProperties.SerializeMessage, false);
      result.OnMessageSerialized();
    }
    
    public static ReportObject UnserializeMessage(pb::LIInputStream input) {
      return UnserializeMessage(new ReportObject(), input);
    }
    public static ReportObject UnserializeMessage(ReportObject result, pb::LIInputStream input) {
      try {
        // The field is passed by ref, so the reader works on the field itself and does not go
        // through the MemberList setter's null check.
        input.ReadMessageArray<global::IxreTec.Diagnostic.NamedValue>((pb::LIInputStream.UnserializeDelegate<global::IxreTec.Diagnostic.NamedValue>)global::IxreTec.Diagnostic.NamedValue.UnserializeMessage, ref result._member, false);
        input.ReadMessageArray<global::IxreTec.Diagnostic.MemberProperties>((pb::LIInputStream.UnserializeDelegate<global::IxreTec.Diagnostic.MemberProperties>)global::IxreTec.Diagnostic.MemberProperties.UnserializeMessage, ref result._memberProperties, false);
        
      } catch (System.Exception err) {
        pb::ThrowHelper.ThrowInvalidMessageCast(input.BufferPos, err);
      }
      result.OnMessageUnserialized();
      return result;
    }
    
    public static bool IsMessage(pb::LIInputStream input) {
      if (!input.IsMessageArray((pb::LIInputStream.TypeCheckDelegate)global::IxreTec.Diagnostic.NamedValue.IsMessage, false)) {
        return false;
      }
      // SkipField moves past the array just checked, so the next check starts at the
      // MemberProperties array.
      input.SkipField();
      
      if (!input.IsMessageArray((pb::LIInputStream.TypeCheckDelegate)global::IxreTec.Diagnostic.MemberProperties.IsMessage, false)) {
        return false;
      }
      input.SkipField();
      
      return input.IsAtEnd;
    }
    
    public ReportObject Clone() {
      ReportObject clone = new ReportObject();
      pb::LIOutputStream tempoutstream = pb::LIOutputStream.CreateInstance();
      SerializeMessage(this, tempoutstream);
      pb::LIInputStream tempinstream = pb::LIInputStream.CreateInstance(tempoutstream.Buffer);
      UnserializeMessage(clone, tempinstream);
      return clone;
    }
    #region Equals and hash code
    
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      // XOR makes the hash ignore element order, which still agrees with Equals because equal
      // lists hash equal. Two equal elements cancel each other, so a list of [a, a] hashes like an
      // empty list.
      foreach (global::IxreTec.Diagnostic.NamedValue element in _member) {
        hash ^= element.GetHashCode();
      }
      foreach (global::IxreTec.Diagnostic.MemberProperties element in _memberProperties) {
        hash ^= element.GetHashCode();
      }
      return hash;
    }
    
    public override bool Equals(object obj) {
      ReportObject other = obj as ReportObject;
      if (other == null) {
        return false;
      }
      // When both fields hold the same list instance, the elements are not examined. Otherwise the
      // lists must match in count and then element by element, in order.
      if(_member != other._member) {
        if(_member == null ^ other._member == null) {
          return false;
        }
        if(_member.Count != other._member.Count) {
          return false;
        }
        for(int ix=0; ix < _member.Count; ix++) {
          // A null element matches only a null element; otherwise NamedValue.Equals decides.
          if((_member[ix] == null ^ other._member[ix] == null) || (_member[ix] != null && !_member[ix].Equals(other._member[ix]))) {
            return false;
          }
        }
      }
      if(_memberProperties != other._memberProperties) {
        if(_memberProperties == null ^ other._memberProperties == null) {
          return false;
        }
        if(_memberProperties.Count != other._memberProperties.Count) {
          return false;
        }
        for(int ix=0; ix < _memberProperties.Count; ix++) {
          if((_memberProperties[ix] == null ^ other._memberProperties[ix] == null) || (_memberProperties[ix] != null && !_memberProperties[ix].Equals(other._memberProperties[ix]))) {
            return false;
          }
        }
      }
      return true;
    }
    
    #endregion
    
  }
  
}

#pragma warning restore 1591, 0612
#endregion
