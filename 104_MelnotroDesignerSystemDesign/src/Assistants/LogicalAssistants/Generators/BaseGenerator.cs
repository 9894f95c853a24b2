/*
 * Root of the value generators: a subclass fills in one object, and the batch method applies that
 * to each object in sequence.
 */
using System.Collections.Generic;

namespace Melnotro.Designer.SystemDesign.Assistants.LogicalAssistants.Generators
{
    internal abstract class BaseGenerator<TObject>
    {
        internal abstract void GenerateAndSetValue(TObject obj);

        internal void GenerateAndSetValues(IEnumerable<TObject> objects)
        {
            foreach (TObject obj in objects)
            {
                GenerateAndSetValue(obj);
            }
        }
    }
}
