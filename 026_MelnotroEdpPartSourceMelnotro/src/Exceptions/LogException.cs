using System;
using System.Text;

namespace Melnotro.Edp.PartSource.Melnotro.Exceptions
{
    public class LogException : Exception
    {
        public LogException(string message, string logMessage)
            : base(message)
        {
            this.logMessage = logMessage;
        }

        public LogException(string message, string logMessage, Exception innerException)
            : base(message, innerException)
        {
            this.logMessage = logMessage;
        }

        public override string StackTrace
        {
            get { return this.GetStackTrace(); }
        }

        private string GetStackTrace()
        {
            var result = new StringBuilder();

            result.AppendLine(base.StackTrace);

            result.AppendLine();
            result.AppendLine("##################");
            result.AppendLine("Extra Trace Info:");
            result.AppendLine(logMessage);

            return result.ToString();
        }

        private readonly string logMessage;
    }
}
