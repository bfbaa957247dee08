/*
 * Carries the request and reply of a diagnostic file fetch. The request holds a list of path
 * strings; the reply holds a status plus a list of FileContent entries. Both types write their
 * fields to an LIOutputStream in a fixed order, read them back in that order, and offer an
 * IsMessage probe for that exact shape, and Clone copies through such a round trip. The reply's
 * shrink method uses Clone to produce a copy in which each file's Base64Content is replaced by a
 * note of its length.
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
  /// Reply to a file fetch: one status and a list of file contents.
  /// </summary>
  [pd::DebuggerNonUserCodeAttribute()]
  internal sealed class DiagnosticGetFiles10ReplyData : pb::GeneratedMessageLite  {
    #region Nested Types
    [pd::DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// Only these two values are declared; they travel as integers through WriteEnum and
      /// ReadEnum.
      /// </summary>
      internal enum Status {
        Success = 0,
        OtherError = 99,
      }
    }
    #endregion
    
    /// <summary>
    /// Defaults to OtherError while hasStatus stays false, so a reply whose status was never set
    /// still serializes as OtherError (99) rather than Success.
    /// </summary>
    private DiagnosticGetFiles10ReplyData.Types.Status _status = DiagnosticGetFiles10ReplyData.Types.Status.OtherError;
    private bool hasStatus;

    private scg::IList<global::IxreTec.Diagnostic.FileContent> _fileContent = new global::System.Collections.Generic.List<global::IxreTec.Diagnostic.FileContent> ();

    /// <summary>
    /// Returns a copy with file contents removed. The reply is cloned first so the caller's
    /// FileContent entries keep their data, then each copy's Base64Content becomes a note of its
    /// length. Content of 1200 characters becomes "Content stripped; original content was 1200
    /// characters long.", and null content counts as 0 characters.
    /// </summary>
    internal DiagnosticGetFiles10ReplyData shrink()
    {
      var result = this.Clone();
      foreach (var file in result.FileContentList) {
        file.Base64Content = string.Format("Content stripped; original content was {0} characters long.",(file.Base64Content ?? "" ).Length);
      }
      return result;
    }
    
    public bool HasStatus {
      get { return hasStatus; }
    }
    public DiagnosticGetFiles10ReplyData.Types.Status Status {
      get { return _status; }
      // Marks hasStatus even when Success is assigned, so HasStatus tells an explicit value apart
      // from the OtherError default.
      set { 
        hasStatus = true; 
        _status = value;
      }
    }

    public scg::IList<global::IxreTec.Diagnostic.FileContent> FileContentList {
      get { return _fileContent; }
      set {
        pb::ThrowHelper.ThrowIfNull(value);
        _fileContent = value;
      }
    }
    public int FileContentCount {
      get { return _fileContent.Count; }
    }
    public global::IxreTec.Diagnostic.FileContent GetFileContent(int index) {
      return _fileContent[index];
    }
    public void AddFileContent(global::IxreTec.Diagnostic.FileContent item)
    {
      _fileContent.Add(item);
    }
    public bool RemoveFileContent(global::IxreTec.Diagnostic.FileContent item)
    {
      return _fileContent.Remove(item);
    }
    public void RemoveFileContentAt(int index)
    {
      _fileContent.RemoveAt(index);
    }
    public void ClearFileContentList()
    {
      _fileContent.Clear();
    }
    
    
    
    public void SerializeMessage(pb::LIOutputStream output) {
      SerializeMessage(this, output);
    }

    /// <summary>
    /// Writes the status as an int and then the file array; Status is written even when HasStatus
    /// is false.
    /// </summary>
    public static void SerializeMessage(DiagnosticGetFiles10ReplyData result, pb::LIOutputStream output) {
      output.WriteEnum((int) result.Status);
      output.WriteMessageArray<global::IxreTec.Diagnostic.FileContent>(result._fileContent, FileContent.SerializeMessage);
      result.OnMessageSerialized();
    }

    public static DiagnosticGetFiles10ReplyData UnserializeMessage(pb::LIInputStream input) {
      return UnserializeMessage(new DiagnosticGetFiles10ReplyData(), input);
    }
    
    /// <summary>
    /// Reads in write order. Because Status goes through its setter, every reply read this way
    /// reports HasStatus true.
    /// </summary>
    public static DiagnosticGetFiles10ReplyData UnserializeMessage(DiagnosticGetFiles10ReplyData result, pb::LIInputStream input) {
      try {
        result.Status = input.ReadEnum<global::IxreTec.Diagnostic.DiagnosticGetFiles10ReplyData.Types.Status>();
        input.ReadMessageArray<global::IxreTec.Diagnostic.FileContent>(FileContent.UnserializeMessage, ref result._fileContent);
      }
      catch (global::System.Exception e) {
        pb::ThrowHelper.ThrowInvalidMessageCast(input.BufferPos, e);
      }
      result.OnMessageUnserialized();
      return result;
    }

    /// <summary>
    /// Accepts a Status enum, then an array whose elements pass FileContent.IsMessage, then the end
    /// of the stream.
    /// </summary>
    public static bool IsMessage(pb::LIInputStream input) {
      if (!input.IsEnum<global::IxreTec.Diagnostic.DiagnosticGetFiles10ReplyData.Types.Status>()) return false;
      input.SkipField();
      if (!input.IsMessageArray(global::IxreTec.Diagnostic.FileContent.IsMessage)) return false;
      input.SkipField();
      return input.IsAtEnd;
    }


    
    
    /// <summary>
    /// Round-trip copy. The FileContent entries are rebuilt by FileContent.UnserializeMessage,
    /// which is what lets shrink edit them without touching the original.
    /// </summary>
    public DiagnosticGetFiles10ReplyData Clone() {
      var result = new DiagnosticGetFiles10ReplyData();
      
      var output = pb::LIOutputStream.CreateInstance();
      SerializeMessage(this, output);
      var input = pb::LIInputStream.CreateInstance(output.Buffer);
      UnserializeMessage(result, input);
      return result;
    }

    /// <summary>
    /// XOR over the files makes the hash independent of their order, so equal replies still hash
    /// alike.
    /// </summary>
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      if (HasStatus) hash ^= Status.GetHashCode();
      foreach (FileContent i in FileContentList)
        hash ^= i.GetHashCode();
      return hash;
    }
    
    public override bool Equals(object obj) {
      DiagnosticGetFiles10ReplyData other = obj as DiagnosticGetFiles10ReplyData;
      if (other == null) return false;
      if (HasStatus != other.HasStatus || (HasStatus && !Status.Equals(other.Status))) return false;
      if (_fileContent != other._fileContent) {
        if (_fileContent == null ^ other._fileContent == null) return false;
        if (_fileContent.Count != other._fileContent.Count) return false;
        for (int ix = 0; ix < _fileContent.Count; ix++)
          if ((_fileContent[ix] == null ^ other._fileContent[ix] == null) || 
              (_fileContent[ix] != null && !_fileContent[ix].Equals(other._fileContent[ix]))) return false;
      }
      return true;
    }
    
    #region Constructors
    public DiagnosticGetFiles10ReplyData() {}
    #endregion
    
  }

  /// <summary>
  /// Request holding a list of path strings.
  /// </summary>
  [pd::DebuggerNonUserCodeAttribute()]
  internal sealed class DiagnosticGetFiles10RequestData : pb::GeneratedMessageLite  {
    
    private scg::IList<string> _absPath = new global::System.Collections.Generic.List<string> ();

    /// <summary>
    /// The given list is stored by reference, not copied, so later changes by the caller show up in
    /// this request.
    /// </summary>
    public scg::IList<string> AbsPathList {
      get { return _absPath; }
      set {
        pb::ThrowHelper.ThrowIfNull(value);
        _absPath = value;
      }
    }
    public int AbsPathCount {
      get { return _absPath.Count; }
    }
    public string GetAbsPath(int index) {
      return _absPath[index];
    }
    public void AddAbsPath(string item)
    {
      _absPath.Add(item);
    }
    public bool RemoveAbsPath(string item)
    {
      return _absPath.Remove(item);
    }
    public void RemoveAbsPathAt(int index)
    {
      _absPath.RemoveAt(index);
    }
    public void ClearAbsPathList()
    {
      _absPath.Clear();
    }
    
    
    
    public void SerializeMessage(pb::LIOutputStream output) {
      SerializeMessage(this, output);
    }

    /// <summary>
    /// The whole list goes out as one string array. UnserializeMessage reads it back with
    /// ReadStringArray into _absPath by ref, and IsMessage expects exactly that one array followed
    /// by the end of the stream.
    /// </summary>
    public static void SerializeMessage(DiagnosticGetFiles10RequestData result, pb::LIOutputStream output) {
      output.WriteStringArray(result._absPath);
      result.OnMessageSerialized();
    }

    public static DiagnosticGetFiles10RequestData UnserializeMessage(pb::LIInputStream input) {
      return UnserializeMessage(new DiagnosticGetFiles10RequestData(), input);
    }
    
    public static DiagnosticGetFiles10RequestData UnserializeMessage(DiagnosticGetFiles10RequestData result, pb::LIInputStream input) {
      try {
        input.ReadStringArray(ref result._absPath);
      }
      catch (global::System.Exception e) {
        pb::ThrowHelper.ThrowInvalidMessageCast(input.BufferPos, e);
      }
      result.OnMessageUnserialized();
      return result;
    }

    public static bool IsMessage(pb::LIInputStream input) {
      if (!input.IsStringArray()) return false;
      input.SkipField();
      return input.IsAtEnd;
    }


    
    
    public DiagnosticGetFiles10RequestData Clone() {
      var result = new DiagnosticGetFiles10RequestData();
      
      var output = pb::LIOutputStream.CreateInstance();
      SerializeMessage(this, output);
      var input = pb::LIInputStream.CreateInstance(output.Buffer);
      UnserializeMessage(result, input);
      return result;
    }

    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      foreach (string i in AbsPathList)
        hash ^= i.GetHashCode();
      return hash;
    }
    
    /// <summary>
    /// Paths are compared in order with ordinal string equality, and a null entry matches only a
    /// null entry.
    /// </summary>
    public override bool Equals(object obj) {
      DiagnosticGetFiles10RequestData other = obj as DiagnosticGetFiles10RequestData;
      if (other == null) return false;
      if (_absPath != other._absPath) {
        if (_absPath == null ^ other._absPath == null) return false;
        if (_absPath.Count != other._absPath.Count) return false;
        for (int ix = 0; ix < _absPath.Count; ix++)
          if ((_absPath[ix] == null ^ other._absPath[ix] == null) || 
              (_absPath[ix] != null && !_absPath[ix].Equals(other._absPath[ix]))) return false;
      }
      return true;
    }
    
    #region Constructors
    public DiagnosticGetFiles10RequestData() {}
    #endregion
    
  }
  
  #endregion
  
}
