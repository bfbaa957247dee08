/*
 * Holds one optional Description of any type and moves it through the LI stream format. The static
 * SerializeMessage writes the value with WriteMappedType<object>, and UnserializeMessage reads it
 * back into a new or a given instance through the Description setter. Each calls its OnMessage
 * hook when done. IsMessage checks the stream's shape, Clone copies by a write-then-read round
 * trip, and Equals with GetHashCode compare the Description.
 */
using System;
using Google.ProtocolBuffers;

namespace IxreTec.General
{
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  internal sealed class LogWarning10InformationData : GeneratedMessageLite {
    private object _description;
    private bool hasDescription;
    public bool HasDescription {
      get { return hasDescription; }
    }
    public object Description {
      get { return _description; }
      set {
        // HasDescription is derived from the value at each assignment rather than set by itself:
        // null means absent.
        hasDescription = value != null;
        _description = value; 
      }
    }

    public void SerializeMessage(LIOutputStream output) {
      SerializeMessage(this, output);
    }

    public static void SerializeMessage(LogWarning10InformationData result, LIOutputStream output) {
      output.WriteMappedType<object>(result.Description);
      result.OnMessageSerialized();
    }
    public static LogWarning10InformationData UnserializeMessage(LIInputStream input) {
      return UnserializeMessage(new LogWarning10InformationData(), input);
    }

    public static LogWarning10InformationData UnserializeMessage(LogWarning10InformationData result, LIInputStream input) {
      try {
      // Reading through the property keeps HasDescription in step with what was read.
      result.Description = input.ReadMappedType<object>();
    	} catch (Exception e) { ThrowHelper.ThrowInvalidMessageCast(input.BufferPos, e);	}
      result.OnMessageUnserialized();
      return result;
    }

    public static bool IsMessage( LIInputStream input )
    {
      		// The order matters: the type test must pass before SkipField, and after the skip the
      		// stream must be at its end for a true result.
      		if(!input.IsMappedType<object>()) return false;
		input.SkipField();
		if(!input.IsAtEnd)
			return false;
		return true;
    }

    public LogWarning10InformationData Clone() {
      LogWarning10InformationData r = new LogWarning10InformationData();
      LIOutputStream output = LIOutputStream.CreateInstance();

      LogWarning10InformationData.SerializeMessage( this, output );
      LIInputStream input = LIInputStream.CreateInstance( output.Buffer );
      LogWarning10InformationData.UnserializeMessage( r, input );
      return r;
    }
	public override int GetHashCode()
	{
		int hash = GetType().GetHashCode();
		// When Description is absent, the hash is just the type's hash, the same as for every
		// other instance without a Description.
		if (HasDescription) hash ^= _description.GetHashCode();
		return hash;
	}
	public override bool Equals(object obj)
	{
		LogWarning10InformationData typedObj = obj as LogWarning10InformationData;
		if (typedObj == null)
			return false;
		if (HasDescription != typedObj.HasDescription || HasDescription && !_description.Equals(typedObj._description))
			return false;
		return true;
	}
  }
}
