/*
 * Lazily caches one BOM item's issues and their summary, taken from the BOM-wide issue set. Each
 * public property calls EnsureIsUpToDate, which recomputes everything on the first read after
 * NotifyChanged marks the cache stale by nulling the issue list.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.ActiveBOM.Server.Common;
using Melnotro.ActiveBOM.Server.ViewModels;
using Melnotro.ActiveBOM.Validation;
using Melnotro.BOM.Validation;
using Melnotro.Controls.Wpf;

namespace Melnotro.ActiveBOM.Server.Validation
{
    public class BomItemIssueSet : NotifyPropertyChangedBase
    {
        public BomItem BomItem { get; }

        public BomItemIssueSet(BomItem bomItem)
        {
            BomItem = bomItem;
        }

        private IReadOnlyList<IBomComponentIssue> issues;
        private IssueLevel summaryLevel;
        private string summaryDescription;

        public IReadOnlyList<IBomComponentIssue> Existing
        {
            get
            {
                EnsureIsUpToDate();
                return issues;
            }
        }

        public string SummaryDescription
        {
            get
            {
                EnsureIsUpToDate();
                return summaryDescription;
            }
        }

        public IssueLevel SummaryLevel
        {
            get
            {
                EnsureIsUpToDate();
                return summaryLevel;
            }
        }

        private void EnsureIsUpToDate()
        {
            // A null list marks the cache as stale.
            if (issues != null)
                return;

            issues = BomItem.Bom.Issues.For(BomItem.Component);
            // The level summary comes from the issues' levels; for example, an item with no issues
            // gets its description set to "Clear".
            summaryLevel = issues.Select(r => r.Level).SummaryLevel();
            summaryDescription = issues.Any()
                ? issues.Select(i => i.Description).FormatAsBulletList()
                : "Clear";
        }

        public void NotifyChanged()
        {
            // Cleared before raising the events, so handlers that read the properties get
            // recomputed values.
            issues = null;

            OnPropertyChanged(nameof(SummaryDescription));
            OnPropertyChanged(nameof(SummaryLevel));
            OnPropertyChanged(nameof(Existing));
        }
    }
}
