/*
 * Lists the built-in component filter kinds. Each tagged kind has an output label and a default
 * regular expression anchored at the start of a component name, while None and UserDefined carry
 * neither.
 */
using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.AppsCommon.Categories
{
	public enum BuiltInFilterType
	{
		None,

		[OutputFormat("Resistors"), DefaultRegex("^R[0-9]+")]
		Resistor,

		[OutputFormat("Capacitors"), DefaultRegex("^C[0-9]+")]
		Capacitor,
			
		/// <summary>
		/// Matches names that start with FB or E followed by digits, such as FB3 or E12.
		/// </summary>
		[OutputFormat("Ferrite Beads"), DefaultRegex("^(?:FB|E)[0-9]+")]
		Ferrite,
		
		[OutputFormat("Fuses"), DefaultRegex("^F[0-9]+")]
		Fuse,

		[OutputFormat("Inductors"), DefaultRegex("^L[0-9]+")]
		Inductor,

		[OutputFormat("Diodes"), DefaultRegex("^D[0-9]+")]
		Diode,

		[OutputFormat("Resistor Packs"), DefaultRegex("^R[NP][0-9]+")]
		ResistorPacks,

		/// <summary>
		/// The pattern matches any name with at least one character.
		/// </summary>
		[OutputFormat("Unfitted Devices"), DefaultRegex("^.+")]
		Unfitted,

		UserDefined
	}
}
