using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.ProjectClasses;

namespace MELMELIA.XJEase;

public class ProjectErrorCapture
{
	private readonly MelmeliaProject m_xjd;
	private readonly ITracker m_tracker;
		
	/// <summary>
	/// Error messages encountered during project parsing and validation.
	/// </summary>
	public IEnumerable<Error> Errors
	{
		// Iterated lazily, so the tracker is queried again on every enumeration. The order is
		// preamble errors, then other errors, then code errors, then warnings promoted to errors.
		get
		{
			Project preamble = m_xjd.Preamble;
			bool hasErrors = false;

			// Report preamble errors before anything else
			foreach (var preambleError in m_tracker.Errors.Where(e => e.Category.IsPreambleError()))
			{
				hasErrors = true;
				yield return preambleError;
			}

			// Bail out now if the preamble needs to be fixed before we can continue
			if (preamble.ParseFailed && hasErrors)
			{
				yield break;
			}

			// Report all other non-preamble errors
			foreach (Error postamble in m_tracker.Errors.Where(e => !e.Category.IsPreambleError() && !e.Category.IsCodeError()))
			{
				yield return postamble;
			}

			// Report code errors last
			foreach (Error codeError in m_tracker.Errors.Where(e => e.Category.IsCodeError()))
			{
				yield return codeError;
			}

			// Report warnings that are to be displayed as errors
			foreach (Warning warning in AllWarnings.Where(IsDisplayedAsError))
			{
				// Warning ids are padded to three digits, so id 7 prints as "Warning 007".
				yield return new Error(warning.Location, $"Error: Warning {(int)warning.Id:d3}: {warning.BareMessage}");
			}
		}
	}

	/// <summary>
	/// Warning messages that are not suppressed, hidden, ignored or displayed as errors.
	/// </summary>
	public IEnumerable<Warning> Warnings => AllWarnings.Where(w => !DisplayWarningAsError(w));

	private IEnumerable<Warning> AllWarnings
	{
		get
		{
			var hiddenWarnings = new HashSet<string>(m_xjd.Warnings.HiddenWarnings);
			// Warnings are dropped when marked suppressed, when their unique identifier is in the
			// project's hidden list, or when IgnoreWarning rejects them.
			return m_tracker.Warnings.Where(w => !w.Suppress && !hiddenWarnings.Contains(w.GetUniqueIdentifier()) && !IgnoreWarning(w));
		}
	}

	/// <summary>
	/// By default no warning is promoted to an error and none is ignored.
	/// </summary>
	public Predicate<Warning> DisplayWarningAsError { get; init; } = static _ => false;

	public Predicate<Warning> IgnoreWarning { get; init; } = static _ => false;

	public IEnumerable<UncategorisedDevice> UncategorisedDevices => m_tracker.Devices;

	public bool HasJtagAccessibleUncategorisedDevices => m_tracker.HasJtagAccessibleUncategorisedDevices;

	public ProjectErrorCapture(MelmeliaProject xjd, ITracker tracker)
	{
		m_xjd = xjd;
		m_tracker = tracker;
	}
		
	/// <summary>
	/// Print the errors from the instance to the error output.
	/// </summary>
	/// <param name="displayWarnings">When <c>true</c>, display warnings if there are no errors.
	/// When <c>false</c>, never display warnings. </param>
	public void PrintErrors(bool displayWarnings = true)
	{
		bool printedError = false;
		foreach (Error error in Errors)
		{
			OutputSource.Error.WriteLine("");
			OutputSource.Error.WriteLine(error.FullMessage);
			printedError = true;
		}

		// Warnings are printed only when no error was printed at all.
		if (printedError || !displayWarnings)
		{
			return;
		}

		foreach (Warning warning in Warnings)
		{
			OutputSource.Error.EmitWarning(warning);
		}
	}

	private bool IsDisplayedAsError(Warning w)
	{
		return DisplayWarningAsError(w);
	}
}
