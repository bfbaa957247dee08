/*
 * Holds one file entry of a reply as a nested properties message plus a string, and converts it to
 * and from a stream one field at a time. SerializeMessage writes the properties and then the
 * string, and UnserializeMessage reads them back in that same order. IsMessage checks only the
 * shape of the stream: exactly those two fields and nothing after them. Each value has a has-flag
 * set by its setter, and Equals and GetHashCode consult these flags.
 */
using pb = global::Google.ProtocolBuffers;
namespace IxreTec.Diagnostic {
  #region Messages

  /// <summary>
  /// One file of a get-files reply: its properties, then its content as Base64 text, written and
  /// read in that order.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  internal sealed class FileContent : pb::GeneratedMessageLite {
    private FileProperties _properties;
    private bool hasProperties;
    private string _base64Content;
    private bool hasBase64Content;
    public bool HasProperties {
      get { return hasProperties; }
    }
    public FileProperties Properties {
      get { return _properties; }
      set {
        // Assigning null clears the flag, so HasProperties reports whether a value is present now,
        // not whether one was ever assigned.
        hasProperties = value != null;
        _properties = value;
      }
    }
    public bool HasBase64Content {
      get { return hasBase64Content; }
    }
    public string Base64Content {
      get { return _base64Content; }
      set {
        hasBase64Content = value != null;
        _base64Content = value;
      }
    }
    public static void SerializeMessage(FileContent result, pb::LIOutputStream output) {
      output.WriteMessage(result.Properties, FileProperties.SerializeMessage);
      output.WriteString(result.Base64Content);
      result.OnMessageSerialized();
    }

    public static FileContent UnserializeMessage(pb::LIInputStream input) {
      return UnserializeMessage(new FileContent(), input);
    }
    public static FileContent UnserializeMessage(FileContent result, pb::LIInputStream input) {
      try {
        result.Properties = input.ReadMessage(FileProperties.UnserializeMessage);
        result.Base64Content = input.ReadString();
      } catch (global::System.Exception ex) {
        pb::ThrowHelper.ThrowInvalidMessageCast(input.BufferPos, ex);
      }
      result.OnMessageUnserialized();
      return result;
    }
    public static bool IsMessage(pb::LIInputStream input) {
      // Each SkipField advances past the field just checked, so a third field or trailing data
      // makes IsAtEnd false.
      if (!input.IsMessage(FileProperties.IsMessage)) {
        return false;
      }
      input.SkipField();
      if (!input.IsString()) {
        return false;
      }
      input.SkipField();
      return input.IsAtEnd;
    }
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      if (HasProperties) hash ^= _properties.GetHashCode();
      if (HasBase64Content) hash ^= _base64Content.GetHashCode();
      return hash;
    }
    public override bool Equals(object obj) {
      FileContent other = obj as FileContent;
      if (other == null) return false;
      // The flags are compared first, so a field unset on both sides counts as equal without
      // touching its null value.
      if (HasProperties != other.HasProperties || (HasProperties && !_properties.Equals(other._properties))) return false;
      if (HasBase64Content != other.HasBase64Content || (HasBase64Content && !_base64Content.Equals(other._base64Content))) return false;
      return true;
    }
  }

  #endregion
}
