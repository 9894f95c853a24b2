using Melnotro.Infrastructure.Collections;
using System;
using System.Linq;

namespace Melnotro.LayerStackManager
{
    /// <summary>
    /// Represents a section (SPS) root layer from the context of a parent section
    /// </summary>
    public interface IBranchSectionStack : IBranchSectionStackData
    {
        #region Position
            
        /// <summary>
        /// Location of the root layer in a section, combines section ID with a layer ID
        /// </summary>
        /// <remarks>Layer ID is stored as a GUID for future flexibility (board layer guids)</remarks>
        BranchSectionStackId BranchSectionStackId { get; }

        /// <summary>
        /// Section stack ID connected to this root layer as a root
        /// </summary>
        Guid? LayerStackId { get; }
        #endregion
    }
}
