/*
 * Search-override store that keeps nothing: added overrides are discarded, every descriptor gets
 * an empty sequence and overrides report as disabled.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.SchematicViewer.BusinessLayer.UserFeedback;

namespace MELMELIA.SchematicViewer.BusinessLayer
{
	class NullSearchOverrideSettings : ISearchOverrideSettings
	{
		#region ISearchOverrideSettings 

		public void AddSearchOverride(SearchOverride searchOverride)
        {
        }

		public IEnumerable<SearchOverride> GetOverrides(IDescriptor descriptor)
		{
			// Returns an empty sequence rather than null, so callers can enumerate it without
			// checks.
			return Enumerable.Empty<SearchOverride>();
		}

		public bool OverridesEnabled => false;

		#endregion ISearchOverrideSettings 
	}
}
