/*
 * Loader for a revision's info. Once the task result arrives, OnLoaded builds a
 * RevisionInfoViewModel for display and keeps the revision GUID alongside it.
 */
using System;
using System.Threading.Tasks;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component;
using Melnotro.Edp.Search.Common.Interfaces.Gui;

namespace Melnotro.Edp.Search.Common.View.ViewModels.Common
{
    public class RevisionInfoLoaderViewModel : LoaderViewModelBase<RevisionInfoDto>
    {
        private RevisionInfoViewModel revisionInfo;

        public RevisionInfoLoaderViewModel(
            Func<Task<RevisionInfoDto>> resultTaskCreator)
            : base(resultTaskCreator)
        {
        }

        public RevisionInfoViewModel RevisionInfo
        {
            get => revisionInfo;
            private set => Set(ref revisionInfo, value);
        }

        public string RevisionGuid { get; private set; }

        protected override void OnLoaded(RevisionInfoDto result)
        {
            if (result != null)
            {
                RevisionInfo = new RevisionInfoViewModel(result);
                RevisionGuid = result.RevisionGuid;
            }

            // This follows the current result only: null gives false, while RevisionInfo and
            // RevisionGuid keep whatever they held before.
            HasResult = result != null;
        }
    }
}
