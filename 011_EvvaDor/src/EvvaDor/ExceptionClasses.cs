/*
 * Four exception types, each deriving directly from Exception with only a parameterless
 * constructor and a message constructor, both passed unchanged to the base; they add no data, so
 * callers tell failures apart only by type.
 */
using System;

namespace EvvaDor
{
	public class WrongTelegramException : Exception
	{
		public WrongTelegramException() : base() { }
		public WrongTelegramException(string message) : base(message) { }
	}
	public class WrongTelegramParametrationException : Exception
	{
		public WrongTelegramParametrationException() : base() { }
		public WrongTelegramParametrationException(string message) : base(message) { }
	}
	public class WrongDataFormatException : Exception
	{
		public WrongDataFormatException() : base() { }
		public WrongDataFormatException(string message) : base(message) { }
	}
	public class WrongOffsetValueException : Exception
	{
		public WrongOffsetValueException() : base() { }
		public WrongOffsetValueException(string message) : base(message) { }
	}
}
