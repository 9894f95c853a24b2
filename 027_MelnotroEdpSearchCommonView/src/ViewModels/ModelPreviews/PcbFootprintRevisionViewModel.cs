/*
 * Adds revision details and a default flag to a PCB footprint view model. A footprint counts as
 * managed exactly when revision info was supplied, so passing null marks it unmanaged.
 */
using Melnotro.Edp.UI.Controls;
using Melnotro.Edp.UI.ViewModels;
using System;
using Melnotro.Edp.Search.Common.View.ViewModels.Common;

namespace Melnotro.Edp.Search.Common.View.ViewModels.ModelPreviews
{
    public class PcbFootprintRevisionViewModel : PcbFootprintViewModel
    {
        public PcbFootprintRevisionViewModel(PcbFootprintData model, Func<PcbFootprintViewModel, bool> getIsCurrent, RevisionInfoViewModel revisionInfo, bool isDefault)
            : base(model, getIsCurrent)
        {
            RevisionInfo = revisionInfo;
            IsDefault = isDefault;
        }

        public RevisionInfoViewModel RevisionInfo { get; }

        public bool IsManaged => RevisionInfo != null;
        public bool IsDefault { get; }
    }
}
