/*
 * Supplies the sequence of BOM repository components to be listed.
 */
using System.Collections.Generic;

namespace Melnotro.BOM.Repository
{
    internal interface IBomRepositoryComponentProvider
    {
        IEnumerable<IBomRepositoryComponent> GetComponents();
    }
}
