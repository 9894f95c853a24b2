using MELMELIA.SchematicViewer.BusinessLayer;

namespace MELMELIA.SchematicViewer.PresentationLayer
{
    /// <summary>
    /// Used when designer requires a concrete instance of the abstract type.
    /// </summary>
    internal class ConcreteViewBase : ViewBase
    {
        /// <summary>
        /// The null key processor lets the designer build this view without a resolved command key
        /// handler; it reports every key as unhandled.
        /// </summary>
        public ConcreteViewBase() : base(new NullSchematicCommandKeyProcessor())
        {
        }
    }
}
