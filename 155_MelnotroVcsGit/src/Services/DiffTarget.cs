/*
 * Selects which side of a merge a diff uses: ours, theirs or the common base.
 */
namespace Melnotro.Vcs.Git.Services
{
    public enum DiffTarget
    {
        Ours,
        Theirs,
        Base,
    }
}
