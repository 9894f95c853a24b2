/*
 * Base for edit operations that each apply themselves to a given ModelEditHandler.
 */
using Melnotro.Sch.Core.Design;

namespace Melnotro.Sch.Core.Editor
{
    public abstract class Command
    {
        public abstract void Execute(ModelEditHandler editHandler);
    }
}
