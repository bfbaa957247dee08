/*
 * Defines the diagnostic report messages. Each one writes its fields to an LIOutputStream in a
 * fixed order with no field tags, and reads them back in that same order from an LIInputStream.
 * ReportData holds a list of ReportFragment entries and a list of Enumeration entries. Each
 * ReportFragment carries one of five report parts or none, while MemberProperties, LocalizedName
 * and FileProperties are flat records of strings, enums, booleans and 64-bit numbers. Every class
 * pairs SerializeMessage and UnserializeMessage with a static IsMessage that checks the stream's
 * shape field by field and then requires its end; ReportFragment relies on these checks to pick
 * its case when reading. Clone writes to a temporary stream and reads that buffer back, and the
 * has flags decide what GetHashCode and Equals compare.
 */
using Google.ProtocolBuffers;

namespace IxreTec.Diagnostic {
  #region Messages

  /// <summary>
  /// Holds at most one active case, tracked by TypeOneofCaseActive. Each case has its own backing
  /// field, and only the field named by the active case is serialized, hashed or compared.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  internal sealed class ReportFragment : global::Google.ProtocolBuffers.GeneratedMessageLite {
    #region Nested Types
    /// <summary>
    /// These values follow the order used when reading and writing. TypeOneofNotSet is 0, so a new
    /// fragment starts with no case, because the property defaults to the enum's zero value.
    /// </summary>
    public enum TypeOneofCase {
      Caption = 1,
      Paragraph = 2,
      Status = 3,
      Function = 4,
      ObjectList = 5,
      TypeOneofNotSet = 0
    }

    #endregion
    /// <summary>
    /// Only the five case setters and ClearTypeOneofCase change this, so outside code cannot name a
    /// case directly.
    /// </summary>
    public TypeOneofCase TypeOneofCaseActive { get; private set; }
    /// <summary>
    /// Resets only the marker. The stored object stays in its field, so Caption, for example, still
    /// returns the old caption while HasCaption is false, and that caption is no longer serialized.
    /// </summary>
    public void ClearTypeOneofCase() {
      TypeOneofCaseActive = TypeOneofCase.TypeOneofNotSet;
    }

    /// <summary>
    /// Setting one case does not clear the other fields, so an earlier value can stay stored but
    /// inactive.
    /// </summary>
    private ReportCaption _caption;
    private ReportParagraph _paragraph;
    private ReportStatus _status;
    private ReportFunctionDescriptor _function;
    private ReportObjectList _objectList;
    /// <summary>
    /// Tries each case's IsMessage in the same order UnserializeMessage uses and returns at the
    /// first match. Input that fits more than one shape is therefore claimed by the earlier case.
    /// </summary>
    static bool IsTypeOneof(LIInputStream input) {
      if (input.IsMessage(ReportCaption.IsMessage)) {
        return true;
      } else if (input.IsMessage(ReportParagraph.IsMessage)) {
        return true;
      } else if (input.IsMessage(ReportStatus.IsMessage)) {
        return true;
      } else if (input.IsMessage(ReportFunctionDescriptor.IsMessage)) {
        return true;
      } else if (input.IsMessage(ReportObjectList.IsMessage)) {
        return true;
      }
      // No candidate shape matched.
      return false;
    }

    public bool HasCaption {
      get { return TypeOneofCaseActive == TypeOneofCase.Caption; }
    }
    /// <summary>
    /// A non-null value makes Caption the active case. Null clears the active case whatever it was,
    /// so assigning null here also turns off an active Paragraph, though that paragraph object
    /// stays stored.
    /// </summary>
    public ReportCaption Caption {
      get {
        return _caption;
      }
      set {
        TypeOneofCase activeCase;
        if (value == null) {
          activeCase = TypeOneofCase.TypeOneofNotSet;
        } else {
          activeCase = TypeOneofCase.Caption;
        }
        TypeOneofCaseActive = activeCase;
        _caption = value;
      }
    }
    public bool HasParagraph {
      get { return TypeOneofCaseActive == TypeOneofCase.Paragraph; }
    }
    /// <summary>
    /// Same rule as Caption: a non-null value activates Paragraph, and null clears whichever case
    /// is active.
    /// </summary>
    public ReportParagraph Paragraph {
      get {
        return _paragraph;
      }
      set {
        TypeOneofCaseActive = (value == null ? TypeOneofCase.TypeOneofNotSet : TypeOneofCase.Paragraph);
        _paragraph = value;
      }
    }
    public bool HasStatus {
      get { return TypeOneofCaseActive == TypeOneofCase.Status; }
    }
    /// <summary>
    /// A non-null value activates Status; null clears any active case.
    /// </summary>
    public ReportStatus Status {
      get {
        return _status;
      }
      set {
        TypeOneofCaseActive = (value == null ? TypeOneofCase.TypeOneofNotSet : TypeOneofCase.Status);
        _status = value;
      }
    }
    public bool HasFunction {
      get { return TypeOneofCaseActive == TypeOneofCase.Function; }
    }
    /// <summary>
    /// A non-null value activates Function; null clears any active case.
    /// </summary>
    public ReportFunctionDescriptor Function {
      get {
        return _function;
      }
      set {
        TypeOneofCaseActive = (value == null ? TypeOneofCase.TypeOneofNotSet : TypeOneofCase.Function);
        _function = value;
      }
    }
    public bool HasObjectList {
      get { return TypeOneofCaseActive == TypeOneofCase.ObjectList; }
    }
    /// <summary>
    /// A non-null value activates ObjectList; null clears any active case.
    /// </summary>
    public ReportObjectList ObjectList {
      get {
        return _objectList;
      }
      set {
        TypeOneofCaseActive = (value == null ? TypeOneofCase.TypeOneofNotSet : TypeOneofCase.ObjectList);
        _objectList = value;
      }
    }
    public void SerializeMessage(LIOutputStream output) {
      SerializeMessage(this, output);
    }
    /// <summary>
    /// No case tag is written, only the active case's message, so a reader must tell the cases
    /// apart by shape through the IsMessage checks. With no active case, a null string is written
    /// instead.
    /// </summary>
    public static void SerializeMessage(ReportFragment result, LIOutputStream output) {
      if (result.HasCaption) {
        output.WriteMessage(result.Caption, ReportCaption.SerializeMessage);
      } else if (result.HasParagraph) {
        output.WriteMessage(result.Paragraph, ReportParagraph.SerializeMessage);
      } else if (result.HasStatus) {
        output.WriteMessage(result.Status, ReportStatus.SerializeMessage);
      } else if (result.HasFunction) {
        output.WriteMessage(result.Function, ReportFunctionDescriptor.SerializeMessage);
      } else if (result.HasObjectList) {
        output.WriteMessage(result.ObjectList, ReportObjectList.SerializeMessage);
      } else {
        output.WriteString(null);
      }
      // Runs after the write, whichever branch was taken.
      result.OnMessageSerialized();
    }

    /// <summary>
    /// Fills a fresh fragment.
    /// </summary>
    public static ReportFragment UnserializeMessage(LIInputStream input) {
      return UnserializeMessage(new ReportFragment(), input);
    }
    /// <summary>
    /// Picks the first case whose IsMessage accepts the input and reads it through that case's
    /// setter, which also sets the active case. Input matching none raises InvalidCastException,
    /// and the catch passes it with the stream position to ThrowInvalidMessageCast.
    /// </summary>
    public static ReportFragment UnserializeMessage(ReportFragment result, LIInputStream input) {
      try {
        if (input.IsMessage(ReportCaption.IsMessage)) {
          result.Caption = input.ReadMessage(ReportCaption.UnserializeMessage);
        } else if (input.IsMessage(ReportParagraph.IsMessage)) {
          result.Paragraph = input.ReadMessage(ReportParagraph.UnserializeMessage);
        } else if (input.IsMessage(ReportStatus.IsMessage)) {
          result.Status = input.ReadMessage(ReportStatus.UnserializeMessage);
        } else if (input.IsMessage(ReportFunctionDescriptor.IsMessage)) {
          result.Function = input.ReadMessage(ReportFunctionDescriptor.UnserializeMessage);
        } else if (input.IsMessage(ReportObjectList.IsMessage)) {
          result.ObjectList = input.ReadMessage(ReportObjectList.UnserializeMessage);
        } else {
          // Reached when none of the five shapes matched; control goes to the catch below.
          throw new global::System.InvalidCastException();
        }
      } catch (global::System.Exception ex) {
        global::Google.ProtocolBuffers.ThrowHelper.ThrowInvalidMessageCast(input.BufferPos, ex);
      }
      result.OnMessageUnserialized();
      return result;
    }
    /// <summary>
    /// Accepts input that starts with one of the five case shapes and has nothing after it.
    /// SkipField passes over that single field, then IsAtEnd must hold, so any trailing data fails
    /// the check.
    /// </summary>
    public static bool IsMessage(LIInputStream input) {
      // Note the ordering of these conditions is important
      if (!IsTypeOneof(input)) {
        return false;
      }
      input.SkipField();
      return input.IsAtEnd;
    }
    /// <summary>
    /// Copies by round trip: serializes into a temporary stream, then reads that buffer into a new
    /// fragment. Only the active case is written, so inactive stored values are not copied.
    /// </summary>
    public ReportFragment Clone() {
      ReportFragment clone = new ReportFragment();
      LIOutputStream tempStream = LIOutputStream.CreateInstance();
      SerializeMessage(this, tempStream);
      LIInputStream reader = LIInputStream.CreateInstance(tempStream.Buffer);
      UnserializeMessage(clone, reader);
      return clone;
    }
    /// <summary>
    /// Starts from the type's hash and XORs in the active case's hash. The Has properties test
    /// distinct values of one marker, so at most one field contributes.
    /// </summary>
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      if (HasCaption) {
        hash ^= _caption.GetHashCode();
      }
      if (HasParagraph) {
        hash ^= _paragraph.GetHashCode();
      }
      if (HasStatus) {
        hash ^= _status.GetHashCode();
      }
      if (HasFunction) {
        hash ^= _function.GetHashCode();
      }
      if (HasObjectList) {
        hash ^= _objectList.GetHashCode();
      }
      return hash;
    }

    /// <summary>
    /// Two fragments are equal when they have the same active case and its objects are equal by
    /// Equals. Inactive stored values are ignored, and two fragments with no case are equal.
    /// </summary>
    public override bool Equals(object obj) {
      ReportFragment channel = obj as ReportFragment;
      if (channel == null) {
        return false;
      }
      if (HasCaption != channel.HasCaption || (HasCaption && !_caption.Equals(channel._caption))) return false;
      if (HasParagraph != channel.HasParagraph || (HasParagraph && !_paragraph.Equals(channel._paragraph))) return false;
      if (HasStatus != channel.HasStatus || (HasStatus && !_status.Equals(channel._status))) return false;
      if (HasFunction != channel.HasFunction || (HasFunction && !_function.Equals(channel._function))) return false;
      if (HasObjectList != channel.HasObjectList || (HasObjectList && !_objectList.Equals(channel._objectList))) return false;
      return true;
    }
  }

  /// <summary>
  /// Holds two repeated fields, fragments then enumerations, written and read in that order.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  internal sealed class ReportData : global::Google.ProtocolBuffers.GeneratedMessageLite {
    /// <summary>
    /// Starts as an empty list, so on a new instance the count is 0 and the loops below do nothing.
    /// </summary>
    private global::System.Collections.Generic.IList<ReportFragment> _fragment = new global::System.Collections.Generic.List<ReportFragment>();
    /// <summary>
    /// The setter rejects null through ThrowIfNull and stores the given list itself, so later
    /// changes made through the caller's reference show up here.
    /// </summary>
    public global::System.Collections.Generic.IList<ReportFragment> FragmentList {
      get { return _fragment; }
      set {
        global::Google.ProtocolBuffers.ThrowHelper.ThrowIfNull(value);
        _fragment = value;
      }
    }
    public int FragmentCount {
      get { return _fragment.Count; }
    }
    /// <summary>
    /// Indexes straight into the list; an index outside 0 to FragmentCount - 1 throws as the list's
    /// indexer does.
    /// </summary>
    public ReportFragment GetFragment(int index) {
      return _fragment[index];
    }
    public void AddFragment(ReportFragment item) {
      _fragment.Add(item);
    }
    /// <summary>
    /// Removes the first element that Equals item and returns false if none matched. Because
    /// ReportFragment.Equals compares content, a different object with the same active case and
    /// value is removed.
    /// </summary>
    public bool RemoveFragment(ReportFragment item) {
      return _fragment.Remove(item);
    }
    public void RemoveFragmentAt(int index) {
      _fragment.RemoveAt(index);
    }
    public void ClearFragmentList() {
      _fragment.Clear();
    }

    /// <summary>
    /// Same pattern as the fragment list, for Enumeration entries.
    /// </summary>
    private global::System.Collections.Generic.IList<Enumeration> _enumeration = new global::System.Collections.Generic.List<Enumeration>();
    public global::System.Collections.Generic.IList<Enumeration> EnumerationList {
      get { return _enumeration; }
      set {
        global::Google.ProtocolBuffers.ThrowHelper.ThrowIfNull(value);
        _enumeration = value;
      }
    }
    public int EnumerationCount {
      get { return _enumeration.Count; }
    }
    public Enumeration GetEnumeration(int index) {
      return _enumeration[index];
    }
    public void AddEnumeration(Enumeration item) {
      _enumeration.Add(item);
    }
    public bool RemoveEnumeration(Enumeration item) {
      return _enumeration.Remove(item);
    }
    public void RemoveEnumerationAt(int index) {
      _enumeration.RemoveAt(index);
    }
    public void ClearEnumerationList() {
      _enumeration.Clear();
    }
    public void SerializeMessage(LIOutputStream output) {
      SerializeMessage(this, output);
    }
    /// <summary>
    /// Fragments use the Direct array writer and enumerations the plain one. UnserializeMessage and
    /// IsMessage use the matching Direct and plain calls in the same order, so a change to one of
    /// the three must be made in all of them.
    /// </summary>
    public static void SerializeMessage(ReportData result, LIOutputStream output) {
      output.WriteMessageArrayDirect(result._fragment, ReportFragment.SerializeMessage, false);
      output.WriteMessageArray(result._enumeration, Enumeration.SerializeMessage, false);
      result.OnMessageSerialized();
    }

    public static ReportData UnserializeMessage(LIInputStream input) {
      return UnserializeMessage(new ReportData(), input);
    }
    public static ReportData UnserializeMessage(ReportData result, LIInputStream input) {
      try {
        // Passing by ref lets the reader fill the list, or replace the list object stored in the
        // field.
        input.ReadMessageArrayDirect(ReportFragment.UnserializeMessage, ref result._fragment, false);
        input.ReadMessageArray(Enumeration.UnserializeMessage, ref result._enumeration, false);
      } catch (global::System.Exception ex) {
        global::Google.ProtocolBuffers.ThrowHelper.ThrowInvalidMessageCast(input.BufferPos, ex);
      }
      result.OnMessageUnserialized();
      return result;
    }
    /// <summary>
    /// Checks the fragment array shape and skips it, then checks the enumeration array shape and
    /// skips it, then requires the end of input.
    /// </summary>
    public static bool IsMessage(LIInputStream input) {
      // Note the ordering of these conditions is important
      if (!input.IsMessageArrayDirect(ReportFragment.IsMessage, false)) {
        return false;
      }
      input.SkipField();
      if (!input.IsMessageArray(Enumeration.IsMessage, false)) {
        return false;
      }
      input.SkipField();
      return input.IsAtEnd;
    }
    /// <summary>
    /// Round trip through a temporary stream. The clone starts with its own new lists, and its
    /// entries are rebuilt from the serialized bytes rather than taken from this instance's lists.
    /// </summary>
    public ReportData Clone() {
      ReportData clone = new ReportData();
      LIOutputStream tempStream = LIOutputStream.CreateInstance();
      SerializeMessage(this, tempStream);
      LIInputStream reader = LIInputStream.CreateInstance(tempStream.Buffer);
      UnserializeMessage(clone, reader);
      return clone;
    }
    /// <summary>
    /// XOR ignores order and cancels pairs: for [a, a] the two hashes of a XOR to zero, so the list
    /// hashes like an empty one. Equals still tells them apart by count and order.
    /// </summary>
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      foreach (ReportFragment i in _fragment) {
        hash ^= i.GetHashCode();
      }
      foreach (Enumeration i in _enumeration) {
        hash ^= i.GetHashCode();
      }
      return hash;
    }

    /// <summary>
    /// Compares the lists element by element, in order. Reference-equal lists are skipped, a null
    /// on only one side or a count mismatch fails, and elements that are null on both sides count
    /// as equal.
    /// </summary>
    public override bool Equals(object obj) {
      ReportData channel = obj as ReportData;
      if (channel == null) {
        return false;
      }
      if (_fragment != channel._fragment) {
        if (_fragment == null ^ channel._fragment == null) {
          return false;
        }
        if (_fragment.Count != channel._fragment.Count) {
          return false;
        }
        for (int i = 0; i < _fragment.Count; i++) {
          if ((_fragment[i] == null ^ channel._fragment[i] == null) || (_fragment[i] != null && !_fragment[i].Equals(channel._fragment[i]))) {
            return false;
          }
        }
      }
      if (_enumeration != channel._enumeration) {
        if (_enumeration == null ^ channel._enumeration == null) {
          return false;
        }
        if (_enumeration.Count != channel._enumeration.Count) {
          return false;
        }
        for (int i = 0; i < _enumeration.Count; i++) {
          if ((_enumeration[i] == null ^ channel._enumeration[i] == null) || (_enumeration[i] != null && !_enumeration[i].Equals(channel._enumeration[i]))) {
            return false;
          }
        }
      }
      return true;
    }
  }

  /// <summary>
  /// Six fields written by position: three strings, an Alignment enum and two booleans.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  internal sealed class MemberProperties : global::Google.ProtocolBuffers.GeneratedMessageLite {
    /// <summary>
    /// Each value has a has flag. The string flags follow whether the last assigned value was
    /// non-null, while the enum and boolean flags become true on any assignment and never return to
    /// false.
    /// </summary>
    private string _name;
    private bool hasName;
    private string _localizedName;
    private bool hasLocalizedName;
    /// <summary>
    /// These defaults are what the getters return while the has flags are still false: an empty
    /// unit, UndefinedAlignment, and true for both Visible and ReadOnly.
    /// </summary>
    private string _unitOfMeasure = "";
    private bool hasUnitOfMeasure;
    private Alignment _alignment = global::IxreTec.Diagnostic.Alignment.UndefinedAlignment;
    private bool hasAlignment;
    private bool _visible = true;
    private bool hasVisible;
    private bool _readOnly = true;
    private bool hasReadOnly;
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
    public bool HasLocalizedName {
      get { return hasLocalizedName; }
    }
    public string LocalizedName {
      get { return _localizedName; }
      set {
        hasLocalizedName = value != null;
        _localizedName = value;
      }
    }
    public bool HasUnitOfMeasure {
      get { return hasUnitOfMeasure; }
    }
    public string UnitOfMeasure {
      get { return _unitOfMeasure; }
      set {
        hasUnitOfMeasure = value != null;
        _unitOfMeasure = value;
      }
    }
    public bool HasAlignment {
      get { return hasAlignment; }
    }
    /// <summary>
    /// Any assignment marks the field set, even assigning UndefinedAlignment, which is already the
    /// default.
    /// </summary>
    public Alignment Alignment {
      get { return _alignment; }
      set {
        hasAlignment = true;
        _alignment = value;
      }
    }
    public bool HasVisible {
      get { return hasVisible; }
    }
    public bool Visible {
      get { return _visible; }
      set {
        hasVisible = true;
        _visible = value;
      }
    }
    public bool HasReadOnly {
      get { return hasReadOnly; }
    }
    public bool ReadOnly {
      get { return _readOnly; }
      set {
        hasReadOnly = true;
        _readOnly = value;
      }
    }
    public void SerializeMessage(LIOutputStream output) {
      SerializeMessage(this, output);
    }
    /// <summary>
    /// Writes every field through its getter regardless of the has flags, so unset fields go out as
    /// their defaults, and as null for Name and LocalizedName.
    /// </summary>
    public static void SerializeMessage(MemberProperties result, LIOutputStream output) {
      output.WriteString(result.Name);
      output.WriteString(result.LocalizedName);
      output.WriteString(result.UnitOfMeasure);
      output.WriteEnum((int)result.Alignment);
      output.WriteBool(result.Visible);
      output.WriteBool(result.ReadOnly);
      result.OnMessageSerialized();
    }

    public static MemberProperties UnserializeMessage(LIInputStream input) {
      return UnserializeMessage(new MemberProperties(), input);
    }
    /// <summary>
    /// Reads in write order through the setters, so afterwards HasAlignment, HasVisible and
    /// HasReadOnly are always true, and each string flag is true only if the string read is not
    /// null.
    /// </summary>
    public static MemberProperties UnserializeMessage(MemberProperties result, LIInputStream input) {
      try {
        result.Name = input.ReadString();
        result.LocalizedName = input.ReadString();
        result.UnitOfMeasure = input.ReadString();
        result.Alignment = input.ReadEnum<global::IxreTec.Diagnostic.Alignment>(false);
        result.Visible = input.ReadBool();
        result.ReadOnly = input.ReadBool();
      } catch (global::System.Exception ex) {
        global::Google.ProtocolBuffers.ThrowHelper.ThrowInvalidMessageCast(input.BufferPos, ex);
      }
      result.OnMessageUnserialized();
      return result;
    }
    /// <summary>
    /// The field types must follow SerializeMessage's order: string, string, string, Alignment,
    /// bool, bool, then the end of input.
    /// </summary>
    public static bool IsMessage(LIInputStream input) {
      // Note the ordering of these conditions is important
      if (!input.IsString()) {
        return false;
      }
      input.SkipField();
      if (!input.IsString()) {
        return false;
      }
      input.SkipField();
      if (!input.IsString()) {
        return false;
      }
      input.SkipField();
      if (!input.IsEnum<global::IxreTec.Diagnostic.Alignment>(false)) {
        return false;
      }
      input.SkipField();
      if (!input.IsBool()) {
        return false;
      }
      input.SkipField();
      if (!input.IsBool()) {
        return false;
      }
      input.SkipField();
      return input.IsAtEnd;
    }
    /// <summary>
    /// Because reading goes through the setters, a clone can report more has flags than its source.
    /// A new instance has every flag false, but its clone has HasAlignment, HasVisible and
    /// HasReadOnly true.
    /// </summary>
    public MemberProperties Clone() {
      MemberProperties clone = new MemberProperties();
      LIOutputStream tempStream = LIOutputStream.CreateInstance();
      SerializeMessage(this, tempStream);
      LIInputStream reader = LIInputStream.CreateInstance(tempStream.Buffer);
      UnserializeMessage(clone, reader);
      return clone;
    }
    /// <summary>
    /// Only fields whose has flag is set add to the hash, which matches Equals treating an unset
    /// field as different from a set one.
    /// </summary>
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      if (HasName) {
        hash ^= _name.GetHashCode();
      }
      if (HasLocalizedName) {
        hash ^= _localizedName.GetHashCode();
      }
      if (HasUnitOfMeasure) {
        hash ^= _unitOfMeasure.GetHashCode();
      }
      if (HasAlignment) {
        hash ^= _alignment.GetHashCode();
      }
      if (HasVisible) {
        hash ^= _visible.GetHashCode();
      }
      if (HasReadOnly) {
        hash ^= _readOnly.GetHashCode();
      }
      return hash;
    }

    /// <summary>
    /// A field matches only when both sides have the same has flag and, if set, equal values. For
    /// example, Visible left at its default true on one side and explicitly set to true on the
    /// other compares unequal.
    /// </summary>
    public override bool Equals(object obj) {
      MemberProperties channel = obj as MemberProperties;
      if (channel == null) {
        return false;
      }
      if (HasName != channel.HasName || (HasName && !_name.Equals(channel._name))) return false;
      if (HasLocalizedName != channel.HasLocalizedName || (HasLocalizedName && !_localizedName.Equals(channel._localizedName))) return false;
      if (HasUnitOfMeasure != channel.HasUnitOfMeasure || (HasUnitOfMeasure && !_unitOfMeasure.Equals(channel._unitOfMeasure))) return false;
      if (HasAlignment != channel.HasAlignment || (HasAlignment && !_alignment.Equals(channel._alignment))) return false;
      if (HasVisible != channel.HasVisible || (HasVisible && !_visible.Equals(channel._visible))) return false;
      if (HasReadOnly != channel.HasReadOnly || (HasReadOnly && !_readOnly.Equals(channel._readOnly))) return false;
      return true;
    }
  }

  /// <summary>
  /// Two strings, the technical name then the display name, in that fixed order.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  internal sealed class LocalizedName : global::Google.ProtocolBuffers.GeneratedMessageLite {
    private string _technicalName;
    private bool hasTechnicalName;
    private string _displayName;
    private bool hasDisplayName;
    public bool HasTechnicalName {
      get { return hasTechnicalName; }
    }
    public string TechnicalName {
      get { return _technicalName; }
      set {
        hasTechnicalName = value != null;
        _technicalName = value;
      }
    }
    public bool HasDisplayName {
      get { return hasDisplayName; }
    }
    public string DisplayName {
      get { return _displayName; }
      set {
        hasDisplayName = value != null;
        _displayName = value;
      }
    }
    public void SerializeMessage(LIOutputStream output) {
      SerializeMessage(this, output);
    }
    /// <summary>
    /// A null name is passed to WriteString as null, and on reading each has flag is set from
    /// whether the string read is null.
    /// </summary>
    public static void SerializeMessage(LocalizedName result, LIOutputStream output) {
      output.WriteString(result.TechnicalName);
      output.WriteString(result.DisplayName);
      result.OnMessageSerialized();
    }

    public static LocalizedName UnserializeMessage(LIInputStream input) {
      return UnserializeMessage(new LocalizedName(), input);
    }
    public static LocalizedName UnserializeMessage(LocalizedName result, LIInputStream input) {
      try {
        result.TechnicalName = input.ReadString();
        result.DisplayName = input.ReadString();
      } catch (global::System.Exception ex) {
        global::Google.ProtocolBuffers.ThrowHelper.ThrowInvalidMessageCast(input.BufferPos, ex);
      }
      result.OnMessageUnserialized();
      return result;
    }
    /// <summary>
    /// Exactly two string fields, then the end of input.
    /// </summary>
    public static bool IsMessage(LIInputStream input) {
      // Note the ordering of these conditions is important
      if (!input.IsString()) {
        return false;
      }
      input.SkipField();
      if (!input.IsString()) {
        return false;
      }
      input.SkipField();
      return input.IsAtEnd;
    }
    public LocalizedName Clone() {
      LocalizedName clone = new LocalizedName();
      LIOutputStream tempStream = LIOutputStream.CreateInstance();
      SerializeMessage(this, tempStream);
      LIInputStream reader = LIInputStream.CreateInstance(tempStream.Buffer);
      UnserializeMessage(clone, reader);
      return clone;
    }
    /// <summary>
    /// Unset names add nothing to the hash.
    /// </summary>
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      if (HasTechnicalName) {
        hash ^= _technicalName.GetHashCode();
      }
      if (HasDisplayName) {
        hash ^= _displayName.GetHashCode();
      }
      return hash;
    }

    /// <summary>
    /// Names are compared with string.Equals, which is ordinal and case-sensitive.
    /// </summary>
    public override bool Equals(object obj) {
      LocalizedName channel = obj as LocalizedName;
      if (channel == null) {
        return false;
      }
      if (HasTechnicalName != channel.HasTechnicalName || (HasTechnicalName && !_technicalName.Equals(channel._technicalName))) return false;
      if (HasDisplayName != channel.HasDisplayName || (HasDisplayName && !_displayName.Equals(channel._displayName))) return false;
      return true;
    }
  }

  /// <summary>
  /// Holds the file type, absolute path, size and three timestamps, written as an enum, a string
  /// and four Int64 values.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  internal sealed class FileProperties : global::Google.ProtocolBuffers.GeneratedMessageLite {
    private FileType _type;
    private bool hasType;
    private string _absPath;
    private bool hasAbsPath;
    /// <summary>
    /// The size and timestamps default to 0 until set; no range is checked, so negative values pass
    /// through unchanged.
    /// </summary>
    private long _sizeInBytes;
    private bool hasSizeInBytes;
    private long _createdTimestamp;
    private bool hasCreatedTimestamp;
    private long _lastModifiedTimestamp;
    private bool hasLastModifiedTimestamp;
    private long _lastAccessedTimestamp;
    private bool hasLastAccessedTimestamp;
    public bool HasType {
      get { return hasType; }
    }
    public FileType Type {
      get { return _type; }
      set {
        hasType = true;
        _type = value;
      }
    }
    public bool HasAbsPath {
      get { return hasAbsPath; }
    }
    public string AbsPath {
      get { return _absPath; }
      set {
        hasAbsPath = value != null;
        _absPath = value;
      }
    }
    public bool HasSizeInBytes {
      get { return hasSizeInBytes; }
    }
    public long SizeInBytes {
      get { return _sizeInBytes; }
      set {
        hasSizeInBytes = true;
        _sizeInBytes = value;
      }
    }
    public bool HasCreatedTimestamp {
      get { return hasCreatedTimestamp; }
    }
    public long CreatedTimestamp {
      get { return _createdTimestamp; }
      set {
        hasCreatedTimestamp = true;
        _createdTimestamp = value;
      }
    }
    public bool HasLastModifiedTimestamp {
      get { return hasLastModifiedTimestamp; }
    }
    public long LastModifiedTimestamp {
      get { return _lastModifiedTimestamp; }
      set {
        hasLastModifiedTimestamp = true;
        _lastModifiedTimestamp = value;
      }
    }
    public bool HasLastAccessedTimestamp {
      get { return hasLastAccessedTimestamp; }
    }
    public long LastAccessedTimestamp {
      get { return _lastAccessedTimestamp; }
      set {
        hasLastAccessedTimestamp = true;
        _lastAccessedTimestamp = value;
      }
    }
    public void SerializeMessage(LIOutputStream output) {
      SerializeMessage(this, output);
    }
    /// <summary>
    /// Writes all six fields from their getters, so an unset size or timestamp goes out as 0 and an
    /// unset type as UndefinedFileType.
    /// </summary>
    public static void SerializeMessage(FileProperties result, LIOutputStream output) {
      output.WriteEnum((int)result.Type);
      output.WriteString(result.AbsPath);
      output.WriteInt64(result.SizeInBytes);
      output.WriteInt64(result.CreatedTimestamp);
      output.WriteInt64(result.LastModifiedTimestamp);
      output.WriteInt64(result.LastAccessedTimestamp);
      result.OnMessageSerialized();
    }

    public static FileProperties UnserializeMessage(LIInputStream input) {
      return UnserializeMessage(new FileProperties(), input);
    }
    /// <summary>
    /// Every field is assigned through its setter, so the has flags for Type, SizeInBytes and the
    /// three timestamps are always true after reading, even if the source never set them.
    /// </summary>
    public static FileProperties UnserializeMessage(FileProperties result, LIInputStream input) {
      try {
        result.Type = input.ReadEnum<global::IxreTec.Diagnostic.FileType>(false);
        result.AbsPath = input.ReadString();
        result.SizeInBytes = input.ReadInt64();
        result.CreatedTimestamp = input.ReadInt64();
        result.LastModifiedTimestamp = input.ReadInt64();
        result.LastAccessedTimestamp = input.ReadInt64();
      } catch (global::System.Exception ex) {
        global::Google.ProtocolBuffers.ThrowHelper.ThrowInvalidMessageCast(input.BufferPos, ex);
      }
      result.OnMessageUnserialized();
      return result;
    }
    /// <summary>
    /// The shape must match the write order: a FileType enum, a string, four Int64 fields, then the
    /// end of input.
    /// </summary>
    public static bool IsMessage(LIInputStream input) {
      // Note the ordering of these conditions is important
      if (!input.IsEnum<global::IxreTec.Diagnostic.FileType>(false)) {
        return false;
      }
      input.SkipField();
      if (!input.IsString()) {
        return false;
      }
      input.SkipField();
      if (!input.IsInt64()) {
        return false;
      }
      input.SkipField();
      if (!input.IsInt64()) {
        return false;
      }
      input.SkipField();
      if (!input.IsInt64()) {
        return false;
      }
      input.SkipField();
      if (!input.IsInt64()) {
        return false;
      }
      input.SkipField();
      return input.IsAtEnd;
    }
    /// <summary>
    /// Round trip through a temporary stream. Reading sets the flags, so a clone of an instance
    /// with only AbsPath set has HasType, HasSizeInBytes and the timestamp flags true, and Equals,
    /// which compares flags, treats it as different from its source.
    /// </summary>
    public FileProperties Clone() {
      FileProperties clone = new FileProperties();
      LIOutputStream tempStream = LIOutputStream.CreateInstance();
      SerializeMessage(this, tempStream);
      LIInputStream reader = LIInputStream.CreateInstance(tempStream.Buffer);
      UnserializeMessage(clone, reader);
      return clone;
    }
    /// <summary>
    /// Unset fields add nothing to the hash.
    /// </summary>
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      if (HasType) {
        hash ^= _type.GetHashCode();
      }
      if (HasAbsPath) {
        hash ^= _absPath.GetHashCode();
      }
      if (HasSizeInBytes) {
        hash ^= _sizeInBytes.GetHashCode();
      }
      if (HasCreatedTimestamp) {
        hash ^= _createdTimestamp.GetHashCode();
      }
      if (HasLastModifiedTimestamp) {
        hash ^= _lastModifiedTimestamp.GetHashCode();
      }
      if (HasLastAccessedTimestamp) {
        hash ^= _lastAccessedTimestamp.GetHashCode();
      }
      return hash;
    }

    /// <summary>
    /// As in the other records, both the flags and the values must match.
    /// </summary>
    public override bool Equals(object obj) {
      FileProperties channel = obj as FileProperties;
      if (channel == null) {
        return false;
      }
      if (HasType != channel.HasType || (HasType && !_type.Equals(channel._type))) return false;
      if (HasAbsPath != channel.HasAbsPath || (HasAbsPath && !_absPath.Equals(channel._absPath))) return false;
      if (HasSizeInBytes != channel.HasSizeInBytes || (HasSizeInBytes && !_sizeInBytes.Equals(channel._sizeInBytes))) return false;
      if (HasCreatedTimestamp != channel.HasCreatedTimestamp || (HasCreatedTimestamp && !_createdTimestamp.Equals(channel._createdTimestamp))) return false;
      if (HasLastModifiedTimestamp != channel.HasLastModifiedTimestamp || (HasLastModifiedTimestamp && !_lastModifiedTimestamp.Equals(channel._lastModifiedTimestamp))) return false;
      if (HasLastAccessedTimestamp != channel.HasLastAccessedTimestamp || (HasLastAccessedTimestamp && !_lastAccessedTimestamp.Equals(channel._lastAccessedTimestamp))) return false;
      return true;
    }
  }

  #endregion

}
