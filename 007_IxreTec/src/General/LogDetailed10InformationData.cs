/*
 * Holds one optional Description of any type, moved through the LI stream format with
 * WriteMappedType<object> and ReadMappedType<object>. The static SerializeMessage and
 * UnserializeMessage do the work, the instance SerializeMessage forwards to them, and each
 * finishes with its OnMessage hook. IsMessage tests a stream for exactly this one field. Clone
 * builds a copy by writing to a fresh output stream and reading that buffer back.
 */
using System;
using Google.ProtocolBuffers;

namespace IxreTec.General
{
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  internal sealed class LogDetailed10InformationData : GeneratedMessageLite {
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

    public static void SerializeMessage(LogDetailed10InformationData result, LIOutputStream output) {
      // No presence check is made before writing, so a Description of null is written as null.
      output.WriteMappedType<object>(result.Description);
      result.OnMessageSerialized();
    }
    public static LogDetailed10InformationData UnserializeMessage(LIInputStream input) {
      return UnserializeMessage(new LogDetailed10InformationData(), input);
    }

    public static LogDetailed10InformationData UnserializeMessage(LogDetailed10InformationData result, LIInputStream input) {
      try {
      // The value goes through the setter, so reading a null sets HasDescription to false and any
      // other value sets it to true.
      result.Description = input.ReadMappedType<object>();
    	} catch (Exception e) { ThrowHelper.ThrowInvalidMessageCast(input.BufferPos, e);	}
      result.OnMessageUnserialized();
      return result;
    }

    public static bool IsMessage( LIInputStream input )
    {
      		// The test moves the stream's read position with SkipField, so it returns true only if
      		// the stream ends right after the mapped field.
      		if(!input.IsMappedType<object>()) return false;
		input.SkipField();
		if(!input.IsAtEnd)
			return false;
		return true;
    }

    public LogDetailed10InformationData Clone() {
      LogDetailed10InformationData r = new LogDetailed10InformationData();
      LIOutputStream output = LIOutputStream.CreateInstance();

      LogDetailed10InformationData.SerializeMessage( this, output );
      LIInputStream input = LIInputStream.CreateInstance( output.Buffer );
      LogDetailed10InformationData.UnserializeMessage( r, input );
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
		LogDetailed10InformationData typedObj = obj as LogDetailed10InformationData;
		if (typedObj == null)
			return false;
		// Two instances are equal when both lack a Description, or when both have one and the two
		// values are Equal; a missing and a present value never match.
		if (HasDescription != typedObj.HasDescription || HasDescription && !_description.Equals(typedObj._description))
			return false;
		return true;
	}
  }
}
