namespace Melnotro.BOM.Export
{
    using System;

    /// <summary>
    /// BOM Export Exception.
    /// </summary>
    public class BomExportException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the BomExportException class with a specified
        /// error message and a reference to the inner exception that is the cause
        /// of this exception.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="innerException">The exception that is the cause of the current exception,
        /// or a null reference (Nothing in Visual Basic) if no inner exception is specified.</param>
        public BomExportException(string message, Exception innerException = null)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// BOM Export Exception that signals that output file is locked by some other application.
    /// </summary>
    [Serializable]
    public class FileLockedCannotWriteException : BomExportException
    {
        /// <summary>
        /// Creates an instance of the <see cref="FileLockedCannotWriteException"/> class.
        /// </summary>
        public FileLockedCannotWriteException()
            : base("File is opened by some application, and cannot be overwritten.")
        {
        }

        /// <summary>
        /// Creates an instance of the <see cref="FileLockedCannotWriteException"/> class.
        /// </summary>
        /// <param name="fileName"></param>
        public FileLockedCannotWriteException(string fileName)
            : base("File " + fileName + " is opened by some application, and cannot be overwritten.")
        {
        }
    }

    /// <summary>
    /// BOM Export Exception that signals that MS Excel is not installed or the version
    /// installed doesn't match the exporter requirements.
    /// </summary>
    [Serializable]
    public class ExcelNotFoundException : BomExportException
    {
        /// <summary>
        /// Creates an instance of the <see cref="ExcelNotFoundException"/> class.
        /// </summary>
        public ExcelNotFoundException()
            : base("Microsoft Excel is not found on your computer, or not properly installed. Please install Excel, or repair existing installation.")
        {
        }
    }

    /// <summary>
    /// BOM Export Exception that signals that external application with enabled UI used
    /// when running in non-GUI mode explicitly forbidden.
    /// </summary>
    [Serializable]
    public class ExcelNotSupportedException : BomExportException
    {
        /// <summary>
        /// Creates an instance of the <see cref="ExcelNotSupportedException"/> class.
        /// </summary>
        public ExcelNotSupportedException(string msg)
            : base(msg)
        {
        }
    }
}
