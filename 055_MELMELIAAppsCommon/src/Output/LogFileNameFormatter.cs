/*
 * Turns the configured log file name format into a usable file name by replacing each invalid file
 * name character with '_' and appending the extension.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MELMELIA.Common;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.Output
{
    public class LogFileNameFormatter : LoggingFormatter
    {
        private readonly string m_extension;

        public LogFileNameFormatter(string format, string extension)
            : base(format)
        {
            m_extension = extension;
        }

        public override string Format(string projDescr, string user, string serial, DateTime dateTime, bool passed)
        {
            if (string.IsNullOrWhiteSpace(m_formatString))
            {
                // SetFileName catches this exception and falls back to a default name.
                throw new FormatException("No format specified");
            }

            var filename = base.Format(projDescr, user, serial, dateTime, passed);
            var invalidChars = Path.GetInvalidFileNameChars();
            int foundInvalid = -1;
            // Each pass replaces the first remaining invalid character, so "run/1" becomes
            // "run_1". The loop ends when none are left.
            while ((foundInvalid = filename.IndexOfAny(invalidChars)) != -1)
            {
                filename = filename.Remove(foundInvalid, 1);
                filename = filename.Insert(foundInvalid, "_");
            }

            return CombineFileNameWithExtension(filename, m_extension);
        }
    }
}
