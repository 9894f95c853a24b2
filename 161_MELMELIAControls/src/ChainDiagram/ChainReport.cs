using System.Collections.Generic;
using MELMELIA.Errors;

namespace MELMELIA.Controls.ChainDiagram
{
    /// <summary>
    /// Results of one chain check run: chain, termination and compliance errors and warnings.
    /// </summary>
    public class ChainReport
    {
        public List<Error> ChainCheckErrors { get; } = new List<Error>();
        public List<Warning> ChainCheckWarnings { get; } = new List<Warning>();
        public List<Error> TerminationErrors { get; } = new List<Error>();
        public List<Warning> TerminationWarnings { get; } = new List<Warning>();
        public List<Error> ComplianceErrors { get; } = new List<Error>();
        /// <summary>The compliance check reports its warnings as errors of lesser weight.</summary>
        public List<Error> ComplianceWarnings { get; } = new List<Error>();

        public void Reset()
        {
            ChainCheckErrors.Clear();
            ChainCheckWarnings.Clear();
            TerminationErrors.Clear();
            TerminationWarnings.Clear();
            ComplianceErrors.Clear();
            ComplianceWarnings.Clear();
        }
    }
}
