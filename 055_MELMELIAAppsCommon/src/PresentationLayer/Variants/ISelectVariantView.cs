/*
 * A variant-select view that can be enabled or disabled and repopulated.
 */
namespace MELMELIA.AppsCommon.PresentationLayer.Variants
{
    public interface ISelectVariantView
    {
        bool Enabled { get; set; }
        void Repopulate();
    }
}
