/*
 * Stands for an information message with no fields. Serializing writes nothing and unserializing
 * reads nothing; each only calls its OnMessage hook. A stream matches only when it is empty at its
 * current position, and all instances compare equal.
 */
using System;
using Google.ProtocolBuffers;

namespace IxreTec.General
{
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  internal sealed class Running10InformationData : GeneratedMessageLite {
    public void SerializeMessage(LIOutputStream output) {
      SerializeMessage(this, output);
    }

    public static void SerializeMessage(Running10InformationData result, LIOutputStream output) {

	    // With no fields, the only step left is the hook, which keeps the call order the same as
	    // in the types that do have fields.
	    result.OnMessageSerialized();
    }
    public static Running10InformationData UnserializeMessage(LIInputStream input) {
      return UnserializeMessage(new Running10InformationData(), input);
    }

    public static Running10InformationData UnserializeMessage(Running10InformationData result, LIInputStream input) {

      result.OnMessageUnserialized();
      return result;
    }

    public static bool IsMessage( LIInputStream input )
    {
      		// A stream is this message only if nothing is left to read.
      		if(!input.IsAtEnd)
			return false;
		return true;
    }

    public Running10InformationData Clone() {
      Running10InformationData r = new Running10InformationData();
      LIOutputStream output = LIOutputStream.CreateInstance();

      // The round trip writes and reads nothing, so the copy is simply a new instance.
      Running10InformationData.SerializeMessage( this, output );
      LIInputStream input = LIInputStream.CreateInstance( output.Buffer );
      Running10InformationData.UnserializeMessage( r, input );
      return r;
    }
	public override int GetHashCode()
	{
		// Every instance returns the type's hash, which fits Equals treating any two instances as
		// equal.
		return GetType().GetHashCode();
	}
	public override bool Equals(object obj)
	{
		// The type test alone decides the result; a null or any other type returns false.
		if (!(obj is Running10InformationData))
			return false;
		return true;
	}
  }
}
