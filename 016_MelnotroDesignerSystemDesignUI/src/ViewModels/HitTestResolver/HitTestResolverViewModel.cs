/*
 * Lets a popup pick one object out of a list of hit-tested items. Initialize fills the list from
 * the parameter, and each later selection stores the chosen item's SourceObject right away as the
 * value GetResult returns. The canApplyChanges flag stays false while Initialize clears and
 * refills the list, so the resets made there never count as a selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Melnotro.Designer.SystemDesign.UI.Models.HitTestResolver;

namespace Melnotro.Designer.SystemDesign.UI.ViewModels.HitTestResolver
{
    [ViewModel(PopupType.HitTestPopup)]
    public class HitTestResolverViewModel : DialogItemsViewModel<HitTestedItem>
    {
        private bool canApplyChanges;
        private object result;

        public override void Initialize(object parameters)
        {
            canApplyChanges = false;

            Items.Clear();
            result = null;

            // Any other parameter type, null included, leaves the list empty and the result null.
            if (parameters is IEnumerable<HitTestedItem>)
            {
                Items.AddRange(parameters as IEnumerable<HitTestedItem>);
            }
            ItemsView.Refresh();
            CurrentItem = null;

            canApplyChanges = true;
        }

        protected override void ApplyChanges(object args)
        {
            // A null CurrentItem here leaves the result null, as after a cancel.
            result = CurrentItem?.SourceObject;
            base.ApplyChanges(args);
        }

        public override object GetResult()
        {
            return result;
        }

        public override HitTestedItem CurrentItem
        {
            get { return base.CurrentItem; }
            set
            {
                base.CurrentItem = value;
                // During Initialize this is false, so the CurrentItem = null reset there does not
                // call ApplyChanges.
                if (canApplyChanges)
                {
                    ApplyChanges(CurrentItem);
                }
            }
        }

        public override Type ExpectedType => typeof (IEnumerable<HitTestedItem>);
    }
}
