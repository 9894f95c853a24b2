using System;
using System.IO;

using MELMELIA.AppsCommon.BusinessLayer;
using MELMELIA.ProjectClasses;

#nullable enable

namespace MELMELIA.AppsCommon.Output.Logging
{
    /// <summary>
    /// Takes a log filename format, as entered in the
    /// project's properties, and substitutes in the given values.
    /// </summary>
    public class LogFileNameFormatter : LoggingFormatter
    {
        private readonly string m_extension;

        public LogFileNameFormatter(string format, string extension) : base(format)
        {
            m_extension = extension;
        }

        public override string Format(string projDescr, string user, string boardSerial,
            uint linkSerial, string linkName, DateTime dateTime, CompletedItemStatus status, string variantName)
        {
            // Add a catch here - this is used in a UI "Preview" for the log file name.
            if (string.IsNullOrWhiteSpace(m_formatString))
                throw new FormatException("No format specified");

            var filename = base.Format(projDescr, user, boardSerial, linkSerial, linkName, dateTime, status, variantName);

            // Do not allow any invalid filename characters in this.  A user might
            // use a board-serial with a slash in it or something, so must sanitise path
            char[] invalidChars = Path.GetInvalidFileNameChars();
            int pos;
            // Every character that is not allowed in a file name becomes an underscore. For
            // example, "SN/12" becomes "SN_12".
            while ((pos = filename.IndexOfAny(invalidChars)) != -1)
            {
                filename = filename.Remove(pos, 1).Insert(pos, "_");
            }

            return LogFiles.CombineFileNameWithExtension(filename, m_extension);
        }
    }
}
