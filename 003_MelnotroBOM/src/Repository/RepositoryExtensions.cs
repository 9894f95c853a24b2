using System.Collections.Generic;

namespace Melnotro.BOM.Repository
{
    public static class RepositoryExtensions
    {
        /// <summary>
        /// The components placed on the repository's (board) document, as fitted in the current variant.
        /// </summary>
        public static IEnumerable<IBomRepositoryComponent> ComponentsForPhysicalDocument(this IBomRepository repository)
        {
            return repository.Components.CurrentVariant();
        }
    }
}
