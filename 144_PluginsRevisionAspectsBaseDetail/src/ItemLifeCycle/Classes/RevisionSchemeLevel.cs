/*
 * Holds one level's settings: its level value, its sequence type and an optional name-level
 * record. ImportFromObject replaces the constructor's values with the record's values. After that,
 * the group type, separator and minimum width are read from the record each time they are
 * requested, falling back to empty strings and a width of 1 while no record is attached.
 */
using Plugins.RevisionAspects.BaseDetails.Wpf.ItemLifeCycle.Classes;
using DXP;
using VaultExplorer.Common.Enums;
using VaultExplorer.Common.Utils;

namespace Plugins.RevisionAspects.BaseDetails.Wpf.ItemLifeCycle.Classes
{
  public class RevisionSchemeLevel
  {
    private RevisionScheme revisionScheme;
    private TRevisionLevel level;
    private RevisionSequence sequence;
    private IULB_RevisionNameLevel revisionLevel;

    public string GroupType
    {
      get
      {
        return revisionLevel != null ? revisionLevel.GetHRID() : string.Empty;
      }
    }

    public string Separator
    {
      get { return revisionLevel != null ? revisionLevel.GetSeparator() : string.Empty; }
    }

    public int MinimumWidth
    {
      // Defaults to 1 when no record is attached.
      get { return revisionLevel?.GetMinimumWidth() ?? 1; }
    }

    public TRevisionLevel Level
    {
      get { return level; }
    }

    public RevisionSequence Sequence
    {
      get { return sequence; }
    }

    public RevisionSchemeLevel(RevisionScheme revisionScheme, TRevisionLevel level = TRevisionLevel.RevisionLevelBase, RevisionSequence sequence = RevisionSequence.RevisionNumerical)
    {
      this.revisionScheme = revisionScheme;
      this.level = level;
      this.sequence = sequence;
    }

    public bool ImportFromObject(IULB_RevisionNameLevel revisionNameLevel)
    {
      if (revisionNameLevel == null)
      {
        return false;
      }

      revisionLevel = revisionNameLevel;
      // Replaces the constructor's level; RevisionScheme stores the object in the slot for this
      // value.
      level = (TRevisionLevel)revisionNameLevel.GetLevel();
      // The record supplies the sequence as a string, which is converted to the enum here.
      sequence = VaultExplorer.Common.Utils.Helpers.ULB_RevisionSequenceFromString(revisionNameLevel.GetSequence());

      return true;
    }
  }
}
