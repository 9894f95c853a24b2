using System;
using System.Text;
using System.Text.RegularExpressions;
using MELMELIA.Common;

namespace MELMELIA.IO {
   /// <summary>
   /// Line accumulator.  This is a QaD way of getting lines of text from an arbitary string, when
   /// they arrive in trransit.
   /// </summary>
   public class LineAccumulator {
      /// <summary>
      /// Raised once per complete line, without its line terminator.
      /// </summary>
      public event Action<string> GotLine;

      private readonly StringBuilder m_buf = new StringBuilder();

      /// <summary>
      /// Number of characters currently buffered.
      /// </summary>
      public int Length => m_buf.Length;

      /// <summary>
      /// Append to the stream so far.
      /// </summary>
      /// <param name="txt">Text to arrive</param>
      public void Append(string txt) {
         m_buf.Append(txt);

         // Send complete lines.
         if(txt.Contains("\n")) {
            var lines = Regex.Split(m_buf.Take(), @"\r?\n");
            // Example: "a\r\nb\nc" splits into ["a","b","c"]. "c" is kept as a partial line, and
            // "a" and "b" are sent. Text ending in "\n" leaves an empty last piece, so nothing is
            // kept.
            int count = lines.Length - 1;
            if (count >= 1) {
               if (lines[count].Length > 0) {
                  // It's a partial line - put it back into the buffer for now.
                  m_buf.Append(lines[count]);
               }
               count--;
            }

            // Lines completed while there is no subscriber are dropped.
            if (GotLine != null) {
               for (int i = 0; i <= count; i++) {
                  GotLine(lines[i]);
               }
            }
         }
      }

      /// <summary>
      /// Clear partial lines.
      /// </summary>
      public void Clear() {
         m_buf.Length = 0;
      }

      /// <summary>
      /// If there is a partial line, send it.  Should be called when the channel is closed.
      /// </summary>
      public void FlushPartialLine() {
         if(m_buf.Length > 0) {
            var line = m_buf.Take();
            GotLine?.Invoke(line);
         }
      }
   }
}
