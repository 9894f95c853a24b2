/*
 * Loads schematic components from a library by forwarding to the schematic helper, either with
 * explicit arguments or from a parameter string that must name both the library reference and the
 * library.
 */
using System;
using DXP;
using RT_Library;
using Rt_Schematic;

namespace Melnotro.Designer.SystemDesign.External.IntegratedLibrary
{
	internal static class IntegratedLibraryHelper
	{
		internal static ISch_Component LoadComponent(string libReference, string libName)
		{
			return Melnotro.Designer.SystemDesign.External.Sch.SchHelper.LoadComponentFromLibrary(libReference, libName);
		}

		internal static ISch_Component LoadComponent(TLibIdentifierKind libIdentifierKind, string libIdentifier, string designItemId)
		{
			return Melnotro.Designer.SystemDesign.External.Sch.SchHelper.LoadComponentFromLibrary(libIdentifierKind, libIdentifier, designItemId);
		}

		internal static ISch_Component LoadComponent(string parameters)
		{
			// The string is parsed into named parameters; if LibReference or Library is missing or
			// empty, null is returned and the schematic server is never reached.
			var parameterList = new ParameterList(parameters);

			var libReference = parameterList.FindParameter("LibReference")?.Value;
			if (String.IsNullOrEmpty(libReference))
			{
				return null;
			}

			var libName = parameterList.FindParameter("Library")?.Value;
			if (string.IsNullOrEmpty(libName))
			{
				return null;
			}

			return LoadComponent(libReference, libName);
		}
	}
}
