/*
 * Declares how defined output string overrides are applied and how the items that can be
 * overridden are listed.
 */
using System.Collections.Generic;

namespace MELMELIA.AppsCommon.BusinessLayer.Localisation
{
    public interface IStringOverrideUpdater
    {
        void Update(IEnumerable<DefinedOutputString> overrides);

        IEnumerable<DefinedOutputStringItem> GetItems();
    }
}
