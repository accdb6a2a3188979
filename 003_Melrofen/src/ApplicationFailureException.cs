/*
 * Exception type carrying only a message that describes an application failure.
 */
using System;

class ApplicationFailureException : ApplicationException
{
    public ApplicationFailureException(string message)
        : base(message)
    {
    }
}
