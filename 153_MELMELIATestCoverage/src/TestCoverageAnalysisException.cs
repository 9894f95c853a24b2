/*
 * Exception type raised by coverage analysis, carrying only a message.
 */
using System;

namespace MELMELIA.TestCoverage
{
    [Serializable]
    public class TestCoverageAnalysisException : Exception
    {
        public TestCoverageAnalysisException(string message)
            : base(message)
        {
        }
    }
}
