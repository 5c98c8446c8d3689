/*
 * Exception for script input that can't be parsed, optionally tagged with the 1-based line where
 * the problem was found.
 */
using System;
using System.Runtime.Serialization;

namespace App.LoadCombinationExport
{
    internal sealed class ParseException : Exception
    {
        // ----- Constants and fields

        private readonly int _lineNumber = -1;

        // ----- Constructors

        public ParseException()
        {
        }

        public ParseException(string message)
            : base(message)
        {
        }

        public ParseException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public ParseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Only this constructor sets LineNumber; every other one leaves it at -1, which is the
        /// value SeekKeyword's errors carry.
        /// </summary>
        public ParseException(string message, int lineNumber)
            : this(message)
        {
            _lineNumber = lineNumber;
        }

        // ----- Properties

        public int LineNumber
        {
            get { return _lineNumber; }
        }
    }
}
