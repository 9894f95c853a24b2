/*
 * Holds the functional blocks and components read from one external project, under the project
 * path string given at construction. ExternalProjectCacheBuilder fills it through the Add methods,
 * and readers see the two lists only through read-only views. AddComponent checks each component
 * against the cached ones by source id before adding it. Blocks and bulk additions are appended
 * without any check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Melnotro.Designer.SystemDesign.Eco.Implementation;
using Melnotro.Designer.SystemDesign.ExternalData.Interfaces;
using Melnotro.Designer.SystemDesign.ExternalData.Visitors;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Interfaces;
using Melnotro.Infrastructure.Commands.Interfaces;
using MessageBox = Melnotro.Controls.Wpf.MessageBox;

namespace Melnotro.Designer.SystemDesign.ExternalData.Cache
{
    public class ExternalProjectCache
    {
        /// <summary>
        /// Blocks are kept in the order added and duplicates are allowed. RemoveFunctionalBlock
        /// takes out only the first entry equal to its argument.
        /// </summary>
        private readonly List<FunctionalBlock> functionalBlocks = new List<FunctionalBlock>();

        private readonly List<Component> components = new List<Component>();

        internal ExternalProjectCache(string sourceProject)
        {
            SourceProject = sourceProject;
        }

        public string SourceProject { get; }

        /// <summary>
        /// The backing list itself is exposed, not a copy, so later additions and removals show
        /// through any reference to this view.
        /// </summary>
        internal IReadOnlyList<FunctionalBlock> FunctionalBlocks => functionalBlocks;

        internal void AddFunctionalBlock(FunctionalBlock functionalBlock)
        {
            functionalBlocks.Add(functionalBlock);
        }

        internal void AddFunctionalBlocks(IEnumerable<FunctionalBlock> functionalBlocks)
        {
            this.functionalBlocks.AddRange(functionalBlocks);
        }

        internal void RemoveFunctionalBlock(FunctionalBlock functionalBlock)
        {
            functionalBlocks.Remove(functionalBlock);
        }

        internal void RemoveFunctionalBlocks(Predicate<FunctionalBlock> predicate)
        {
            functionalBlocks.RemoveAll(predicate);
        }

        internal IReadOnlyList<Component> Components => components;

        internal void AddComponent(Component component)
        {
            // A component whose source id equals that of a cached one is refused with a warning
            // dialog and is not added. Two components whose source ids are both null also count as
            // equal, since string.Equals(null, null) is true.
            if (components.Any(c => string.Equals(EcoHelper.GetSourceId(c), EcoHelper.GetSourceId(component))))
            {
                MessageBox.Show(
                    $"Component \"{component.Designator}\" is already in Cache \"{SourceProject}\".", "Warning",
                    MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            components.Add(component);
        }

        /// <summary>
        /// Unlike AddComponent, this appends every item with no source-id check and no dialog, so
        /// the list can end up holding equal source ids.
        /// </summary>
        internal void AddComponents(IEnumerable<Component> components)
        {
            this.components.AddRange(components);
        }

        internal void RemoveComponent(Component component)
        {
            components.Remove(component);
        }

        internal void RemoveComponents(Predicate<Component> predicate)
        {
            components.RemoveAll(predicate);
        }
    }
}
