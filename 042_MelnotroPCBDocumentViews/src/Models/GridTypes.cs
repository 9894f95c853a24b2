/*
 * Tells commands which grid raised them; RuleClasses is the default.
 */
namespace Melnotro.PCB.DocumentViews.Models
{
    public enum GridTypes
    {
        RuleClasses,
        Rules,
        Violations,
        WaivedViolations
    }
}
