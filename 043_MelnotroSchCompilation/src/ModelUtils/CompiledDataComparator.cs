/*
 * Compares two compilations by running the objects, pins and parts comparators in that order over
 * one shared ComparisonResult and CompareVisitor, then clears Equal if any of them reports a
 * difference.
 */
using Melnotro.Sch.Compilation.Model;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Core.Interfaces;

namespace Melnotro.Sch.Compilation.ModelUtils
{
    public static class CompiledDataComparator
    {
        public static ComparisonResult Compare(
            CompiledData compiledData1,
            CompiledData compiledData2,
            ISchematicsCollection schematics1,
            ISchematicsCollection schematics2)
        {
            // With no earlier compilation there is nothing to diff: the new data only gets its ids
            // initialised, and a fresh result reporting equality with empty lists is returned;
            // compiledData2 must not be null here.
            if (compiledData1 == null)
            {
                compiledData2.InitIds();
                return new ComparisonResult();
            }

            ComparisonResult comparisonResult = new ComparisonResult();
            CompareVisitor compareVisitor = new CompareVisitor(null);

            bool objectsOccurrencesEqual = ObjectsComparator.Compare(
                compiledData1.GetObjectsOccurrencesCollector(),
                compiledData2.GetObjectsOccurrencesCollector(),
                schematics1,
                schematics2,
                comparisonResult,
                compareVisitor);

            bool pinOccurrencesEqual = PinsComparator.Compare(
                compiledData1.GetPinIdToOccurrences(),
                compiledData2.GetPinIdToOccurrences(),
                schematics1,
                schematics2,
                comparisonResult,
                compareVisitor);

            // Reading GetPartIdToOccurrences builds each side's lazy part-id map if it has not
            // been built yet, fixing it to the parts present at this point.
            bool partOccurrencesEqual = PartsComparator.Compare(
                compiledData1.GetPartIdToOccurrences(),
                compiledData2.GetPartIdToOccurrences(),
                schematics1,
                schematics2,
                comparisonResult,
                compareVisitor);

            // All three comparisons always run, and none of them short-circuits the others.
            if (!objectsOccurrencesEqual || !pinOccurrencesEqual || !partOccurrencesEqual)
            {
                comparisonResult.Equal = false;
            }

            return comparisonResult;
        }
    }
}
