using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using System.Linq;

namespace Melnotro.Designer.SystemDesign.Assistants.GraphicalAssistants.Invalidators
{
    /// <summary>
    /// Class used to act after connection-related messages. Derived from <see cref="DrawingItemInvalidator"/>.
    /// </summary>
    [GraphicalInvalidator(typeof(ConnectionDocumentItem))]
    public class ConnectionInvalidator : DrawingItemInvalidator
    {
    }
}
