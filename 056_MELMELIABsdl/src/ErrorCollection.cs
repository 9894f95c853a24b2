/*
 * Collects the errors, warnings and missing cell-type names for one component, and can prefix
 * messages with that component's descriptor. Options controls both that prefix and whether a spec
 * reference is appended. It is read as each item is added, so it should be set before adding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Errors;

namespace MELMELIA.Bsdl
{
	internal class ErrorCollection
	{
		public ErrorCollection(bool strict, NetClasses.NCComponent component)
		{
			Strict = strict;
			m_comp = component;
		}

		public bool Strict { get; }

		public BsdlErrorOptions Options { get; set; }
		public FileLocation DefaultLocation { get; set; }

		public IReadOnlyCollection<Error> Errors => m_errors;
		public IReadOnlyCollection<Warning> Warnings => m_warnings;
		public IReadOnlyCollection<string> MissingCellTypes => m_missingCellTypes;

		/// <summary>
		/// For an Error that is already built, the prefix goes in front of its raw message. The
		/// string overloads add the prefix through ConstructMessage and add to m_errors directly,
		/// so it is not applied twice.
		/// </summary>
		public void AddError(Error error)
		{
			var prefix = GetPrefix();
			if (prefix != null) {
				error = error.Modify(message: m => prefix.Concat(error.RawMessage));
			}
			m_errors.Add(error);
		}

		public void AddError(string message, string specRef = null)
		{
			AddError(DefaultLocation, message, specRef: specRef);
		}

		/// <summary>
		/// The file name always comes from DefaultLocation; only the line number comes from the
		/// argument, cast to uint.
		/// </summary>
		public void AddError(int lineNo, string message, string specRef = null)
		{
			AddError(new FileLocation(DefaultLocation.FileName, (uint)lineNo), message, specRef);
		}

		public void AddError(FileLocation loc, string message, string specRef = null)
		{
			var msg = ConstructMessage(message, specRef);
			var err = new Error(ErrorCategory.BsdlGeneral, loc, msg);
			m_errors.Add(err);
		}

		/// <summary>
		/// Every warning, including those built by the string overloads, gets the component as its
		/// main suppressor; if m_comp does not implement IWarningSuppressor, the cast throws.
		/// </summary>
		public void AddWarning(Warning warning)
		{
			warning.SetMainWarningSuppressor((IWarningSuppressor)m_comp);
			m_warnings.Add(warning);
		}

		public void AddWarning(string message, string specRef = null)
		{
			AddWarning(DefaultLocation, message, specRef);
		}

		public void AddWarning(int lineNo, string message, string specRef = null)
		{
			AddWarning(new FileLocation(DefaultLocation.FileName, (uint)lineNo), message, specRef);
		}

		public void AddWarning(FileLocation loc, string message, string specRef = null)
		{
			var msg = ConstructMessage(message, specRef);
			AddWarning(new Warning(WarningId.BsdlGeneral, loc, msg));
		}

		public void AddMissingCellType(string cellType)
		{
			m_missingCellTypes.Add(cellType);
		}

		/// <summary>
		/// Example: with ComponentRef and SpecRef set, message "bad" with specRef "X" becomes
		/// "&lt;descriptor&gt;: bad (X)"; with neither flag set, it stays "bad".
		/// </summary>
		private FormattableString ConstructMessage(string message, string specRef)
		{
			IEnumerable<FormattableString> parts()
			{
				var prefix = GetPrefix();
				if (prefix != null) {
					yield return prefix;
				}
				yield return FormattableMessage.FromString(message);
				if (specRef != null && (Options & BsdlErrorOptions.SpecRef) != 0) {
					yield return $" ({specRef})";
				}
			}
			return FormattableMessage.Construct(parts());
		}

		private FormattableString GetPrefix()
		{
			if ((Options & BsdlErrorOptions.ComponentRef) == 0) {
				return null;
			}
			bool boardName = (Options & BsdlErrorOptions.BoardName) != 0;
			return $"{m_comp.ToDescriptor().ToString(boardName)}: ";
		}

		private readonly UniqueOrderedList<Error> m_errors = new UniqueOrderedList<Error>();
		private readonly UniqueOrderedList<Warning> m_warnings = new UniqueOrderedList<Warning>();
		private readonly UniqueOrderedList<string> m_missingCellTypes = new UniqueOrderedList<string>();
		private readonly NetClasses.NCComponent m_comp;
	}
}
