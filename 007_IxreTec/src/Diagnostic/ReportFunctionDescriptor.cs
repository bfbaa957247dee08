/*
 * Defines four message types that describe report functions and their parameters, plus a Value
 * type that holds one of two kinds of value. Each type has three routines that must stay in step:
 * SerializeMessage writes the fields in a fixed order, UnserializeMessage reads them back in that
 * same order, and IsMessage checks that a stream has that shape by testing each field in turn and
 * skipping past it. Nested types are written and read by passing their static SerializeMessage,
 * UnserializeMessage and IsMessage methods to the stream as delegates. Clone reuses this path by
 * writing the object to a fresh buffer and reading it into a new instance. Equality and hash codes
 * take a field into account only when its Has flag is set.
 */
using Google.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace IxreTec.Diagnostic {
  /// <summary>
  /// Describes a scalar parameter as a value type plus an optional default value.
  /// </summary>
  [DebuggerNonUserCode]
  internal sealed class ScalarParameterValueDescriptor : GeneratedMessageLite {
    #region Fields
    private bool hasParameterType;
    public bool HasParameterType {
      get {
        return hasParameterType;
      }
    }

    /// <summary>
    /// The default is StringType, but HasParameterType stays false until the setter runs, even if
    /// it stores that same value.
    /// </summary>
    private ScalarValueType _parameterType = ScalarValueType.StringType;
    public ScalarValueType ParameterType {
      get {
        return _parameterType;
      }
      set {
        hasParameterType = true;
        _parameterType = value;
      }
    }

    private ScalarValue _defaultValue;
    private bool hasDefaultValue;
    public bool HasDefaultValue {
      get {
        return hasDefaultValue;
      }
    }

    public ScalarValue DefaultValue {
      get {
        return _defaultValue;
      }
      set {
        // Assigning null clears the flag, so HasDefaultValue reports whether a value is currently
        // held, not whether the setter was ever called.
        hasDefaultValue = value != null;
        _defaultValue = value;
      }
    }
    #endregion
    #region Methods
    #region Serialize
    public void SerializeMessage(LIOutputStream output) {
      SerializeMessage(this, output);
    }

    /// <summary>
    /// The type is written first and the default value second; UnserializeMessage and IsMessage
    /// expect exactly this order.
    /// </summary>
    public static void SerializeMessage(ScalarParameterValueDescriptor result, LIOutputStream output) {
      output.WriteEnum<int>((int)result.ParameterType);
      output.WriteMessageDirect<ScalarValue>(result.DefaultValue, ScalarValue.SerializeMessage);
      result.OnMessageSerialized();
    }
    #endregion
    #region Unserialize
    public static ScalarParameterValueDescriptor UnserializeMessage(LIInputStream input) {
      return UnserializeMessage(new ScalarParameterValueDescriptor(), input);
    }

    /// <summary>
    /// Any exception thrown while reading, including one from the nested ScalarValue reader, is
    /// passed to ThrowInvalidMessageCast with the stream's current position. OnMessageUnserialized
    /// runs only if that call returns. Because ParameterType is assigned through its setter,
    /// HasParameterType is always true after a successful read.
    /// </summary>
    public static ScalarParameterValueDescriptor UnserializeMessage(ScalarParameterValueDescriptor result, LIInputStream input) {
      try {
        result.ParameterType = input.ReadEnum<ScalarValueType>(false);
        result.DefaultValue = input.ReadMessageDirect<ScalarValue>(ScalarValue.UnserializeMessage);
      } catch (Exception ex) {
        ThrowHelper.ThrowInvalidMessageCast(input.BufferPos, ex);
      }
      result.OnMessageUnserialized();
      return result;
    }
    #endregion
    #region IsMessage
    /// <summary>
    /// Each field's shape is tested before SkipField moves past it, and the first mismatch returns
    /// false. A stream that still has data after the default value also fails the final IsAtEnd
    /// check.
    /// </summary>
    public static bool IsMessage(LIInputStream input) {
      if (!input.IsEnum<ScalarValueType>(false)) {
        return false;
      } else {
        input.SkipField();
      }

      if (!input.IsMessageDirect(ScalarValue.IsMessage)) {
        return false;
      } else {
        input.SkipField();
      }

      return input.IsAtEnd;
    }
    #endregion
    #region Clone
    /// <summary>
    /// Copies by writing this object to a new buffer and reading it back, so the copy shares no
    /// nested ScalarValue object with the source. The copy's Has flags come from the setters that
    /// run during the read, so they can differ from the source's flags.
    /// </summary>
    public ScalarParameterValueDescriptor Clone() {
      ScalarParameterValueDescriptor result = new ScalarParameterValueDescriptor();
      LIOutputStream data = LIOutputStream.CreateInstance();
      SerializeMessage(this, data);
      LIInputStream input = LIInputStream.CreateInstance(data.Buffer);
      UnserializeMessage(result, input);
      return result;
    }

    #endregion
    #region Equality & Hash Code
    /// <summary>
    /// Fields are combined with XOR and only when their Has flag is set, which keeps the hash
    /// consistent with Equals.
    /// </summary>
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      if (HasParameterType) {
        hash ^= _parameterType.GetHashCode();
      }
      if (HasDefaultValue) {
        hash ^= _defaultValue.GetHashCode();
      }
      return hash;
    }

    /// <summary>
    /// A field set explicitly and a field left unset never match, even when they hold the same
    /// value. For example, a fresh instance and one whose ParameterType was set to StringType
    /// compare unequal because only the second has HasParameterType true.
    /// </summary>
    public override bool Equals(object obj) {
      ScalarParameterValueDescriptor o = obj as ScalarParameterValueDescriptor;
      if (o == null) {
        return false;
      }
      if (HasParameterType != o.HasParameterType ||
          (HasParameterType && !_parameterType.Equals(o._parameterType))) {
        return false;
      }
      if (HasDefaultValue != o.HasDefaultValue ||
          (HasDefaultValue && !_defaultValue.Equals(o._defaultValue))) {
        return false;
      }
      return true;
    }
    #endregion
    #region Constructors
    public ScalarParameterValueDescriptor() {
    }
    #endregion
    #region Extensions
    #endregion
    #endregion
  }

  /// <summary>
  /// Describes a parameter whose value comes from a named enumeration, with a default value and a
  /// list of allowed integer values.
  /// </summary>
  [DebuggerNonUserCode]
  internal sealed class EnumerationParameterValueDescriptor : GeneratedMessageLite {
    #region Fields
    private bool hasEnumerationName;
    public bool HasEnumerationName {
      get {
        return hasEnumerationName;
      }
    }

    private string _enumerationName;
    public string EnumerationName {
      get {
        return _enumerationName;
      }
      set {
        hasEnumerationName = value != null;
        _enumerationName = value;
      }
    }

    private int _defaultValue;
    private bool hasDefaultValue;
    public bool HasDefaultValue {
      get {
        return hasDefaultValue;
      }
    }

    public int DefaultValue {
      get {
        return _defaultValue;
      }
      set {
        // Unlike the reference-typed fields, this flag becomes true on any assignment, including
        // zero.
        hasDefaultValue = true;
        _defaultValue = value;
      }
    }

    /// <summary>
    /// Starts as an empty list, so callers can add values without creating one first.
    /// </summary>
    private IList<int> _allowedValue = new List<int>();
    public IList<int> AllowedValueList {
      get {
        return _allowedValue;
      }
      set {
        // Rejects null so that the Count and indexer members can use the list without checking it
        // first.
        ThrowHelper.ThrowIfNull(value);
        _allowedValue = value;
      }
    }
    public int AllowedValueCount {
      get { return _allowedValue.Count; }
    }
    public int GetAllowedValue(int index) {
      return _allowedValue[index];
    }
    public void AddAllowedValue(int item) {
      _allowedValue.Add(item);
    }
    public bool RemoveAllowedValue(int item) {
      return _allowedValue.Remove(item);
    }
    public void RemoveAllowedValueAt(int index) {
      _allowedValue.RemoveAt(index);
    }
    public void ClearAllowedValueList() {
      _allowedValue.Clear();
    }
    #endregion
    #region Methods
    #region Serialize
    public void SerializeMessage(LIOutputStream output) {
      SerializeMessage(this, output);
    }

    /// <summary>
    /// The order is name, default, then the allowed-value array, which is the same order read by
    /// UnserializeMessage and tested by IsMessage.
    /// </summary>
    public static void SerializeMessage(EnumerationParameterValueDescriptor result, LIOutputStream output) {
      output.WriteString(result.EnumerationName);
      output.WriteInt32(result.DefaultValue);
      output.WriteInt32Array(result._allowedValue, false);
      result.OnMessageSerialized();
    }
    #endregion
    #region Unserialize
    public static EnumerationParameterValueDescriptor UnserializeMessage(LIInputStream input) {
      return UnserializeMessage(new EnumerationParameterValueDescriptor(), input);
    }

    public static EnumerationParameterValueDescriptor UnserializeMessage(EnumerationParameterValueDescriptor result, LIInputStream input) {
      try {
        result.EnumerationName = input.ReadString();
        result.DefaultValue = input.ReadInt32();
        // The field is passed by reference so the reader works on the backing list directly, and
        // the null check in the AllowedValueList setter does not run.
        input.ReadInt32Array(ref result._allowedValue, false);
      } catch (Exception ex) {
        ThrowHelper.ThrowInvalidMessageCast(input.BufferPos, ex);
      }
      result.OnMessageUnserialized();
      return result;
    }
    #endregion
    #region IsMessage
    /// <summary>
    /// The three probes mirror the write order, and the stream must end right after the array for
    /// the result to be true.
    /// </summary>
    public static bool IsMessage(LIInputStream input) {
      if (!input.IsString()) {
        return false;
      } else {
        input.SkipField();
      }

      if (!input.IsInt32()) {
        return false;
      } else {
        input.SkipField();
      }

      if (!input.IsInt32Array(false)) {
        return false;
      } else {
        input.SkipField();
      }

      return input.IsAtEnd;
    }
    #endregion
    #region Clone
    public EnumerationParameterValueDescriptor Clone() {
      EnumerationParameterValueDescriptor result = new EnumerationParameterValueDescriptor();
      LIOutputStream data = LIOutputStream.CreateInstance();
      SerializeMessage(this, data);
      LIInputStream input = LIInputStream.CreateInstance(data.Buffer);
      UnserializeMessage(result, input);
      return result;
    }

    #endregion
    #region Equality & Hash Code
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      if (HasEnumerationName) {
        hash ^= _enumerationName.GetHashCode();
      }
      if (HasDefaultValue) {
        hash ^= _defaultValue.GetHashCode();
      }
      // XOR over the elements ignores their order, and pairs of equal values cancel out: the lists
      // [5, 5] and [] add the same amount to the hash. Equals still tells such lists apart, so
      // this only increases collisions.
      foreach (int i in _allowedValue) {
        hash ^= i.GetHashCode();
      }
      return hash;
    }

    public override bool Equals(object obj) {
      EnumerationParameterValueDescriptor o = obj as EnumerationParameterValueDescriptor;
      if (o == null) {
        return false;
      }
      if (HasEnumerationName != o.HasEnumerationName ||
          (HasEnumerationName && !_enumerationName.Equals(o._enumerationName))) {
        return false;
      }
      if (HasDefaultValue != o.HasDefaultValue ||
          (HasDefaultValue && !_defaultValue.Equals(o._defaultValue))) {
        return false;
      }
      // When both fields refer to the same list the element check is skipped; otherwise the lists
      // must have the same count and equal values at every index, so order matters.
      if (_allowedValue != o._allowedValue) {
        if (_allowedValue == null ^ o._allowedValue == null) {
          return false;
        }
        if (_allowedValue.Count != o._allowedValue.Count) {
          return false;
        }
        for (int i = 0; i < _allowedValue.Count; i++) {
          if (!_allowedValue[i].Equals(o._allowedValue[i])) {
            return false;
          }
        }
      }
      return true;
    }
    #endregion
    #region Constructors
    public EnumerationParameterValueDescriptor() {
    }
    #endregion
    #region Extensions
    #endregion
    #endregion
  }

  /// <summary>
  /// Describes one report function parameter: its name, whether it is mandatory, exactly one of a
  /// scalar or enumeration descriptor, and a data binding hint.
  /// </summary>
  [DebuggerNonUserCode]
  internal sealed class ReportFunctionParameterDescriptor : GeneratedMessageLite {
    #region Oneofs
    public enum TypeOneofCase {
      ScalarParam = 3,
      EnumParam = 4,
      TypeOneofNotSet = 0
    }
    /// <summary>
    /// Records which of the two descriptor fields is active; only the private setter and
    /// ClearTypeOneofCase change it.
    /// </summary>
    public TypeOneofCase TypeOneofCaseActive {
      get;
      private set;
    }
    /// <summary>
    /// Resets only the case marker. The stored descriptor objects stay in their fields but no
    /// longer count for serialization, equality or hashing.
    /// </summary>
    public void ClearTypeOneofCase() {
      TypeOneofCaseActive = TypeOneofCase.TypeOneofNotSet;
    }
    #endregion
    #region Oneof Checker
    /// <summary>
    /// The scalar shape is tried first, so a stream that fits both descriptor shapes is treated as
    /// scalar.
    /// </summary>
    private static bool IsTypeOneof(LIInputStream input) {
      if (input.IsMessage(ScalarParameterValueDescriptor.IsMessage)) {
        return true;
      } else if (input.IsMessage(EnumerationParameterValueDescriptor.IsMessage)) {
        return true;
      }
      return false;
    }
    #endregion
    #region Fields
    private bool hasName;
    public bool HasName {
      get {
        return hasName;
      }
    }

    private string _name;
    public string Name {
      get {
        return _name;
      }
      set {
        hasName = value != null;
        _name = value;
      }
    }

    private bool hasMandatory;
    public bool HasMandatory {
      get {
        return hasMandatory;
      }
    }

    /// <summary>
    /// Defaults to true, and HasMandatory stays false until the setter runs.
    /// </summary>
    private bool _mandatory = true;
    public bool Mandatory {
      get {
        return _mandatory;
      }
      set {
        hasMandatory = true;
        _mandatory = value;
      }
    }

    public bool HasScalarParam {
      get {
        return TypeOneofCaseActive == TypeOneofCase.ScalarParam;
      }
    }

    private ScalarParameterValueDescriptor _scalarParam;
    public ScalarParameterValueDescriptor ScalarParam {
      get {
        return _scalarParam;
      }
      set {
        // Assigning null sets the case to NotSet no matter which case was active. For example,
        // with EnumParam active, ScalarParam = null leaves _enumParam unchanged but makes
        // HasEnumParam false. A non-null assignment makes this case active and leaves the other
        // field as it was.
        TypeOneofCaseActive = (value != null) ? TypeOneofCase.ScalarParam : TypeOneofCase.TypeOneofNotSet;
        _scalarParam = value;
      }
    }

    public bool HasEnumParam {
      get {
        return TypeOneofCaseActive == TypeOneofCase.EnumParam;
      }
    }

    private EnumerationParameterValueDescriptor _enumParam;
    public EnumerationParameterValueDescriptor EnumParam {
      get {
        return _enumParam;
      }
      set {
        TypeOneofCaseActive = (value != null) ? TypeOneofCase.EnumParam : TypeOneofCase.TypeOneofNotSet;
        _enumParam = value;
      }
    }

    /// <summary>
    /// Starts as an empty string while HasDataBindingHint is false, so the getter never returns
    /// null unless null is assigned.
    /// </summary>
    private string _dataBindingHint = "";
    private bool hasDataBindingHint;
    public bool HasDataBindingHint {
      get {
        return hasDataBindingHint;
      }
    }

    public string DataBindingHint {
      get {
        return _dataBindingHint;
      }
      set {
        hasDataBindingHint = value != null;
        _dataBindingHint = value;
      }
    }
    #endregion
    #region Methods
    #region Serialize
    public void SerializeMessage(LIOutputStream output) {
      SerializeMessage(this, output);
    }

    /// <summary>
    /// The descriptor slot is written in the third position. Only the active case is written, and a
    /// null string takes that position when neither case is set, so the hint is still written
    /// fourth.
    /// </summary>
    public static void SerializeMessage(ReportFunctionParameterDescriptor result, LIOutputStream output) {
      output.WriteString(result.Name);
      output.WriteBool(result.Mandatory);
      if (result.HasScalarParam) {
        output.WriteMessage<ScalarParameterValueDescriptor>(result.ScalarParam, ScalarParameterValueDescriptor.SerializeMessage);
      } else if (result.HasEnumParam) {
        output.WriteMessage<EnumerationParameterValueDescriptor>(result.EnumParam, EnumerationParameterValueDescriptor.SerializeMessage);
      } else {
        output.WriteString(null);
      }
      output.WriteString(result.DataBindingHint);
      result.OnMessageSerialized();
    }
    #endregion
    #region Unserialize
    public static ReportFunctionParameterDescriptor UnserializeMessage(LIInputStream input) {
      return UnserializeMessage(new ReportFunctionParameterDescriptor(), input);
    }

    public static ReportFunctionParameterDescriptor UnserializeMessage(ReportFunctionParameterDescriptor result, LIInputStream input) {
      try {
        result.Name = input.ReadString();
        result.Mandatory = input.ReadBool();
        // Reading uses the same scalar-before-enumeration test order as IsTypeOneof. If neither
        // shape matches, the InvalidCastException below is caught and passed to
        // ThrowInvalidMessageCast like any other read failure.
        if (input.IsMessage(ScalarParameterValueDescriptor.IsMessage)) {
          result.ScalarParam = input.ReadMessage<ScalarParameterValueDescriptor>(ScalarParameterValueDescriptor.UnserializeMessage);
        } else if (input.IsMessage(EnumerationParameterValueDescriptor.IsMessage)) {
          result.EnumParam = input.ReadMessage<EnumerationParameterValueDescriptor>(EnumerationParameterValueDescriptor.UnserializeMessage);
        } else {
          throw new InvalidCastException();
        }
        result.DataBindingHint = input.ReadString();
      } catch (Exception ex) {
        ThrowHelper.ThrowInvalidMessageCast(input.BufferPos, ex);
      }
      result.OnMessageUnserialized();
      return result;
    }
    #endregion
    #region IsMessage
    public static bool IsMessage(LIInputStream input) {
      if (!input.IsString()) {
        return false;
      } else {
        input.SkipField();
      }

      if (!input.IsBool()) {
        return false;
      } else {
        input.SkipField();
      }

      // The descriptor slot is checked by IsTypeOneof, which accepts either nested shape, and is
      // then skipped as a single field.
      if (!IsTypeOneof(input)) {
        return false;
      } else {
        input.SkipField();
      }

      if (!input.IsString()) {
        return false;
      } else {
        input.SkipField();
      }

      return input.IsAtEnd;
    }
    #endregion
    #region Clone
    /// <summary>
    /// After the copy is read back, HasMandatory is always true because the Mandatory setter always
    /// runs. A fresh instance that never had Mandatory set therefore does not equal its own clone.
    /// </summary>
    public ReportFunctionParameterDescriptor Clone() {
      ReportFunctionParameterDescriptor result = new ReportFunctionParameterDescriptor();
      LIOutputStream data = LIOutputStream.CreateInstance();
      SerializeMessage(this, data);
      LIInputStream input = LIInputStream.CreateInstance(data.Buffer);
      UnserializeMessage(result, input);
      return result;
    }

    #endregion
    #region Equality & Hash Code
    /// <summary>
    /// At most one of the two descriptor branches contributes, because only the active case reports
    /// Has as true.
    /// </summary>
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      if (HasName) {
        hash ^= _name.GetHashCode();
      }
      if (HasMandatory) {
        hash ^= _mandatory.GetHashCode();
      }
      if (HasScalarParam) {
        hash ^= _scalarParam.GetHashCode();
      }
      if (HasEnumParam) {
        hash ^= _enumParam.GetHashCode();
      }
      if (HasDataBindingHint) {
        hash ^= _dataBindingHint.GetHashCode();
      }
      return hash;
    }

    /// <summary>
    /// Descriptor fields are compared only for the active case, so stale objects in the inactive
    /// field do not affect the result.
    /// </summary>
    public override bool Equals(object obj) {
      ReportFunctionParameterDescriptor o = obj as ReportFunctionParameterDescriptor;
      if (o == null) {
        return false;
      }
      if (HasName != o.HasName ||
          (HasName && !_name.Equals(o._name))) {
        return false;
      }
      if (HasMandatory != o.HasMandatory ||
          (HasMandatory && !_mandatory.Equals(o._mandatory))) {
        return false;
      }
      if (HasScalarParam != o.HasScalarParam ||
          (HasScalarParam && !_scalarParam.Equals(o._scalarParam))) {
        return false;
      }
      if (HasEnumParam != o.HasEnumParam ||
          (HasEnumParam && !_enumParam.Equals(o._enumParam))) {
        return false;
      }
      if (HasDataBindingHint != o.HasDataBindingHint ||
          (HasDataBindingHint && !_dataBindingHint.Equals(o._dataBindingHint))) {
        return false;
      }
      return true;
    }
    #endregion
    #region Constructors
    public ReportFunctionParameterDescriptor() {
    }
    #endregion
    #region Extensions
    #endregion
    #endregion
  }

  /// <summary>
  /// Describes a report function: its name, a short and a long description, the role required to
  /// use it, and an ordered list of parameter descriptors.
  /// </summary>
  [DebuggerNonUserCode]
  internal sealed class ReportFunctionDescriptor : GeneratedMessageLite {
    #region Fields
    private bool hasName;
    public bool HasName {
      get {
        return hasName;
      }
    }

    private string _name;
    public string Name {
      get {
        return _name;
      }
      set {
        hasName = value != null;
        _name = value;
      }
    }

    private bool hasShortDescription;
    public bool HasShortDescription {
      get {
        return hasShortDescription;
      }
    }

    private string _shortDescription;
    public string ShortDescription {
      get {
        return _shortDescription;
      }
      set {
        hasShortDescription = value != null;
        _shortDescription = value;
      }
    }

    private bool hasDescription;
    public bool HasDescription {
      get {
        return hasDescription;
      }
    }

    /// <summary>
    /// Defaults to an empty string with HasDescription false, like DataBindingHint above.
    /// </summary>
    private string _description = "";
    public string Description {
      get {
        return _description;
      }
      set {
        hasDescription = value != null;
        _description = value;
      }
    }

    private bool hasRequiredRole;
    public bool HasRequiredRole {
      get {
        return hasRequiredRole;
      }
    }

    /// <summary>
    /// Defaults to UserRole.DefaultRole, and HasRequiredRole stays false until the setter runs.
    /// </summary>
    private UserRole _requiredRole = UserRole.DefaultRole;
    public UserRole RequiredRole {
      get {
        return _requiredRole;
      }
      set {
        hasRequiredRole = true;
        _requiredRole = value;
      }
    }

    /// <summary>
    /// Starts empty. The setter rejects null, and the add and remove helpers change this same list
    /// in place.
    /// </summary>
    private IList<ReportFunctionParameterDescriptor> _parameter = new List<ReportFunctionParameterDescriptor>();
    public IList<ReportFunctionParameterDescriptor> ParameterList {
      get {
        return _parameter;
      }
      set {
        ThrowHelper.ThrowIfNull(value);
        _parameter = value;
      }
    }
    public int ParameterCount {
      get { return _parameter.Count; }
    }
    public ReportFunctionParameterDescriptor GetParameter(int index) {
      return _parameter[index];
    }
    public void AddParameter(ReportFunctionParameterDescriptor item) {
      _parameter.Add(item);
    }
    public bool RemoveParameter(ReportFunctionParameterDescriptor item) {
      return _parameter.Remove(item);
    }
    public void RemoveParameterAt(int index) {
      _parameter.RemoveAt(index);
    }
    public void ClearParameterList() {
      _parameter.Clear();
    }
    #endregion
    #region Methods
    #region Serialize
    public void SerializeMessage(LIOutputStream output) {
      SerializeMessage(this, output);
    }

    /// <summary>
    /// Three strings, the role and then the parameter array are written in order, and each
    /// parameter is written by ReportFunctionParameterDescriptor.SerializeMessage.
    /// </summary>
    public static void SerializeMessage(ReportFunctionDescriptor result, LIOutputStream output) {
      output.WriteString(result.Name);
      output.WriteString(result.ShortDescription);
      output.WriteString(result.Description);
      output.WriteEnum<int>((int)result.RequiredRole);
      output.WriteMessageArray(result._parameter, ReportFunctionParameterDescriptor.SerializeMessage, false);
      result.OnMessageSerialized();
    }
    #endregion
    #region Unserialize
    public static ReportFunctionDescriptor UnserializeMessage(LIInputStream input) {
      return UnserializeMessage(new ReportFunctionDescriptor(), input);
    }

    public static ReportFunctionDescriptor UnserializeMessage(ReportFunctionDescriptor result, LIInputStream input) {
      try {
        result.Name = input.ReadString();
        result.ShortDescription = input.ReadString();
        result.Description = input.ReadString();
        result.RequiredRole = input.ReadEnum<UserRole>(false);
        // The list field is passed by reference, as with the allowed-value array, and each element
        // is built by the parameter type's UnserializeMessage.
        input.ReadMessageArray(ReportFunctionParameterDescriptor.UnserializeMessage, ref result._parameter, false);
      } catch (Exception ex) {
        ThrowHelper.ThrowInvalidMessageCast(input.BufferPos, ex);
      }
      result.OnMessageUnserialized();
      return result;
    }
    #endregion
    #region IsMessage
    public static bool IsMessage(LIInputStream input) {
      if (!input.IsString()) {
        return false;
      } else {
        input.SkipField();
      }

      if (!input.IsString()) {
        return false;
      } else {
        input.SkipField();
      }

      if (!input.IsString()) {
        return false;
      } else {
        input.SkipField();
      }

      if (!input.IsEnum<UserRole>(false)) {
        return false;
      } else {
        input.SkipField();
      }

      // The array probe is given the parameter type's IsMessage to check each element's shape.
      if (!input.IsMessageArray(ReportFunctionParameterDescriptor.IsMessage, false)) {
        return false;
      } else {
        input.SkipField();
      }

      return input.IsAtEnd;
    }
    #endregion
    #region Clone
    public ReportFunctionDescriptor Clone() {
      ReportFunctionDescriptor result = new ReportFunctionDescriptor();
      LIOutputStream data = LIOutputStream.CreateInstance();
      SerializeMessage(this, data);
      LIInputStream input = LIInputStream.CreateInstance(data.Buffer);
      UnserializeMessage(result, input);
      return result;
    }

    #endregion
    #region Equality & Hash Code
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      if (HasName) {
        hash ^= _name.GetHashCode();
      }
      if (HasShortDescription) {
        hash ^= _shortDescription.GetHashCode();
      }
      if (HasDescription) {
        hash ^= _description.GetHashCode();
      }
      if (HasRequiredRole) {
        hash ^= _requiredRole.GetHashCode();
      }
      // Parameter hashes are XORed in, so reordering the list does not change the hash, although
      // Equals treats a reordered list as different.
      foreach (ReportFunctionParameterDescriptor i in _parameter) {
        hash ^= i.GetHashCode();
      }
      return hash;
    }

    public override bool Equals(object obj) {
      ReportFunctionDescriptor o = obj as ReportFunctionDescriptor;
      if (o == null) {
        return false;
      }
      if (HasName != o.HasName ||
          (HasName && !_name.Equals(o._name))) {
        return false;
      }
      if (HasShortDescription != o.HasShortDescription ||
          (HasShortDescription && !_shortDescription.Equals(o._shortDescription))) {
        return false;
      }
      if (HasDescription != o.HasDescription ||
          (HasDescription && !_description.Equals(o._description))) {
        return false;
      }
      if (HasRequiredRole != o.HasRequiredRole ||
          (HasRequiredRole && !_requiredRole.Equals(o._requiredRole))) {
        return false;
      }
      // Lists are compared element by element in order. A null entry matches only a null entry at
      // the same index, and non-null entries are compared with the parameter type's Equals.
      if (_parameter != o._parameter) {
        if (_parameter == null ^ o._parameter == null) {
          return false;
        }
        if (_parameter.Count != o._parameter.Count) {
          return false;
        }
        for (int i = 0; i < _parameter.Count; i++) {
          if (_parameter[i] == null ^ o._parameter[i] == null ||
              (_parameter[i] != null && !_parameter[i].Equals(o._parameter[i]))) {
            return false;
          }
        }
      }
      return true;
    }
    #endregion
    #region Constructors
    public ReportFunctionDescriptor() {
    }
    #endregion
    #region Extensions
    #endregion
    #endregion
  }

  /// <summary>
  /// Holds exactly one value, either a ScalarValue or an EnumerationValue, and tracks which one is
  /// set through TypeOneofCaseActive.
  /// </summary>
  [DebuggerNonUserCode]
  internal sealed class Value : GeneratedMessageLite {
    #region Oneofs
    public enum TypeOneofCase {
      ScalarValue = 1,
      EnumValue = 2,
      TypeOneofNotSet = 0
    }
    public TypeOneofCase TypeOneofCaseActive {
      get;
      private set;
    }
    public void ClearTypeOneofCase() {
      TypeOneofCaseActive = TypeOneofCase.TypeOneofNotSet;
    }
    #endregion
    #region Oneof Checker
    private static bool IsTypeOneof(LIInputStream input) {
      // The type name is fully qualified so it refers to the ScalarValue type and not the property
      // of the same name in this class. The scalar shape is tested before the enumeration shape,
      // and the scalar is probed as a direct message while the enumeration is probed as an
      // ordinary message.
      if (input.IsMessageDirect(IxreTec.Diagnostic.ScalarValue.IsMessage)) {
        return true;
      } else if (input.IsMessage(EnumerationValue.IsMessage)) {
        return true;
      }
      return false;
    }
    #endregion
    #region Fields
    public bool HasScalarValue {
      get {
        return TypeOneofCaseActive == TypeOneofCase.ScalarValue;
      }
    }

    private ScalarValue _scalarValue = null;
    public ScalarValue ScalarValue {
      get {
        return _scalarValue;
      }
      set {
        // As in ReportFunctionParameterDescriptor, assigning null clears the case even if
        // EnumValue was the active one.
        TypeOneofCaseActive = (value != null) ? TypeOneofCase.ScalarValue : TypeOneofCase.TypeOneofNotSet;
        _scalarValue = value;
      }
    }

    public bool HasEnumValue {
      get {
        return TypeOneofCaseActive == TypeOneofCase.EnumValue;
      }
    }

    private EnumerationValue _enumValue = null;
    public EnumerationValue EnumValue {
      get {
        return _enumValue;
      }
      set {
        TypeOneofCaseActive = (value != null) ? TypeOneofCase.EnumValue : TypeOneofCase.TypeOneofNotSet;
        _enumValue = value;
      }
    }
    #endregion
    #region Methods
    #region Serialize
    public void SerializeMessage(LIOutputStream output) {
      SerializeMessage(this, output);
    }

    /// <summary>
    /// The scalar is written directly and the enumeration as an ordinary message, matching how
    /// UnserializeMessage and IsTypeOneof read them. A null string is written when neither case is
    /// set.
    /// </summary>
    public static void SerializeMessage(Value result, LIOutputStream output) {
      if (result.HasScalarValue) {
        output.WriteMessageDirect<ScalarValue>(result.ScalarValue, IxreTec.Diagnostic.ScalarValue.SerializeMessage);
      } else if (result.HasEnumValue) {
        output.WriteMessage<EnumerationValue>(result.EnumValue, EnumerationValue.SerializeMessage);
      } else {
        output.WriteString(null);
      }
      result.OnMessageSerialized();
    }
    #endregion
    #region Unserialize
    public static Value UnserializeMessage(LIInputStream input) {
      return UnserializeMessage(new Value(), input);
    }

    public static Value UnserializeMessage(Value result, LIInputStream input) {
      try {
        // The scalar shape is checked first. If neither shape matches, the thrown
        // InvalidCastException is caught below and passed to ThrowInvalidMessageCast.
        if (input.IsMessageDirect(IxreTec.Diagnostic.ScalarValue.IsMessage)) {
          result.ScalarValue = input.ReadMessageDirect<ScalarValue>(IxreTec.Diagnostic.ScalarValue.UnserializeMessage);
        } else if (input.IsMessage(EnumerationValue.IsMessage)) {
          result.EnumValue = input.ReadMessage<EnumerationValue>(EnumerationValue.UnserializeMessage);
        } else {
          throw new InvalidCastException();
        }
      } catch (Exception ex) {
        ThrowHelper.ThrowInvalidMessageCast(input.BufferPos, ex);
      }
      result.OnMessageUnserialized();
      return result;
    }
    #endregion
    #region IsMessage
    /// <summary>
    /// A valid Value is exactly one field of either kind with nothing after it.
    /// </summary>
    public static bool IsMessage(LIInputStream input) {
      if (!IsTypeOneof(input)) {
        return false;
      } else {
        input.SkipField();
      }

      return input.IsAtEnd;
    }
    #endregion
    #region Clone
    public Value Clone() {
      Value result = new Value();
      LIOutputStream data = LIOutputStream.CreateInstance();
      SerializeMessage(this, data);
      LIInputStream input = LIInputStream.CreateInstance(data.Buffer);
      UnserializeMessage(result, input);
      return result;
    }

    #endregion
    #region Equality & Hash Code
    /// <summary>
    /// At most one branch contributes, since the two Has properties cannot both be true.
    /// </summary>
    public override int GetHashCode() {
      int hash = GetType().GetHashCode();
      if (HasScalarValue) {
        hash ^= _scalarValue.GetHashCode();
      }
      if (HasEnumValue) {
        hash ^= _enumValue.GetHashCode();
      }
      return hash;
    }

    /// <summary>
    /// Two instances are equal only if the same case is active and the active values are equal; an
    /// instance with neither case set equals any other instance with neither case set.
    /// </summary>
    public override bool Equals(object obj) {
      Value o = obj as Value;
      if (o == null) {
        return false;
      }
      if (HasScalarValue != o.HasScalarValue ||
          (HasScalarValue && !_scalarValue.Equals(o._scalarValue))) {
        return false;
      }
      if (HasEnumValue != o.HasEnumValue ||
          (HasEnumValue && !_enumValue.Equals(o._enumValue))) {
        return false;
      }
      return true;
    }
    #endregion
    #region Constructors
    public Value() {
    }
    #endregion
    #region Extensions
    #endregion
    #endregion
  }
}
