/*
 * Info-level violation listing what a component duplicates when matched on a parameter value. The
 * constructor builds both texts once from the local and server duplicate records. Each text starts
 * with a title taken from the first record, followed by one bullet line per local source and one
 * line for all server matches. Description and ToolTip return those stored strings, so later
 * changes to the input lists do not show up in them.
 */
using LibraryMigrator.Contracts.Violations;
using System;
using System.Linq;
using System.Collections.Generic;
using LibraryMigrator.Engine.ComponentDuplicates;
using System.Text;
using Melnotro.Edp.Classes;

namespace LibraryMigrator.Engine.Violations
{
    public class ViolationComponentIsDuplicatedByParameter : ViolationComponentIsDuplicatedBase
    {
        private const string FmtTitleComponentsInfo = "Component {0} is duplicated with components by parameter {1} ({2}):";
        private const string FmtLocalComponentsInfo = "Local components: {0} ({1})";
        private const string FmtServerComponentsInfo = "Server components: {0}";

        private string description;
        private string toolTip;

        public override ViolationKind Kind => ViolationKind.ComponentIsDuplicatedByParameter;
        public override string Description => description;
        public override string ToolTip => toolTip;

        public ViolationComponentIsDuplicatedByParameter(IEnumerable<ComponentDuplicateInfoByParameter> localComponentDuplicateInfoList,
            IEnumerable<ComponentDuplicateInfoByParameter> serverComponentDuplicateInfoList,
            ServerComponent component, ViolationLevel? level) : base(component, level)
        {
            BuildData(localComponentDuplicateInfoList, serverComponentDuplicateInfoList);
        }

        private void BuildData(IEnumerable<ComponentDuplicateInfoByParameter> localComponentDuplicateInfoList,
            IEnumerable<ComponentDuplicateInfoByParameter> serverComponentDuplicateInfoList)
        {
            // Only this one record feeds the title: the first local record, or the first server
            // record when there is no local one. Parameter names and values of any other records
            // never appear.
            ComponentDuplicateInfoByParameter info = localComponentDuplicateInfoList.FirstOrDefault() ?? serverComponentDuplicateInfoList.FirstOrDefault();
            // With both lists empty there is nothing to describe, so construction fails with
            // ArgumentException.
            if (info == null)
                throw new ArgumentException("Component duplicate info is not found");

            StringBuilder shortInfoTextBuilder = new StringBuilder();
            StringBuilder fullInfoTextBuilder = new StringBuilder();
            // For example, component R5 matched on parameter Value with 10k gives "Component R5 is
            // duplicated with components by parameter Value (10k):".
            string titleInfo = string.Format(FmtTitleComponentsInfo, Component.Name, info.ParameterName, info.ParameterValue);
            shortInfoTextBuilder.Append(titleInfo);
            fullInfoTextBuilder.Append(titleInfo);
            // Each pair adds one indented "    - " line, on a new line, to both texts. Item1 goes
            // to the Description text and Item2 to the ToolTip text.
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

        private List<Tuple<string, string>> GetOriginalComponentsInfoList(IEnumerable<ComponentDuplicateInfoByParameter> localComponentDuplicateInfoList,
            IEnumerable<ComponentDuplicateInfoByParameter> serverComponentDuplicateInfoList)
        {
            List<Tuple<string, string>> originalComponentsInfoList = new List<Tuple<string, string>>();
            if (localComponentDuplicateInfoList.Any())
            {
                // Local matches are split by OriginalComponentSource in order of first appearance,
                // giving one line per source, such as "Local components: A, B (LibX)".
                foreach (var group in localComponentDuplicateInfoList.GroupBy(i => i.OriginalComponentSource))
                {
                    IEnumerable<string> componentIds = group.Select(i => i.OriginalComponentId);
                    // Item1 is formatted with the complete ID list and Item2 with the capped one.
                    originalComponentsInfoList.Add(new Tuple<string, string>(string.Format(FmtLocalComponentsInfo, PrepareFullComponentIdsInfo(componentIds), group.Key), 
                        string.Format(FmtLocalComponentsInfo, PrepareShortComponentIdsInfo(componentIds), group.Key)));
                }
            }

            // Server matches are not grouped: all their IDs share one line with no source suffix.
            if (serverComponentDuplicateInfoList.Any())
            {
                IEnumerable<string> componentIds = serverComponentDuplicateInfoList.Select(i => i.OriginalComponentId);
                originalComponentsInfoList.Add(new Tuple<string, string>(string.Format(FmtServerComponentsInfo, PrepareFullComponentIdsInfo(componentIds)), 
                    string.Format(FmtServerComponentsInfo, PrepareShortComponentIdsInfo(componentIds))));
            }

            return originalComponentsInfoList;
        }
    }
}
