using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using MELMELIA.Common;

namespace MELMELIA.IO {

   /// <summary>
   /// Stream reader that returns lines from a text stream.
   /// </summary>
   public class LineStreamReader : IDisposable {

      /// <summary>
      /// Whitespace-only lines count as blank.
      /// </summary>
      private static readonly Regex m_reBlankLine = new Regex(@"^\s*$", RegexOptions.Compiled);

      /// <summary>
      /// "#" to end of line is a comment unless a backslash precedes it, and the backslash stays.
      /// Example: "a \# b # c" becomes "a \# b ".
      /// </summary>
      private static readonly Regex m_defaultComment = new Regex(@"(?<!\\)#.*$", RegexOptions.Compiled);
      private Regex m_commentPattern = m_defaultComment;

      #region Properties
      /// <summary>
      /// Gets/sets whether blank lines should be skipped.
      /// </summary>
      /// <default>False</default>
      public bool SkipBlankLines { get; set; }

      /// <summary>
      /// Gets/sets whether comments should be removed from lines.
      /// </summary>
      /// <default>False</default>
      public bool RemoveComments { get; set; }

      /// <summary>
      /// Gets/sets the line continuation character.  If defined, when this character is found at the end
      /// of a line, the read operation will return the next line as well.
      /// </summary>
      public char? LineContinuationCharacter { get; set; }

      /// <summary>
      /// Gets the current line number being read.
      /// </summary>
      public int LineNumber { get; private set; }

      /// <summary>
      /// Gets the filename being read.
      /// </summary>
      public string Filename { get; private set; }

      /// <summary>
      /// Gets the current file location (line number and filename).
      /// </summary>
      public FileLocation CurrentLocation => new FileLocation(Filename, (uint)LineNumber);

      /// <summary>
      /// Regular expression to define a comment.
      /// </summary>
      public Regex CommentPattern {
         get { return m_commentPattern; }
         set {
            // Null is rejected, and setting a pattern also switches comment removal on.
            m_commentPattern = Guard.AgainstNull(value, nameof(value));
            RemoveComments = true;
         }
      }

      #endregion

      /// <summary>
      /// Initializes a new instance of the <see cref="LineStreamReader"/> class.  The file is opened using
      /// UTF8 encoding, and its shareMode is set to <see cref="FileShare.ReadWrite"/> to avoid indefinite
      /// blocking if the file is being concurrently modified.
      /// </summary>
      /// <param name="filename">The file to be opened.</param>
      /// <exception cref="FileNotFoundException">The file cannot be found</exception>
      public LineStreamReader(string filename) {
         m_reader = IoHelpers.WrapIoExceptions(() => { return Init(new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.UTF8, filename); });
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="LineStreamReader"/> class for the specified file, using
      /// UTF8 encoding.
      /// </summary>
      /// <param name="ioc">I/O context to use to open <paramref name="filename"/>.</param>
      /// <param name="filename">The file to be opened.</param>
      /// <exception cref="FileNotFoundException">The file cannot be found</exception>
      public LineStreamReader(IIoContext ioc, string filename)
         : this(ioc, filename, Encoding.UTF8) {
      }
      /// <summary>
      /// Initializes a new instance of the <see cref="LineStreamReader"/> class.
      /// </summary>
      /// <param name="ioc">I/O context to use to open <paramref name="filename"/>.</param>
      /// <param name="filename">The file to be opened.</param>
      /// <param name="encoding">A <see cref="Encoding"/> value that specifies the character encoding that is applied when the file is read (e.g. <see cref="Encoding.UTF8"/>)</param>
      /// <exception cref="FileNotFoundException">The file cannot be found</exception>
      public LineStreamReader(IIoContext ioc, string filename, Encoding encoding)
         : this(ioc.Open(filename, FileAccess.Read, true), encoding, filename) {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="LineStreamReader"/> class with an existing stream.
      /// </summary>
      /// <param name="stream">Existing stream to use</param>
      /// <param name="encoding">Encoding to use, or null to detect encoding from byte order mark.</param>
      /// <param name="filename">The file to be opened.</param>
      public LineStreamReader(Stream stream, Encoding encoding, string filename) {
         m_reader = Init(stream, encoding, filename);
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="LineStreamReader"/> class with an existing reader.
      /// </summary>
      /// <param name="reader">Text reader stream to use</param>
      /// <param name="filename">Used to keep track of current location being read</param>
      public LineStreamReader(TextReader reader, string filename) {
         m_reader = Init(reader, filename);
      }

      private TextReader Init(TextReader reader, string filename) {
         Filename = filename;
         return reader;
      }

      private TextReader Init(Stream stream, Encoding encoding, string filename) {
         // Closing the StreamReader also closes the stream, so Close releases streams passed to
         // the constructors.
         return Init(new StreamReader(stream, encoding), filename);
      }

      readonly TextReader m_reader;
      Stack<string> m_pushBackStack;
      bool m_disposed;

      /// <summary>
      /// Close runs at most once, however many times Dispose is called.
      /// </summary>
      protected virtual void Dispose(bool disposing) {
         if (!m_disposed) {
            if (disposing) {
               // Get rid of managed resources
               Close();
            }

            m_disposed = true;
         }
      }

      /// <summary>
      /// Close the file and free resources.
      /// </summary>
      public void Dispose() {
         Dispose(true);
      }

      /// <summary>
      /// Read the next line, observing any line continuations.
      /// </summary>
      /// <returns>Read line</returns>
      public string ReadLine() {
         do {
            string line = GetNextLine();
            if (line == null) {
               break;
            }

            // Trailing spaces after the continuation character are ignored in the test. The
            // character and anything after it are cut, and the next line is appended with no
            // separator. With '\', "a \" then "b" give "a b". At end of input the line is returned
            // without the character.
            while (LineContinuationCharacter != null && line.TrimEnd(' ').EndsWith(LineContinuationCharacter.ToString())) {
               int i = line.LastIndexOf(LineContinuationCharacter.Value);
               line = line.Remove(i);
               var next = GetNextLine();
               if (next != null) {
                  line += next;
               }
            }

            // Counts logical lines, once per joined line and once per skipped blank line. After a
            // join it therefore trails the physical line number.
            LineNumber++;

            if (RemoveComments) {
               // Continuation is tested before comments are removed, so a line ending in a comment
               // never continues.
               line = m_commentPattern.Replace(line, "");
            }

            // Tested after comment removal, so comment-only lines are skipped as well.
            if (SkipBlankLines && m_reBlankLine.IsMatch(line)) {
               continue;
            }

            return line;
         } while (true);

         // Reached only at end of input.
         return null;
      }

      /// <summary>
      /// Close the file.
      /// </summary>
      public void Close() {
         m_reader.Close();
      }

      public IEnumerable<string> ReadAllLines() {
         string line;
         while ((line = ReadLine()) != null) {
            yield return line;
         }
      }

      /// <summary>
      /// Push back a line, to be returned the next time <see cref="ReadLine"/> is called.
      /// </summary>
      /// <param name="line">Line read</param>
      public void PushBack(string line) {
         // The stack is created on the first push. Pushed lines come back last in, first out.
         if(m_pushBackStack == null) {
            m_pushBackStack = new Stack<string>();
         }

         m_pushBackStack.Push(line);
         // Undoes the increment from ReadLine. The pushed line goes through continuation, comment
         // and blank handling again when it is reread.
         LineNumber--;
      }

      public override string ToString() {
         return CurrentLocation.ToString();
      }

      private string GetNextLine() {
         // Pushed-back lines are always returned before anything new from the reader.
         if (m_pushBackStack?.Count > 0) {
            return m_pushBackStack.Pop();
         }

         return m_reader.ReadLine();
      }
   }
}
