using System;

namespace Melnotro.LayerStackManager.Services
{
    /// <summary>
    /// Supports operations for entities in a stackup (layer stack) document.
    /// </summary>
    public interface IStackupDocumentEditor : IStackupEntityEditor
    {
        /// <summary>
        /// Loads document template.
        /// </summary>
        void LoadDocumentTemplate(Uri documentTemplateUri);

        /// <summary>
        /// Loads document template.
        /// </summary>
        void LoadDocumentTemplate(IStackupDocumentData documentTemplate);

        #region PropertiesRegion

        /// <summary>
        /// Gets or sets the stack editor.
        /// </summary>
        IStackupEditor StackupEditor { get; }

        /// <summary>
        /// Gets or sets the stack editor.
        /// </summary>
        ILayerStackEditor StackEditor { get; }

        /// <summary>
        /// Gets or sets the layer editor.
        /// </summary>
        ILayerEditor LayerEditor { get; }

        /// <summary>
        /// Gets or sets the via span editor.
        /// </summary>
        IViaSpanEditor ViaSpanEditor { get; }

        /// <summary>
        /// Gets or sets the drill span editor.
        /// </summary>
        IDrillSpanEditor DrillSpanEditor { get; }

        /// <summary>
        /// Gets or sets the impedance profile editor.
        /// </summary>
        IImpedanceProfileEditor ImpedanceProfileEditor { get; }

        /// <summary>
        /// Gets or sets the transmission line editor.
        /// </summary>
        ITransmissionLineEditor TransmissionLineEditor { get; }

        /// <summary>
        /// Gets or sets the board editor.
        /// </summary>
        IBoardEditor BoardEditor { get; }

        #endregion PropertiesRegion
    }
}
