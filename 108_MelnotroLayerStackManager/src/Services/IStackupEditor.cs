using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Validation;

namespace Melnotro.LayerStackManager.Services
{
    /// <summary>
    /// Supports operations for a stackup (layer stack) document.
    /// </summary>
    public interface IStackupEditor : IStackupEntityEditor
    {
        #region MethodsRegion

        /// <summary>
        /// Determines whether the stackup data may be updated.
        /// </summary>
        bool CanUpdateStackup(IStackupData stackupData);
        
        /// <summary>
        /// Updates the stackup data and reports success.
        /// </summary>
        void UpdateStackup(IStackupData stackupData);

        #endregion MethodsRegion
    }
}
