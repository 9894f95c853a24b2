/*
 * Event data for a finished test. It carries either a result value or a list of error messages,
 * which implies a Failed result, plus a Stop flag that handlers can set and the code raising the
 * event can read back.
 */
using System;
using System.Collections.Generic;

using MELMELIA.CommonCS;

namespace MELMELIA.Hwif.XJLinkTest
{
    public class TestFinishedEventArgs : System.EventArgs
    {
        private readonly XJLinkTestResult m_result;
        private readonly IList<string> m_errors;
        private bool stop;

        public XJLinkTestResult Result
        {
            get
            {
                return m_result;
            }
        }

        public IList<string> ErrorMessages
        {
            get
            {
                return m_errors;
            }
        }


        public bool Stop
        {
            get
            {
                return stop;
            }
            set
            {
                stop = value;
            }
        }

        public TestFinishedEventArgs(IList<string> errors)
        {
            m_result = XJLinkTestResult.Failed;
            m_errors = errors;
        }

        /// <summary>
        /// ErrorMessages stays null when this constructor is used, so handlers must check for null
        /// before reading it.
        /// </summary>
        public TestFinishedEventArgs(XJLinkTestResult result)
        {
            m_result = result;
        }
    }
}
