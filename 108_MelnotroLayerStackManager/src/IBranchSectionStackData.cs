using Melnotro.Data.Dimensional;
using System;

namespace Melnotro.LayerStackManager
{
    /// <summary>
    /// Read-only data for a root layer in a section. Either LayerId is set, or LayerId is null and
    /// LayerStackId names the connected sub-stack.
    /// </summary>
    public interface IBranchSectionStackData
    {
        // Persisted and hence stable synthetic ID of the instance
        Guid Id { get; }

        #region Position and type
        /// <summary>
        /// Parent layer guid - specifies parent ID 
        /// </summary>
        LayerId? ParentLayerId { get; }

        
        /// <summary>
        /// Type of the layer, or null for a reference to the sub-stackup (SSL)
        /// </summary>
        LayerId? LayerId { get; }

        /// <summary>
        /// If Layer Id is null, then this field contains the layer stack id for the line connected to the STL
        /// </summary>
        Guid? LayerStackId { get; }
        #endregion

        #region Descriptive data
        /// <summary>
        /// Description string that can be entered by the user
        /// </summary>
        string Description { get; }
        #endregion

        /// <summary>
        /// Material usage for this root layer.
        /// </summary>
        MaterialUsage MaterialUsage { get; }

        #region SSL metadata missing for the Layer Schema V1

        #region Sub-stackups properties
        /// <summary>
        /// Identifies the source of the layer stack imported as a sub-stackup
        /// </summary>
        SubStackSource Source { get; }
        /// <summary>
        /// Determines if the left side intrusions are linked (symmetric)
        /// </summary>
        bool IsLeftIntrusionsLinked { get; }

        /// <summary>
        /// The value of the intrusion along the left side at the bottom
        /// </summary>
        LengthValue IntrusionLeftBottom { get; }

        /// <summary>
        /// The value of the intrusion along the left side at the top
        /// </summary>
        LengthValue IntrusionLeftTop { get; }

        /// <summary>
        /// Determines if the right side intrusions are linked (symmetric)
        /// </summary>
        bool IsRightIntrusionsLinked { get; }

        /// <summary>
        /// The value of the intrusion along the right side at the bottom
        /// </summary>
        LengthValue IntrusionRightBottom { get; }

        /// <summary>
        /// The value of the intrusion along the right side at the top
        /// </summary>
        LengthValue IntrusionRightTop { get; }
        #endregion

        #endregion
    }
}
