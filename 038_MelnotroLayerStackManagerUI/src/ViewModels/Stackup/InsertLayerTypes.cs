/*
 * Insertable layer kinds. Values run from 0 to 14 in declaration order, so the explicit Marking =
 * 14 matches its implicit position.
 */
namespace Melnotro.LayerStackManager.UI.ViewModels.Stackup
{
    public enum InsertLayerTypes
    {
        Plating,
        SurfaceFinish,
        Signal,
        Plane,
        Core,
        Prepreg,
        Coverlay,
        Adhesive,
        Stiffener,
        Misc,
        Condactive,
        NonCondactive,
        Overlay,
        SolderMask,
        Marking = 14
    }
}
