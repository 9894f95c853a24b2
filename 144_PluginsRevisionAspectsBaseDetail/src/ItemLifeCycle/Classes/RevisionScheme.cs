/*
 * Holds a revision naming scheme: its depth and one settings object per revision level. It
 * composes compound revision ids and group ids from per-level ids. Clear installs default levels
 * and depth three; SetStateFromObject replaces them with the levels read from a scheme record. The
 * depth decides which levels appear in composed ids.
 */
using DXP;
using System.Collections.Generic;
using Plugins.RevisionAspects.BaseDetails.Wpf.ItemLifeCycle.Helpers;
using VaultExplorer.Common.Enums;
using VaultExplorer.Common.Managers;

namespace Plugins.RevisionAspects.BaseDetails.Wpf.ItemLifeCycle.Classes
{
  /// <summary>
  /// Represents a revision scheme.
  /// </summary>
  public class RevisionScheme
  {
    private const bool DeepDiagnosticsOn = false;

    /// <summary>
    /// Membership lists for the depth tests: level one is used at depth two or three, and level two
    /// only at depth three.
    /// </summary>
    private static readonly IList<RevisionDepth> revisionDepths2And3 = new[] {RevisionDepth.RevisionDepthTwo, RevisionDepth.RevisionDepthThree};
    private static readonly IList<RevisionDepth> revisionDepth3 = new[] {RevisionDepth.RevisionDepthThree};
    private static readonly IList<TRevisionLevel> allTRevisionLevels = (TRevisionLevel[]) typeof (TRevisionLevel).GetEnumValues();

    /// <summary>
    /// Indexed by the TRevisionLevel value, with one slot for each enum value.
    /// </summary>
    private readonly RevisionSchemeLevel[] levels = new RevisionSchemeLevel[allTRevisionLevels.Count];
    private RevisionDepth schemeDepth;
    private IULB_RevisionNamingScheme scheme;

    public string ItemRevisionSeparator
    {
      get { return scheme?.GetItemRevisionSeparator() ?? string.Empty; }
    }

    public IList<RevisionSchemeLevel> Levels
    {
      get
      {
        return levels;
      }
    }

    public RevisionDepth SchemeDepth
    {
      get { return schemeDepth; }
    }

    public RevisionScheme()
    {
      Clear();
    }

    public void Clear()
    {
      SetDefaultRevisionLevels();
      // Without an imported scheme, all three levels are used.
      schemeDepth = RevisionDepth.RevisionDepthThree;
      scheme = null;
    }

    public string GetCompoundRevisionId(string idLevel2, string idLevel1, string idBase)
    {
      // Each level's separator is placed before that level's id. For ids ("1","B","3") and
      // separators "." for base, "-" for level one and "" for level two, depth three gives
      // "1-B.3", depth two gives "-B.3" and depth one gives ".3".
      string result = levels[0].Separator + idBase;
      if (revisionDepths2And3.Contains(schemeDepth))
      {
        result = levels[1].Separator + idLevel1 + result;
      }

      if (revisionDepth3.Contains(schemeDepth))
      {
        result = levels[2].Separator + idLevel2 + result;
      }

      return result;
    }

    public void SetCompoundRevisionId(string idLevel2, string idLevel1, string idBase, IULB_ItemRevision revision)
    {
      if (revision == null)
      {
        return;
      }

      revision.ClearRevisionIdLevels();
      revision.ClearRevisionIdSeparators();
      // Level ids are added base first, then level one, then level two, which is the index order
      // ReleasedItem reads back.
      revision.AddRevisionIdLevel(idBase);
      revision.AddRevisionIdSeparator(levels[0].Separator);

      if (revisionDepths2And3.Contains(schemeDepth))
      {
        revision.AddRevisionIdLevel(idLevel1);
        revision.AddRevisionIdSeparator(levels[1].Separator);
      }

      if (revisionDepth3.Contains(schemeDepth))
      {
        revision.AddRevisionIdLevel(idLevel2);
        revision.AddRevisionIdSeparator(levels[2].Separator);
      }

      string revId = GetCompoundRevisionId(idLevel2, idLevel1, idBase);
      
      Logger.DebugIf(DeepDiagnosticsOn, "RevisionScheme.SetCompoundRevisionId(" + revId + ") for " + schemeDepth);

      revision.SetRevisionId(revId);
    }

    public string GetCompoundGroupId(string idLevel2, string idLevel1)
    {
      // Depth one gives an empty id, depth two gives idLevel1, and depth three joins idLevel2 and
      // idLevel1 with the level-one separator.
      var result = string.Empty;
      if (revisionDepths2And3.Contains(schemeDepth))
      {
        result = idLevel1;
      }

      if (revisionDepth3.Contains(schemeDepth))
      {
        result = idLevel2 + levels[1].Separator + result;
      }

      return result;
    }

    public bool SetStateFromObject(IULB_RevisionNamingScheme revisionScheme)
    {
      Clear();
      if (!ImportFromObject(revisionScheme))
      {
        return false;
      }

      // Each imported level goes into the slot for its own level value. A level that fails to
      // import leaves the default settings in place.
      foreach (var nameLevel in Helper.GetRevisionNameLevels(revisionScheme))
      {
        var level = new RevisionSchemeLevel(this);
        if (level.ImportFromObject(nameLevel))
        {
          levels[(int)level.Level] = level;
        }
      }

      // Returns false for a scheme with no levels, even though the scheme record has been stored.
      return revisionScheme.GetLevelCount() > 0;
    }

    private bool ImportFromObject(IULB_RevisionNamingScheme revisionScheme)
    {
      if (revisionScheme == null)
      {
        return false;
      }

      scheme = revisionScheme;
      // A direct cast, so a level count of n becomes the RevisionDepth value n.
      schemeDepth = (RevisionDepth)revisionScheme.GetLevelCount();

      return true;
    }

    private void SetDefaultRevisionLevels()
    {
      foreach (var levelType in allTRevisionLevels)
      {
        // Default slots have no name-level record, so they report an empty group type, an empty
        // separator and a minimum width of 1.
        levels[(int)levelType] = new RevisionSchemeLevel(this, levelType, default(RevisionSequence));
      }
    }
  }
}
