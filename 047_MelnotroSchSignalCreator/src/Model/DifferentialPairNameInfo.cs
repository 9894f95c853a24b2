/*
 * Immutable signal name with an optional differential-pair suffix; Empty sets both to empty
 * strings, so its suffix is not null.
 */
namespace Melnotro.Sch.SignalCreator.Model
{
    public readonly struct DifferentialPairNameInfo
    {
        public string Name { get; }
        public string? DiffPairSuffix { get; }

        public DifferentialPairNameInfo(string name, string? diffPairSuffix)
        {
            Name = name;
            DiffPairSuffix = diffPairSuffix;
        }

        public static DifferentialPairNameInfo Empty { get; } = new DifferentialPairNameInfo(string.Empty, string.Empty);
    }
}
