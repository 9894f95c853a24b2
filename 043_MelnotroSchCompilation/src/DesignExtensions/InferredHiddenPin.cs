/*
 * A hidden pin with no source schematic. It reports an empty id, path and name and imperial
 * display units, and marks itself inferred so callers can tell it from pins read from a schematic.
 */
namespace Melnotro.Sch.Compilation.DesignExtensions
{
    using Melnotro.Sch.Core.Design;
    using Rt_Schematic;

    public class InferredHiddenPin : HiddenPin
	{
        public InferredHiddenPin(Layer2Id id, string hiddenNetName) : base(id, hiddenNetName)
        {
        }

        public override Layer2Id GetSchematicId()
        {
            return Layer2Id.Empty;
        }

        public override string GetSchematicFilePath()
        {
            return string.Empty;
        }

        public override string GetSchematicName()
        {
            return string.Empty;
        }

        public override TUnitSystem GetSchematicDisplaySystem()
        {
            return TUnitSystem.eImperial;
        }

        public override bool IsInferred()
        {
            return true;
        }
	}
}
