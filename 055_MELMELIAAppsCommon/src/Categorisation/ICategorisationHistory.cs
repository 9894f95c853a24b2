/*
 * Declares an enumerable history of identifiers with a settable maximum count, plus adding an
 * entry and filling the history from settings.
 */
using System.Collections;
using System.Collections.Generic;
using MELMELIA.AppsCommon.Settings;

namespace MELMELIA.AppsCommon.Categorisation
{
	public interface ICategorisationHistory : IEnumerable<IIdentifier>
	{
		int MaxCount { get; set; }
		void Add(IIdentifier item);
		void PopulateFromSettings();
	}
}
