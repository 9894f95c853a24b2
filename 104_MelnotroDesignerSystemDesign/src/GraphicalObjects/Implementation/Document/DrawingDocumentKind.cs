namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document
{
    /// <summary>
    /// Describes the kind of drawing document.
    /// </summary>
    public enum DrawingDocumentKind
    {
        /// <summary>
        /// The document is a regular document that can be opened by the user.
        /// </summary>
        RegularDocument,

        /// <summary>
        /// The document is not a regular document, but a sheet template.
        /// </summary>
        SheetTemplate,

        /// <summary>
        /// The document is not a regular document, but a document template.
        /// </summary>
        DocumentTemplate,

        /// <summary>
        /// The document is not a regular document, but contains defaults settings.
        /// </summary>
        Defaults,
    }
}
