/*
 * Merges a list of object visibility rows into one "All Objects" row. Its getters summarize the
 * other rows: visible if any is, transparency is their minimum, draft only if all are, and mixed
 * if any is mixed or their transparencies differ. Its setters copy one value into every other row.
 * Each bulk write sends PostponeBoardRefreshAndModifyMessage(true) before the loop and (false) in
 * a finally block, and sets ignoreObjectPropertyChangedMessage so the per-row echoes are not
 * re-raised; the aggregate property is then raised once. BeginBatchUpdate and EndBatchUpdate
 * bracket several writes, but only the IsVisible setter honors them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels.Messages;
using DevExpress.Mvvm;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels
{
    public class AllObjectsVisibilityViewModel : ObjectVisibilityViewModel
    {
        protected const string AllObjectsVisibilityName = "All Objects";
        
        private readonly IList<ObjectVisibilityViewModel> viewModels;
        /// <summary>
        /// The list may contain this aggregate itself. Filtering it out keeps getters such as
        /// IsVisible from calling themselves endlessly and keeps setters from writing back into
        /// this row.
        /// </summary>
        private IEnumerable<ObjectVisibilityViewModel> ViewModelsExceptThis =>
            viewModels.Where(viewModel => viewModel != this);
        
        public AllObjectsVisibilityViewModel(IList<ObjectVisibilityViewModel> viewModels, IMessenger messenger) : base(messenger)
        {
            this.viewModels = viewModels;
            // Every ObjectPropertyChangedMessage on the shared messenger reaches
            // OnObjectPropertyChanged, which re-raises the same property name here unless echoes
            // are being ignored.
            messenger.Register<ObjectPropertyChangedMessage>(this, OnObjectPropertyChanged);
        }

        bool ignoreObjectPropertyChangedMessage;
        bool isBatchUpdate;
        
        public override string Name => AllObjectsVisibilityName;

        /// <summary>
        /// Sends the postpone message and suppresses echoes once for a series of writes, and must
        /// be followed by EndBatchUpdate. Calls don't nest: one EndBatchUpdate clears both flags
        /// however many times this was called.
        /// </summary>
        public void BeginBatchUpdate()
        {
            isBatchUpdate = true;
            Messenger.Send(new PostponeBoardRefreshAndModifyMessage(true));
            ignoreObjectPropertyChangedMessage = true;
        }
        
        public void EndBatchUpdate()
        {
            ignoreObjectPropertyChangedMessage = false;
            Messenger.Send(new PostponeBoardRefreshAndModifyMessage(false));
            isBatchUpdate = false;
        }
        
        public override bool IsVisible
        {
            get => ViewModelsExceptThis.Any(x => x.IsVisible);
            set
            {
                // Inside a batch, BeginBatchUpdate has already sent the postpone message and set
                // the ignore flag, so they are not repeated here.
                if (!isBatchUpdate)
                {
                    Messenger.Send(new PostponeBoardRefreshAndModifyMessage(true));
                    ignoreObjectPropertyChangedMessage = true;
                }
                // The finally block clears the ignore flag and sends the resume message even if a
                // row's setter throws; in that case RaisePropertyChanged below is skipped.
                try
                {
                    foreach (var viewModel in ViewModelsExceptThis)
                    {
                        viewModel.IsVisible = value;
                    }                    
                }
                finally
                {
                    if (!isBatchUpdate)
                    {
                        ignoreObjectPropertyChangedMessage = false;
                        Messenger.Send(new PostponeBoardRefreshAndModifyMessage(false));
                    }
                }
                RaisePropertyChanged();
            }
        }
        
        public override float Transparency
        {
            // Minimum over the other rows, so 0.2 and 0.5 give 0.2. Min on an empty float sequence
            // throws InvalidOperationException.
            get => ViewModelsExceptThis.Min(viewModel => viewModel.Transparency);
            set
            {
                // The comparison is against the minimum. With rows at 0.2 and 0.5, setting 0.2
                // returns here and the 0.5 row keeps its value.
                if (Math.Abs(Transparency - value) < TransparencyEpsilon)
                {
                    return;
                }

                // This setter does not check isBatchUpdate, so it sends its own postpone and
                // resume pair even during a batch.
                Messenger.Send(new PostponeBoardRefreshAndModifyMessage(true));
                ignoreObjectPropertyChangedMessage = true;
                try
                {
                    foreach (var viewModel in ViewModelsExceptThis)
                    {
                        viewModel.Transparency = value;
                    }
                }
                finally 
                {
                    ignoreObjectPropertyChangedMessage = false;
                    Messenger.Send(new PostponeBoardRefreshAndModifyMessage(false));
                }
                RaisePropertyChanged();
                RaisePropertyChanged(nameof(TransparencyText));
            }
        }
        
        public override bool IsDraft
        {
            get => ViewModelsExceptThis.All(x => x.IsDraft);
            set
            {
                Messenger.Send(new PostponeBoardRefreshAndModifyMessage(true));
                ignoreObjectPropertyChangedMessage = true;
                try
                {
                    foreach (var viewModel in ViewModelsExceptThis)
                    {
                        viewModel.IsDraft = value;
                    }
                }
                finally
                {
                    ignoreObjectPropertyChangedMessage = false;
                    Messenger.Send(new PostponeBoardRefreshAndModifyMessage(false));
                }
                RaisePropertyChanged();
            }
        }

        public override bool IsMixed
        {
            get
            {
                if (ViewModelsExceptThis.Any(x => x.IsMixed))
                {
                    return true;
                }

                // FirstOrDefault yields 0 for an empty list, in which case the loop does not run
                // and the result is false.
                var firstTransparency = ViewModelsExceptThis.Select(x => x.Transparency).FirstOrDefault();

                foreach (var viewModel in ViewModelsExceptThis)
                {
                    // Transparencies count as equal within 0.001: rows at 0.3 and 0.3005 are not
                    // mixed, but 0.3 and 0.302 are.
                    if (Math.Abs(viewModel.Transparency - firstTransparency) > 0.001)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public void SetToFull()
        {
            SetVisibleAndDraft(true, false);
        }

        public void SetToDraft()
        {
            SetVisibleAndDraft(true, true);
        }

        public void SetToHidden()
        {
            SetVisibleAndDraft(false, false);
        }

        /// <summary>
        /// Writes both flags to each row under one postpone and resume pair, then raises IsVisible
        /// and IsDraft once each; it ignores isBatchUpdate.
        /// </summary>
        private void SetVisibleAndDraft(bool isVisible, bool isDraft)
        {
            Messenger.Send(new PostponeBoardRefreshAndModifyMessage(true));
            ignoreObjectPropertyChangedMessage = true;
            try
            {
                foreach (var viewModel in ViewModelsExceptThis)
                {
                    viewModel.IsVisible = isVisible;
                    viewModel.IsDraft = isDraft;
                }
            }
            finally
            {
                ignoreObjectPropertyChangedMessage = false;
                Messenger.Send(new PostponeBoardRefreshAndModifyMessage(false));
            }
            RaisePropertyChanged(nameof(IsVisible));
            RaisePropertyChanged(nameof(IsDraft));
        }
        
        private void OnObjectPropertyChanged(ObjectPropertyChangedMessage message)
        {
            // Passes the row's property name through unchanged, so a change to one row makes
            // bindings re-read the matching aggregate getter.
            if (!ignoreObjectPropertyChangedMessage)
            {
                RaisePropertyChanged(message.PropertyName);
            }
        }

        public override bool IsAllObjectsVisibility => true;
    }
}
