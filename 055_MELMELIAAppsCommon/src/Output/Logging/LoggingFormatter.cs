/*
 * Turns a format string into text by filling in named fields and date/time parts for one completed
 * run. The constructor stores the format string, and a null format throws. Format maps each field
 * name to its value, ignoring case. It then hands the map to IntValue's formatter, which looks
 * fields up by name. The IXJLink overload works out the link serial and name, then calls the main
 * Format.
 */
using iu3v = System.UInt32;
using MELMELIA.AppsCommon.BusinessLayer;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.Hwif;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Variants;
using System;
using System.Collections.Generic;

namespace MELMELIA.AppsCommon.Output.Logging
{
	public abstract class LoggingFormatter
	{
		protected readonly string m_formatString;

		protected LoggingFormatter(string format)
		{
			m_formatString =  format
				?? throw new ArgumentNullException(nameof(format));
		}

		public virtual string Format(string projDescr, string user, string boardSerial, iu3v linkSerial,
			string linkName, DateTime dateTime, CompletedItemStatus status, string variantName)
		{
			string formatStr = m_formatString ?? string.Empty;
			// An empty format returns an empty string before any field values are built.
			if (formatStr.Length == 0) {
				return string.Empty;
			}
			var runnerFields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) {
				{ FormatFieldType.ProjectName.GetFieldName(), projDescr ?? string.Empty },
				{ FormatFieldType.User.GetFieldName(), user ?? string.Empty },
				{ FormatFieldType.BoardSerial.GetFieldName(), boardSerial ?? string.Empty },
				{ FormatFieldType.PassFail.GetFieldName(), GetPassFailValue(status) },
				{ FormatFieldType.LinkSerial.GetFieldName(), linkSerial.ToString() },
				{ FormatFieldType.LinkName.GetFieldName(), string.IsNullOrWhiteSpace(linkName) ? linkSerial.ToString() : linkName},
				{ FormatFieldType.Variant.GetFieldName(), string.IsNullOrEmpty(variantName) ? Variant.RootVariantName : variantName},
			};

			try {
				var dt = new IntValue(dateTime);
				return dt.Format(formatStr, new CustomFormatFieldProvider((fmt, i) => {
					// An unknown field name leaves retVal null, and that null is returned to the
					// formatter.
					runnerFields.TryGetValue(fmt, out string retVal);
					return retVal;
				}));
			} catch (FormatException e) {
				// Only the message is kept, with "Syntax error: " added in front.
				throw new FormatException("Syntax error: " + e.Message);
			}
		}

		public string Format(string projDescr, string user, string boardSerial, IXJLink link,
			DateTime dateTime, CompletedItemStatus status, string variantName)
		{
			// A null link, or a null serial number, gives serial 0.
			iu3v linkSerial = (iu3v)(link?.SerialNumber ?? 0);
			string linkName = string.IsNullOrWhiteSpace(link?.Name) ? linkSerial.ToString() : link?.Name;
			return Format(projDescr, user, boardSerial, linkSerial, linkName, dateTime, status, variantName);
		}

		static string GetPassFailValue(CompletedItemStatus status)
		{
			switch (status) {
				case CompletedItemStatus.Mixed:
				case CompletedItemStatus.Failed:
					return "Fail";
				case CompletedItemStatus.Passed:
				case CompletedItemStatus.Skipped:
					return "Pass";
				case CompletedItemStatus.Stopped:
					return "Stopped";
				default:
					throw new ArgumentException($"Unexpected pass/fail status: {status}");
			}
		}
	}
}
