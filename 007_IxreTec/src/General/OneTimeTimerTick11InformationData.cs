/*
 * Carries a timer Name and a CounterValueAtStart, each with its own presence flag, and converts
 * them to and from the LI stream format. SerializeMessage writes the string first and then the
 * Int32. UnserializeMessage reads them in that same order through the setters, and IsMessage
 * expects the same sequence followed by the end of the stream. Clone is a write-then-read round
 * trip, and Equals and GetHashCode combine both fields, each only when present.
 */
using System;
using Google.ProtocolBuffers;

namespace IxreTec.General
{
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  internal sealed class OneTimeTimerTick11InformationData : GeneratedMessageLite {
    private string _name;
    private bool hasName;
    public bool HasName {
      get { return hasName; }
    }
    public string Name {
      get { return _name; }
      set {
        // A null Name marks the field absent; any other string marks it present.
        hasName = value != null;
        _name = value; 
      }
    }

    private int _counterValueAtStart;
    private bool hasCounterValueAtStart;
    public bool HasCounterValueAtStart {
      get { return hasCounterValueAtStart; }
    }
    public int CounterValueAtStart {
      get { return _counterValueAtStart; }
      // Any assignment, 0 included, sets the flag, so HasCounterValueAtStart is false only on an
      // instance whose setter has never been called.
      set { hasCounterValueAtStart = true;
        _counterValueAtStart = value; 
      }
    }

    public void SerializeMessage(LIOutputStream output) {
      SerializeMessage(this, output);
    }

    public static void SerializeMessage(OneTimeTimerTick11InformationData result, LIOutputStream output) {
      // The field order here, Name then counter, must match UnserializeMessage and IsMessage. Both
      // values are written even when their presence flags are false, and an unset counter is
      // written as 0.
      output.WriteString(result.Name);
      output.WriteInt32(result.CounterValueAtStart);
      result.OnMessageSerialized();
    }
    public static OneTimeTimerTick11InformationData UnserializeMessage(LIInputStream input) {
      return UnserializeMessage(new OneTimeTimerTick11InformationData(), input);
    }

    public static OneTimeTimerTick11InformationData UnserializeMessage(OneTimeTimerTick11InformationData result, LIInputStream input) {
      try {
      result.Name = input.ReadString();
      // If ReadString throws, the counter is never read; if ReadInt32 throws, Name has already
      // been set on result.
      result.CounterValueAtStart = input.ReadInt32();
    	} catch (Exception e) { ThrowHelper.ThrowInvalidMessageCast(input.BufferPos, e);	}
      result.OnMessageUnserialized();
      return result;
    }

    public static bool IsMessage( LIInputStream input )
    {
      		if(!input.IsString()) return false;
		input.SkipField();
		// The two type tests and skips run in field order, so a stream with the Int32 first fails
		// at the IsString test.
		if(!input.IsInt32()) return false;
		input.SkipField();
		if(!input.IsAtEnd)
			return false;
		return true;
    }

    public OneTimeTimerTick11InformationData Clone() {
      OneTimeTimerTick11InformationData r = new OneTimeTimerTick11InformationData();
      LIOutputStream output = LIOutputStream.CreateInstance();

      OneTimeTimerTick11InformationData.SerializeMessage( this, output );
      LIInputStream input = LIInputStream.CreateInstance( output.Buffer );
      // Because reading goes through the setters, once ReadInt32 returns, the copy has
      // HasCounterValueAtStart true even if the source never had the counter set.
      OneTimeTimerTick11InformationData.UnserializeMessage( r, input );
      return r;
    }
	public override int GetHashCode()
	{
		int hash = GetType().GetHashCode();
		if (HasName) hash ^= _name.GetHashCode();
		// Each present field's hash is XORed in. For example, with only the counter set to 0, the
		// result is the type's hash XOR 0, which equals the type's hash.
		if (HasCounterValueAtStart) hash ^= _counterValueAtStart.GetHashCode();
		return hash;
	}
	public override bool Equals(object obj)
	{
		OneTimeTimerTick11InformationData typedObj = obj as OneTimeTimerTick11InformationData;
		if (typedObj == null)
			return false;
		if (HasName != typedObj.HasName || HasName && !_name.Equals(typedObj._name))
			return false;
		if (HasCounterValueAtStart != typedObj.HasCounterValueAtStart || HasCounterValueAtStart && !_counterValueAtStart.Equals(typedObj._counterValueAtStart))
			return false;
		return true;
	}
  }
}
