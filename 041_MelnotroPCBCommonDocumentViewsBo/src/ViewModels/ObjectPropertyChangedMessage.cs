/*
 * Immutable message carrying the name of a changed property, so receivers can re-raise that same
 * property.
 */
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels
{
    internal class ObjectPropertyChangedMessage
    {
        public string PropertyName { get; }

        public ObjectPropertyChangedMessage(string propertyName)
        {
            PropertyName = propertyName;
        }
    }
}
