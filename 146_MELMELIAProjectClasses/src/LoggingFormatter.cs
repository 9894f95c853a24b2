using System;
using System.Collections.Generic;
using System.IO;
using MELMELIA.Runner.Connections;
using MELMELIA.Common;

namespace MELMELIA.ProjectClasses
{
	#region	Logging

	/// <summary>
	/// Holds the state and logic required to format a string
	/// based on a user configuration string
	/// </summary>
	public abstract class LoggingFormatter
	{
		protected readonly string	m_formatString;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="format">Format string (not null)</param>
		protected LoggingFormatter(string format)
		{
			m_formatString = Guard.AgainstNull(format, "format");
		}

		/// <summary>
		/// Generate standard log line given a format string,
		/// according to the format specifier in the access configuration.
		/// </summary>
		/// <param name="projDescr">Project description</param>
		/// <param name="user">User name</param>
		/// <param name="serial">Serial number</param>
		/// <param name="dateTime">Date/Time to use in building formatted date-time strings</param>
		/// <param name="passed">True if the project passed</param>
		/// <returns></returns>
		public virtual string Format(string projDescr, string user, string serial, DateTime dateTime, bool passed)
		{
			string fmt = m_formatString ?? String.Empty;
			if (fmt.Length == 0)
				return "";

			// Field names are matched ignoring case, and null inputs become empty strings so a
			// field never expands to null.
			Dictionary<string, string> runnerFields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
			{
				{ FormatFieldType.Project.GetFieldName(), projDescr ?? String.Empty },
				{ FormatFieldType.User.GetFieldName(), user ?? String.Empty },
				{ FormatFieldType.Serial.GetFieldName(), serial ?? String.Empty },
				{ FormatFieldType.PassFail.GetFieldName(), passed ? "Pass" : "Fail" }
			};

			// Field names not in the table give null back to the formatter; the value argument is
			// not used.
			XJInteger.CustomFormatFieldProvider fieldProvider =
				(fmt_,              // Field name to look up
				val_                // Actual value (ignored)
				) => {
					runnerFields.TryGetValue(fmt_, out string value);
					return value;
				};

			try
			{
				// The date and time is the value being formatted, so date specifiers in the
				// pattern are taken from it.
				XJInteger.IntValue specVal = new XJInteger.IntValue(dateTime);
				return specVal.Format(fmt, fieldProvider);
			}
			catch (FormatException err)
			{
				// Rethrown with a "Syntax error:" prefix; the original exception is not kept as
				// the inner exception.
				throw new FormatException(String.Format("Syntax error: {0}", err.Message));
			}
		}


		/// <summary>
		/// Given a filename and a new extension, combine them properly - inserting a dot
		/// where it makes sense
		/// </summary>
		/// <param name="fileName">Filename</param>
		/// <param name="ext">File extension, with or without the leading dot</param>
		/// <returns></returns>
		public static string CombineFileNameWithExtension(string fileName, string ext)
		{
			// An empty extension leaves the name unchanged. Otherwise any leading dots are
			// replaced by exactly one, so "log" plus "..txt" gives "log.txt".
			if (ext.Length > 0)
			{
				ext = ext.TrimStart('.');
				ext = ext.Insert(0, ".");
			}
			return fileName + ext;
		}

		/// <summary>
		/// Split full file name into directory + filename + extension parts
		/// </summary>
		/// <param name="path">File path</param>
		/// <param name="name">Path + name without extension (empty if splitting not possible)</param>
		/// <param name="ext">Extension or empty if not possible to split</param>
		public static void SplitPathToNameAndExtension(string path, out string name, out string ext)
		{
			path = path ?? String.Empty;
			if (path.Length == 0)
			{
				name = String.Empty;
				ext = String.Empty;
				return;
			}

			// Trailing dots are dropped first, so "run.log." splits into "run" and "log" and never
			// gives an empty extension after a dot.
			path = path.TrimEnd('.');

			// Only the last dot counts: "a.b.c" gives name "a.b" and extension "c". A dot inside a
			// directory name is also taken as the split point.
			int dotPos = path.LastIndexOf('.');
			if (dotPos < 0)
			{
				name = path;
				ext = String.Empty;
			}
			else
			{
				name = path.Substring(0, dotPos);
				ext = path.Substring(dotPos + 1);
			}
		}
	}

	#endregion //Logging

}
