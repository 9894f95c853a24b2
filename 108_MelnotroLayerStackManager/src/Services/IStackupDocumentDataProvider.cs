using System;
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Interactivity;
using Melnotro.Infrastructure.Validation;

namespace Melnotro.LayerStackManager.Services
{
    /// <summary>
    /// Defines a stackup (layer stack) document data provider.
    /// </summary>
    public interface IStackupDocumentDataProvider
    {
        #region PropertiesRegion

        /// <summary>
        /// Gets or sets the interactive process factory.
        /// </summary>
        IInteractiveProcessFactory InteractiveProcessFactory { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is data outdated.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is data outdated; otherwise, <c>false</c>.
        /// </value>
        bool IsDataOutdated { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is read only document.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is read only; otherwise, <c>false</c>.
        /// </value>
        bool IsReadOnly { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is new document.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is new document; otherwise, <c>false</c>.
        /// </value>
        bool CreateNewDocument { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is PCB library; otherwise, <c>false</c>.
        /// </summary>
        bool IsPcbLibrary { get; }

        /// <summary>
        /// Gets the document file name.
        /// </summary>
        /// <value>The document file name.</value>
        string DocumentFileName { get; }

        /// <summary>
        /// Gets the name of the document.
        /// </summary>
        /// <value>The name of the document.</value>
        string DocumentName { get; }

        /// <summary>
        /// Gets the unit system designator.
        /// </summary>
        /// <value>The unit system designator.</value>
        string UnitSystemDesignator { get; }

        /// <summary>
        /// Gets the document data.
        /// </summary>
        /// <value>The document data.</value>
        IStackupDocumentData DocumentData { get; }

        #endregion PropertiesRegion

        #region FunctionsRegion

        /// <summary>
        /// Save the document.
        /// </summary>
        /// <param name="documentData">The document.</param>
        void Save(IStackupDocumentData documentData);

        /// <summary>
        /// Gets a value indicating whether the data changed in an associated file externally.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the data change in an associated file externally through this instance is changed; otherwise, <c>false</c>.
        /// </value>
        bool DocumentDataChangedExternally { get; }

        /// <summary>
        /// Sets the unit and unit precision of the specified document.
        /// </summary>
        /// <param name="document">The document.</param>
        void SetPrecisions(IStackupDocument document);

        #endregion FunctionsRegion

        #region EventsRegion

        /// <summary>
        /// Fires when document filename has changed.
        /// </summary>
        event EventHandler DocumentFileNameChangedEvent;

        /// <summary>
        /// Fires when document name has changed.
        /// </summary>
        event EventHandler DocumentNameChangedEvent;

        /// <summary>
        /// Fires when document data changed in an associated file externally.
        /// </summary>
        event EventHandler DocumentDataChangedExternallyEvent;

        /// <summary>
        /// Determines whether the specified entity id is stack assigned.
        /// </summary>
        /// <param name="value">The entity id.</param>
        /// <returns>True if the specified entity id is a stack assignment; otherwise, false.</returns>
        bool IsStackAssigned(Guid value);

        #endregion EventsRegion
    }
}
