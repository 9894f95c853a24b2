/*
 * Design-time tree that fills the base view model with fixed sample items, so the panel has
 * content without a server document. The iterator yields one assembly with no parent and two PCB
 * sub-assemblies under it. Sub-assembly A holds a PCB base and six components, B holds a base and
 * one component, and four Step parts sit directly under the assembly. Each child's ParentId is
 * taken from its parent's Id, so the hierarchy rebuild nests them. The locked and visible flags
 * vary between items to give a mix of states.
 */
using System.Collections.Generic;
using Melnotro.Designer.MultiBoardAssembly.Contracts;
using MultiBoardAssembly.DocumentPanel.Contracts;
using MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyTree;

namespace MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyTree
{
    public class AssemblyTreeViewModelDesignMode : AssemblyTreeViewModel
    {
        private IEnumerable<IAssemblyTreeItemViewModel> CreateTestViewModels()
        {
            // No ParentId is set here, unlike every later item, which leaves this item as the only
            // candidate for the top level.
            AssemblyViewModel assembly = new AssemblyViewModel(this, new MockTreeItemDataObject
            {
                IsLocked = false,
                IsVisible = true,
                Name = "PCB assembly A"
            });
            assembly.IsExpanded = true;
            yield return assembly;


            // ParentId comes from assembly.Id, read right after construction, so the parent must
            // be created before its children in this sequence.
            PCBPartViewModel pcbSubAssemblyA = new PCBPartViewModel(this, new MockTreeItemDataObject
            {
                IsLocked = false,
                IsVisible = true,
                Name = "PCB sub-assembly A",
                ParentId = assembly.Id
            });
            pcbSubAssemblyA.IsExpanded = true;
            yield return pcbSubAssemblyA;

            // The base is locked, while its sub-assembly is not.
            PCBBaseViewModel pcbBaseA = new PCBBaseViewModel(this, new MockTreeItemDataObject
            {
                IsLocked = true,
                IsVisible = true,
                Name = "PCB base A",
                ParentId = pcbSubAssemblyA.Id
            });
            pcbBaseA.IsExpanded = true;
            yield return pcbBaseA;

            // Components A to F share sub-assembly A as their parent and cover different locked
            // and visible combinations; C and E are hidden.
            ComponentViewModel componentA = new ComponentViewModel(this, new MockTreeItemDataObject
            {
                IsLocked = true,
                IsVisible = true,
                Name = "Component A",
                ParentId = pcbSubAssemblyA.Id
            });
            componentA.IsExpanded = true;
            yield return componentA;
            ComponentViewModel componentB = new ComponentViewModel(this, new MockTreeItemDataObject
            {
                IsLocked = true,
                IsVisible = true,
                Name = "Component B",
                ParentId = pcbSubAssemblyA.Id
            });
            componentB.IsExpanded = true;
            yield return componentB;
            ComponentViewModel componentC = new ComponentViewModel(this, new MockTreeItemDataObject
            {
                IsLocked = true,
                IsVisible = false,
                Name = "Component C",
                ParentId = pcbSubAssemblyA.Id
            });
            componentC.IsExpanded = true;
            yield return componentC;

            ComponentViewModel componentD = new ComponentViewModel(this, new MockTreeItemDataObject
            {
                IsLocked = true,
                IsVisible = true,
                Name = "Component D",
                ParentId = pcbSubAssemblyA.Id
            });
            componentD.IsExpanded = true;
            yield return componentD;
            ComponentViewModel componentE = new ComponentViewModel(this, new MockTreeItemDataObject
            {
                IsLocked = false,
                IsVisible = false,
                Name = "Component E",
                ParentId = pcbSubAssemblyA.Id
            });
            componentE.IsExpanded = true;
            yield return componentE;
            ComponentViewModel componentF = new ComponentViewModel(this, new MockTreeItemDataObject
            {
                IsLocked = false,
                IsVisible = true,
                Name = "Component F",
                ParentId = pcbSubAssemblyA.Id
            });
            componentF.IsExpanded = true;
            yield return componentF;


            // The second sub-assembly repeats the pattern with a hidden base and a single
            // component that reuses the name Component A.
            PCBPartViewModel pcbSubAssemblyB = new PCBPartViewModel(this, new MockTreeItemDataObject
            {
                IsLocked = false,
                IsVisible = true,
                Name = "PCB sub-assembly B",
                ParentId = assembly.Id
            });
            pcbSubAssemblyB.IsExpanded = true;
            yield return pcbSubAssemblyB;

            PCBBaseViewModel pcbBaseB = new PCBBaseViewModel(this, new MockTreeItemDataObject
            {
                IsLocked = false,
                IsVisible = false,
                Name = "PCB base B",
                ParentId = pcbSubAssemblyB.Id
            });
            pcbBaseB.IsExpanded = true;
            yield return pcbBaseB;

            ComponentViewModel componentBA = new ComponentViewModel(this, new MockTreeItemDataObject
            {
                IsLocked = false,
                IsVisible = true,
                Name = "Component A",
                ParentId = pcbSubAssemblyB.Id
            });
            componentBA.IsExpanded = true;
            yield return componentBA;

            // The four Step parts share one name and are not expanded, giving several leaf
            // siblings directly under the assembly.
            yield return new StepPartViewModel(this, new MockTreeItemDataObject
            {
                IsLocked = true,
                IsVisible = true,
                Name = "Step File",
                ParentId = assembly.Id
            });
            yield return new StepPartViewModel(this, new MockTreeItemDataObject
            {
                IsLocked = true,
                IsVisible = true,
                Name = "Step File",
                ParentId = assembly.Id
            });
            yield return new StepPartViewModel(this, new MockTreeItemDataObject
            {
                IsLocked = true,
                IsVisible = true,
                Name = "Step File",
                ParentId = assembly.Id
            });
            yield return new StepPartViewModel(this, new MockTreeItemDataObject
            {
                IsLocked = true,
                IsVisible = true,
                Name = "Step File",
                ParentId = assembly.Id
            });
        }

        public AssemblyTreeViewModelDesignMode()
        {
            // Copying the iterator into a list enumerates it once, so the stored instances are the
            // same ones whose Ids the children's ParentId values refer to.
            SetViewModels(new List<IAssemblyTreeItemViewModel>(CreateTestViewModels()));
            UpdateHierarchy();
        }
    }
}
