namespace Melnotro.BOM.Validation
{
    /// <summary>
    /// Some idea of "settings" with is a set of definitions that BOM Manager defines for itself.
    /// And OEL plugin defines when creates a command-line.
    /// In that eyes settings must be absolutely the same in BOM manager and Melnotro itself when prepares BOM Manager command-line.
    /// </summary>
    public interface IBomCheckSettings
    {
        /// <summary>
        /// Gets the requested level. Null means nothing has been requested and actual level govern this check will be unknown for the user of that data structure.
        /// </summary>
        IssueLevel? Level { get; }
    }
}
