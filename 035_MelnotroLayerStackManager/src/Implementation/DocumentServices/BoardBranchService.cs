/*
 * Static helpers over a stackup. One finds the section a branch starts from, falling back to a
 * section it shares with another branch. The other expresses a layer's thickness as a whole-number
 * multiple of the first stack's top electric layer, never less than 1.
 */
using System;
using System.Linq;
using Melnotro.Data.Dimensional;
using Melnotro.LayerStackManager.Abstractions.DataInterfaces;

namespace Melnotro.LayerStackManager.Implementation.DocumentServices
{
    public static class BoardBranchService
    {
        public static IBranchSection GetRootBranchSection(IStackup stackup, IBranch branch)
        {
            if (branch == null) return null;

            // A section without a parent is taken as the branch's root.
            var rootSection = branch.BranchSections.FirstOrDefault(s => s.ParentSectionId == null);

            if (rootSection == null)
            {
                // Fallback: collect the ids of every section in the other branches, then return
                // the first section of this branch that also appears among them, or null if none
                // does.
                var outerSectionIds = stackup.Branches.Where(x => x.Id != branch.Id).SelectMany(x => x.BranchSections)
                    .Select(x => x.Id).ToList();
                return branch.BranchSections.FirstOrDefault(s => outerSectionIds.Contains(s.Id));
            }

            return rootSection;
        }
        
        public static int GetLayerRation(IStackup stackup, ILayer layer)
        {
            var pri = stackup.Stacks.FirstOrDefault();
            
            // With no first stack or no top electric layer to compare against, the ratio defaults
            // to 1.
            if (pri?.LayerStackInfo?.TopElectricLayer == null) return 1;
            
            var mell = pri.LayerStackInfo.TopElectricLayer.Thickness;

            // Both thicknesses are converted to microinches so units cancel, and Convert.ToInt32
            // rounds to the nearest integer, e.g. 1.4 mil over 0.7 mil gives 2.
            var res = Convert.ToInt32((layer.Thickness.ConvertTo(LengthUnit.Microinch).Value /
                       mell.ConvertTo(LengthUnit.Microinch).Value));
            // A quotient below 0.5 rounds to 0 and is raised to 1.
            if (res == 0) return 1;

            return res;
        }
    }
}
