using Melnotro.LayerStackManager.Integrations.Impedance;

namespace Melnotro.LayerStackManager.Module.IppIntegration.Adapters
{
    public partial class ImpedanceEntityAdapter
    {
        // The plating of the line's layer is what the properties panel calls its surface finish.
        bool ILayerStackImpedanceEntity.CanUseSurfaceFinish => CanUseCopperPlating;

        bool ILayerStackImpedanceEntity.UseSurfaceFinish
        {
            get { return UseCopperPlating; }
            set { UseCopperPlating = value; }
        }
    }
}
