/*
 * Buffers text that arrives in arbitrary chunks and raises GotLine once for each complete line. An
 * unterminated tail stays buffered until more text arrives or FlushPartialLine delivers it.
 */
using System.Text;
using System;
using System.Text.RegularExpressions;

namespace MELMELIA.Common
{
    public class LineAccumulator
    {
        #region GotLine event
        public event Action<String> GotLine;
        #endregion
        StringBuilder m_buf=new StringBuilder();
		public LineAccumulator() {}

        public int Length { get { return m_buf.Length; } }
        
        public void Append( string txt )
        {
            m_buf.Append( txt );
            // find \r\n or \n - duplicates behaviour of readLine
            if (txt.Contains("\n"))
            {
                // For example, the buffer "a\r\nb\nc" splits into "a", "b" and "c": "c" is the
                // unfinished tail and goes back into the buffer, while "a" and "b" are raised.
                String[] els = Regex.Split(m_buf.Take(),"\r?\n");
                int els_num=els.Length-1;
                if (els_num>0)
                {
                    // An empty last element means the text ended with a newline, so nothing is
                    // kept.
                    if (els[els_num].Length!=0)
                        m_buf.Append(els[els_num]);
                    els_num--;
                }
                // With no subscriber, the completed lines are dropped.
                if (GotLine!=null)
                {
                    for(int i=0;i<=els_num;i++)
                        GotLine(els[i]);
                }
            }
        }
        public void Clear()
        {
            m_buf.Length=0;
        }
        public void FlushPartialLine()
        {
            if (m_buf.Length>0)
            {
                String s=m_buf.Take();
                if (GotLine!=null)
                    GotLine(s);
            }
        }
    }
}
