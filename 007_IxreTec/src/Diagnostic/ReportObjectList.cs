/*
 * Holds an identifier string, a list of ReportObject messages and a list of MemberProperties
 * entries, written positionally in that order. Each nested object is written by
 * ReportObject.SerializeMessage. UnserializeMessage and IsMessage walk the same three fields in
 * the same order, and IsMessage also requires the input to end after the third. The two lists are
 * shared live through their getters and replaced by reference through their setters, while Id sets
 * its Has flag from whether the value is null. Clone copies by a write-and-read round trip through
 * a temporary stream.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace IxreTec.Diagnostic {
  
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  internal sealed partial class ReportObjectList : pb::GeneratedMessageLite {
    
    #region Accessors
    
    /// <summary>
    /// Stays false until Id is assigned a non-null string. Equals and GetHashCode consult this flag
    /// rather than testing _id directly.
    /// </summary>
    bool hasId;
    private string _id;
    public bool HasId {
      get { return hasId; }
    }
    public string Id {
      get { return _id; }
      set { 
        hasId = value != null;
        _id = value; 
      }
    }
    
    /// <summary>
    /// Each element is a full ReportObject with its own member and MemberProperties lists, so this
    /// message nests lists two levels deep.
    /// </summary>
    private scg::IList<global::IxreTec.Diagnostic.ReportObject> _object = new scg::List<global::IxreTec.Diagnostic.ReportObject>();
    public scg::IList<global::IxreTec.Diagnostic.ReportObject> ObjectList {
      get { return _object; }
      set { 
        // Null is refused; any non-null list is kept by reference, not copied.
        pb::ThrowHelper.ThrowIfNull(value);
        _object = value; 
      }
    }
    public int ObjectCount {
      get { return _object.Count; }
    }
    public global::IxreTec.Diagnostic.ReportObject GetObject(int index) {
      return _object[index];
    }
    public void AddObject(global::IxreTec.Diagnostic.ReportObject item) {
      _object.Add(item);
    }
    public bool RemoveObject(global::IxreTec.Diagnostic.ReportObject item) {
      return _object.Remove(item);
    }
    public void RemoveObjectAt(int index) {
      _object.RemoveAt(index);
    }
    public void ClearObjectList() {
      _object.Clear();
    }
    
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
    public static void SerializeMessage(ReportObjectList result, pb::LIOutputStream output) {
      // Id is written even when HasId is false; with a null Id, the stream call receives null.
      output.WriteString(result.Id);
      // Writing a ReportObject writes both of its arrays in turn, so every nested object is
      // complete on the stream before the list-level MemberProperties array begins.
      output.WriteMessageArray<global::IxreTec.Diagnostic.ReportObject>(result._object, global::IxreTec.Diagnostic.ReportObject.SerializeMessage, false);
      output.WriteMessageArray<global::IxreTec.Diagnostic.MemberProperties>(result._memberProperties, global::IxreTec.Diagnostic.MemberProperties.SerializeMessage, false);
      result.OnMessageSerialized();
    }
    
    public static ReportObjectList UnserializeMessage(pb::LIInputStream input) {
      return UnserializeMessage(new ReportObjectList(), input);
    }
    public static ReportObjectList UnserializeMessage(ReportObjectList result, pb::LIInputStream input) {
      try {
        // Id goes through its setter, so HasId ends up true only if a non-null string was read.
        result.Id = input.ReadString();
        // Both lists are passed by ref, so the reader acts on the fields directly instead of going
        // through the null-checking setters.
        input.ReadMessageArray<global::IxreTec.Diagnostic.ReportObject>((pb::LIInputStream.UnserializeDelegate<global::IxreTec.Diagnostic.ReportObject>)global::IxreTec.Diagnostic.ReportObject.UnserializeMessage, ref result._object, false);
        input.ReadMessageArray<global::IxreTec.Diagnostic.MemberProperties>((pb::LIInputStream.UnserializeDelegate<global::IxreTec.Diagnostic.MemberProperties>)global::IxreTec.Diagnostic.MemberProperties.UnserializeMessage, ref result._memberProperties, false);
        
      } catch (System.Exception err) {
        // Any failure, including one in a nested ReportObject or MemberProperties reader, reaches
        // ThrowInvalidMessageCast with the position reached in the input.
        pb::ThrowHelper.ThrowInvalidMessageCast(input.BufferPos, err);
      }
      result.OnMessageUnserialized();
      return result;
    }
    
    public static bool IsMessage(pb::LIInputStream input) {
      if (!input.IsString()) {
        return false;
      }
      input.SkipField();
      
      // ReportObject.IsMessage is passed as the element check; it checks both of that object's
      // arrays and that nothing follows them.
      if (!input.IsMessageArray((pb::LIInputStream.TypeCheckDelegate)global::IxreTec.Diagnostic.ReportObject.IsMessage, false)) {
        return false;
      }
      input.SkipField();
      
      if (!input.IsMessageArray((pb::LIInputStream.TypeCheckDelegate)global::IxreTec.Diagnostic.MemberProperties.IsMessage, false)) {
        return false;
      }
      input.SkipField();
      
      return input.IsAtEnd;
    }
    
    public ReportObjectList Clone() {
      ReportObjectList clone = new ReportObjectList();
      pb::LIOutputStream tempoutstream = pb::LIOutputStream.CreateInstance();
      SerializeMessage(this, tempoutstream);
      pb::LIInputStream tempinstream = pb::LIInputStream.CreateInstance(tempoutstream.Buffer);
      UnserializeMessage(clone, tempinstream);
      return clone;
    }
    #region Equals and hash code
    
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      // Example: two instances with the same Id and object lists [x, y] and [y, x] get the same
      // hash from the XORs below. Equals still tells them apart, because it compares elements in
      // order.
      if (HasId) {
        hash ^= _id.GetHashCode();
      }
      foreach (global::IxreTec.Diagnostic.ReportObject element in _object) {
        hash ^= element.GetHashCode();
      }
      foreach (global::IxreTec.Diagnostic.MemberProperties element in _memberProperties) {
        hash ^= element.GetHashCode();
      }
      return hash;
    }
    
    public override bool Equals(object obj) {
      ReportObjectList other = obj as ReportObjectList;
      if (other == null) {
        return false;
      }
      if (HasId != other.HasId || (HasId && !_id.Equals(other._id))) {
        return false;
      }
      // The lists are compared only when they are different instances. Order matters, and a null
      // element matches only another null element.
      if(_object != other._object) {
        if(_object == null ^ other._object == null) {
          return false;
        }
        if(_object.Count != other._object.Count) {
          return false;
        }
        for(int ix=0; ix < _object.Count; ix++) {
          if((_object[ix] == null ^ other._object[ix] == null) || (_object[ix] != null && !_object[ix].Equals(other._object[ix]))) {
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
