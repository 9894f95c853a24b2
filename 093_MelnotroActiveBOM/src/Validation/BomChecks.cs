using System.Collections.Generic;
using System.Linq;
using Melnotro.ActiveBOM.Solutions;
using Melnotro.BOM;
using Melnotro.BOM.Catalog;
using Melnotro.BOM.Validation;

namespace Melnotro.ActiveBOM.Validation
{
    /// <summary>
    /// The checks the Active BOM runs on its lines.
    /// </summary>
    public static class BomChecks
    {
        /// <summary>A group of checks, as the check settings show them.</summary>
        public sealed class Group
        {
            private Group(string displayName)
            {
                DisplayName = displayName;
            }

            public static Group ItemRelated { get; } = new Group("Item related checks");

            public static Group SupplyChainRelated { get; } = new Group("Supply chain related checks");

            public string DisplayName { get; }

            public override string ToString() => DisplayName;
        }

        public static DuplicateLineNumberCheck DuplicateLineNumber { get; } = new DuplicateLineNumberCheck("DuplicateLineNumber");

        public static DuplicateParameterValueCheck DuplicateDesignator { get; } =
            new DuplicateParameterValueCheck("Designator", UniquenessSeverity.ForComponent, IssueLevel.Error);

        public static ComponentCheck RevisionOutOfDate { get; } =
            new ComponentCheck("RevisionOutOfDate", Group.ItemRelated, c => c.IsRevisionUpToDate() == false, "Item revision is out of date", IssueLevel.Warning);

        public static ComponentCheck RevisionNotApplicable { get; } =
            new ComponentCheck("RevisionNotApplicable", Group.ItemRelated, c => c.IsRevisionApplicable() == false, "Item revision state is not applicable", IssueLevel.Warning);

        public static ComponentCheck RevisionDeleted { get; } =
            new ComponentCheck("RevisionDeleted", Group.ItemRelated, c => c.IsDeleted() == true, "Item revision is deleted", IssueLevel.Error);

        public static ExceptionErrorCheck SupplierDataErrors { get; } =
            ExceptionErrorCheck.ForUpdateErrors<SupplyChainException>("SupplierDataError", Group.SupplyChainRelated, "Supplier data could not be updated", IssueLevel.Warning);

        public static SolutionCheck NoSolution { get; } =
            new SolutionCheck("NoSolution", Group.SupplyChainRelated, solutions => !solutions.Any(s => s.PartChoices.Any()), "No solution with supplier data", IssueLevel.Warning);

        public static SolutionCheck NotActiveLifecycle { get; } =
            new SolutionCheck("NotActiveLifecycle", Group.SupplyChainRelated,
                solutions => solutions.Any() && solutions.BestLifecycleStatus(out _).IsIn(BomLifecycleStatusId.NRND, BomLifecycleStatusId.EOL, BomLifecycleStatusId.Obsolete),
                "Part lifecycle is not active", IssueLevel.Warning);

        public static CustomCheck BomIsNotReady { get; } = new CustomCheck("BomIsNotReady", Group.ItemRelated, "BOM is not ready", IssueLevel.Warning);

        public static IEnumerable<BomCheck> All
        {
            get
            {
                yield return DuplicateLineNumber;
                yield return DuplicateDesignator;
                yield return RevisionOutOfDate;
                yield return RevisionNotApplicable;
                yield return RevisionDeleted;
                yield return SupplierDataErrors;
                yield return NoSolution;
                yield return NotActiveLifecycle;
                yield return BomIsNotReady;
            }
        }

        /// <summary>The parameters some check looks at.</summary>
        public static ISet<string> ByParameter =>
            new HashSet<string>(All.OfType<IParameterDependedCheck>().Select(check => check.ParameterName).Where(name => name != null), System.StringComparer.OrdinalIgnoreCase);
    }
}
