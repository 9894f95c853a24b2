/*
 * Models one group node in the revision tree. A group without a parent is a level-two group whose
 * children are level-one groups; a group with a parent is a level-one group that holds revisions.
 * Child groups and revisions are re-sorted on every insert, so "latest" members are simply the
 * last entries. Counts, the highest state and the latest state are computed by recursing through
 * the children. The group also serves as the comparer that orders sibling groups by id according
 * to its level's sequence type.
 */
using Plugins.RevisionAspects.BaseDetails.Wpf.ItemLifeCycle.Classes;
using DXP;
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Controls.Wpf;
using VaultExplorer.Common.Enums;

namespace Plugins.RevisionAspects.BaseDetails.Wpf.ItemLifeCycle.Classes
{
  public partial class RevisionGroup : AbstractRevisionObject, IComparer<RevisionGroup>
  {
    public ReleasedItem ReleasedItem { get; set; }

    public RevisionGroup ParentGroup { get; set; }

    public bool Expanded { get; set; }

    public int TotalRevisionCount
    {
      get
      {
        // Recursive: a group's own revisions plus every descendant group's total.
        return Revisions.Count + RevisionGroups.Sum(group => group.TotalRevisionCount);
      }
    }

    public RevisionScheme RevisionScheme
    {
      // Null when no ReleasedItem is attached.
      get { return ReleasedItem?.RevisionScheme; }
    }

    public LifecycleDefinition LifecycleDefinition
    {
      get { return ReleasedItem?.LifecycleDefinition; }
    }

    public string GroupType
    {
      // Empty when that scheme level has no imported name-level record.
      get { return RevisionScheme.Levels[(int)Level].GroupType; }
    }

    public TRevisionLevel Level
    {
      // Derived only from whether a parent exists, so the tree is never more than two group levels
      // deep.
      get { return ParentGroup == null ? TRevisionLevel.RevisionLevelTwo : TRevisionLevel.RevisionLevelOne; }
    }

    public bool IsLatestInGroup
    {
      // Always false for top groups, because the null parent compares unequal to this group.
      get { return ParentGroup?.LatestGroup == this; }
    }

    public bool IsFirstInGroup
    {
      get { return ParentGroup != null && ParentGroup.RevisionGroups.FirstOrDefault() == this; }
    }

    public bool HasUnreleasedRevision
    {
      // Relies on each revision's latest state; a revision with no states makes State null here.
      get { return Revisions.Any(r => r.State.IsInitialState); }
    }

    public RevisionState LatestRevisionState
    {
      get
      {
        // Top groups hold no revisions of their own, so they fall back to their latest child
        // group.
        if (LatestRevision == null)
        {
          return LatestGroup.LatestRevisionState;
        }

        return LatestRevision.LatestRevisionState;
      }
    }

    public RevisionGroup LatestGroup
    {
      get { return RevisionGroups.LastOrDefault(); }
    }

    public Revision LatestRevision
    {
      get { return Revisions.LastOrDefault(); }
    }

    public StateDefinition State
    {
      get
      {
        if (HighestState == null)
        {
          return null;
        }
        return HighestState.State;
      }
    }

    public RevisionState HighestState
    {
      get
      {
        RevisionState result = null;
        // Checks direct revisions first, then child groups recursively. The >= test means that on
        // a tie the later entry in sort order wins; for example, levels 2, 3, 3 select the third.
        // The result is null when the group is empty.
        foreach (var revision in Revisions)
        {
          if (result == null)
          {
            result = revision.LatestRevisionState;
          }
          else if (revision.LatestRevisionState.Level >= result.Level)
          {
            result = revision.LatestRevisionState;
          }
        }

        foreach (var group in RevisionGroups)
        {
          var state = group.HighestState;
          if (result == null)
          {
            result = state;
          }
          else if (state.Level >= result.Level)
          {
            result = state;
          }
        }
        
        return result;
      }
    }

    public string ExpandedId
    {
      get
      {
        if (ParentGroup == null)
        {
          return Id;
        }

        // For example, parent "1" and this group "B" give "1", the level-one separator and "B" at
        // depth three, but only "B" at depth two.
        return RevisionScheme.GetCompoundGroupId(ParentGroup.Id, Id);
      }
    }

    public string RevisionGroupName
    {
      get
      {
        // A non-empty group type gives a name such as "<type> <expanded id>". Otherwise only a
        // level-one group with revisions gets a name, taken from its latest revision.
        if (!GroupType.Equals(string.Empty))
        {
          return string.Format("{0} {1}", GroupType, ExpandedId);
        }
        
        if (Level.Equals(TRevisionLevel.RevisionLevelOne) && LatestRevision != null)
        {
          return "Latest - Rev.  " + LatestRevision.Id;
        }
        
        return string.Empty;
      }
    }

    public bool HasManyChildren
    {
      get
      {
        if (Level.Equals(TRevisionLevel.RevisionLevelTwo))
        {
          // Top groups count child groups; level-one groups count revisions.
          return RevisionGroups != null && RevisionGroups.Count > 1;
        }
        return Revisions != null && Revisions.Count > 1;
      }
    }

    public ObservableCollectionEx<RevisionGroup> RevisionGroups { get; } = new ObservableCollectionEx<RevisionGroup>();

    /// <summary>
    /// Re-sorted with RevisionComparison on every add, so the last entry is the latest revision.
    /// </summary>
    public List<Revision> Revisions { get; } = new List<Revision>();

    public RevisionGroup(ReleasedItem releasedItem, RevisionGroup parentGroup, string id)
    {
      ReleasedItem = releasedItem;
      ParentGroup = parentGroup;
      Id = id;
      Expanded = true;
    }

    public void UpdateAncestors()
    {
      // Child groups come first, then this group's own revisions.
      foreach (var group in RevisionGroups)
      {
        group.UpdateAncestors();
      }

      foreach (var revision in Revisions)
      {
        revision.UpdateAncestors();
      }
    }

    public RevisionGroup FindRevisionGroup(string groupId)
    {
      return RevisionGroups.FirstOrDefault(group => group.Id.Equals(groupId));
    }

    public RevisionGroup AddRevisionGroup(string groupId)
    {
      var group = FindRevisionGroup(groupId);
      if (group == null)
      {
        group = new RevisionGroup(ReleasedItem, this, groupId);
        RevisionGroups.Add(group);
        // This group is passed as the comparer; Compare uses only its arguments.
        RevisionGroups.Sort(x => x, this);
      }

      return group;
    }

    public Revision FindRevision(string idBase)
    {
      return Revisions.FirstOrDefault(revision => revision.IdBase.Equals(idBase));
    }

    public Revision AddRevision(string idBase)
    {
      var revision = FindRevision(idBase);
      if (revision == null)
      {
        revision = new Revision(this, idBase);
        Revisions.Add(revision);
        Revisions.Sort(RevisionComparison);
      }

      return revision;
    }

    public Revision FindRevisionByGuid(string guid)
    {
      // Depth-first search that checks this group's own revisions before descending into child
      // groups.
      var result = Revisions.FirstOrDefault(r => r.Guid.Equals(guid));
      if (result != null)
      {
        return result;
      }

      foreach (var group in RevisionGroups)
      {
        result = group.FindRevisionByGuid(guid);
        if (result != null)
        {
          return result;
        }
      }

      return null;
    }

    public int Compare(RevisionGroup x, RevisionGroup y)
    {
      if (x == null || y == null)
      {
        throw new ArgumentNullException();
      }

      // Alphanumeric sequences compare as text, case-insensitively; numerical ones compare as
      // parsed integers, so "9" sorts before "10", with unparsable ids as 0.
      RevisionSequence sequence = x.RevisionScheme.Levels[(int)x.Level].Sequence;
      // The sequence is taken from x's level alone, which matches y's when siblings are sorted.
      switch (sequence)
      {
        case RevisionSequence.RevisionAlphaNumericUpperCase:
        case RevisionSequence.RevisionAlphaNumericLowerCase:
          return string.Compare(x.Id, y.Id, StringComparison.InvariantCultureIgnoreCase);
        default:
          int t1;
          int.TryParse(x.Id, out t1);

          int t2;
          int.TryParse(y.Id, out t2);
          return t1 - t2;
      }
    }
  }
}
