using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;

namespace Melnotro.Designer.SystemDesign.Assistants.GraphicalAssistants.Invalidators
{
    /// <summary>
    /// Class used to act after module-related messages. Derived from <see cref="DrawingItemInvalidator"/>.
    /// </summary>
    [GraphicalInvalidator(typeof(ModuleEntryDocumentItem))]
    public class ModuleEntryInvalidator : DrawingItemInvalidator
    {
    }
}
