namespace VaultExplorer.Common.Enums
{
    /// <summary>The levels of a revision ID: base (level zero, e.g. the "3" of "B.3"), one and two.</summary>
    public enum TRevisionLevel
    {
        RevisionLevelBase = 0,
        RevisionLevelZero = 0,
        RevisionLevelOne = 1,
        RevisionLevelTwo = 2
    }

    /// <summary>The characters a level of a revision naming scheme counts with.</summary>
    public enum RevisionSequence
    {
        RevisionNumerical,
        RevisionAlphaNumericUpperCase,
        RevisionAlphaNumericLowerCase
    }
}
