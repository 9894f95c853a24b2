using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.Collections;

namespace MELMELIA.Controls
{
    /// <summary>
    /// Prints plain text page by page, wrapping lines wider than the margin box. It owns a private
    /// copy of the font and the reader over the text, and both are released by Dispose.
    /// </summary>
    public class TextPrinter : IDisposable
    {
        public TextPrinter()
            : this(FontFactory.Create("Courier New", 9.0F, FontFamily.GenericMonospace))
        {
        }

        public TextPrinter(Font font)
        {        
            // Make a copy of the font so that it can be disposed of without
            // affecting the caller's version of the font.
            m_font = new Font(font.FontFamily, font.SizeInPoints, font.Style);            
        }

        /// <summary>
        /// Print the specified text using the specified font.        
        /// </summary>
        /// <param name="owner">Owner of the print dialog.</param>
        /// <param name="text">Text to print.</param>
        /// <returns>True if the user chose to print the text, or false if the user cancelled the print dialog.</returns>
        public bool Print(IWin32Window owner, string text)
        {
            using (PrintDialog printDialog = new PrintDialog())
            {
                DialogResult result = printDialog.ShowDialog(owner);
                if (result == DialogResult.OK)
                {
                    try
                    {
                        // StringReader throws on null, so null text prints as an empty document
                        // instead.
                        if (text == null)
                        {
                            text = "";
                        }

                        // The reader is a field because each PrintPage call carries on reading
                        // from where the previous page stopped.
                        m_str = new StringReader(text);
                        using (PrintDocument pdoc = new PrintDocument())
                        {
                            pdoc.PrinterSettings.PrinterName = printDialog.PrinterSettings.PrinterName;
                            pdoc.PrintPage += pdoc_PrintPage;
                            pdoc.Print();
                        }
                        return true;
                    }
                    catch (InvalidPrinterException e)
                    {
                        Common.DialogBoxHelper.Show(() => MessageBox.Show(owner, e.Message, "Printing Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1));
                        return false;
                    }
                    finally
                    {
                        // The reader is closed whether printing completes or throws.
                        if (m_str != null)
                        {
                            m_str.Close();
                        }
                    }
                }
                return false;
            }
        }

        void pdoc_PrintPage(object sender, PrintPageEventArgs e)
        {
            if (m_str != null)
            {
                // This is fractional, for example a margin height of 900 and a font height of 15
                // give 60.0. The loop below runs while count is below it.
                float linesPerPage = e.MarginBounds.Height / m_font.GetHeight(e.Graphics);
                float yPos = 0;
                string nextString = null;
                int count = 0;

                // Read lines until we have filled the page 
                for (; count < linesPerPage && ((nextString = m_str.ReadLine()) != null); count++)                
                {
                    // If we encounter a "long" line, wrap it over multiple lines.
                    while (count < linesPerPage && e.Graphics.MeasureString(nextString, m_font).Width > e.MarginBounds.Width)
                    {
                        // Each match is a run of non-space characters, with any whitespace before
                        // it, together with the whitespace after it. A last word with no whitespace
                        // after it is never matched.
                        Regex r = new Regex("(\\s*\\S+)(\\s+)");
                        MatchCollection m = r.Matches(nextString);
                        string str = "";

                        // If there is no spacing in the line, let's cut it off
                        if (m.Count == 0)
                        {
                            // The prefix grows one character at a time and stops at the first
                            // prefix that reaches the margin width.
                            for (int i = 0; i < nextString.Length; i++)
                            {
                                str = nextString.Substring(0, i);
                                if (e.Graphics.MeasureString(str, m_font).Width >= e.MarginBounds.Width)
                                    break;
                            }
                        }
                        else
                        {
                            for (int i = 0; i < m.Count; i++)
                            {
                                // Words are appended until the piece reaches the margin width, so
                                // the word that crosses the margin stays in this piece.
                                str += m[i].ToString();
                                if (e.Graphics.MeasureString(str, m_font).Width >= e.MarginBounds.Width)
                                    break;
                            }
                        }

                        // The drawn piece is removed, and the while condition measures the
                        // remainder again.
                        nextString = nextString.Remove(0, str.Length);

                        // Print out the part that fits on this line.
                        yPos = e.MarginBounds.Top + (count * m_font.GetHeight(e.Graphics));
                        e.Graphics.DrawString(str, m_font, Brushes.Black, e.MarginBounds.Left, yPos);
                        count += 1;
                    }

                    // The page filled up while wrapping, so the rest of this line starts the next
                    // page.
                    if (count >= linesPerPage)
                    {
                        string rest = m_str.ReadToEnd();
                        m_str.Close();
                        m_str = new StringReader(nextString + Environment.NewLine + rest);
                        break;
                    }

                    // This draws either the remainder of a wrapped line or a whole line that
                    // fitted. The for increment then moves to the next slot.
                    yPos = e.MarginBounds.Top + (count * m_font.GetHeight(e.Graphics));
                    e.Graphics.DrawString(nextString, m_font, Brushes.Black, e.MarginBounds.Left, yPos);
                }        

                // nextString is null only when ReadLine reached the end of the text, so another
                // page is requested while lines remain.
                e.HasMorePages = nextString != null;
            }
        }

        ~TextPrinter()
        {
	      // The finaliser touches no managed objects. The font and the reader are left to their
	      // own finalisation.
	      Dispose(false);
        }    
	
	    /// <summary>
        /// Releases allocated resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the unmanaged resources used by an instance of the component and optionally releases the managed resources.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_isDisposed)
            {
                if (disposing)
                {           
                    if(m_font != null)
                        m_font.Dispose();
                    if(m_str != null)
                        m_str.Dispose();
                }
            }
            // This is set outside the check, so repeated calls do nothing.
            m_isDisposed = true;
        }

        private StringReader m_str;
        private Font m_font;
        private bool m_isDisposed;        
    }
}
