/*
 * Links one finding to the check raising it, its level, description and affected BOM component.
 */
using Melnotro.BOM.Schema;

namespace Melnotro.BOM.Validation
{
    public interface IBomComponentIssue
    {
        IBomCheck          Check { get; }
        IssueLevel         Level { get; }
        string             Description { get; }
        IBomComponent Component { get; }
    }
}
