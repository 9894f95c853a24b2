/*
 * Extension helpers over BOM catalog items, solutions, part choices and BOM rows. They cover
 * priority and pinning of part choices, alternatives-group membership, manual solutions, vault
 * identifiers held in supply info, removal of part choices and solutions, and whether a BOM row's
 * components come from read-only device sheets in their project. Most are plain queries; the
 * priority, reset, vault setter and removal helpers change the objects passed in.
 */
using Melnotro.ActiveBOM.Catalog;
using Melnotro.ActiveBOM.Server.ViewModels;
using Melnotro.ActiveBOM.Solutions;
using Melnotro.BOM.Catalog;
using Melnotro.BOM.Schema;
using System.Collections.Generic;
using System.Linq;
using System;
using Melnotro.ActiveBOM.Server.Common;
using RT_Workspace;
using SCH;
using EDP;
using IBomComponent = Melnotro.BOM.Schema.IBomComponent;
using IBomParameterDictionary = Melnotro.BOM.Schema.IBomParameterDictionary;

namespace Melnotro.ActiveBOM.Server
{
    public static class BomExtensions
    {
        public const uint MaxMpnCustomRank = 5;

        /// <summary>
        /// Any pinned choice in prioritySpace that already holds the value is unpinned before
        /// partChoice takes it; if partChoice itself is in that set, pinned and at that value, it
        /// is unpinned too.
        /// </summary>
        public static void SetPriority(this IActiveBomPartChoice partChoice, uint value, IEnumerable<IActiveBomPartChoice> prioritySpace)
        {
            foreach (var child in prioritySpace)
                if (child.Pinned && child.Priority == value)
                    child.Pinned = false;
            partChoice.Priority = value;
        }

        public static bool IsIncludedTo(this IBomComponent component, IActiveBomCatalogItem alternativesGroup)
        {
            // Membership is decided by the component's UniqueId parameter string appearing in the
            // group's AlternativeUniqueIds.
            return alternativesGroup.AlternativeUniqueIds.Contains(component.Parameters["UniqueId"].StrValue);
        }

        public static bool IsAlternativesGroup(this IActiveBomCatalogItem catalogItem)
        {
            var altUniqueIds = catalogItem.AlternativeUniqueIds;
            // An item counts as a group if it lists any alternative ids or has a non-empty group
            // name; a null id list counts as empty.
            return (altUniqueIds != null && altUniqueIds.Any()) || !string.IsNullOrEmpty(catalogItem.AlternativeGroupName);
        }

        /// <summary>
        /// Items outside a named group keep their UniqueId; for group members, TrimEnd is applied
        /// with a backslash plus the group name, so related entries share one origin id for
        /// IsInAlternativesGroupRelationWith.
        /// </summary>
        private static string OriginUniqueId(this IBomCatalogItem catalogItem)
        {
            var catItem = catalogItem as IActiveBomCatalogItem;
            if (catItem == null)    
                return catalogItem.UniqueId;
            if (string.IsNullOrEmpty(catItem.AlternativeGroupName))
                return catalogItem.UniqueId;
            return catalogItem.UniqueId.TrimEnd("\\" + catItem.AlternativeGroupName);
        }

        public static bool IsInAlternativesGroupRelationWith(this IBomCatalogItem item, IBomCatalogItem otherItem)
        {
            return item.OriginUniqueId() == otherItem.OriginUniqueId();
        }

        public static bool IsManualSolution(this IActiveBomSolution solution)
        {
            // With no part choices, the answer rests on FirstPartChoiceWithManufacturerData alone,
            // and a null one means not manual; otherwise every part choice must be manual.
            if (!solution.PartChoices.Any())
            {
                var firstPartChoice = solution.FirstPartChoiceWithManufacturerData;
                return firstPartChoice != null && firstPartChoice.IsManual();
            }
            return solution.PartChoices.All(pch => pch.IsManual());
        }

        public static bool SupplyChainSettingsDefined(this IPrioritySolution solution)
        {
            // Rank 0 counts as unset, so settings exist then only if some part choice is pinned;
            // any other rank counts as defined.
            if (solution.Solution.Rank == 0)
            {
                return solution.PartChoices.Any(spn => spn.Pinned);
            }

            return true;
        }

        public static void ResetSupplyChain(this IPrioritySolution solution)
        {
            // Puts the solution back into the state that SupplyChainSettingsDefined reports as
            // undefined: rank 0 and no pinned part choices.
            solution.Solution.Rank = 0;
            foreach (var partChoice in solution.PartChoices)
            {
                partChoice.Pinned = false;
            }
        }

        /// <summary>
        /// Yields each item followed by its direct children, one level deep; grandchildren are not
        /// visited.
        /// </summary>
        public static IEnumerable<BomItem> Flatten(this IEnumerable<BomItem> items)
        {
            foreach (var item in items)
            {
                yield return item;
                foreach (var comp in item.Children)
                    yield return comp;
            }
        }

        public static IEnumerable<IPrioritySolution> UsedInBom(this IEnumerable<IPrioritySolution> solutions)
        {
            return solutions.Where(s => s.UseInBom);
        }

        public static void SetVaultGuids(this IActiveBomCatalogItem catalogItem, string vaultGuid, string itemGuid, string revisionGuid)
        {
            // Both vault helpers read and write through AsVaultSupplyInfo on the item's supply
            // info.
            var supplyInfo = catalogItem.SupplyInfo.AsVaultSupplyInfo();
            supplyInfo.VaultGuid = vaultGuid;
            supplyInfo.ItemGuid = itemGuid;
            supplyInfo.RevisionGuid = revisionGuid;
        }

        public static void GetVaultGuids(this IActiveBomCatalogItem catalogItem, out string vaultGuid, out string itemGuid, out string revisionGuid)
        {
            var supplyInfo = catalogItem.SupplyInfo.AsVaultSupplyInfo();
            vaultGuid = supplyInfo.VaultGuid;
            itemGuid = supplyInfo.ItemGuid;
            revisionGuid = supplyInfo.RevisionGuid;
        }

        public static T GetValue<T>(this IBomParameterDictionary parameters, string name, T defaultValue)
        {
            return parameters.TryGet(name, out T value) ? value : defaultValue;
        }

        /// <summary>
        /// An index past the end gives false with solution left null; for example, with 3 solutions
        /// index 2 returns the third and index 3 returns false.
        /// </summary>
        public static bool TryGetSolution(this IActiveBomCatalogItem catalogItem, IActiveBomManager manager, int solutionIndex, out IPrioritySolution solution)
        {
            solution = null;
            var solutions = manager.GetPrioritySolutions(catalogItem);
            if (solutions == null)
                return false;

            // Reuses the sequence when it is already a list, so it is not enumerated again.
            var solutionsList = solutions as IList<IPrioritySolution> ?? solutions.ToList();
            if (solutionIndex > solutionsList.Count - 1)
                return false;
            solution = solutionsList[solutionIndex];
            return true;
        }

        public static bool RemovePartChoice(this IActiveBomCatalogItem catalogItem, IActiveBomPartChoice partChoice)
        {
            // A manual part choice that is the only choice of its solution is kept and has its
            // supplier fields cleared, returning true. Every other case removes it from the item's
            // PartChoices and returns that call's result.
            if (partChoice.IsManual())
            {
                var solutionWithPartChoice = catalogItem.Solutions.FirstOrDefault(s => s.PartChoices.Contains(partChoice));
                if (solutionWithPartChoice?.PartChoices.IfSingleOnly()?.Equals(partChoice) == true)
                {
                    partChoice.ClearManualSpn();
                    return true;
                }
            }

            return catalogItem.PartChoices.Remove(partChoice);
        }

        public static bool RemoveSolution(this IActiveBomCatalogItem catalogItem, IActiveBomSolution solution)
        {
            var partChoiceToRemove = solution.FirstPartChoiceWithManufacturerData;
            if (partChoiceToRemove == null)
                return false;
            // Rank is reset before the removal and stays reset even if Remove returns false; a
            // solution without a manufacturer part choice is left untouched.
            solution.Rank = 0;
            return catalogItem.PartChoices.Remove(partChoiceToRemove);
        }

        public static IPriorityPartChoice GetPrimarySolution(this IActiveBomCatalogItem catalogItem, IActiveBomManager manager)
        {
            // Takes the first solution used in the BOM and, from it, the first part choice used in
            // the BOM; the result is null when either is missing.
            var used = manager.GetPrioritySolutions(catalogItem).ToList().UsedInBom().FirstOrDefault();

            return used?.PartChoices.FirstOrDefault(pch => pch.UseInBom);
        }

        private static void ClearManualSpn(this IActiveBomPartChoice partChoice)
        {
            // Only manual part choices may be cleared; RemovePartChoice checks this before
            // calling.
            if (!partChoice.IsManual())
                throw new InvalidOperationException();

            partChoice.Supplier = null;
            partChoice.SupplierPartNo = null;
            partChoice.SupplierSource = null;
        }
        /// <summary>
        /// A device sheet is read-only when the project manages it or when schematic preferences
        /// disallow device sheet editing; with no schematic server, editing counts as disallowed.
        /// </summary>
        private static bool IsReadOnlyDeviceSheet(IDocument document, IProject project)
        {
            bool IsDeviceSheetDocument() => project.DM_LogicalDocumentsIsDeviceSheet(document);

            bool IsManagedDeviceSheet() => project.DM_IsManagedDocument(document);

            bool IsDeviceSheetEditable() => SCH.GlobalVars.SchServer?.GetState_SchPreferences().Get_AllowDeviceSheetEditing() ?? false;

            return IsDeviceSheetDocument() && (IsManagedDeviceSheet() || !IsDeviceSheetEditable());
        }

        /// <summary>
        /// Resolves the project named by the row's Project parameter and checks each distinct
        /// Document parameter of its flattened components. In non-strict mode the first read-only
        /// device sheet returns true; in strict mode the first resolved document that is not one
        /// returns false. Documents not found in the project are skipped, so strict mode returns
        /// true when every resolved document is read-only or none resolve. A missing row,
        /// component, project or document list gives false.
        /// </summary>
        private static bool CheckComponentsFromReadOnlyDeviceSheet(BomItem bomItem, bool strictMode)
        {
            if (bomItem == null)
                return false;

            if (bomItem.Component == null)
                return false;

            string projectName = bomItem.Component.Parameters.Contains("Project") ? bomItem.Component.Parameters["Project"]?.StrValue : string.Empty;
            if (string.IsNullOrEmpty(projectName))
                return false;

            var project = EDP.GlobalVars.EDPWorkspace.DM_GetProjectFromPath(projectName);
            if (project == null)
                return false;

            string[] documentNames = bomItem.ComponentsFlatten.Select(c => c.Parameters["Document"]?.StrValue)
                .Where(v => !string.IsNullOrEmpty(v)).Distinct().ToArray();

            if (!documentNames.Any())
                return false;

            foreach (var documentName in documentNames)
            {
                var document = project.DM_GetDocumentFromPath(documentName.Trim());
                if (document != null)
                {
                    if (IsReadOnlyDeviceSheet(document, project) && !strictMode)
                        return true;

                    if (!IsReadOnlyDeviceSheet(document, project) && strictMode)
                        return false;
                }
            }

            return strictMode;
        }

        public static bool IsAllComponentsFromReadOnlyDeviceSheet(this BomItem bomItem)
        {
            return CheckComponentsFromReadOnlyDeviceSheet(bomItem, strictMode: true);
        }

        public static bool HasComponentsFromReadOnlyDeviceSheet(this BomItem bomItem)
        {
            return CheckComponentsFromReadOnlyDeviceSheet(bomItem, strictMode: false);
        }
    }
}
