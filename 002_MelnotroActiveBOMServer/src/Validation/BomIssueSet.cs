/*
 * Caches a bill of materials' validation issues, indexed by component and by check. Update takes
 * the manager's issues and, if the BOM is not ready, adds a not-ready issue for each item. It then
 * regroups the issues into both maps, tells each item's issue set to refresh, and raises Changed.
 * NotifyNeedsUpdating defers Update through Bom.Changing.InvokeOnceEnded; both settings changes
 * and changes to check-relevant parameters go through it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melnotro.ActiveBOM.Server.ViewModels;
using Melnotro.ActiveBOM.Validation;
using Melnotro.BOM.Schema;
using Melnotro.BOM.Validation;

namespace Melnotro.ActiveBOM.Server.Validation
{
    public class BomIssueSet
    {
        public BillOfMaterials Bom { get; }
        public BomValidationSettingsStorage Settings { get; }

        private readonly Dictionary<IBomComponent, IReadOnlyList<IBomComponentIssue>> componentIssues
            = new Dictionary<IBomComponent, IReadOnlyList<IBomComponentIssue>>();
        private readonly Dictionary<IBomCheck, IReadOnlyList<IBomComponentIssue>> checksIssues
            = new Dictionary<IBomCheck, IReadOnlyList<IBomComponentIssue>>();

        public BomIssueSet(BillOfMaterials bom, BomValidationSettingsStorage settings)
        {
            // Wraps the live dictionary, so readers see each Update's contents without getting a
            // new object.
            IssuesByChecks = new ReadOnlyDictionary<IBomCheck, IReadOnlyList<IBomComponentIssue>>(checksIssues);

            Bom = bom;
            Settings = settings;

            // The handler captures this instance, so settings keep it referenced while subscribed.
            settings.Changed += (_, __) => NotifyNeedsUpdating();
        }

        public IReadOnlyList<IBomComponentIssue> For(IBomComponent component)
        {
            // A component with no issues gets an empty list, cached until the next Update clears
            // the map.
            if (!componentIssues.TryGetValue(component, out IReadOnlyList<IBomComponentIssue> issues))
            {
                issues = new List<ComponentIssue>().AsReadOnly();
                componentIssues.Add(component, issues);
            }

            return issues;
        }

        public IReadOnlyDictionary<IBomCheck, IReadOnlyList<IBomComponentIssue>> IssuesByChecks { get; }

        public void NotifyNeedsUpdating()
        {
            Bom.Changing.InvokeOnceEnded(Update);
        }

        public void Update()
        {
            var isReady = Bom.GetIsReady(out var notReadyComment);
            // ToList makes a separate list, so appending not-ready issues leaves the manager's
            // collection unchanged.
            var order = Bom.Manager.GetIssues().All.ToList();
            if (!isReady)
            {
                foreach (var item in Bom.Items.Flatten())
                    order.AddRange(GetNotReadyIssues(item.Component, Settings, notReadyComment));
            }

            // The maps are rebuilt from scratch, so a component whose issues are gone falls back
            // to an empty list in For.
            componentIssues.Clear();
            foreach (var group in order.GroupBy(issue => issue.Component))
                componentIssues[group.Key] = group.ToList();

            checksIssues.Clear();
            foreach (var group in order.GroupBy(issue => issue.Check))
                checksIssues[group.Key] = group.ToList();

            // Runs after both maps are rebuilt, so items that re-read through For get the new
            // data.
            foreach (var item in Bom.Items.Flatten())
                item.Issues.NotifyChanged();

            Changed?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler<EventArgs> Changed;

        public void NotifyItemParameterChanged(BomItem bomItem, string parameter)
        {
            // Only parameters listed in BomChecks.ByParameter trigger revalidation.
            if (BomChecks.ByParameter.Contains(parameter))
                NotifyNeedsUpdating();
        }

        private static IEnumerable<ComponentIssue> GetNotReadyIssues(IBomComponent component, IBomValidationSettings settings, string comment)
        {
            // Null means the check is disabled in settings, so nothing is yielded.
            var check = BomChecks.BomIsNotReady.IssueIfEnabled(settings, component, comment);
            if (check != null)
                yield return check;
        }
    }
}
