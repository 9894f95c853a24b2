/*
 * Pairs one manufacturer part choice with a list of alias part choices, which is empty at
 * construction and filled by callers.
 */
using System.Collections.Generic;

namespace LibraryMigrator.Engine.ComponentDuplicates
{
    public class PartChoiceRequestInfo
    {
        #region Properties

        public PartChoiceSourceInfo PartChoiceInfo { get; }

        public List<PartChoiceSourceInfo> AliasPartChoiceInfoList { get; }

        #endregion

        #region Constructors

        public PartChoiceRequestInfo(PartChoiceSourceInfo partChoiceInfo)
        {
            PartChoiceInfo = partChoiceInfo;

            AliasPartChoiceInfoList = new List<PartChoiceSourceInfo>();
        }

        #endregion
    }
}
