/*
 * Feeds MultiboardTreeViewModel a fixed sample: one assembly holding two PCB sub-assemblies, each
 * with a base layer and components, plus four step files under the assembly. Items come as one
 * flat sequence, parents before their children, and are linked only by a ParentId that matches an
 * earlier item's Id. The IsLocked and IsVisible flags vary across items, covering all four
 * combinations.
 */
using System.Collections.Generic;

using Melnotro.OptionsPages.Service.Models.MultiboardAssembly;

namespace Melnotro.OptionsPages.Service.ViewModels.MutliboardAssembly
{
    public class MutiboardTreeViewModelDesignMode : MultiboardTreeViewModel
    {
        /// <summary>
        /// Static because it is called from the constructor initializer, before the instance
        /// exists; as an iterator, its body runs only when the sequence is enumerated.
        /// </summary>
        private static IEnumerable<IMultiboardAssemblyTreeItemViewModel> CreateTestViewModels()
        {
            // Children read Id from this local, so it is created before them; IsExpanded is set
            // through the object initializer after construction.
            var assembly = new MultiboardAssemblyViewModel(new MultiboardAssemblyData
            {
                IsLocked = false,
                IsVisible = true,
                Name = "PCB assembly A",
                Id = "77B9A581 - 0F0E-4B74 - 8D36 - 96C0D12A586B",
                ParentId = ""
            }) { IsExpanded = true };
            yield return assembly;

            // Its ParentId is the assembly's Id, which nests it one level down.
            var pcbSubAssemblyA = new MultiboardSubAssemblyViewModel(new MultiboardSubAssemblyData
            {
                IsLocked = false,
                IsVisible = true,
                Name = "PCB sub-assembly A",
                ParentId = assembly.Id,
                Id = "F4CAAC6F - 2721 - 4488 - 8A15 - 4E06445A4839"
            }) { IsExpanded = true };
            yield return pcbSubAssemblyA;
            // The layer uses MultiboardLayerViewModelBase directly; leaf items use short numeric
            // Ids, 1 to 13 across the list.
            yield return new MultiboardLayerViewModelBase(new MultiboardLayerData
            {
                Id = "1",
                IsLocked = true,
                IsVisible = true,
                Name = "PCB base A",
                ParentId = pcbSubAssemblyA.Id
            }) { IsExpanded = true };
            yield return new MultiboardComponentViewModel(new MultiboardComponentData
            {
                Id = "2",
                IsLocked = true,
                IsVisible = true,
                Name = "Component A",
                ParentId = pcbSubAssemblyA.Id
            }) { IsExpanded = true };
            yield return new MultiboardComponentViewModel(new MultiboardComponentData
            {
                Id = "3",
                IsLocked = true,
                IsVisible = true,
                Name = "Component B",
                ParentId = pcbSubAssemblyA.Id
            }) { IsExpanded = true };
            // Component C is locked and hidden, the only item with that combination.
            yield return new MultiboardComponentViewModel(new MultiboardComponentData
            {
                Id = "4",
                IsLocked = true,
                IsVisible = false,
                Name = "Component C",
                ParentId = pcbSubAssemblyA.Id
            }) { IsExpanded = true };
            yield return new MultiboardComponentViewModel(new MultiboardComponentData
            {
                Id = "5",
                IsLocked = true,
                IsVisible = true,
                Name = "Component D",
                ParentId = pcbSubAssemblyA.Id
            }) { IsExpanded = true };
            // Component E is unlocked and hidden, like PCB base B.
            yield return new MultiboardComponentViewModel(new MultiboardComponentData
            {
                Id = "6",
                IsLocked = false,
                IsVisible = false,
                Name = "Component E",
                ParentId = pcbSubAssemblyA.Id
            }) { IsExpanded = true };
            yield return new MultiboardComponentViewModel(new MultiboardComponentData
            {
                Id = "7",
                IsLocked = false,
                IsVisible = true,
                Name = "Component F",
                ParentId = pcbSubAssemblyA.Id
            }) { IsExpanded = true };

            // Same shape as sub-assembly A and also parented to the assembly, but with fewer
            // children.
            var pcbSubAssemblyB = new MultiboardSubAssemblyViewModel(new MultiboardSubAssemblyData
            {
                IsLocked = false,
                IsVisible = true,
                Name = "PCB sub-assembly B",
                Id = "AC8232E6 - 3901 - 4AD5 - 8412 - 2FAC94A875AB",
                ParentId = assembly.Id
            }) { IsExpanded = true };
            yield return pcbSubAssemblyB;
            yield return new MultiboardLayerViewModelBase(new MultiboardLayerData
            {
                Id = "8",
                IsLocked = false,
                IsVisible = false,
                Name = "PCB base B",
                ParentId = pcbSubAssemblyB.Id
            }) { IsExpanded = true };
            // Reuses the name Component A; only its Id, 9 versus 2, and its parent tell it apart.
            yield return new MultiboardComponentViewModel(new MultiboardComponentData
            {
                Id = "9",
                IsLocked = false,
                IsVisible = true,
                Name = "Component A",
                ParentId = pcbSubAssemblyB.Id
            }) { IsExpanded = true };
            // Step files hang straight off the assembly and, unlike every other item, leave
            // IsExpanded unset.
            yield return new MultiboardStepFileViewModel(new MultiboardStepFileData
            {
                Id = "10",
                IsLocked = true,
                IsVisible = true,
                Name = "Step File",
                ParentId = assembly.Id
            });
            // All four step files share the name Step File and differ only by Id, 10 to 13.
            yield return new MultiboardStepFileViewModel(new MultiboardStepFileData
            {
                Id = "11",
                IsLocked = true,
                IsVisible = true,
                Name = "Step File",
                ParentId = assembly.Id
            });
            yield return new MultiboardStepFileViewModel(new MultiboardStepFileData
            {
                Id = "12",
                IsLocked = true,
                IsVisible = true,
                Name = "Step File",
                ParentId = assembly.Id
            });
            yield return new MultiboardStepFileViewModel(new MultiboardStepFileData
            {
                Id = "13",
                IsLocked = true,
                IsVisible = true,
                Name = "Step File",
                ParentId = assembly.Id
            });
        }

        /// <summary>
        /// Hands the unenumerated sample sequence to the base constructor.
        /// </summary>
        public MutiboardTreeViewModelDesignMode() : base(CreateTestViewModels())
        {
        }
    }
}
