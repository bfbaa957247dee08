/*
 * Holds one optional Description of any type and moves it to and from the LI stream format.
 * SerializeMessage writes the value with WriteMappedType<object>, and UnserializeMessage reads it
 * back with ReadMappedType<object>; each then calls its OnMessage hook. IsMessage checks that a
 * stream holds exactly that one field. Clone is a round trip through the same pair. Equals and
 * GetHashCode look at Description only when it is present.
 */
using System;
using Google.ProtocolBuffers;

namespace IxreTec.General
{
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  internal sealed class Log10InformationData : GeneratedMessageLite {
    private object _description;
    private bool hasDescription;
    public bool HasDescription {
      get { return hasDescription; }
    }
    public object Description {
      get { return _description; }
      set {
        // Presence follows the value: assigning null clears HasDescription, and any other value
        // sets it.
        hasDescription = value != null;
        _description = value; 
      }
    }

    public void SerializeMessage(LIOutputStream output) {
      SerializeMessage(this, output);
    }

    public static void SerializeMessage(Log10InformationData result, LIOutputStream output) {
      // The current Description is written whether or not HasDescription is set, so a null value
      // is passed to the writer unchanged.
      output.WriteMappedType<object>(result.Description);
      result.OnMessageSerialized();
    }
    public static Log10InformationData UnserializeMessage(LIInputStream input) {
      return UnserializeMessage(new Log10InformationData(), input);
    }

    public static Log10InformationData UnserializeMessage(Log10InformationData result, LIInputStream input) {
      try {
      result.Description = input.ReadMappedType<object>();
    	} catch (Exception e) { ThrowHelper.ThrowInvalidMessageCast(input.BufferPos, e);	}
      result.OnMessageUnserialized();
      return result;
    }

    public static bool IsMessage( LIInputStream input )
    {
      		// The stream matches only if a mapped field comes first and the stream ends right
      		// after it; a second field makes this return false.
      		if(!input.IsMappedType<object>()) return false;
		input.SkipField();
		if(!input.IsAtEnd)
			return false;
		return true;
    }

    public Log10InformationData Clone() {
      Log10InformationData r = new Log10InformationData();
      LIOutputStream output = LIOutputStream.CreateInstance();

      Log10InformationData.SerializeMessage( this, output );
      LIInputStream input = LIInputStream.CreateInstance( output.Buffer );
      Log10InformationData.UnserializeMessage( r, input );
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
		Log10InformationData typedObj = obj as Log10InformationData;
		if (typedObj == null)
			return false;
		if (HasDescription != typedObj.HasDescription || HasDescription && !_description.Equals(typedObj._description))
			return false;
		return true;
	}
  }
}
