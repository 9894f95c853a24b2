/*
 * Turns "Rule" parameters found on a flattened schematic document into rule adapters, then folds
 * rules repeated across a net class into one rule scoped to the class. CollectRuleAdapters walks
 * nets with their ports and removed port connectors, then components with their pins, sheet
 * symbols and the document itself, handing each object to CollectRuleAdaptersFromObject, which
 * parses the parameter text. MergeRuleAdaptersByNetClassAdapters then groups identical rules and
 * builds a merge info for each net class a group fits. It replaces the grouped rules with merged
 * ones, and the project's NetClassSeparateForBusSections option decides whether a class contained
 * in a larger class still gets its own rule. The combined list is sorted before it is returned.
 */
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.Compilation.Adapters.Extension;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.ProjectContent.Project;
using Pcbtypes;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Utils;
using RT_Workspace;
using TRuleKind = RT_PCB.TRuleKind;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Sch.Compilation.Adapters.Collectors
{
    public class RuleAdaptersCollector
    {
        public RuleAdaptersCollector(DocumentFlattenedAdapter docFlattenedAdapter)
        {
            this.docFlattenedAdapter = docFlattenedAdapter;
            // Class generation options are read once here; TryMergeRuleAdaptersUsingMergeInfo
            // consults them for every merge info.
            classGenOptions = docFlattenedAdapter.Project.ProjectData.GetOptions().ClassGenOptions;
        }

        public IReadOnlyList<RuleAdapter> CollectRuleAdapters()
        {
            List<RuleAdapter> ruleAdapters = new List<RuleAdapter>();
            // Each net contributes its own rules first, then those of its ports and of its removed
            // net items, of which only port connectors are kept.
            foreach (INet net in UDMUtils.GetObjects<INet>(docFlattenedAdapter.DM_NetCount(), i => docFlattenedAdapter.DM_Nets(i)))
            {
                CollectRuleAdaptersFromObject(net, ruleAdapters);
                foreach (INetItem netItem in UDMUtils.GetObjects<INetItem>(net.DM_PortCount(), i => net.DM_Ports(i))
                    .Concat(UDMUtils.GetObjects<INetItem>(net.DM_RemovedNetItemCount(), i => net.DM_RemovedNetItems(i))
                        .Where(removedNetItem => removedNetItem.DM_ObjectKind() == TWorkspaceObjectId.eSMPortConnector)))
                {
                    CollectRuleAdaptersFromObject(netItem, ruleAdapters);
                }
            }

            foreach (IComponent component in UDMUtils.GetObjects<IComponent>(docFlattenedAdapter.DM_ComponentCount(), i => docFlattenedAdapter.DM_Components(i)))
            {
                CollectRuleAdaptersFromObject(component, ruleAdapters);
                foreach (INetItem pin in UDMUtils.GetObjects<INetItem>(component.DM_PinCount(), i => component.DM_Pins(i)))
                {
                    CollectRuleAdaptersFromObject(pin, ruleAdapters);
                }
            }

            foreach (ISheetSymbol sheetSymbol in UDMUtils.GetObjects<ISheetSymbol>(docFlattenedAdapter.DM_SheetSymbolCount(), i => docFlattenedAdapter.DM_SheetSymbols(i)))
            {
                CollectRuleAdaptersFromObject(sheetSymbol, ruleAdapters);
            }

            // The flattened document is itself a parameter owner, so document-level rules are
            // collected too, after all nets, components and sheet symbols.
            CollectRuleAdaptersFromObject(docFlattenedAdapter, ruleAdapters);

            List<NetClassAdapter> netClassAdapters = UDMUtils.GetObjectAdapters<NetClassAdapter>(
                docFlattenedAdapter.DM_NetClassCount(), i => docFlattenedAdapter.DM_NetClasses(i)).ToList();

            // Merging runs on the full list, so rules from nets, pins and other objects can fall
            // into the same group when their kind, attributes, description and name agree.
            MergeRuleAdaptersByNetClassAdapters(ruleAdapters, netClassAdapters);

            // The merge step appends merged rules at the end, so this sort sets the final order
            // through RuleAdapter.Compare rather than collection order.
            ruleAdapters.Sort(RuleAdapter.Compare);
            return ruleAdapters;
        }

        private void CollectRuleAdaptersFromObject(IDMObject obj, List<RuleAdapter> ruleAdapters)
        {
            foreach (IParameter parameter in UDMUtils.GetObjects<IParameter>(obj.DM_ParameterCount(), obj.DM_Parameters))
            {
                // Only parameters named Rule, in any letter case, describe rules; other parameters
                // are ignored.
                if ("Rule".Equals(parameter.DM_Name(), StringComparison.OrdinalIgnoreCase))
                {
                    // Example: raw text "RuleKind{}Width|Name{}W1" becomes
                    // "RuleKind=Width|Name=W1" and splits into "RuleKind=Width" and "Name=W1";
                    // empty pieces from doubled separators are dropped, and null text yields an
                    // empty list.
                    List<string> ruleParameters = (parameter.DM_RawText() ?? string.Empty).Replace("{}", "=")
                        .Split(new string[] { "[]", "|" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                    string ruleKindStr = ruleParameters.FirstOrDefault(ruleParameter => ruleParameter.StartsWith("RuleKind=", StringComparison.OrdinalIgnoreCase));
                    // A rule without a RuleKind entry, or whose value TryGetRuleKind rejects, is
                    // skipped; the entry is read here, before RemoveRedundantRuleParameters drops
                    // it.
                    if (ruleKindStr == null || !ruleKindStr.Substring("RuleKind=".Length).TryGetRuleKind(out TRuleKind ruleKind))
                        continue;
                    RemoveRedundantRuleParameters(ruleParameters);
                    // The first scope comes from the owning object when it implements IDMObjectExt
                    // and returns a value, otherwise All; the second is always All, which the
                    // merge filters later require.
                    string scope1 = (obj as IDMObjectExt)?.GetRuleScope() ?? "All";
                    string scope2 = "All";
                    // Name and ClassNames are taken out of the list so they do not end up in the
                    // attribute string that rule matching compares.
                    string ruleName = ruleParameters.FirstOrDefault(ruleParameter => ruleParameter.StartsWith("Name=", StringComparison.OrdinalIgnoreCase));
                    string ruleNameStr;
                    if (ruleName != null)
                    {
                        ruleNameStr = ruleName.Substring("Name=".Length);
                        ruleParameters.Remove(ruleName);
                    }
                    else ruleNameStr = string.Empty;
                    string classNames = ruleParameters.FirstOrDefault(ruleParameter => ruleParameter.StartsWith("ClassNames=", StringComparison.OrdinalIgnoreCase));
                    List<string> classNamesList;
                    if (classNames != null)
                    {
                        // Class names are separated by semicolons; an empty value still yields one
                        // empty entry.
                        classNamesList = classNames.Substring("ClassNames=".Length).Split(';').ToList();
                        ruleParameters.Remove(classNames);
                    }
                    else classNamesList = new List<string>();
                    // Whatever remains is rejoined with | as the attribute string, e.g. "Width=10"
                    // and "Min=5" become "Width=10|Min=5", in the order they had in the raw text.
                    string attributes = string.Join("|", ruleParameters);
                    string description = parameter.DM_Description();
                    string uniqueId = GetUniqueIdInAppropriateForm(parameter);
                    IDocument parentDoc = parameter.DM_OwnerDocument();
                    // Each rule gets a freshly created Layer3Id, which the merge step uses to
                    // track which rules it has already grouped.
                    RuleAdapter ruleAdapter = new RuleAdapter(Layer3Id.Create(), ruleKind, scope1, scope2, attributes, description, ruleNameStr, uniqueId, parentDoc, classNamesList);
                    ruleAdapter.SetDefinedByLogicalDocument(true);
                    ruleAdapters.Add(ruleAdapter);
                }
            }
        }

        /// <summary>
        /// Checks that a split entry names expectedName, ignoring case: "Layer=Top" and "layer"
        /// match "Layer", while "LayerSet=1" does not because the character after the name is not
        /// '='. The length test comes first so the index is read only when the entry is longer than
        /// the name.
        /// </summary>
        private bool ParameterNameEquals(string parameter, string expectedName)
        {
            return (parameter.Length <= expectedName.Length || parameter[expectedName.Length] == '=')
                    && parameter.StartsWith(expectedName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Walks backwards so RemoveAt never shifts entries that are still to be visited.
        /// </summary>
        private void RemoveRedundantRuleParameters(List<string> ruleParameters)
        {
            for (int i = ruleParameters.Count - 1; i >= 0; i--)
            {
                string param = ruleParameters[i];
                if (RedundantParametersNames.Any(p => ParameterNameEquals(param, p)))
                    ruleParameters.RemoveAt(i);
            }
        }

        /// <summary>
        /// Returns the parameter's unique id, with a hyphen and a part built from the harness
        /// entries path appended when the parameter adapter came from a net item directive inferred
        /// from a harness.
        /// </summary>
        private string GetUniqueIdInAppropriateForm(IParameter parameter)
        {
            if (parameter is ParameterAdapter paramAdapter 
                && paramAdapter.OriginalOwnerObject is NetItemDirectiveAdapter netItemDirectiveAdapter 
                && netItemDirectiveAdapter.Info.IsInferredFromHarness())
            {
                return parameter.DM_UniqueId() + "-" + ConnectionSignalUtils.GetHarnessEntriesPartOfSignalName(netItemDirectiveAdapter.Info.HarnessEntriesPath);
            }

            return parameter.DM_UniqueId();
        }

        /// <summary>
        /// Replaces groups of identical rules that apply to net classes with merged rules scoped to
        /// those classes. Removals and additions are only queued while ruleAdapters is enumerated,
        /// since changing a List&lt;T&gt; inside foreach throws, and are applied at the end; merged
        /// rules are therefore not regrouped in this pass.
        /// </summary>
        private void MergeRuleAdaptersByNetClassAdapters(List<RuleAdapter> ruleAdapters, List<NetClassAdapter> netClassAdapters)
        {
            if (netClassAdapters.Count == 0) // Early exit
                return;

            HashSet<Layer3Id> processedRuleAdaptersIds = new HashSet<Layer3Id>();
            List<RuleAdapter> ruleAdaptersToAdd = new List<RuleAdapter>();
            List<RuleAdapter> ruleAdaptersToRemove = new List<RuleAdapter>();
            foreach (RuleAdapter ruleAdapter in ruleAdapters)
            {
                // An adapter already placed in an earlier group is skipped, so each rule joins at
                // most one group.
                if (processedRuleAdaptersIds.Contains(ruleAdapter.Id))
                    continue;

                // The group includes ruleAdapter itself, because it matches itself and has not yet
                // been marked processed.
                List<RuleAdapter> matchingRuleAdapters = GetMatchingRuleAdapters(ruleAdapter, ruleAdapters, processedRuleAdaptersIds);
                // A lone rule has nothing to merge with and stays as collected.
                if (matchingRuleAdapters.Count <= 1)
                    continue;

                // One group can yield several merge infos, one per net class it fits, and a rule
                // may appear in more than one of them.
                List<RuleAdaptersMergeInfo> ruleAdaptersMergeInfos = GetRuleAdaptersMergeInfos(matchingRuleAdapters, netClassAdapters);
                foreach (RuleAdaptersMergeInfo ruleAdaptersMergeInfo in ruleAdaptersMergeInfos)
                {
                    TryMergeRuleAdaptersUsingMergeInfo(ruleAdaptersMergeInfo, ruleAdaptersMergeInfos, ruleAdaptersToAdd, ruleAdaptersToRemove);
                }
            }

            foreach (RuleAdapter ruleAdapterToRemove in ruleAdaptersToRemove)
            {
                ruleAdapters.Remove(ruleAdapterToRemove);
            }
            ruleAdapters.AddRange(ruleAdaptersToAdd);
        }

        /// <summary>
        /// Collects each not-yet-processed rule equal to ruleAdapterToMatchWith in kind and,
        /// ignoring case, in attributes, description and name, marking each one processed; scopes,
        /// unique ids and class names are not compared.
        /// </summary>
        private List<RuleAdapter> GetMatchingRuleAdapters(RuleAdapter ruleAdapterToMatchWith, List<RuleAdapter> ruleAdapters,
            HashSet<Layer3Id> processedRuleAdaptersIds)
        {
            static bool DoMatch(RuleAdapter ruleAdapter1, RuleAdapter ruleAdapter2)
            {
                return ruleAdapter1.DM_RuleKind() == ruleAdapter2.DM_RuleKind() &&
                       string.Equals(ruleAdapter1.DM_Attributes(), ruleAdapter2.DM_Attributes(), StringComparison.OrdinalIgnoreCase) &&
                       string.Equals(ruleAdapter1.DM_Description(), ruleAdapter2.DM_Description(), StringComparison.OrdinalIgnoreCase) &&
                       string.Equals(ruleAdapter1.DM_RuleName(), ruleAdapter2.DM_RuleName(), StringComparison.OrdinalIgnoreCase);
            }

            List<RuleAdapter> matchingRuleAdapters = new List<RuleAdapter>();
            foreach (RuleAdapter ruleAdapter in ruleAdapters)
            {
                if (processedRuleAdaptersIds.Contains(ruleAdapter.Id) || !DoMatch(ruleAdapterToMatchWith, ruleAdapter))
                    continue;

                matchingRuleAdapters.Add(ruleAdapter);
                processedRuleAdaptersIds.Add(ruleAdapter.Id);
            }
            return matchingRuleAdapters;
        }

        /// <summary>
        /// Builds a merge info for each net class the group covers: either some rule in the group
        /// is scoped to the class itself, or every member net of a non-empty class has a rule
        /// scoped to that net and belonging to the class. Example: class {A, B} with group rules
        /// scoped to A and to B qualifies and collects both; with only A's rule and no class-scoped
        /// rule it is skipped.
        /// </summary>
        private List<RuleAdaptersMergeInfo> GetRuleAdaptersMergeInfos(List<RuleAdapter> matchingRuleAdapters,
            List<NetClassAdapter> netClassAdapters)
        {
            List<RuleAdaptersMergeInfo> ruleAdaptersMergeInfos = new List<RuleAdaptersMergeInfo>();
            foreach (NetClassAdapter netClassAdapter in netClassAdapters)
            {
                string netClassName = netClassAdapter.DM_Name();
                int memberCount = netClassAdapter.MemberCount();
                List<RuleAdapter> applicableRuleAdapters = new List<RuleAdapter>();
                // Starts true only for a class with members; any member net without a matching
                // rule turns it false, but the loop keeps running so the rules of the other nets
                // are still gathered.
                bool tryFindRuleAdaptersByNetAdapter = memberCount != 0;
                foreach (NetAdapter netAdapter in UDMUtils.GetObjectAdapters<NetAdapter>(memberCount, i => netClassAdapter.GetMemberObject(i)))
                {
                    if (!TryFindRuleAdaptersByNetAdapter(matchingRuleAdapters, netClassName, netAdapter, applicableRuleAdapters))
                    {
                        tryFindRuleAdaptersByNetAdapter = false;
                    }
                }
                // The class-scoped lookup is evaluated first, so its rules join
                // applicableRuleAdapters even when the net-based check already succeeded.
                if (!TryFindRuleAdaptersByNetClassAdapter(matchingRuleAdapters, netClassAdapter, applicableRuleAdapters) && !tryFindRuleAdaptersByNetAdapter)
                    continue;
                
                RuleAdaptersMergeInfo ruleAdaptersMergeInfo = new RuleAdaptersMergeInfo(netClassAdapter, applicableRuleAdapters);
                ruleAdaptersMergeInfos.Add(ruleAdaptersMergeInfo);
            }
            return ruleAdaptersMergeInfos;
        }

        private bool TryFindRuleAdaptersByNetAdapter(List<RuleAdapter> matchingRuleAdapters, string netClassName, NetAdapter netAdapter, List<RuleAdapter> applicableRuleAdapters)
        {
            bool ruleAdaptersFound = false;
            foreach (RuleAdapter matchingRuleAdapter in matchingRuleAdapters)
            {
                // A rule qualifies for a net only if DoesBelongToNetClass accepts it for this
                // class with excludeOtherMembers set, its first scope equals the net's rule scope
                // and its second scope is All, both compared ignoring case.
                if (!matchingRuleAdapter.DoesBelongToNetClass(netClassName, excludeOtherMembers: true) || !string.Equals(matchingRuleAdapter.DM_Scope1Expression(), netAdapter.GetRuleScope(), StringComparison.OrdinalIgnoreCase) || !string.Equals(matchingRuleAdapter.DM_Scope2Expression(), "All", StringComparison.OrdinalIgnoreCase))
                    continue;

                ruleAdaptersFound = true;
                // Several nets can lead to the same rule, so duplicates are kept out of the list.
                if (!applicableRuleAdapters.Contains(matchingRuleAdapter))
                    applicableRuleAdapters.Add(matchingRuleAdapter);
            }

            return ruleAdaptersFound;
        }

        private bool TryFindRuleAdaptersByNetClassAdapter(List<RuleAdapter> matchingRuleAdapters, NetClassAdapter netClassAdapter, List<RuleAdapter> applicableRuleAdapters)
        {
            bool ruleAdaptersFound = false;
            foreach (RuleAdapter matchingRuleAdapter in matchingRuleAdapters)
            {
                // Only the scopes matter here: the first must equal the class's own rule scope and
                // the second must be All.
                if (!string.Equals(matchingRuleAdapter.DM_Scope1Expression(), netClassAdapter.GetRuleScope(), StringComparison.OrdinalIgnoreCase) ||
                    !string.Equals(matchingRuleAdapter.DM_Scope2Expression(), "All", StringComparison.OrdinalIgnoreCase))
                    continue;

                ruleAdaptersFound = true;
                if (!applicableRuleAdapters.Contains(matchingRuleAdapter))
                    applicableRuleAdapters.Add(matchingRuleAdapter);
            }
            return ruleAdaptersFound;
        }

        /// <summary>
        /// Creates one merged rule for the merge info, unless NetClassSeparateForBusSections is off
        /// and another merge info's class contains all of this class's nets; then this class's
        /// rules are only queued for removal and the merged rule is left to the containing class's
        /// own entry in the same list.
        /// </summary>
        private void TryMergeRuleAdaptersUsingMergeInfo(RuleAdaptersMergeInfo ruleAdaptersMergeInfoToUse, List<RuleAdaptersMergeInfo> ruleAdaptersMergeInfos,
            List<RuleAdapter> ruleAdaptersToAdd, List<RuleAdapter> ruleAdaptersToRemove)
        {
            if (!classGenOptions.NetClassSeparateForBusSections)
            {
                bool OtherBiggerRuleAdaptersMergeInfoFound = false;
                // equalTabule turns true once the loop passes this info's own entry, so a class
                // with the same members counts as containing it only when it comes later in the
                // list. Example: for equal classes X then Y, X yields to Y while Y finds no later
                // equal class, so only Y produces a merged rule.
                bool equalTabule = false;
                foreach (RuleAdaptersMergeInfo ruleAdaptersMergeInfo in ruleAdaptersMergeInfos)
                {
                    if (ruleAdaptersMergeInfoToUse.MergingNetClassAdapter.Id.Equals(ruleAdaptersMergeInfo.MergingNetClassAdapter.Id))
                    {
                        equalTabule = true;
                        continue;
                    }
                    if (IsNetClassAdapterSubsetOfAnotherOne(ruleAdaptersMergeInfoToUse.MergingNetClassAdapter,
                        ruleAdaptersMergeInfo.MergingNetClassAdapter, equalTabule))
                    {
                        OtherBiggerRuleAdaptersMergeInfoFound = true;
                        break;
                    }
                }
                
                if (OtherBiggerRuleAdaptersMergeInfoFound)
                {
                    foreach (RuleAdapter ruleAdapterToRemove in ruleAdaptersMergeInfoToUse.RuleAdaptersToMerge)
                    {
                        if (!ruleAdaptersToRemove.Contains(ruleAdapterToRemove))
                            ruleAdaptersToRemove.Add(ruleAdapterToRemove);
                    }
                    return;
                }
            }

            // The merged rule copies the first rule of the merge info and takes the class's rule
            // scope, so RuleAdaptersToMerge must not be empty here.
            RuleAdapter baseRuleAdapter = ruleAdaptersMergeInfoToUse.RuleAdaptersToMerge[0];
            string scope1 = ruleAdaptersMergeInfoToUse.MergingNetClassAdapter.GetRuleScope();
            string scope2 = "All";
            RuleAdapter mergedRuleAdapter = new RuleAdapter(Layer3Id.Create(), baseRuleAdapter, scope1, scope2);
            mergedRuleAdapter.SetDefinedByLogicalDocument(true);
            ruleAdaptersToAdd.Add(mergedRuleAdapter);

            // Every source rule is removed once, even when it also belongs to another merge info.
            foreach (RuleAdapter ruleAdapterToRemove in ruleAdaptersMergeInfoToUse.RuleAdaptersToMerge)
            {
                if (!ruleAdaptersToRemove.Contains(ruleAdapterToRemove))
                    ruleAdaptersToRemove.Add(ruleAdapterToRemove);
            }
        }

        /// <summary>
        /// Returns whether every net of netClassAdapterToCheck, compared by Id, is also a net of
        /// anotherNetClassAdapter. Member counts short-circuit it: a larger class never qualifies,
        /// and an equal-sized one only when checkIfEqual is set. Example: {A, B} is within {A, B,
        /// C}; {A, B} is within {A, B} only with checkIfEqual.
        /// </summary>
        private bool IsNetClassAdapterSubsetOfAnotherOne(NetClassAdapter netClassAdapterToCheck, NetClassAdapter anotherNetClassAdapter, bool checkIfEqual)
        {
            int netClassAdapterHierarchycalMemberCount = netClassAdapterToCheck.MemberCount();
            int anotherNetClassAdapterHierarchycalMemberCount = anotherNetClassAdapter.MemberCount();
            if (netClassAdapterHierarchycalMemberCount > anotherNetClassAdapterHierarchycalMemberCount
                || (netClassAdapterHierarchycalMemberCount == anotherNetClassAdapterHierarchycalMemberCount && !checkIfEqual))
                return false;

            List<NetAdapter> anotherNetClassAdapterNets = UDMUtils.GetObjectAdapters<NetAdapter>(
                    anotherNetClassAdapterHierarchycalMemberCount, anotherNetClassAdapter.GetMemberObject).ToList();
            foreach (NetAdapter netAdapterToCheck in UDMUtils.GetObjectAdapters<NetAdapter>(
                    netClassAdapterHierarchycalMemberCount, netClassAdapterToCheck.GetMemberObject))
            {
                if (!anotherNetClassAdapterNets.Any(anotherNetAdapter => anotherNetAdapter.Id.Equals(netAdapterToCheck.Id)))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Pairs a net class with the group rules that would be merged into one rule scoped to it.
        /// </summary>
        private struct RuleAdaptersMergeInfo
        {
            public RuleAdaptersMergeInfo(NetClassAdapter mergingNetClassAdapter, IReadOnlyList<RuleAdapter> ruleAdaptersToMerge)
            {
                MergingNetClassAdapter = mergingNetClassAdapter;
                RuleAdaptersToMerge = ruleAdaptersToMerge;
            }

            public readonly NetClassAdapter MergingNetClassAdapter;
            public readonly IReadOnlyList<RuleAdapter> RuleAdaptersToMerge;
        };

        private readonly DocumentFlattenedAdapter docFlattenedAdapter;

        private readonly ProjectClassGenOptions classGenOptions;

        /// <summary>
        /// Entries with these names are dropped before the attribute string is built, so rules
        /// differing only in them compare as equal in GetMatchingRuleAdapters; RuleKind is among
        /// them because the kind is stored separately.
        /// </summary>
        private static readonly string[] RedundantParametersNames =
        {
            "Comment",
            "Enabled",
            "Keepout",
            "Layer",
            "Locked",
            "PcbType",
            "PolygonOutline",
            "Priority",
            "RuleKind",
            "Selection",
            "TearDrop",
            "Tenting",
            "TestPoint_Bottom",
            "TestPoint_Top",
            "UnionIndex",
            "Unit",
            "UserRouted"
        };
    }
}
