/*
 * Exception type that only passes a message, and optionally an inner exception, to the base
 * Exception constructors.
 */
using System;

namespace core
{
public class BranaPozastavitException : Exception
{
    public BranaPozastavitException(string message)
        : base(message)
    {
    }

    public BranaPozastavitException(string message, Exception innerException) 
        : base(message, innerException)
    {
    }

}
}
