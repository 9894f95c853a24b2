/*
 * Supplies the ICheckEngine that runs schematic and project checks.
 */
namespace Melnotro.Sch.Core.Verification
{
    public interface IProjectValidatorProvider
    {
        ICheckEngine GetCheckEngine();
    }
}
