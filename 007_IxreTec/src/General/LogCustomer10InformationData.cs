/*
 * Holds one optional string Description and moves it to and from the LI stream format.
 * SerializeMessage writes it with WriteString, and UnserializeMessage reads it with ReadString
 * into a new or a given instance; each then calls its OnMessage hook. IsMessage checks for a
 * single string field, and Clone reuses serialize and unserialize as a round trip.
 */
using System;
using Google.ProtocolBuffers;

namespace IxreTec.General
{
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  internal sealed class LogCustomer10InformationData : GeneratedMessageLite {
    private string _description;
    private bool hasDescription;
    public bool HasDescription {
      get { return hasDescription; }
    }
    public string Description {
      get { return _description; }
      set {
        // Assigning null marks the field absent; an empty string still counts as present.
        hasDescription = value != null;
        _description = value; 
      }
    }

    public void SerializeMessage(LIOutputStream output) {
      SerializeMessage(this, output);
    }

    public static void SerializeMessage(LogCustomer10InformationData result, LIOutputStream output) {
      output.WriteString(result.Description);
      result.OnMessageSerialized();
    }
    public static LogCustomer10InformationData UnserializeMessage(LIInputStream input) {
      return UnserializeMessage(new LogCustomer10InformationData(), input);
    }

    public static LogCustomer10InformationData UnserializeMessage(LogCustomer10InformationData result, LIInputStream input) {
      try {
      // Any exception from ReadString is caught and handed, with input.BufferPos, to
      // ThrowHelper.ThrowInvalidMessageCast, so the failure is reported with the stream position.
      result.Description = input.ReadString();
    	} catch (Exception e) { ThrowHelper.ThrowInvalidMessageCast(input.BufferPos, e);	}
      result.OnMessageUnserialized();
      return result;
    }

    public static bool IsMessage( LIInputStream input )
    {
      		// SkipField moves the read position past the string so that IsAtEnd can confirm
      		// nothing follows it.
      		if(!input.IsString()) return false;
		input.SkipField();
		if(!input.IsAtEnd)
			return false;
		return true;
    }

    public LogCustomer10InformationData Clone() {
      LogCustomer10InformationData r = new LogCustomer10InformationData();
      LIOutputStream output = LIOutputStream.CreateInstance();

      LogCustomer10InformationData.SerializeMessage( this, output );
      LIInputStream input = LIInputStream.CreateInstance( output.Buffer );
      LogCustomer10InformationData.UnserializeMessage( r, input );
      return r;
    }
	public override int GetHashCode()
	{
		int hash = GetType().GetHashCode();
		// The type's hash is XORed with the string's hash only when the string is present, so two
		// equal instances give the same result.
		if (HasDescription) hash ^= _description.GetHashCode();
		return hash;
	}
	public override bool Equals(object obj)
	{
		LogCustomer10InformationData typedObj = obj as LogCustomer10InformationData;
		if (typedObj == null)
			return false;
		if (HasDescription != typedObj.HasDescription || HasDescription && !_description.Equals(typedObj._description))
			return false;
		return true;
	}
  }
}
