/*
 * Builds the assembly tree view models for a server document through the fluent node API of a
 * document context. The root node is presented as the root assembly, and every part object below
 * it is expanded by part type. A board part gets its groups, each with a layer list of four layer
 * groups and a net list, plus top-side and bottom-side component groups. A nested MBA part repeats
 * the same part expansion recursively, and a STEP part is only presented, with no children. Build
 * assigns the server document to the tree view model before any node is created, then hands over
 * the view models the nodes produced.
 */
using Melnotro.Designer.MultiBoardAssembly.Contracts;
using MultiBoardAssembly.DocumentPanel.Contracts;
using RT_MBA;
using RT_MBA.DataModel;
using RT_MBA.Types;

using System.Collections.Generic;
using System.Linq;

namespace MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyTree {
    /// <summary>
    /// Holds the source document and the target tree view model that every build call writes into.
    /// </summary>
    public class AssemblyTreeViewModelBuilder {
        private IMBA_ServerDocument sourceDocument;
        private IAssemblyTreeViewModel assemblyTreeViewModel;

        public AssemblyTreeViewModelBuilder(IMBA_ServerDocument sourceDocument, IAssemblyTreeViewModel assemblyTreeViewModel) {
            this.sourceDocument = sourceDocument;
            this.assemblyTreeViewModel = assemblyTreeViewModel;
        }

        /// <summary>
        /// Creates the root node as the root assembly view with its own part data context, expands
        /// all its parts, and returns the view models the root produced as a list.
        /// </summary>
        public IList<IAssemblyTreeItemViewModel> GetViewModelsExtensions() {
            var root = sourceDocument.CreateContext(assemblyTreeViewModel)
                .CreateRootNode(node => node.PresentAsRootAssemblyView(true)
                                            .AsNewPartDataContext());

            this.BuildAssemblyParts(root);

            return root.GetViewModels()
                       .ToList();
        }

        /// <summary>
        /// Replaces the tree's view models with a full rebuild of the document.
        /// </summary>
        public AssemblyTreeViewModel Build(IMBA_DocumentDataModel dataModel) {
            assemblyTreeViewModel.SetServerDocument(sourceDocument); // assign as first to ensure correct initialization of view models

            var viewModels = this.GetViewModelsExtensions();

            (assemblyTreeViewModel as AssemblyTreeViewModel).SetViewModels(viewModels);

            return assemblyTreeViewModel as AssemblyTreeViewModel;
        }

        /// <summary>
        /// Builds one part below an existing parent view model and adds the resulting view models
        /// to the tree, keeping the ones already there.
        /// </summary>
        public void Build(IAssemblyTreeItemViewModel parentPartViewModel, IMBA_PartDataModel part) {
            assemblyTreeViewModel.SetServerDocument(sourceDocument); // assign as first to ensure correct initialization of view models

            var partNode = sourceDocument.CreateContext(assemblyTreeViewModel).CreatePartNode(part, parentPartViewModel);

            this.BuildAssemblyPart(partNode);
            
            (assemblyTreeViewModel as AssemblyTreeViewModel).AddViewModels(partNode.GetViewModels());
        }

        /// <summary>
        /// Builds one part the same way but returns the view models instead of adding them; unlike
        /// both Build overloads, it does not call SetServerDocument.
        /// </summary>
        public ICollection<IAssemblyTreeItemViewModel> BuildExtensions(IAssemblyTreeItemViewModel parentPartViewModel, IMBA_PartDataModel part) {
            var partNode = sourceDocument.CreateContext(assemblyTreeViewModel).CreatePartNode(part, parentPartViewModel);

            this.BuildAssemblyPart(partNode);

            return partNode.GetViewModels()
                           .ToList();
        }

        /// <summary>
        /// Applies each IfPartType branch in turn, so the branch matching the part's type shapes
        /// the node. The dielectric group excludes solder mask layers, which appear only in their
        /// own group. In the net list, net classes with their nets come first, followed by a node
        /// for the board nets. Components are split into the top and bottom groups by
        /// GetIsTopOriented.
        /// </summary>
        private IAssemblyTreeNode BuildAssemblyPart(IAssemblyTreeNode partNode) {
            return partNode.IfPartType(TMBAPartType.Board, o => {
                             o.PresentAsPcbPartView()
                             .AsNewPartDataContext()
                             .CreateNodesForObjectKinds(TMBAObjectKind.Group, g => {
                                 g.PresentAsBoardView()
                                    .CreateNode(layers => {
                                         layers.PresentAsLayerListView()
                                        .CreateNode(l => l.PresentAsLayerGroupView(LayerGroupFilter.DielectricLayers)
                                                          .CreateNodesForBoardLayers(cl => cl.IsDielectricLayer() && !cl.IsSolderMaskLayer(),
                                                                                     (dl, layerId) => dl.PresentAsLayerView(layerId)
                                                            ))
                                         .CreateNode(l => l.PresentAsLayerGroupView(LayerGroupFilter.ElectricalLayers)
                                                          .CreateNodesForBoardLayers(cl => cl.InElectricalLayers(),
                                                                                     (dl, layerId) => dl.PresentAsLayerView(layerId)
                                                            ))                                       
                                        .CreateNode(l => l.PresentAsLayerGroupView(LayerGroupFilter.OverlayLayers)
                                                          .CreateNodesForBoardLayers(cl => cl.IsOverlayLayer(),
                                                                                     (dl, layerId) => dl.PresentAsLayerView(layerId)
                                                            ))
                                        .CreateNode(l => l.PresentAsLayerGroupView(LayerGroupFilter.SolderMaskLayers)
                                                          .CreateNodesForBoardLayers(cl => cl.IsSolderMaskLayer(),
                                                                                     (dl, layerId) => dl.PresentAsLayerView(layerId)
                                                            ));
                                     })
                                    .CreateNode(nets => {
                                         nets.PresentAsNetListView()
                                                    .CreateNodesForBoardNetClasses(cl => cl.PresentAsNetClassView()
                                                                         .CreateNodesForClassNets(
                                                                         net => net.PresentAsNetView()))
                                                    .CreateNodeForBoardNets(net => net.PresentAsNetView());
                                     });
                             })
                       .CreateNode(g1 => g1.PresentAsComponentGroupView(ComponentGroupFilter.Top)
                                               .CreateNodesForComponents(c => c.GetPCBParams().GetIsTopOriented(),
                                                                         c => c.PresentAsComponentView()))
                       .CreateNode(g1 => g1.PresentAsComponentGroupView(ComponentGroupFilter.Bottom)
                                               .CreateNodesForComponents(c => !c.GetPCBParams().GetIsTopOriented(),
                                                                         c => c.PresentAsComponentView()));
                   })
               .IfPartType(TMBAPartType.MBA, s => {
                   // A nested assembly gets a fresh part data context and goes back through
                   // BuildAssemblyParts, so assemblies nest to any depth.
                   this.BuildAssemblyParts(s.PresentAsMbaPartView()
                                            .AsNewPartDataContext());
                   }
                )
               .IfPartType(TMBAPartType.STEP, s => {
                   // STEP parts get a presentation only; no child nodes are built for them.
                   s.PresentAsStepPartView();
                   }
                );
        }

        /// <summary>
        /// Creates one node for each Part object below the given node and expands each through
        /// BuildAssemblyPart.
        /// </summary>
        private void BuildAssemblyParts(IAssemblyTreeNode node) {
            node.CreateNodesForObjectKinds(TMBAObjectKind.Part, part => BuildAssemblyPart(part));
        }
    }
}
