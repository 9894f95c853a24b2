/*
 * Exception types for failures while a C++ module loads. The derived type also keeps a second,
 * nested exception that was raised after the primary one. It prints both exceptions in its
 * ToString output and carries the nested one through serialization.
 */
using System;
using System.Runtime.Serialization;

namespace CrtImplementationDetails
{
    [Serializable]
    class ModuleLoadException : Exception
    {
        // The basic constructor that should exist to make it possible to 
        // create and throw one of our exceptions
        public ModuleLoadException(string message)
            : base(message)
        {
        }
        public ModuleLoadException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        // Serialization constructor that should exist to make
        // it possible to create one of our exceptions and preserving 
        // information for debugging
        protected ModuleLoadException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Fixed message text for a nested failure that followed the primary one.
        /// </summary>
        public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";
    }

    [Serializable]
    class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        /// <summary>
        /// The primary exception becomes InnerException through the base constructor, and the later
        /// exception is kept separately in NestedException.
        /// </summary>
        public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException)
            : base(message, innerException)
        {
            NestedException = nestedException;
        }

        protected ModuleLoadExceptionHandlerException(
            SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads back the value that GetObjectData stored under the same "NestedException" key,
            // so the two key strings must stay identical for the nested exception to survive a
            // round trip.
            NestedException = (Exception)info.GetValue("NestedException",
                typeof(Exception));
        }

        /// <summary>
        /// Placeholders: {0} is the runtime type, {1} the message, {2} the primary (inner)
        /// exception text and {3} the nested exception text, each framed by start and end markers.
        /// </summary>
        private const string formatString	=
			"\n{0}: {1}\n"+
			"--- Start of primary exception ---\n" +
			"{2}\n"+
			"--- End of primary exception ---\n\n" +
			"--- Start of nested exception ---\n" +
			"{3}\n"+
			"--- End of nested exception ---\n";

		public Exception NestedException
		{
			get { return nestedException; }
			set { nestedException = value; }
		}

		public override string ToString()
		{
            string innerStr;
			// A missing inner or nested exception prints as empty text between its markers.
			if (InnerException != null)
				innerStr = InnerException.ToString();
			else
				innerStr = string.Empty;

            string nestStr;
			if (NestedException != null)
				nestStr = NestedException.ToString();
			else
				nestStr = string.Empty;

			// A null Message is replaced by an empty string before formatting.
			return string.Format(formatString, GetType(), 
				Message ?? string.Empty,
				innerStr, 
				nestStr);
		}

		[System.Security.SecurityCritical] 
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Base data is written first, then the nested exception is added under the key the
			// serialization constructor reads.
			base.GetObjectData (info, context);
			info.AddValue("NestedException", NestedException, typeof(Exception));
		}

        private Exception nestedException;
    }
}
