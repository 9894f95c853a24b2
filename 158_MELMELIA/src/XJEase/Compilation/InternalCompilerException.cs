using MELMELIA.Common;
using System;
using System.Runtime.Serialization;

namespace MELMELIA.XJEase.Compilation
{
    /// <summary>
    /// Exception raised because an error condition in XD code/compiler that results in
    /// failed code validation. Reported differently to other compiler errors, as they have
    /// different locations and causes.
    /// </summary>
    [Serializable]
    public class InternalCompilerException : ParseException
    {
        /// <summary>
        /// The parameterless constructor skips FormatMessage, so the message gets no prefix.
        /// </summary>
        public InternalCompilerException()
        {
        }

        public InternalCompilerException( string message )
            : base( FormatMessage( message ) )
        {
        }

        public InternalCompilerException( FileLocation location, string message )
            : base( location, FormatMessage( message ) )
        {
        }

        public InternalCompilerException( string message, Exception inner )
            : base( FormatMessage( message ), inner )
        {
        }

        public InternalCompilerException( FileLocation location, string message, Exception inner )
            : base( location, FormatMessage( message ), inner )
        {
        }

        protected InternalCompilerException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }

        /// <summary>
        /// Adds a full stop only when one is missing, for example "bad node" gives "Internal
        /// compiler error: bad node. Please contact MELMELIA Support."
        /// </summary>
        private static string FormatMessage( string msg )
        {
            string sentenceEnd = msg.EndsWith( "." ) ? "" : ".";
            return String.Format( "Internal compiler error: {0}{1} Please contact MELMELIA Support.", msg, sentenceEnd );
        }
    }
}
