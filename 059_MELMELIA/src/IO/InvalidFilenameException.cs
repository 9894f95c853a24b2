using System;
using System.IO;
using System.Runtime.Serialization;

namespace MELMELIA.IO {

   /// <summary>
   /// Invalid filename exception.
   /// </summary>
   [Serializable]
   public class InvalidFilenameException : IOException {

      /// <summary>
      /// Gets the filename associated with the error, or null if not set
      /// </summary>
      public string Filename { get; }

      /// <summary>
      /// Initializes a new instance of the <see cref="InvalidFilenameException"/> class.
      /// </summary>
      public InvalidFilenameException() {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="InvalidFilenameException"/> class.
      /// </summary>
      /// <param name="message">The message that describes the error.</param>
      public InvalidFilenameException(string message)
          : base(message) {
      }
      /// <summary>
      /// Initializes a new instance of the <see cref="InvalidFilenameException"/> class with a specified error message
      /// and a reference to the inner exception that is the cause of this exception.
      /// </summary>
      /// <param name="message">The message that describes the error.</param>
      /// <param name="inner">The exception that is the cause of the current exception.</param>
      public InvalidFilenameException(string message, Exception inner)
          : base(message, inner) {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="InvalidFilenameException"/> class.
      /// </summary>
      /// <param name="message">The message that describes the error.</param>
      /// <param name="hresult">The HRESULT value.</param>
      public InvalidFilenameException(string message, int hresult)
          : base(message, hresult) {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="InvalidFilenameException"/> class with a specified error message
      /// and filename.
      /// </summary>
      /// <param name="message">The message that describes the error.</param>
      /// <param name="filename">The filename associated with the exception.</param>
      public InvalidFilenameException(string message, string filename)
          : base(message) {
         // Only this constructor and the next set Filename. All others leave it null, and ToString
         // then shows the message alone.
         Filename = filename;
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="InvalidFilenameException"/> class with a specified error message
      /// and a reference to the inner exception that is the cause of this exception.
      /// </summary>
      /// <param name="message">The message that describes the error.</param>
      /// <param name="filename">The filename associated with the exception.</param>
      /// <param name="inner">The exception that is the cause of the current exception.</param>
      public InvalidFilenameException(string message, string filename, Exception inner)
          : base(message, inner) {
         Filename = filename;
      }

      /// <summary>
      /// Sets the SerializationInfo with information about the exception.
      /// </summary>
      /// <param name="info">Serialization info</param>
      /// <param name="context">Streaming context</param>
      public override void GetObjectData(SerializationInfo info, StreamingContext context) {
         // Base data goes first, then Filename under the key "Filename". The serialization
         // constructor reads the same key, so the two names must match.
         base.GetObjectData(info, context);
         info.AddValue("Filename", Filename);
      }

      /// <summary>
      /// Return a string that represents the current object.
      /// </summary>
      /// <returns>A string that represents the current object.</returns>
      public override string ToString() {
         // Replaces the base ToString, so the type name and stack trace are not included. Example:
         // message "Bad name" and Filename "a.txt" give "Bad name (a.txt)".
         return (Filename != null) ? this.Message + " (" + Filename + ")" : this.Message;
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="InvalidFilenameException"/> class with serialized data.
      /// </summary>
      /// <param name="info">The <see cref="SerializationInfo" /> that holds the serialized object data about the exception being thrown.</param>
      /// <param name="context">The <see cref="StreamingContext" /> that contains contextual information about the source or destination.</param>
      protected InvalidFilenameException(SerializationInfo info, StreamingContext context)
         : base(info, context) {
         // A null Filename that was stored comes back as null.
         Filename = info.GetString("Filename");
      }
   }
}
