/*
 * Defines an exception type derived from ApplicationException whose four constructors each pass
 * their arguments unchanged to the matching base constructor.
 */
using System;
using System.Runtime.Serialization;

namespace RalriLio.Office.WordAddin.Exceptions
{
    /// <summary>
    ///     Base class for all WordAddin specific exceptions
    /// </summary>
    public class WordAddinException : ApplicationException
    {
        public WordAddinException()
        {
        }

        public WordAddinException(string message) : base(message)
        {
        }

        /// <summary>
        /// Keeps the causing exception as InnerException, so the original error stays available.
        /// </summary>
        public WordAddinException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Rebuilds an instance from serialized data through the base constructor.
        /// </summary>
        public WordAddinException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
