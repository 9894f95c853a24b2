/*
 * Runs WireOptimizer on the new version of each connection that the handler reports as not
 * deleted. The handler is given at construction and queried afresh on every Execute call.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;

namespace Melnotro.Sch.Core.Editor
{
    public class ScrapCompiler
    {
        private readonly ModelEditHandler changeHandler;

        public ScrapCompiler(ModelEditHandler changeHandler)
        {
            this.changeHandler = changeHandler;
        }

        public void Execute()
        {
            foreach (var changes in changeHandler.GetChanges<Connection>(chg => !chg.IsDeleted))
            {
                new WireOptimizer(changes.NewObject).Optimize();
            }
        }
    }
}
