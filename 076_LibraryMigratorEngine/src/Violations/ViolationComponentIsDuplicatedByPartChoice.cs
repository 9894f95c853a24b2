/*
 * Info-level violation listing what a component duplicates when matched on part choices. The
 * constructor builds the Description and ToolTip strings once: a fixed title, then one bullet line
 * per group. Local records are grouped first by manufacturer name plus part number and then by
 * original source. Server records are grouped only by manufacturer name plus part number. Both
 * groupings use private dictionary helpers with case-insensitive keys, and each group line is
 * formatted twice, once with the complete ID list and once with the capped one.
 */
using LibraryMigrator.Contracts.Violations;
using System;
using System.Linq;
using System.Collections.Generic;
using LibraryMigrator.Engine.ComponentDuplicates;
using System.Text;

namespace LibraryMigrator.Engine.Violations
{
    public class ViolationComponentIsDuplicatedByPartChoice : ViolationComponentIsDuplicatedBase
    {
        private const string FmtTitleComponentsInfo = "Component {0} is duplicated with components by Part Choices:";
        /// <summary>
        /// The placeholders are the IDs, then the manufacturer-plus-part-number key, then the
        /// source. The server format drops the source.
        /// </summary>
        private const string FmtLocalComponentsInfo = "Local components: {0} ({1}) ({2})";
        private const string FmtServerComponentsInfo = "Server components: {0} ({1})";

        private string description;
        private string toolTip;

        public override ViolationKind Kind => ViolationKind.ComponentIsDuplicatedByPartChoice;
        public override string Description => description;
        public override string ToolTip => toolTip;

        public ViolationComponentIsDuplicatedByPartChoice(IEnumerable<ComponentDuplicateInfoByPartChoice> localComponentDuplicateInfoList,
            IEnumerable<ComponentDuplicateInfoByPartChoice> serverComponentDuplicateInfoList,
            ServerComponent component, ViolationLevel? level) : base(component, level)
        {
            BuildData(localComponentDuplicateInfoList, serverComponentDuplicateInfoList);
        }

        private void BuildData(IEnumerable<ComponentDuplicateInfoByPartChoice> localComponentDuplicateInfoList,
            IEnumerable<ComponentDuplicateInfoByPartChoice> serverComponentDuplicateInfoList)
        {
            // Unlike the by-parameter variant, empty input does not throw; with no records, both
            // texts are just the title.
            StringBuilder shortInfoTextBuilder = new StringBuilder();
            StringBuilder fullInfoTextBuilder = new StringBuilder();
            string titleInfo = string.Format(FmtTitleComponentsInfo, Component.Name);
            shortInfoTextBuilder.Append(titleInfo);
            fullInfoTextBuilder.Append(titleInfo);
            // Item1 of each pair is appended to the Description text and Item2 to the ToolTip
            // text, each on a new line after "    - ".
            foreach (Tuple<string, string> originalComponentsInfo in GetOriginalComponentsInfoList(localComponentDuplicateInfoList, serverComponentDuplicateInfoList))
            {
                shortInfoTextBuilder.Append(Environment.NewLine);
                shortInfoTextBuilder.Append("    - " + originalComponentsInfo.Item1);
                fullInfoTextBuilder.Append(Environment.NewLine);
                fullInfoTextBuilder.Append("    - " + originalComponentsInfo.Item2);
            }
            description = shortInfoTextBuilder.ToString();
            toolTip = fullInfoTextBuilder.ToString();
        }

        private List<Tuple<string, string>> GetOriginalComponentsInfoList(IEnumerable<ComponentDuplicateInfoByPartChoice> localComponentDuplicateInfoList,
            IEnumerable<ComponentDuplicateInfoByPartChoice> serverComponentDuplicateInfoList)
        {
            List<Tuple<string, string>> originalComponentsInfoList = new List<Tuple<string, string>>();
            if (localComponentDuplicateInfoList.Any())
            {
                // The outer loop runs per part choice and the inner loop per source within it. A
                // part choice found in two local sources therefore gives two lines, e.g. "Local
                // components: C1, C2 (MfrA P100) (LibX)".
                foreach (KeyValuePair<string, List<ComponentDuplicateInfoByPartChoice>> pair in GroupDuplicateInfoListByPartChoice(localComponentDuplicateInfoList))
                {
                    foreach (KeyValuePair<string, List<ComponentDuplicateInfoByPartChoice>> groupedPair in GroupDuplicateInfoListBySource(pair.Value))
                    {
                        IEnumerable<string> componentIds = groupedPair.Value.Select(i => i.OriginalComponentId);
                        originalComponentsInfoList.Add(new Tuple<string, string>(
                            string.Format(FmtLocalComponentsInfo, PrepareFullComponentIdsInfo(componentIds), pair.Key, groupedPair.Key), 
                            string.Format(FmtLocalComponentsInfo, PrepareShortComponentIdsInfo(componentIds), pair.Key, groupedPair.Key)));
                    }
                }
            }

            if (serverComponentDuplicateInfoList.Any())
            {
                foreach (KeyValuePair<string, List<ComponentDuplicateInfoByPartChoice>> pair in GroupDuplicateInfoListByPartChoice(serverComponentDuplicateInfoList))
                {
                    // All server IDs for one part choice go on one line, whatever their source.
                    IEnumerable<string> componentIds = pair.Value.Select(i => i.OriginalComponentId);
                    originalComponentsInfoList.Add(new Tuple<string, string>(
                        string.Format(FmtServerComponentsInfo, PrepareFullComponentIdsInfo(componentIds), pair.Key),
                        string.Format(FmtServerComponentsInfo, PrepareShortComponentIdsInfo(componentIds), pair.Key)));
                }
            }

            return originalComponentsInfoList;
        }

        /// <summary>
        /// Builds a case-insensitive map from "ManufacturerName ManufacturerPartNumber" to the
        /// records that share it. Each list keeps its records in input order.
        /// </summary>
        private Dictionary<string, List<ComponentDuplicateInfoByPartChoice>> GroupDuplicateInfoListByPartChoice(IEnumerable<ComponentDuplicateInfoByPartChoice> duplicateInfoList)
        {
            // OrdinalIgnoreCase makes "MfrA p100" and "MFRA P100" one group. The key text shown is
            // the spelling of the first record seen.
            Dictionary<string, List<ComponentDuplicateInfoByPartChoice>> groupedDuplicateInfoList = new Dictionary<string, List<ComponentDuplicateInfoByPartChoice>>(StringComparer.OrdinalIgnoreCase);
            foreach (ComponentDuplicateInfoByPartChoice duplicateInfo in duplicateInfoList)
            {
                // Interpolation turns a null name or number into an empty segment, so a record
                // with neither value is keyed as a single space.
                string key = $"{duplicateInfo.ManufacturerName} {duplicateInfo.ManufacturerPartNumber}";
                List<ComponentDuplicateInfoByPartChoice> groupDuplicateInfoList;
                // Reuses the list already stored under this key, or creates one and registers it
                // on first sight, so the append below always has a target.
                if (groupedDuplicateInfoList.ContainsKey(key))
                    groupDuplicateInfoList = groupedDuplicateInfoList[key];
                else
                {
                    groupDuplicateInfoList = new List<ComponentDuplicateInfoByPartChoice>();
                    groupedDuplicateInfoList.Add(key, groupDuplicateInfoList);
                }
                groupDuplicateInfoList.Add(duplicateInfo);
            }
            return groupedDuplicateInfoList;
        }

        /// <summary>
        /// Same bucketing as the part-choice helper, keyed case-insensitively on
        /// OriginalComponentSource. A null source would make the Dictionary lookup throw
        /// ArgumentNullException.
        /// </summary>
        private Dictionary<string, List<ComponentDuplicateInfoByPartChoice>> GroupDuplicateInfoListBySource(IEnumerable<ComponentDuplicateInfoByPartChoice> duplicateInfoList)
        {
            Dictionary<string, List<ComponentDuplicateInfoByPartChoice>> groupedDuplicateInfoList = new Dictionary<string, List<ComponentDuplicateInfoByPartChoice>>(StringComparer.OrdinalIgnoreCase);
            foreach (ComponentDuplicateInfoByPartChoice duplicateInfo in duplicateInfoList)
            {
                List<ComponentDuplicateInfoByPartChoice> groupDuplicateInfoList;
                if (groupedDuplicateInfoList.ContainsKey(duplicateInfo.OriginalComponentSource))
                    groupDuplicateInfoList = groupedDuplicateInfoList[duplicateInfo.OriginalComponentSource];
                else
                {
                    groupDuplicateInfoList = new List<ComponentDuplicateInfoByPartChoice>();
                    groupedDuplicateInfoList.Add(duplicateInfo.OriginalComponentSource, groupDuplicateInfoList);
                }
                groupDuplicateInfoList.Add(duplicateInfo);
            }
            return groupedDuplicateInfoList;
        }
    }
}
