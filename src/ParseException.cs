/*
 * Exception that carries, alongside its message, the parsed string and the index where parsing
 * failed.
 */
using System;

namespace FenvaTra
{
    public class ParseException : Exception
    {
        public string ParsedString{get;set;}
        public int IndexOfError{ get;set;}

        public ParseException(string parsedString, int indexOfError, string message) : base(message)
        {
            ParsedString = parsedString;
            IndexOfError = indexOfError;
        }
    }
}
