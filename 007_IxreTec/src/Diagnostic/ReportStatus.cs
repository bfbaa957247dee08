/*
 * Carries a status fragment of three positional fields: a fragment kind fixed at Status, a Status
 * value, and a description string, written and read in that order. The kind written is 3, distinct
 * from the 1 of ReportParagraph and the 2 of ReportCaption. Unlike the kind, the status starts as
 * UndefinedStatus with HasStatus false and becomes set once it is assigned. UnserializeMessage and
 * IsMessage follow the same order, and IsMessage requires the input to end after the description.
 * Clone copies by a round trip through a temporary stream.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace IxreTec.Diagnostic {
  
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  internal sealed partial class ReportStatus : pb::GeneratedMessageLite {
    
    #region Enums
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      internal enum FragmentType {
        Status = 3,
      }
      
    }
    
    #endregion
    
    #region Accessors
    
    /// <summary>
    /// Initialized to true and never reset by the setter, so every instance reports a fragment
    /// kind.
    /// </summary>
    bool hasFragmentType = true;
    private global::IxreTec.Diagnostic.ReportStatus.Types.FragmentType _fragmentType = global::IxreTec.Diagnostic.ReportStatus.Types.FragmentType.Status;
    public bool HasFragmentType {
      get { return hasFragmentType; }
    }
    public global::IxreTec.Diagnostic.ReportStatus.Types.FragmentType FragmentType {
      get { return _fragmentType; }
      set { 
        hasFragmentType = true;
        _fragmentType = value; 
      }
    }
    
    bool hasStatus;
    /// <summary>
    /// SerializeMessage writes this default even while HasStatus is false, because the write does
    /// not look at the flag.
    /// </summary>
    private global::IxreTec.Diagnostic.Status _status = global::IxreTec.Diagnostic.Status.UndefinedStatus;
    public bool HasStatus {
      get { return hasStatus; }
    }
    public global::IxreTec.Diagnostic.Status Status {
      get { return _status; }
      set { 
        // Any assignment sets the flag, including assigning UndefinedStatus, which then makes the
        // instance unequal to a fresh one.
        hasStatus = true;
        _status = value; 
      }
    }
    
    bool hasDescription;
    /// <summary>
    /// Empty by default with the flag false; assigning null clears the flag.
    /// </summary>
    private string _description = "";
    public bool HasDescription {
      get { return hasDescription; }
    }
    public string Description {
      get { return _description; }
      set { 
        hasDescription = value != null;
        _description = value; 
      }
    }
    #endregion

    public void SerializeMessage(pb::LIOutputStream output) {
      SerializeMessage(this, output);
    }
    public static void SerializeMessage(ReportStatus result, pb::LIOutputStream output) {
      output.WriteEnum<int>((int) result.FragmentType);
      output.WriteEnum<int>((int) result.Status);
      output.WriteString(result.Description);
      result.OnMessageSerialized();
    }
    
    public static ReportStatus UnserializeMessage(pb::LIInputStream input) {
      return UnserializeMessage(new ReportStatus(), input);
    }
    public static ReportStatus UnserializeMessage(ReportStatus result, pb::LIInputStream input) {
      try {
        result.FragmentType = (global::IxreTec.Diagnostic.ReportStatus.Types.FragmentType) input.ReadEnum<global::IxreTec.Diagnostic.ReportStatus.Types.FragmentType>(true);
        // The two enum reads pass different flags, true for the fragment kind and false for the
        // status. IsMessage uses the same pairing, so the two places must be changed together.
        result.Status = (global::IxreTec.Diagnostic.Status) input.ReadEnum<global::IxreTec.Diagnostic.Status>(false);
        result.Description = input.ReadString();
        
      } catch (System.Exception err) {
        // Failures from any of the three reads go to ThrowInvalidMessageCast with the current
        // BufferPos.
        pb::ThrowHelper.ThrowInvalidMessageCast(input.BufferPos, err);
      }
      result.OnMessageUnserialized();
      return result;
    }
    
    public static bool IsMessage(pb::LIInputStream input) {
      if (!input.IsEnum<global::IxreTec.Diagnostic.ReportStatus.Types.FragmentType>(true)) {
        return false;
      }
      input.SkipField();
      
      if (!input.IsEnum<global::IxreTec.Diagnostic.Status>(false)) {
        return false;
      }
      input.SkipField();
      
      if (!input.IsString()) {
        return false;
      }
      input.SkipField();
      
      return input.IsAtEnd;
    }
    
    public ReportStatus Clone() {
      ReportStatus clone = new ReportStatus();
      pb::LIOutputStream tempoutstream = pb::LIOutputStream.CreateInstance();
      SerializeMessage(this, tempoutstream);
      pb::LIInputStream tempinstream = pb::LIInputStream.CreateInstance(tempoutstream.Buffer);
      UnserializeMessage(clone, tempinstream);
      return clone;
    }
    #region Equals and hash code
    
    public override int GetHashCode() {
      // Each set field contributes by XOR, so a fresh instance hashes from its type and fragment
      // kind only.
      int hash = GetType().GetHashCode();
      if (HasFragmentType) {
        hash ^= _fragmentType.GetHashCode();
      }
      if (HasStatus) {
        hash ^= _status.GetHashCode();
      }
      if (HasDescription) {
        hash ^= _description.GetHashCode();
      }
      return hash;
    }
    
    public override bool Equals(object obj) {
      ReportStatus other = obj as ReportStatus;
      if (other == null) {
        return false;
      }
      if (HasFragmentType != other.HasFragmentType || (HasFragmentType && !_fragmentType.Equals(other._fragmentType))) {
        return false;
      }
      if (HasStatus != other.HasStatus || (HasStatus && !_status.Equals(other._status))) {
        return false;
      }
      if (HasDescription != other.HasDescription || (HasDescription && !_description.Equals(other._description))) {
        return false;
      }
      return true;
    }
    
    #endregion
    
  }
  
}

#pragma warning restore 1591, 0612
#endregion
