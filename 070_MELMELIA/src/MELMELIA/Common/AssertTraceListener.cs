/*
 * Trace listener that accepts Write and WriteLine calls and drops every message without producing
 * any output.
 */
using System.Diagnostics;

namespace MELMELIA.Common
{
    internal class AssertTraceListener : TraceListener
    {
        public override void Write(string message)
        {
        }

        public override void WriteLine(string message)
        {
        }
    
    }
}
