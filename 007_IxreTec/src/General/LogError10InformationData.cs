/*
 * Holds one optional Description of any type and converts it to and from the LI stream format.
 * Writing and reading use WriteMappedType<object> and ReadMappedType<object>, each followed by its
 * OnMessage hook; reading goes either into a new instance or into one the caller passes. IsMessage
 * accepts a stream holding just this one field. Clone and the equality members build on the same
 * single field.
 */
using System;
using Google.ProtocolBuffers;

namespace IxreTec.General
{
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  internal sealed class LogError10InformationData : GeneratedMessageLite {
    private object _description;
    private bool hasDescription;
    public bool HasDescription {
      get { return hasDescription; }
    }
    public object Description {
      get { return _description; }
      set {
        hasDescription = value != null;
        _description = value; 
      }
    }

    public void SerializeMessage(LIOutputStream output) {
      SerializeMessage(this, output);
    }

    public static void SerializeMessage(LogError10InformationData result, LIOutputStream output) {
      output.WriteMappedType<object>(result.Description);
      result.OnMessageSerialized();
    }
    public static LogError10InformationData UnserializeMessage(LIInputStream input) {
      return UnserializeMessage(new LogError10InformationData(), input);
    }

    public static LogError10InformationData UnserializeMessage(LogError10InformationData result, LIInputStream input) {
      try {
      // If ReadMappedType throws, the exception and input.BufferPos go to
      // ThrowHelper.ThrowInvalidMessageCast, and Description keeps its previous value.
      result.Description = input.ReadMappedType<object>();
    	} catch (Exception e) { ThrowHelper.ThrowInvalidMessageCast(input.BufferPos, e);	}
      result.OnMessageUnserialized();
      return result;
    }

    public static bool IsMessage( LIInputStream input )
    {
      		// A stream holding one mapped field passes; an empty stream fails the first test, and
      		// a trailing field fails the IsAtEnd test.
      		if(!input.IsMappedType<object>()) return false;
		input.SkipField();
		if(!input.IsAtEnd)
			return false;
		return true;
    }

    public LogError10InformationData Clone() {
      LogError10InformationData r = new LogError10InformationData();
      LIOutputStream output = LIOutputStream.CreateInstance();

      LogError10InformationData.SerializeMessage( this, output );
      // Serializing into a fresh output stream and reading its Buffer back gives a copy that holds
      // only what the stream format keeps.
      LIInputStream input = LIInputStream.CreateInstance( output.Buffer );
      LogError10InformationData.UnserializeMessage( r, input );
      return r;
    }
	public override int GetHashCode()
	{
		int hash = GetType().GetHashCode();
		if (HasDescription) hash ^= _description.GetHashCode();
		return hash;
	}
	public override bool Equals(object obj)
	{
		LogError10InformationData typedObj = obj as LogError10InformationData;
		if (typedObj == null)
			return false;
		if (HasDescription != typedObj.HasDescription || HasDescription && !_description.Equals(typedObj._description))
			return false;
		return true;
	}
  }
}
