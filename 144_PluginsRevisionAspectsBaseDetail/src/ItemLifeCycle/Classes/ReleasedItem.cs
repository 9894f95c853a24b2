/*
 * Builds an item's revision history as a two-deep tree: top groups keyed by the level-two id,
 * child groups keyed by the level-one id, and revisions keyed by the base id. SetStateItem resets
 * the item and records the vault, scheme and lifecycle definition, which groups and revisions
 * later read back through their ReleasedItem reference. It then walks the item's revisions,
 * matches each one to its lifecycle state changes, and adds one state per change, or one state
 * from the revision itself when it has no changes. Ancestor links are resolved only at the end.
 * Notifications go out through Broadcaster, which must be set first.
 */
using Plugins.RevisionAspects.BaseDetails.Wpf.ItemLifeCycle.Helpers;
using DXP;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using VaultExplorer.Common.Entities.SDK.Notifications;
using VaultExplorer.Common.Utils;
using VaultExplorer.Common.SDK;
using Plugins.RevisionAspects.Presenters;
using VaultExplorer.Common.Managers;
using VaultExplorer.Common.Enums;
using System.Windows;
using Melnotro.Controls.Wpf;
using VaultExplorer.Common.Constants;

namespace Plugins.RevisionAspects.BaseDetails.Wpf.ItemLifeCycle.Classes
{
  /// <summary>
  /// Represents a released item.
  /// </summary>
  public class ReleasedItem : AbstractRevisionObject
  {

    /// <summary>
    /// Gets the configuration id of this item.
    /// </summary>
    public string ConfigurationId { get; private set; }

    /// <summary>
    /// Gets the vault associated with this item.
    /// </summary>
    public IEDMS_Vault Vault { get; private set; }

    /// <summary>
    /// Gets the revision scheme associated with this item.
    /// </summary>
    public RevisionScheme RevisionScheme { get; private set; }

    /// <summary>
    /// Gets the lifecycle definition associated with this item.
    /// </summary>
    public LifecycleDefinition LifecycleDefinition { get; private set; }

    /// <summary>
    /// Gets the filter date time for this item.
    /// </summary>
    public DateTime FilterDateTime { get; private set; }

    /// <summary>
    /// Gets or sets the broadcaster for this item.
    /// </summary>
    public IVEN_Broadcaster Broadcaster { get; set; }

    /// <summary>
    /// Gets the latest revision group for this item.
    /// </summary>
    public RevisionGroup LatestGroup
    {
      // Groups are re-sorted on every add, so this is the highest-ordered top group, or null when
      // the item has no groups.
      get { return RevisionGroups.LastOrDefault(); }
    }

    /// <summary>
    /// Gets the total revision count for this item.
    /// </summary>
    public int RevisionCount
    {
      // Sums each top group's recursive count; for example, top groups holding 3 and 2 revisions
      // give 5.
      get { return RevisionGroups.Aggregate(0, (current, group) => current + group.TotalRevisionCount); }
    }

    /// <summary>
    /// Gets the underlying item record.
    /// </summary>
    public IULB_Item DItem { get; private set; }

    /// <summary>
    /// Gets the unique id for this item.
    /// </summary>
    public string Guid
    {
      get
      {
        // Empty until a record is imported, and again after Clear.
        return DItem != null ? DItem.GetGUID() : string.Empty;
      }
    }

    /// <summary>
    /// Gets the item action parameters for this item.
    /// </summary>
    public string ItemActionParameters
    {
      // Revision.RevisionActionParameters appends "|RevisionGUID=..." to this string.
      get { return string.Format("ItemGUID={0}", Guid); }
    }

    /// <summary>
    /// Top-level groups, one per distinct level-two id, kept sorted by RevisionGroup.Compare.
    /// </summary>
    public ObservableCollectionEx<RevisionGroup> RevisionGroups { get; } = new ObservableCollectionEx<RevisionGroup>();

    /// <summary>
    /// Constructor for ReleasedItem
    /// </summary>
    public ReleasedItem(bool extendedGroupSorting = false)
    {
      // Same defaults that Clear sets.
      Id = string.Empty;
      ConfigurationId = string.Empty;
      FilterDateTime = DateTime.MaxValue;
    }

    /// <summary>
    /// Sets the state of the item.
    /// </summary>
    public bool SetStateItem(IEDMS_Vault vault, RevisionScheme revisionScheme, LifecycleDefinition lifecycleDefinition, IULB_Item item, IInterfaceList revisions, IInterfaceList stateChanges)
    {
      // Clearing first means a call that returns false leaves the item empty rather than holding
      // data from an earlier call.
      Clear();
      if (vault == null || revisionScheme == null || item == null)
      {
        return false;
      }

      Vault = vault;
      RevisionScheme = revisionScheme;
      LifecycleDefinition = lifecycleDefinition;

      if (!ImportFromObject(item))
      {
        return false;
      }

      // Entries that are not IULB_ItemRevision are skipped.
      for (var j = 0; j < revisions.GetCount(); j++)
      {
        var revision = revisions.Get(j) as IULB_ItemRevision;

        if (revision != null)
        {
          var stateChangesForRevision = GetStateChangesForRevision(revision.GetGUID(), stateChanges);

          // A revision with no recorded state changes gets a single state built from its current
          // lifecycle state and creation date.
          if (stateChangesForRevision.Count == 0)
          {
            AddDItemRevision(revision, null, revisions);
          }
          else
          {
            // Changes that lead into the lifecycle's initial state are dropped. If every change
            // for a revision leads there, the revision is not added at all.
            foreach (var stateChange in stateChangesForRevision.Where(x => x.GetStateAfterGUID() != lifecycleDefinition.InitialState.Guid))
            {
              AddDItemRevision(revision, stateChange, revisions);
            }
          }
        }
      }

      // Runs after the loop because an ancestor can appear later in the list than the revision
      // that refers to it.
      UpdateAncestors();

      return true;
    }

    /// <summary>
    /// Updates the ancestors of this item.
    /// </summary>
    public void UpdateAncestors()
    {
      foreach (var revisionGroup in RevisionGroups)
      {
        revisionGroup.UpdateAncestors();
      }
    }

    /// <summary>
    /// Finds a revision by its guid.
    /// </summary>
    public Revision FindRevisionByGuid(string guid)
    {
      foreach (var revisionGroup in RevisionGroups)
      {
        var revision = revisionGroup.FindRevisionByGuid(guid);
        if (revision != null)
        {
          return revision;
        }
      }

      return null;
    }

    /// <summary>
    /// Add a revision to the item.
    /// </summary>
    private void AddDItemRevision(IULB_ItemRevision itemRevision, IULB_LifeCycleStateChange stateChange, IInterfaceList revisions)
    {
      // Linear scan over all revisions. If more than one matches, the last one wins.
      IULB_ItemRevision ancestor = null;

      for (int i = 0; i < revisions.GetCount(); i++)
      {
        var revisionN = revisions.Get(i) as IULB_ItemRevision;

        if (revisionN.GetGUID().Equals(itemRevision.GetAncestorRevisionGUID()))
        {
          ancestor = revisionN;
        }
      }

      // Index 0 holds the base id, 1 the level-one id and 2 the level-two id, which is the order
      // SetCompoundRevisionId writes them. Missing levels become empty; for example, levels
      // ["3","B"] give base "3", l1 "B" and l2 "".
      var l2 = itemRevision.GetRevisionIdLevelCount() > 2 ? itemRevision.GetRevisionIdLevel(2) : string.Empty;
      var l1 = itemRevision.GetRevisionIdLevelCount() > 1 ? itemRevision.GetRevisionIdLevel(1) : string.Empty;
      var @base = itemRevision.GetRevisionIdLevelCount() > 0 ? itemRevision.GetRevisionIdLevel(0) : string.Empty;

      // The state comes from the change's after-state when a change is given, otherwise from the
      // revision's current state.
      var stateDefinition = LifecycleDefinition.FindStateDefinition(stateChange != null ? stateChange.GetStateAfterGUID() : itemRevision.GetLifeCycleStateGUID());

      // Returns before any group is created, so an unknown state leaves no empty groups behind.
      if (stateDefinition == null)
      {
        return;
      }

      // Reuses existing groups and an existing revision with the same ids, so a revision with
      // several state changes collects all of them on one node.
      var revision = AddRevsion(l2, l1, @base);

      if (stateChange != null)
      {
        // Creation dates come back as OLE Automation doubles, hence the FromOADate conversion.
        revision.AddState(stateDefinition, DateTime.FromOADate(stateChange.GetCreatedDate()), stateChange.GetCreatedByName(), stateChange);
      }
      else
      {
        revision.AddState(stateDefinition, DateTime.FromOADate(itemRevision.GetCreatedDate()), itemRevision.GetCreatedByName(), null);
      }

      if (ancestor != null)
      {
        // Only the ancestor's ids are stored here; UpdateAncestors turns them into a Revision
        // reference later.
        revision.AncestorIdLevel2 = ancestor.GetRevisionIdLevelCount() > 2 ? ancestor.GetRevisionIdLevel(2) : string.Empty;
        revision.AncestorIdLevel1 = ancestor.GetRevisionIdLevelCount() > 1 ? ancestor.GetRevisionIdLevel(1) : string.Empty;
        revision.AncestorIdBase = ancestor.GetRevisionIdLevelCount() > 0 ? ancestor.GetRevisionIdLevel(0) : string.Empty;
      }

      // Overwritten on each call for the same revision, with the same record each time.
      revision.DItemRevision = itemRevision;
      revision.Description = itemRevision.GetDescription();
    }

    public RevisionGroup FindRevisionGroup(string id)
    {
      // Ordinal, case-sensitive id match.
      return RevisionGroups.FirstOrDefault(group => group.Id.Equals(id));
    }

    public RevisionGroup FindRevisionGroup(string idL2, string idL1)
    {
      // Returns null if either the level-two or the level-one group is missing.
      return FindRevisionGroup(idL2)?.FindRevisionGroup(idL1);
    }

    public RevisionGroup AddRevisionGroup(string groupId)
    {
      var group = FindRevisionGroup(groupId);
      if (group == null)
      {
        group = new RevisionGroup(this, null, groupId);
        RevisionGroups.Add(group);
        // The new group is passed as the comparer; RevisionGroup.Compare reads only its two
        // arguments, so any instance works.
        RevisionGroups.Sort(x => x, group);
      }

      return group;
    }

    public Revision AddRevsion(string idL2, string idL1, string idBase)
    {
      // For ids ("", "B", "3"): top group "" is found or made, then its child "B", then revision
      // "3".
      return AddRevisionGroup(idL2).AddRevisionGroup(idL1).AddRevision(idBase);
    }

    private List<IULB_LifeCycleStateChange> GetStateChangesForRevision(string revisionGuid, IInterfaceList stateChanges)
    {
      var result = new List<IULB_LifeCycleStateChange>();

      // Scans the whole list once per revision; matching is by exact GUID string.
      for (int i = 0; i < stateChanges.GetCount(); i++)
      {
        var stateChange = stateChanges.Get(i) as IULB_LifeCycleStateChange;
        if (stateChange != null && stateChange.GetItemRevisionGUID().Equals(revisionGuid))
        {
          result.Add(stateChange);
        }
      }

      return result;
    }

    public void Clear()
    {
      // Broadcaster is not reset here, so it survives SetStateItem.
      RevisionGroups.Clear();

      Id = string.Empty;
      ConfigurationId = string.Empty;
      Vault = null;
      RevisionScheme = null;
      LifecycleDefinition = null;
      FilterDateTime = DateTime.MaxValue;
      DItem = null;
    }

    public bool ImportFromObject(IULB_Item item)
    {
      DItem = item;
      // Id takes the record's HRID. The shown code never returns false.
      Id = item.GetHRID();
      return true;
    }

    public Revision FindRevision(string idL2, string idL1, string idBase)
    {
      var group = FindRevisionGroup(idL2, idL1);
      if (group != null)
      {
        return group.FindRevision(idBase);
      }
      return null;
    }

    public void Notify(TVaultActionNotification action, IEDMS_Vault vault, string parameters)
    {
      RevisionVaultAction revisionVaultAction = new RevisionVaultAction();

      revisionVaultAction.Action = (int) action;
      revisionVaultAction.Vault = vault;
      revisionVaultAction.Parameters = parameters;
      // A fresh object is used as the context each time.
      revisionVaultAction.Context = new object();

      Notify(revisionVaultAction);
    }

    public void Notify(IVaultExplorerNotification notification)
    {
      // Throws if Broadcaster has not been set.
      Broadcaster.BroadcastNotification(notification);
    }

    public void ClearSelection()
    {
      foreach (var rg in RevisionGroups)
      {
        // A top group with no direct revisions has its child groups cleared instead. Only these
        // two levels are visited.
        if (rg.Revisions != null && rg.Revisions.Count > 0)
        {
          ClearRevisionSelection(rg.Revisions);
        }
        else
        {
          foreach (var rg2 in rg.RevisionGroups)
          {
            if (rg2.Revisions != null && rg2.Revisions.Count > 0)
            {
              ClearRevisionSelection(rg2.Revisions);
            }
          }
        }
      }
    }

    private void ClearRevisionSelection(IList<Revision> revisionList)
    {
      foreach (var revision in revisionList )
      {
        revision.IsSelected = false;
      }
    }
  }
}
