/*
 * A pin with no source schematic. It reports Layer2Id.Empty, an empty path and name and imperial
 * display units, and returns true from IsInferred to set it apart from pins read from a schematic.
 */
namespace Melnotro.Sch.Compilation.DesignExtensions
{
    using Melnotro.Sch.Core.Design;
    using Rt_Schematic;

    public class InferredPin : Pin
	{
		public InferredPin(Layer2Id id) : base(id)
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
