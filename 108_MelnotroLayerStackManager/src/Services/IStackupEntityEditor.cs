using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Validation;

namespace Melnotro.LayerStackManager.Services
{
    /// <summary>
    /// Supports operations for an entity in stackup (layer stack) document.
    /// </summary>
    public interface IStackupEntityEditor
    {
        #region PropertiesRegion

        /// <summary>
        /// Gets the document with which this entity editor is associated, or <c>null</c> if there is no association.
        /// </summary>
        IStackupDocument Document { get; }

        /// <summary>
        /// Gets the editing mode.
        /// </summary>
        /// <value>The editing mode.</value>
        EditingMode EditingMode { get; }

        #endregion

        #region MethodsRegion
        /// <summary>
        /// Sets the editing mode.
        /// </summary>
        /// <param name="editingMode">The editing mode.</param>
        void SetEditingMode(EditingMode editingMode);

        #endregion
    }
}
