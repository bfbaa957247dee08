/*
 * Carries one caption text fragment: a fixed fragment kind followed by a string, written
 * positionally in that order through the lightweight stream classes. The kind starts as Caption
 * with its Has flag already true, so a new instance writes 2 as its first value. ReportParagraph
 * writes 1 there and ReportStatus writes 3. UnserializeMessage and IsMessage read the same two
 * fields in the same order, and Clone copies by a round trip through a temporary stream.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace IxreTec.Diagnostic {
  
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  internal sealed partial class ReportCaption : pb::GeneratedMessageLite {
    
    #region Enums
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// SerializeMessage writes the member's numeric value, not its name.
      /// </summary>
      internal enum FragmentType {
        Caption = 2,
      }
      
    }
    
    #endregion
    
    #region Accessors
    
    /// <summary>
    /// Starts true, unlike the other Has flags, and the setter never clears it, so HasFragmentType
    /// is true for every instance.
    /// </summary>
    bool hasFragmentType = true;
    private global::IxreTec.Diagnostic.ReportCaption.Types.FragmentType _fragmentType = global::IxreTec.Diagnostic.ReportCaption.Types.FragmentType.Caption;
    public bool HasFragmentType {
      get { return hasFragmentType; }
    }
    public global::IxreTec.Diagnostic.ReportCaption.Types.FragmentType FragmentType {
      get { return _fragmentType; }
      set { 
        hasFragmentType = true;
        _fragmentType = value; 
      }
    }
    
    bool hasText;
    /// <summary>
    /// Text defaults to an empty string while hasText stays false. A fresh instance and one whose
    /// Text was set to empty therefore write the same bytes, yet they differ for Equals and
    /// GetHashCode.
    /// </summary>
    private string _text = "";
    public bool HasText {
      get { return hasText; }
    }
    public string Text {
      get { return _text; }
      set { 
        hasText = value != null;
        _text = value; 
      }
    }
    #endregion

    public void SerializeMessage(pb::LIOutputStream output) {
      SerializeMessage(this, output);
    }
    public static void SerializeMessage(ReportCaption result, pb::LIOutputStream output) {
      output.WriteEnum<int>((int) result.FragmentType);
      output.WriteString(result.Text);
      result.OnMessageSerialized();
    }
    
    public static ReportCaption UnserializeMessage(pb::LIInputStream input) {
      return UnserializeMessage(new ReportCaption(), input);
    }
    public static ReportCaption UnserializeMessage(ReportCaption result, pb::LIInputStream input) {
      try {
        // Values go through the setters, so the result's flags follow what was read: FragmentType
        // always becomes set, and Text becomes set unless the string read is null.
        result.FragmentType = (global::IxreTec.Diagnostic.ReportCaption.Types.FragmentType) input.ReadEnum<global::IxreTec.Diagnostic.ReportCaption.Types.FragmentType>(true);
        result.Text = input.ReadString();
        
      } catch (System.Exception err) {
        // The caught exception is handed to ThrowInvalidMessageCast along with BufferPos, the
        // point the reader had reached in the input.
        pb::ThrowHelper.ThrowInvalidMessageCast(input.BufferPos, err);
      }
      result.OnMessageUnserialized();
      return result;
    }
    
    public static bool IsMessage(pb::LIInputStream input) {
      if (!input.IsEnum<global::IxreTec.Diagnostic.ReportCaption.Types.FragmentType>(true)) {
        return false;
      }
      input.SkipField();
      
      if (!input.IsString()) {
        return false;
      }
      input.SkipField();
      
      // Succeeds only when the enum and the string are followed directly by the end of the input;
      // any trailing data fails the check.
      return input.IsAtEnd;
    }
    
    public ReportCaption Clone() {
      ReportCaption clone = new ReportCaption();
      pb::LIOutputStream tempoutstream = pb::LIOutputStream.CreateInstance();
      SerializeMessage(this, tempoutstream);
      pb::LIInputStream tempinstream = pb::LIInputStream.CreateInstance(tempoutstream.Buffer);
      UnserializeMessage(clone, tempinstream);
      return clone;
    }
    #region Equals and hash code
    
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      if (HasFragmentType) {
        hash ^= _fragmentType.GetHashCode();
      }
      if (HasText) {
        hash ^= _text.GetHashCode();
      }
      return hash;
    }
    
    public override bool Equals(object obj) {
      ReportCaption other = obj as ReportCaption;
      if (other == null) {
        return false;
      }
      if (HasFragmentType != other.HasFragmentType || (HasFragmentType && !_fragmentType.Equals(other._fragmentType))) {
        return false;
      }
      if (HasText != other.HasText || (HasText && !_text.Equals(other._text))) {
        return false;
      }
      return true;
    }
    
    #endregion
    
  }
  
}

#pragma warning restore 1591, 0612
#endregion
