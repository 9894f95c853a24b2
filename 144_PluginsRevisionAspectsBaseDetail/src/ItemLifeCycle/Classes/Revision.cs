/*
 * Models one revision inside a level-one group. It holds the base id, a date-ordered list of
 * lifecycle states and the ids of its ancestor. Its level-two and level-one ids, its scheme and
 * its lifecycle are not stored: they are read through Group and the group's ReleasedItem, so Group
 * must be set. GetNextRevision builds the compound id of a following revision. It increments the
 * latest id at the chosen level, resets the lower levels to their initial ids, and can write the
 * result into a revision record.
 */
using Plugins.RevisionAspects.BaseDetails.Wpf.ItemLifeCycle.Helpers;
using VaultExplorer.Common.Managers;
using DXP;
using System;
using System.Linq;
using VaultExplorer.Common.Enums;
using VaultExplorer.Common.Utils;
using VaultExplorer.Common.SDK;
using Melnotro.Controls.Wpf;

namespace Plugins.RevisionAspects.BaseDetails.Wpf.ItemLifeCycle.Classes
{
  /// <summary>
  /// Represents an item revision.
  /// </summary>
  public class Revision : AbstractRevisionObject
  {
    /// <summary>
    /// Being true makes GetNextRevision log every result it computes.
    /// </summary>
    private const bool DeepDiagnosticsOn = true;

    public Revision Ancestor { get; set; }

    public string Description { get; set; }

    public RevisionGroup Group { get; set; }

    public bool Expanded { get; set; }

    public string AncestorIdLevel2 { get; set; }

    public string AncestorIdLevel1 { get; set; }

    public string AncestorIdBase { get; set; }

    public IULB_ItemRevision DItemRevision { get; set; }

    /// <summary>
    /// Sorted by Changed after every add, so the last entry is the latest state.
    /// </summary>
    public ObservableCollectionEx<RevisionState> States { get; } = new ObservableCollectionEx<RevisionState>();

    public bool HasManyStates
    {
      get
      {
        return States != null && States.Count > 1;
      }
    }

    public ReleasedItem ReleasedItem
    {
      get { return Group.ReleasedItem; }
    }

    public string IdLevel2
    {
      get
      {
        // Empty for a revision held directly by a top group; revisions built by
        // ReleasedItem.AddRevsion sit one level lower, so they get their parent group's id.
        if (Group.ParentGroup == null)
        {
          return string.Empty;
        }
        
        return Group.ParentGroup.Id;
      }
    }

    public string IdLevel1
    {
      get { return Group.Id; }
    }

    public string IdBase
    {
      get { return Id; }
    }

    public string RevisionId
    {
      // Read from the underlying record rather than composed from the level ids.
      get { return DItemRevision.GetRevisionId(); }
    }

    public StateDefinition State
    {
      // Null when the revision has no states yet.
      get { return LatestRevisionState?.State; }
    }

    public RevisionScheme RevisionScheme
    {
      get { return Group.RevisionScheme; }
    }

    public LifecycleDefinition LifecycleDefinition
    {
      get { return Group.LifecycleDefinition; }
    }

    public RevisionState LatestRevisionState
    {
      get { return States.LastOrDefault(); }
    }

    public bool IsLatestInGroup
    {
      // Reference comparison with the last entry of the group's sorted Revisions.
      get { return Group.LatestRevision == this; }
    }

    private bool isSelected;

    public string Guid
    {
      get
      {
        return DItemRevision?.GetGUID() ?? string.Empty;
      }
    }

    public string RevisionActionParameters
    {
      // For example "ItemGUID=<item>|RevisionGUID=<revision>".
      get { return ReleasedItem.ItemActionParameters + "|" + string.Format("RevisionGUID={0}", Guid); }
    }

    public string RevisionName
    {
      get { return "Rev. " + RevisionId; }
    }

    public bool IsSelected
    {
      get { return isSelected; }
      set { Set(ref isSelected, value); }
    }

    public Revision(RevisionGroup revisionGroup, string id)
    {
      Group = revisionGroup;
      Id = id;
      Expanded = true;
      AncestorIdLevel2 = string.Empty;
      AncestorIdLevel1 = string.Empty;
      AncestorIdBase = string.Empty;
      Description = string.Empty;
      DItemRevision = null;
      IsSelected = false;
    }

    public void UpdateAncestors()
    {
      // Searches the whole item by the stored ancestor ids; null when no revision has those ids.
      Ancestor = Group.ReleasedItem.FindRevision(AncestorIdLevel2, AncestorIdLevel1, AncestorIdBase);
    }

    public RevisionState AddState(StateDefinition state, DateTime changed, string createdBy, IULB_LifeCycleStateChange stateChange)
    {
      // States are deduplicated by exact timestamp: a second state with the same Changed value
      // returns the existing one, and its arguments are ignored.
      var result = States.FirstOrDefault(s => s.Changed.Equals(changed));
      if (result == null)
      {
        result = new RevisionState(this, state, changed, createdBy, stateChange);
        States.Add(result);
        States.Sort(s => s.Changed);
      }

      return result;
    }

    public string GetNextRevision(TRevisionLevel incrementLevel, IULB_ItemRevision revision = null)
    {
      string l1;
      string l2;
      string @base;
      // Base-level settings, used to reset the base id whenever a higher level increments.
      var rslBase = RevisionScheme.Levels[0];

      // For a revision with ids ("1","B","3"), RevisionLevelBase keeps "1" and "B" and increments
      // the group's latest base id, not this revision's own "3". RevisionLevelOne keeps "1",
      // increments the latest level-one id and resets the base. RevisionLevelTwo increments the
      // item's latest level-two id and resets both lower levels.
      switch (incrementLevel)
      {
        case TRevisionLevel.RevisionLevelBase:
          l2 = IdLevel2;
          l1 = IdLevel1;
          @base = GetNextRevisionPiece(incrementLevel);
          break;
        case TRevisionLevel.RevisionLevelOne:
          l2 = IdLevel2;
          l1 = GetNextRevisionPiece(incrementLevel);
          @base = VaultExplorer.Common.Utils.Helpers.GetInitialRevId(rslBase.Sequence, rslBase.MinimumWidth, "");
          break;
        case TRevisionLevel.RevisionLevelTwo:
          var rslOne = RevisionScheme.Levels[1];
          l2 = GetNextRevisionPiece(incrementLevel);
          l1 = VaultExplorer.Common.Utils.Helpers.GetInitialRevId(rslOne.Sequence, rslOne.MinimumWidth, "");
          @base = VaultExplorer.Common.Utils.Helpers.GetInitialRevId(rslBase.Sequence, rslBase.MinimumWidth, "");
          break;
        default:
          return string.Empty;
      }

      if (revision != null)
      {
        // Writes the level ids, separators and compound id into the given record before the string
        // result is built.
        RevisionScheme.SetCompoundRevisionId(l2, l1, @base, revision);
      }

      var result = RevisionScheme.GetCompoundRevisionId(l2, l1, @base);

      Logger.DebugIf(DeepDiagnosticsOn, "Revision.GetNextRevision(lvl:" + incrementLevel + ", schDepth:" + RevisionScheme.SchemeDepth + "): " + result);
      return result;
    }

    public string GetNextRevisionPiece(TRevisionLevel incrementLevel)
    {
      // Levels is indexed by the level's enum value.
      RevisionSchemeLevel rslType = RevisionScheme.Levels[(int)incrementLevel];
      string id;
      switch (incrementLevel)
      {
        case TRevisionLevel.RevisionLevelOne:
          // The latest sibling group under the same parent, not this revision's own group.
          id = Group.ParentGroup.LatestGroup.Id;
          break;
        case TRevisionLevel.RevisionLevelBase:
          id = Group.LatestRevision.IdBase;
          break;
        default:
          // RevisionLevelTwo, and any other value, increments the item's latest top group id.
          id = ReleasedItem.LatestGroup.Id;
          break;
      }
      return VaultExplorer.Common.Utils.Helpers.IncrementRevId(rslType.Sequence, rslType.MinimumWidth, id);
    }
  }
}
