/*
 * Defines exceptions for a module that fails to load; one of them also carries a second exception
 * raised while the first was being handled. The nested exception survives serialization because
 * GetObjectData writes it under the NestedException key and the serialization constructor reads it
 * back. A PrintAction delegate that writes a component into a string builder is also declared.
 */
using System;
using System.Runtime.Serialization;
using System.Security;
using System.Text;

using MELMELIA.NetClasses;

namespace CrtImplementationDetails
{
	
	/// <summary>
	/// Nested is fixed message text that describes a failure occurring after the primary one.
	/// </summary>
	[Serializable]
	internal class ModuleLoadException : Exception
	{
		// Fields
		public const String Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";

		// Constructors
		protected ModuleLoadException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
		public ModuleLoadException(String message)
			: base(message)
        {
        }
        public ModuleLoadException(String message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    [Serializable]
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        // Fields
        private const String formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";
        private Exception m_nestedException;

        // Constructors
        protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads the value that GetObjectData stores under the same key, so the two key strings
            // must stay identical.
            this.NestedException = (Exception)info.GetValue("NestedException", typeof(Exception));
        }
        public ModuleLoadExceptionHandlerException(String message, Exception innerException, Exception nestedException)
            : base(message, innerException)
        {
            this.NestedException = nestedException;
        }

        // Properties
        public Exception NestedException
        {
            get { return m_nestedException; }
            set { m_nestedException = value; }
        }

        // Methods
        public override String ToString()
        {
            // Lays out the type, message, primary (inner) exception and nested exception in marked
            // sections. Any missing part becomes an empty string rather than null.
            String innerException;
            String nestedException;
            if (InnerException != null)
                innerException = InnerException.ToString();
            else
                innerException = String.Empty;
            if (NestedException != null)
                nestedException = NestedException.ToString();
            else
                nestedException = String.Empty;
            return String.Format(formatString, new Object[] { base.GetType(), (Message != null) ? Message : String.Empty, (innerException != null) ? innerException : String.Empty, (nestedException != null) ? nestedException : String.Empty });
        }
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
	    {
		    // Base data is written first so the standard exception fields are restored along with
		    // the nested one.
		    base.GetObjectData(info, context);
		    info.AddValue("NestedException", NestedException, typeof(Exception));
        }
    }

}

/// <summary>
/// Callback that appends text describing a component to the given buffer.
/// </summary>
internal delegate void PrintAction(StringBuilder buf, NCComponent cpt);
