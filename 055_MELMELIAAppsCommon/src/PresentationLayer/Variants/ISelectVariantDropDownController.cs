/*
 * Runtime variant selection for a drop-down. It lists VariantRunSelection entries and takes views
 * through RegisterView and UnRegisterView.
 */
using System.Collections.Generic;
using MELMELIA.AppsCommon.BusinessLayer.Variants;

namespace MELMELIA.AppsCommon.PresentationLayer.Variants
{
    public interface ISelectVariantDropDownController : IRuntimeVariantSelection
    {
        bool ShowVariantSelect { get; }
        IEnumerable<VariantRunSelection> GetVariants();
        void RegisterView(ISelectVariantView view);
        void UnRegisterView(ISelectVariantView view);
    }
}
