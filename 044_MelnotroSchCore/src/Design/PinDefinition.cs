/*
 * A pin definition object that carries only the identity held by CoreObject.
 */
namespace Melnotro.Sch.Core.Design
{
    public class PinDefinition : CoreObject
    {
        public PinDefinition(Layer2Id id) : base(id)
        {
        }

        public PinDefinition(PinDefinition pinDefinition) : base(pinDefinition)
        {
        }
    }
}
