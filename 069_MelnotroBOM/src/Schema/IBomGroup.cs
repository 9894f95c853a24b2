using System.Collections.Generic;

namespace Melnotro.BOM.Schema
{
    /// <summary>
    /// An interface describing a group of components with aggregated parameters.
    /// </summary>
    public interface IBomGroup : IBomComponent
    {
        /// <summary>
        /// A hierarchy of components of this group.
        /// </summary>
        IList<IBomComponent> Components { get; }
    }
}
