/*
 * Defines the exception type for lexer errors. It is a ParseException subclass whose constructors
 * pass their message, inner exception or serialization data straight to the base class.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using MELMELIA.Common;
using MELMELIA.Errors;
// using MELMELIA.XJEase.Device;

namespace MELMELIA.XJEase.Compilation {
[PublicAPI]
[Serializable]
public class XJEaseLexerException : ParseException {
	#region Constructors

	public XJEaseLexerException() {
	}

	public XJEaseLexerException(string message) : base(message) {
	}

	public XJEaseLexerException(string message, Exception inner) : base(message, inner) {
	}

	/// <summary>
	/// Lets runtime serialization rebuild the exception from stored data, pairing with the
	/// Serializable attribute above.
	/// </summary>
	protected XJEaseLexerException(SerializationInfo info, StreamingContext context) : base(info, context) {
	}

	#endregion
}
}
