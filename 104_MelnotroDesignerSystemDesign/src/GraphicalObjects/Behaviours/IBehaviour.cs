namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours
{
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;

    /// <summary>
    /// Represents behaviour over primitives.
    /// Behaviour can be attached to some document item or to itself.
    /// </summary>
    public interface IBehaviour 
    {
        /// <summary>
        /// Gives the behaviour the document item it belongs to; a behaviour attached to itself has
        /// no separate item to receive.
        /// </summary>
        void InitializeContainer(DrawingDocumentItem container);
    }
}
