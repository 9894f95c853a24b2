/*
 * Runs checks of the chosen CheckType kinds over compiled data. It returns either every violation
 * as a list or a relevance-ordered sequence capped at limit.
 */
using System.Collections.Generic;
using Melnotro.Sch.Interfaces.Compilation;
using Melnotro.Sch.Interfaces.Verification;

namespace Melnotro.Sch.Core.Verification
{
    public enum CheckType { eSchematic, eSchematicLong, eProject }

    public interface ICheckEngine
    {
        List<ISchViolation> Run(ICompiledData compiledData, IReadOnlyList<CheckType> checkTypes);
        IEnumerable<ISchViolation> RunLimitAndOrderByRelevance(ICompiledData compiledData, IReadOnlyList<CheckType> checkTypes, int limit);
    }
}
