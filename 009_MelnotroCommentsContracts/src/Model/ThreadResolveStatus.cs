/*
 * Two-state resolution status. Resolved is the zero value, so a field that is never set reads as
 * Resolved.
 */
namespace Melnotro.Comments.Contracts.Model
{
    public enum ThreadResolveStatus
    {
        Resolved,
        Unresolved
    }
}
