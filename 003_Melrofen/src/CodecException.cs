/*
 * Exception thrown by the digit-string routines for invalid bases, characters or operands.
 */
using System;

internal class CodecException : ApplicationException
{
	public CodecException(string message) : base(message)
	{
	}
}
