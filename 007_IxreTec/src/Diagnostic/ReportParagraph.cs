/*
 * Carries one paragraph text fragment: a fragment kind fixed at Paragraph followed by a string,
 * written in that order through the lightweight stream classes. Its layout matches
 * ReportCaption's, except that the kind written here is 1 rather than 2. UnserializeMessage and
 * IsMessage take the same two fields in the same order. Clone copies by a round trip through a
 * temporary stream.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace IxreTec.Diagnostic {
  
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  internal sealed partial class ReportParagraph : pb::GeneratedMessageLite {
    
    #region Enums
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      internal enum FragmentType {
        Paragraph = 1,
      }
      
    }
    
    #endregion
    
    #region Accessors
    
    /// <summary>
    /// Already true on construction and never cleared by the setter, so the kind always counts in
    /// Equals and GetHashCode.
    /// </summary>
    bool hasFragmentType = true;
    private global::IxreTec.Diagnostic.ReportParagraph.Types.FragmentType _fragmentType = global::IxreTec.Diagnostic.ReportParagraph.Types.FragmentType.Paragraph;
    public bool HasFragmentType {
      get { return hasFragmentType; }
    }
    public global::IxreTec.Diagnostic.ReportParagraph.Types.FragmentType FragmentType {
      get { return _fragmentType; }
      set { 
        hasFragmentType = true;
        _fragmentType = value; 
      }
    }
    
    bool hasText;
    /// <summary>
    /// Empty by default with hasText false. Setting Text to empty makes HasText true, which changes
    /// Equals and GetHashCode even though the bytes written stay the same.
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
    public static void SerializeMessage(ReportParagraph result, pb::LIOutputStream output) {
      // The enum's numeric value, 1 for Paragraph, is what reaches the stream.
      output.WriteEnum<int>((int) result.FragmentType);
      output.WriteString(result.Text);
      result.OnMessageSerialized();
    }
    
    public static ReportParagraph UnserializeMessage(pb::LIInputStream input) {
      return UnserializeMessage(new ReportParagraph(), input);
    }
    public static ReportParagraph UnserializeMessage(ReportParagraph result, pb::LIInputStream input) {
      try {
        // Assigning through the setters sets HasFragmentType on the result, and sets HasText too
        // whenever the string read is non-null.
        result.FragmentType = (global::IxreTec.Diagnostic.ReportParagraph.Types.FragmentType) input.ReadEnum<global::IxreTec.Diagnostic.ReportParagraph.Types.FragmentType>(true);
        result.Text = input.ReadString();
        
      } catch (System.Exception err) {
        // The caught exception goes to ThrowInvalidMessageCast along with BufferPos, the point in
        // the input where reading stopped.
        pb::ThrowHelper.ThrowInvalidMessageCast(input.BufferPos, err);
      }
      result.OnMessageUnserialized();
      return result;
    }
    
    public static bool IsMessage(pb::LIInputStream input) {
      if (!input.IsEnum<global::IxreTec.Diagnostic.ReportParagraph.Types.FragmentType>(true)) {
        return false;
      }
      input.SkipField();
      
      if (!input.IsString()) {
        return false;
      }
      input.SkipField();
      
      // True only if the enum and the string are followed directly by the end of the input;
      // trailing data makes the check fail.
      return input.IsAtEnd;
    }
    
    public ReportParagraph Clone() {
      ReportParagraph clone = new ReportParagraph();
      pb::LIOutputStream tempoutstream = pb::LIOutputStream.CreateInstance();
      SerializeMessage(this, tempoutstream);
      pb::LIInputStream tempinstream = pb::LIInputStream.CreateInstance(tempoutstream.Buffer);
      // The copy is only faithful while SerializeMessage and UnserializeMessage keep the same
      // field order.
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
      ReportParagraph other = obj as ReportParagraph;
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
