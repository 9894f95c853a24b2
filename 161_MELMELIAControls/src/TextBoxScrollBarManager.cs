using System;
using System.Drawing;
using System.Windows.Forms;
using MELMELIA.Win32;

namespace MELMELIA.Controls
{
    /// <summary>
    /// This class is used to manage the scrollbars of an <see cref="XJTextBox"/>
    /// If the textbox is multiline and specified with a scrollbar, then the scrollbar will remain visible all of the time, even
    /// if the text is contained in only a few lines.
    /// Manually control the scrollbars so the scrollbar is only visible if required.
    /// Also hide the scrollbar when at the end of the text.  When scrolling through the last few lines there will be no
    /// scrollbar until you try to scroll further.
    /// </summary>
    public class TextBoxScrollBarManager : IDisposable
    {
        private Graphics m_graphics;
        private readonly XJTextBox m_textBox;
        private bool m_isDisposed;

        private TextBoxScrollBarManager(XJTextBox textBox)
        {
            m_textBox = textBox;
            m_textBox.TextChanged += TextBox_TextChanged;
            m_textBox.Disposed += TextBox_Disposed;
        }

        /// <summary>
        /// Callers keep no reference. The textbox's event subscriptions keep the manager alive
        /// until the textbox is disposed.
        /// </summary>
        public static void Attach(XJTextBox textBox)
        {
            new TextBoxScrollBarManager(textBox);
        }

        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            // After the textbox is disposed, text changes are ignored.
            if (m_isDisposed)
            {
                return;
            }

            // Created on the first text change and reused afterwards. Reading Handle creates the
            // window handle if it does not exist yet.
            if (m_graphics == null)
            {
                m_graphics = Graphics.FromHwnd(m_textBox.Handle);
            }

            Size clientSize = m_textBox.ClientSize;
            // Text is measured wrapped at the client width. For example, text 120 high in a client
            // 100 high shows the scrollbar, and text 90 high hides it.
            SizeF stringSize = m_graphics.MeasureString(m_textBox.Text, m_textBox.Font, clientSize.Width);
            bool scrollbarVisible = stringSize.Height > clientSize.Height;
            User.ShowScrollBar(m_textBox.Handle, ScrollBarDirection.SB_VERT, scrollbarVisible);
        }

        private void TextBox_Disposed(object sender, EventArgs e)
        {
            Dispose(true);
        }

        #region IDisposable implementation
        protected virtual void Dispose(bool disposing)
        {
            if (!m_isDisposed && disposing && m_graphics != null)
            {
                m_graphics.Dispose();
                m_graphics = null;
            }

            m_isDisposed = true;
        }

        void IDisposable.Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
