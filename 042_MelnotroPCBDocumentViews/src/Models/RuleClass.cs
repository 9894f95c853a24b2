/*
 * Describes one rule-kind entry for a list. Name shows the description for RuleKind, or "[All
 * Rules]" when RuleKind is null. Data is an untyped value that callers set and read.
 */
using RT_PCB;
using Melnotro.PCB.DocumentViews.Converters;
using Melnotro.Pcb.Common.Helpers;

namespace Melnotro.PCB.DocumentViews.Models
{
    public class RuleClass
    {
        public TRuleKind? RuleKind { get; set; }

        [ReportColumn("Name", 35)]
        public string Name
        {
            get
            {
                return this.RuleKind.HasValue ? RuleKindDescription.GetDescription(RuleKind.Value) : "[All Rules]";
            }
        }

        public object Data { get; set; }
    }
}
