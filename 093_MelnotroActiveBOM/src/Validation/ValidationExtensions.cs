/*
 * Provides extension helpers that read validation facts from components and priority solutions.
 * These cover revision state from vault supply info, stock, lifecycle status, rank and price
 * checks, and the issue-level summary that IssuesTransform writes. The revision helpers return
 * null when no revision data exists, so callers can tell "unknown" apart from "false".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.ActiveBOM.Catalog;
using Melnotro.ActiveBOM.Solutions;
using Melnotro.BOM;
using Melnotro.BOM.Catalog;
using Melnotro.BOM.Schema;
using IssueLevel = Melnotro.BOM.Validation.IssueLevel;

namespace Melnotro.ActiveBOM.Validation
{
    public static class ValidationExtensions
    {
        public const string NoSolutionInfoComment = "Solution is not recognized";

        public static bool HasRevisionData(this IBomComponent component)
        {
            // True only if SupplyInfo is vault supply info whose HasRevisionData is true. A null
            // SupplyInfo, or one of another type, yields false.
            return (component.CatalogItem.SupplyInfo as IBomVaultSupplyInfo)?.HasRevisionData == true;
        }

        public static bool? IsRevisionApplicable(this IBomComponent component)
        {
            if(!component.HasRevisionData())
            {
                return null;
            }

            return component.CatalogItem.SupplyInfo.AsVaultSupplyInfo().IsApplicableLifeCycleState;
        }

        public static bool? IsRevisionUpToDate(this IBomComponent component)
        {
            if(!component.HasRevisionData())
            {
                return null;
            }

            return component.CatalogItem.SupplyInfo.AsVaultSupplyInfo().IsRevisionUpToDate;
        }

        public static bool? IsDeleted(this IBomComponent component)
        {
            if(!component.HasRevisionData())
            {
                return null;
            }

            // Inverts IsActive, so an inactive vault item reports as deleted.
            return !component.CatalogItem.SupplyInfo.AsVaultSupplyInfo().IsActive;
        }

        public static IEnumerable<IPriorityPartChoice> Non(this IEnumerable<IPriorityPartChoice> partChoices, BomPartChoiceRiskLevel riskLevel) =>
            partChoices.Where(ch => ch.RiskLevel != riskLevel);

        public static int GetNonRiskyStock(this IPrioritySolution solution) =>
            solution.PartChoices.Non(BomPartChoiceRiskLevel.Risky).Sum(partChoice => partChoice.AvailableQuantity);

        public static bool CheckHasNoSolutionsIssue(this IPrioritySolution solution, out string comment)
        {
            if (solution.PartChoices.Any())
            {
                comment = null;
                return false;
            }

            comment = NoSolutionInfoComment;
            return true;
        }

        public static BomLifecycleStatusId BestLifecycleStatus(this IEnumerable<IPrioritySolution> solutions, out string text)
        {
            // The input is copied to a list only when it isn't one already, so it is enumerated at
            // most once for the count and the MinBy pass.
            IList<IPrioritySolution> items = solutions as IList<IPrioritySolution> ?? solutions.ToList();
            if(items.Count == 0)
            {
                text = "Unknown";
                return BomLifecycleStatusId.None;
            }

            // Picks the solution with the smallest LifecycleStatusId value, so a lower enum value
            // counts as the better status.
            return items.MinBy(s => s.Solution.LifecycleStatusId).GetLifecycleStatus(out text);
        }

        public static bool IsIn(this BomLifecycleStatusId status, params BomLifecycleStatusId[] statuses) =>
            statuses.Contains(status);

        public static bool UserRankIsDefined(this IActiveBomSolution solution)
        {
            // A Rank of 0 means the user has set no rank.
            return solution.Rank != 0;
        }

        public static bool VaultRankIsDefined(this IActiveBomSolution solution)
        {
            // A vault rank counts as defined only when it is present and non-zero.
            return solution.VaultRank.HasValue && solution.VaultRank != 0;
        }

        /// <summary>
        /// Rejects NaN, infinities, zero, negative values and positive values at or below 1e-16, so
        /// only real positive prices pass.
        /// </summary>
        public static bool IsPriceValid(this double priceValue) =>
            !double.IsNaN(priceValue)
            && !double.IsInfinity(priceValue)
            && priceValue > 1e-16;

        public static BomLifecycleStatusId GetLifecycleStatus(this IPrioritySolution solution, out string text)
        {
            text = solution.Solution.LifecycleStatus;
            return solution.Solution.LifecycleStatusId;
        }

        public static IssueLevel SummaryLevel(this IEnumerable<IssueLevel> levels)
        {
            IssueLevel? maxLevel = null;
            foreach(IssueLevel level in levels)
            {
                // Keeps the level with the greatest underlying integer value. For example, levels
                // whose values are 1 and 3 summarize to the one with 3.
                maxLevel = maxLevel.HasValue
                    ? (IssueLevel)Math.Max((int)maxLevel.Value, (int)level)
                    : level;
            }

            // An empty sequence yields Undefined, which is what a component without issues gets as
            // its status.
            return maxLevel ?? IssueLevel.Undefined;
        }
    }
}
