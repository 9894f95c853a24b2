#region Using

using System;
using Melnotro.ExtensibleLibraries;
using Melnotro.LayerStackManager;

#endregion

namespace Melnotro.LayerStackManager.UI.ViewModels
{     
    /// <summary>
    /// A ViewModel that includes logic required instantiating via layers in an
    /// editable dropdown control.
    /// </summary>
    public class ViaSpanStartStopLayerViewModel
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ViaSpanStartStopLayerViewModel"></see>
        /// class.
        /// </summary>
        /// <param name="layer">An instance of <see cref="ILayer"/>.</param>
        public ViaSpanStartStopLayerViewModel(ILayer layer)
        {
            // Layer may be null; such an entry stands for choosing no layer.
            Layer = layer;
        }

        #endregion

        #region Properties

        public ILayer Layer { get; }

        /// <summary>
        /// Shows "None" for a null Layer, and also when the layer's own DisplayName is null.
        /// </summary>
        public String DisplayName => Layer?.DisplayName ?? "None";

        public Guid? Id => Layer?.Id;

        #endregion
    }
}
