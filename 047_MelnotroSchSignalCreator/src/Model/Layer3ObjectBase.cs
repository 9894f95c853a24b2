/*
 * Base type holding a settable Layer3Id; InitId replaces it with a fresh random id, and overrides
 * can extend this to owned objects.
 */
namespace Melnotro.Sch.SignalCreator.Model
{
    public abstract class Layer3ObjectBase
    {
        public Layer3Id Id { get; set; }

        protected Layer3ObjectBase(Layer3Id id)
        {
            Id = id;
        }

        public virtual void InitId()
        {
            Id = Layer3Id.Create();
        }
    }
}
