/*
 * Logs runtime-server messages through the Print output source, which goes to the debug log and,
 * when requested, to standard output.
 */
using System;
using MELMELIA.Common;

namespace MELMELIA.XJEase.Runtime.Isolation
{
    class ServerLog : IServerLog
    {
        public ServerLog(bool outputToConsole)
        {
            StandardLogFile.DebugEnabled = true;
            OutputDest.DebugLog.Redirect(OutputSource.Print, true);
            if (outputToConsole)
            {
                OutputDest.StdOutput.Redirect(OutputSource.Print, false);
            }
        }

        public void WriteLine(string text)
        {
            // Each line is prefixed with the local time and two spaces.
            OutputSource.Print.WriteLine("{0}  {1}", DateTime.Now, text);
        }
        
        public void WriteLine(string format, params object[] args)
        {
            WriteLine(String.Format(format, args));
        }
    }
}
