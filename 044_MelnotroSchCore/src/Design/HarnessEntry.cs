/*
 * Harness entry whose owner is exposed typed as HarnessConnector; the property is null when the
 * owner is any other type.
 */
namespace Melnotro.Sch.Core.Design;

public class HarnessEntry : BasicEntry
{
    public HarnessEntry(Layer2Id id)
        : base(id)
    {
    }

    public HarnessEntry(HarnessEntry harnessEntry)
        : base(harnessEntry)
    {
    }

    public new HarnessConnector? OwnerObject => base.OwnerObject as HarnessConnector;
}
