/*
 * Holds at most one validation message per control and joins all current messages, separated by
 * newlines, into AggregateError.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Collections;

namespace MELMELIA.Controls
{
    public class ValidationErrorCollection
    {
        public string AggregateError
        {
            get
            {
                return m_errors.Count > 0
                    ? ((IEnumerable<string>) m_errors.Select(er => er.Value)).StringJoin("\n")
                    : "";
            }
        }

        public int Count => m_errors.Count;

        private readonly Dictionary<Control, string> m_errors = new Dictionary<Control, string>(0);

        public void SetErrorOn(Control owner, string message)
        {
            // Setting a control again replaces its message; ClearErrorOn on a control without one
            // does nothing.
            m_errors[owner] = message;
        }

        public void ClearErrorOn(Control owner)
        {
            m_errors.Remove(owner);
        }
    }
}
