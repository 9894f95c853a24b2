using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using System.Linq;

namespace Melnotro.Designer.SystemDesign.Assistants.GraphicalAssistants.Invalidators
{
    /// <summary>
    /// Class used to act after connection points-related messages. Derived from <see cref="DrawingItemInvalidator"/>.
    /// </summary>
    [GraphicalInvalidator(typeof(ConnectionPointDocumentItem))]
    public class ConnectionPointInvalidator : DrawingItemInvalidator
    {
    }
}
