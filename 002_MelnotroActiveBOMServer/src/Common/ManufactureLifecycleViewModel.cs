/*
 * Turns a solution's lifecycle state into an attention level for display. GetStatusAttention
 * checks for a manual solution first, then for a blank lifecycle status, and otherwise maps
 * LifecycleStatusId to a level. It also returns a status text and a comment. For combines that
 * level and comment with the caller's text and the status id into a new instance. Instances sort
 * by ordinal comparison of ValueText.
 */
using System;
using Melnotro.ActiveBOM.Catalog;
using Melnotro.BOM.Catalog;
using Melnotro.SupplyChain.Views;

namespace Melnotro.ActiveBOM.Server.Common
{
    internal class ManufactureLifecycleViewModel : AttentionedValue, IComparable<ManufactureLifecycleViewModel>, IComparable
    {
        public BomLifecycleStatusId SolutionLifecycleStatusId { get; }

        private ManufactureLifecycleViewModel(
          BomLifecycleStatusId solutionLifecycleStatusId,
          string valueText, AttentionLevel attentionLevel, string comment = null)
          : base(valueText, attentionLevel, comment)
        {
            SolutionLifecycleStatusId = solutionLifecycleStatusId;
        }

        public static AttentionedValue For(IActiveBomSolution solution, string text)
        {
            string str;
            string comment;
            // The status text from GetStatusAttention is discarded; the displayed text is the
            // caller's text argument.
            AttentionLevel statusAttention = GetStatusAttention(solution, out str, out comment);
            return new ManufactureLifecycleViewModel(solution.LifecycleStatusId, text, statusAttention, comment);
        }

        public static AttentionLevel GetStatusAttention(IActiveBomSolution solution, out string statusText, out string statusComment)
        {
            if (solution.IsManualSolution())
            {
                statusText = "Manual solution";
                statusComment = "Manual solution";
                return AttentionLevel.Error;
            }
            // A status that is only whitespace counts as missing.
            if (string.IsNullOrWhiteSpace(solution.LifecycleStatus))
            {
                statusText = "No solution info";
                statusComment = "Solution is not recognized";
                return AttentionLevel.Error;
            }
            statusText = solution.LifecycleStatus;
            statusComment = solution.LifecycleStatus;
            // Text and comment default to the raw status string. Eol and Obsolete give Warning;
            // NonRecommended and Preview give Attention; Unknown and any unlisted id give Error.
            switch (solution.LifecycleStatusId)
            {
                case BomLifecycleStatusId.Eol:
                case BomLifecycleStatusId.Obsolete:
                    return AttentionLevel.Warning;
                case BomLifecycleStatusId.Unknown:
                    return AttentionLevel.Error;
                case BomLifecycleStatusId.NonRecommended:
                case BomLifecycleStatusId.Preview:
                    return AttentionLevel.Attention;
                case BomLifecycleStatusId.Nrfnd:
                    // Only the text is shortened; the comment keeps the raw status string.
                    statusText = "NRFND";
                    return AttentionLevel.Comment;
                default:
                    return AttentionLevel.Error;
            }
        }

        public int CompareTo(ManufactureLifecycleViewModel other)
        {
            // Ordinal comparison sorts by character code, so "Obsolete" sorts before "active".
            return string.Compare(ValueText, other.ValueText, StringComparison.Ordinal);
        }

        public int CompareTo(object obj)
        {
            return CompareTo(obj as ManufactureLifecycleViewModel);
        }
    }
}
