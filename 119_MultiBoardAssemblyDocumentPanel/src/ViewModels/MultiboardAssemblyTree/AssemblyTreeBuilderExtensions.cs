/*
 * Builds the assembly tree panel's hierarchy of nodes through chained extension methods. A context
 * is made from the server document and a root node is created; nested lambdas then walk the
 * document's data models (parts, boards, layers, net classes, nets and physical connections),
 * creating child nodes and giving them view models through the PresentAs methods. Each node pairs
 * a data model with a view model and shares a data context holding the document's controllers, the
 * enclosing part's data object and one list of every view model built. A node must be presented
 * before its children, because each child takes its ParentId from its parent's view model.
 */
using System;
using System.Collections.Generic;
using Melnotro.Designer.MultiBoardAssembly.Contracts;
using MultiBoardAssembly.DocumentPanel.Contracts;
using MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyTree;
using RT_MBA;
using RT_MBA.Controller;
using RT_MBA.DataModel;
using RT_MBA.Types;

namespace MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyTree
{
    #region Context stuff.
    //Navigate to parent --> node.DataContext.ParentPartDataObject
    public static class AssemblyTreeBuilderExtensions
    {
        /// <summary>
        /// Starts a build: the returned context has no enclosing part and is the one every later
        /// node and child context inherits from.
        /// </summary>
        public static IAssemblyTreeNodeContext CreateContext(this IMBA_ServerDocument serverDocument, IAssemblyTreeViewModel rootViewModel)
        {
            // The constructor pulls the document controller, data model, object state controller
            // and selection controller from the server document once, so all nodes share them.
            return new AssemblyTreeNodeDataContext(rootViewModel, null, serverDocument);
        }

        public static IAssemblyTreeNode CreateRootNode(this IAssemblyTreeNodeContext context, Action<IAssemblyTreeNode> action)
        {
            // The context must be the concrete type made by CreateContext; any other
            // implementation of the interface makes this cast throw InvalidCastException.
            AssemblyTreeNodeDataContext dataContext = (AssemblyTreeNodeDataContext)context;
            // The two-argument constructor leaves Parent null, and this call also passes null for
            // both the data model and the view model. A view model is normally added later by
            // PresentAsRootAssemblyView.
            var rootNode = new AssemblyTreeNode(null, null) { DataContext = (AssemblyTreeNodeDataContext)context };

            //Parent of root node is null, that is the only node with null as parent
            //Inside the action parameter we will declare the objects for root's child node (parent of childs will refer to root), without specifying parent to child in the declaration
            if (action != null)
                action(rootNode);

            // The root is returned after the action has run, so the caller receives a node whose
            // subtree is already built.
            return rootNode;
        }

        /// <summary>
        /// Builds a part node outside an existing tree: its parent is a detached
        /// AssemblyTreeNodeData carrying only the given parent view model. This lets ToDataObject
        /// read Parent.ViewModel.Id when the part is presented. The node starts with no view model.
        /// </summary>
        public static IAssemblyTreeNode CreatePartNode(this IAssemblyTreeNodeContext context, IMBA_PartDataModel dataModel, IAssemblyTreeItemViewModel parentViewModel)
        {
            //constructor(parent node data, dataModel, view model)
            var partNode = new AssemblyTreeNode(new AssemblyTreeNodeData()
            {
                DataModel = null,
                ViewModel = parentViewModel
            },
                                                dataModel,
                                                null)
            { DataContext = (AssemblyTreeNodeDataContext)context };

            // Nothing is attached to the context here; registration happens only when the node is
            // presented.
            return partNode;
        }

        #region Create nodes and models helpers.

        /// <summary>
        /// Visits the scene object's children in index order and creates a child node for each one
        /// that is a T and passes the predicate. The action then builds or presents that child.
        /// </summary>
        private static IAssemblyTreeNode ForEachPartWhen<T>(this IAssemblyTreeNode parentNode,
                                                            Func<T, bool> predicate,
                                                            Action<IAssemblyTreeNode> action)
                                                            where T : class, IMBA_CoreObjectDataModel
        {
            AssemblyTreeNode partNode = (AssemblyTreeNode)parentNode;
            // Direct cast: the node's data model must be a scene object or this throws
            // InvalidCastException.
            var sceneObject = (IMBA_SceneObjectDataModel)partNode.DataModel;
            var n = sceneObject.GetChildCount();

            for (int i = 0; i < n; i++)
            {
                // The as-cast skips children of other types instead of throwing. For example, with
                // children at indexes 0 to 2 where only index 1 is a T passing the predicate,
                // exactly one child node is created.
                var part = sceneObject.GetChild(i) as T;
                if (part != null && predicate(part))
                {
                    // The child shares this node's data context and records this node as its
                    // parent.
                    action(partNode.CreateChild(part));
                }
            }

            // Returns the parent rather than a child, so further builder calls chain at the
            // parent's level.
            return parentNode;
        }

        /// <summary>
        /// Runs the action on this same node, not on a new child, only when its part type equals
        /// partType. Calls can therefore be chained to branch by type on one node.
        /// </summary>
        public static IAssemblyTreeNode IfPartType(this IAssemblyTreeNode node, TMBAPartType partType, Action<IAssemblyTreeNode> action)
        {
            AssemblyTreeNode partNode = (AssemblyTreeNode)node;
            // Uses as, so the data model is expected to be a part for the type check to work.
            var part = partNode.DataModel as IMBA_PartDataModel;
            if (part.GetPartType() == partType)
            {
                action(node);
            }

            return node;
        }


        /// <summary>
        /// Creates a child node for each direct child of the scene object that is a part of the
        /// given type, in child order.
        /// </summary>
        public static IAssemblyTreeNode CreateNodesForPartTypes(this IAssemblyTreeNode parentNode, TMBAPartType partType, Action<IAssemblyTreeNode> action)
        {
            return parentNode.ForEachPartWhen<IMBA_PartDataModel>(d =>d.GetPartType() == partType, action);
        }

        public static IAssemblyTreeNode CreateNodesForObjectKinds(this IAssemblyTreeNode parentNode, TMBAObjectKind objectKind, Action<IAssemblyTreeNode> action)
        {
            return null;
        }

        public static IAssemblyTreeNode CreateNodesForComponents(this IAssemblyTreeNode parentNode, Func<IMBA_ComponentDataModel, bool> predicate, Action<IAssemblyTreeNode> action)
        {
            return null;
        }

        /// <summary>
        /// Creates a child node per board layer that passes the predicate and hands the action both
        /// the node and the layer value. The layer value can then be passed on to
        /// PresentAsLayerView.
        /// </summary>
        public static IAssemblyTreeNode CreateNodesForBoardLayers(this IAssemblyTreeNode parentNode, Func<PCB.V7_Layer, bool> predicate, Action<IAssemblyTreeNode, PCB.V7_Layer> action)
        {
            AssemblyTreeNode partNode = (AssemblyTreeNode)parentNode;
            var board = partNode.DataModel as IMBA_BoardDataModel;
            var n = board.GetLayerCount();

            for (int i = 0; i < n; i++)
            {
                var layer = board.GetLayer(i);
                // The layer's integer ID is turned into a V7_Layer value before filtering, so the
                // predicate works on V7_Layer values rather than raw integers.
                var v7layer = PCB.V7_Layer.CreateFromIntegerForSave(layer.GetLayerID());
                // The predicate runs for every layer even when the action is null, but a child is
                // created only when both checks pass.
                if (predicate(v7layer) && action != null)
                    action(partNode.CreateChild(layer), v7layer);
            }

            return parentNode;
        }

        /// <summary>
        /// Creates one child per net in the node's net class, in index order. With a null action no
        /// children are created at all.
        /// </summary>
        public static IAssemblyTreeNode CreateNodesForClassNets(this IAssemblyTreeNode parentNode, Action<IAssemblyTreeNode> action)
        {
            // The node's data model is expected to be a net class; the as-cast gives null for any
            // other type.
            AssemblyTreeNode partNode = (AssemblyTreeNode)parentNode;
            var netClass = partNode.DataModel as IMBA_NetClassDataModel;
            var n = netClass.GetNetCount();

            for (int i = 0; i < n; i++)
            {
                var net = netClass.GetNet(i);
                if (action != null)
                    action(partNode.CreateChild(net));
            }

            return parentNode;
        }

        /// <summary>
        /// Creates one child per net class of the board data model on this node. Children exist
        /// only when an action is given.
        /// </summary>
        public static IAssemblyTreeNode CreateNodesForBoardNetClasses(this IAssemblyTreeNode parentNode, Action<IAssemblyTreeNode> action)
        {
            AssemblyTreeNode partNode = (AssemblyTreeNode)parentNode;
            var board = partNode.DataModel as IMBA_BoardDataModel;
            var n = board.GetNetClassesCount();

            for (int i = 0; i < n; i++)
            {
                var netClass = board.GetNetClass(i);
                if (action != null)
                    action(partNode.CreateChild(netClass));
            }

            return parentNode;
        }

        /// <summary>
        /// Creates one child per net of the board data model on this node, in index order. This
        /// walks the board's own net list, not the nets of a net class.
        /// </summary>
        public static IAssemblyTreeNode CreateNodeForBoardNets(this IAssemblyTreeNode parentNode, Action<IAssemblyTreeNode> action)
        {
            AssemblyTreeNode partNode = (AssemblyTreeNode)parentNode;
            var board = partNode.DataModel as IMBA_BoardDataModel;
            var n = board.GetNetCount();
            for (int i = 0; i < n; i++)
            {
                var net = board.GetNet(i);
                if (action != null)
                    action(partNode.CreateChild(net));
            }

            return parentNode;
        }

        public static IAssemblyTreeNode CreateNodesForDocumentConnections(this IAssemblyTreeNode parentNode, Action<IAssemblyTreeNode> action)
        {
            return parentNode;
        }

        public static IAssemblyTreeNode CreateNodesForPartConnections(this IAssemblyTreeNode parentNode, Action<IAssemblyTreeNode> action)
        {
            return parentNode;
        }

        /// <summary>
        /// Creates one child per physical connection of the logical connection model on this node.
        /// As with the other loops, a null action means no children are created.
        /// </summary>
        public static IAssemblyTreeNode CreateNodesForPhysicalConnections(this IAssemblyTreeNode parentNode, Action<IAssemblyTreeNode> action)
        {
            AssemblyTreeNode partNode = (AssemblyTreeNode)parentNode;
            var logicalConnection = partNode.DataModel as IMBA_ConnectionDataModel;
            var n = logicalConnection.GetPhysicalConnectionCount();

            for (int i = 0; i < n; i++)
            {
                var physicalConnection = logicalConnection.GetPhysicalConnection(i);
                if (action != null)
                    action(partNode.CreateChild(physicalConnection));
            }

            return parentNode;
        }


        /// <summary>
        /// Shared core of every presentation. It builds the data object from the node and its typed
        /// data model, then builds the view model from that data object. Next it lets the view
        /// model read the raw data model's state, and finally stores and registers the view model.
        /// </summary>
        private static IAssemblyTreeItemViewModel CreateViewModel<TDataObject, TDataModel, TViewModel>(this IAssemblyTreeNode treeNode, 
                                                                                                       Func<AssemblyTreeNode,TDataModel, TDataObject> dataObjectCreator,
                                                                                                       Func<AssemblyTreeNode, TDataObject, TViewModel> viewModelCreator     )
                                                                                                       where TDataObject : IDataObject
                                                                                                       where TDataModel : class, IMBA_CoreObjectDataModel
                                                                                                       where TViewModel : IAssemblyTreeItemViewModel
        {
            AssemblyTreeNode partNode = (AssemblyTreeNode)treeNode;
            // The as-cast gives null when the node's data model isn't a TDataModel, so creators
            // must cope with a null model.
            var dataObject = dataObjectCreator(partNode, partNode.DataModel as TDataModel);
        
            var viewModel = viewModelCreator(partNode, dataObject);
            // State is read from the untyped data model that the node holds.
            viewModel.UpdateObjectState(partNode.DataModel);

            //Set view model in partNode context also register it to the data context for future reference
            partNode.ViewModel = viewModel;
            // Registering adds the view model to the list shared by all contexts derived from the
            // same root, so GetViewModels sees it whatever the subtree.
            partNode.DataContext.RegisterViewModel(viewModel);

            return viewModel;
        }

        /// <summary>
        /// Creates a data object and fills its ParentId and controllers from the node's parent and
        /// context. An optional action then sets fields specific to the data object type.
        /// </summary>
        private static TDataObject ToDataObject<TDataModel, TDataObject>(this IAssemblyTreeNode node, Action<TDataObject, TDataModel, AssemblyTreeNode> action = null)
            where TDataModel : class, IMBA_CoreObjectDataModel
            where TDataObject : GenericTreeItemDataObject
        {
            AssemblyTreeNode partNode = (AssemblyTreeNode)node;
            // TDataObject needs a public parameterless constructor; otherwise this throws
            // MissingMethodException at run time.
            var dataObject = Activator.CreateInstance<TDataObject>();
            // Requires the parent to have a view model already, so the parent must be presented
            // first. A root node has no parent, which is why the root uses its own data object
            // builder.
            dataObject.ParentId = partNode.Parent.ViewModel.Id;
            dataObject.DocumentController = partNode.DataContext.DocumentController;
            dataObject.ObjectStateController = partNode.DataContext.ObjectStateController;
            dataObject.SelectionController = partNode.DataContext.SelectionController;

            // The action runs last, after the common fields are set, so it can read or override
            // them.
            if (action != null)
                action(dataObject, partNode.DataModel as TDataModel, partNode);

            return dataObject;
        }

        /// <summary>
        /// Gives this node a new data context whose enclosing part is this node's own data object.
        /// Nodes created from it afterwards record this part as their ParentPartData.
        /// </summary>
        public static IAssemblyTreeNode AsNewPartDataContext(this IAssemblyTreeNode treeNode)
        {
            AssemblyTreeNode node = (AssemblyTreeNode)treeNode;
            // Reads the node's view model, so the node must be presented first. The child context
            // shares the same view model list and controllers by reference.
            node.DataContext = node.DataContext.CreateChildContext(node.ViewModel.DataObject as PartDataObject);
            return treeNode;
        }

        /// <summary>
        /// Adds a child holding the same data model as this node, for grouping entries such as
        /// layer or net lists. The action builds the child, and the method then returns this node,
        /// so chaining stays at this level.
        /// </summary>
        public static IAssemblyTreeNode CreateNode(this IAssemblyTreeNode treeNode, Action<IAssemblyTreeNode> action)
        {
            AssemblyTreeNode partNode = (AssemblyTreeNode)treeNode;
            var node = (AssemblyTreeNode)partNode.CreateChild(partNode.DataModel);

            if (action != null)
                action(node);

            return partNode;
        }

        /// <summary>
        /// Presents a node with data object type TDataObject and view model type TViewModel. The
        /// view model is created by reflection through a constructor taking the main view model and
        /// the data object.
        /// </summary>
        private static IAssemblyTreeNode PresentAsView<TDataObject, TDataModel, TViewModel>(this IAssemblyTreeNode treeNode, Action<TDataObject, TDataModel, AssemblyTreeNode> action = null)
            where TDataObject : GenericTreeItemDataObject
            where TDataModel:class, IMBA_CoreObjectDataModel
            where TViewModel : IAssemblyTreeItemViewModel
        {
            // The model argument passed in is ignored; ToDataObject casts the node's data model
            // itself.
            treeNode.CreateViewModel<TDataObject, TDataModel, IAssemblyTreeItemViewModel>((node, model) => ToDataObject <TDataModel, TDataObject>(node, action),
                                                                                          (node, dataObject) => (IAssemblyTreeItemViewModel)Activator.CreateInstance(typeof(TViewModel), node.DataContext.MainViewModel, dataObject));

            return treeNode;
        }
        #endregion


        #region PresentAs...()
        public static IAssemblyTreeNode PresentAsPcbPartView(this IAssemblyTreeNode treeNode)
        {
            // ParentPartData comes from the current context, so it names the enclosing part.
            // AsNewPartDataContext must come after this call so this part becomes the parent of
            // its own children.
            return treeNode.PresentAsView<PartDataObject, IMBA_PartDataModel, PCBPartViewModel>((PartDataObject dataObject, IMBA_PartDataModel m, AssemblyTreeNode n) =>
            {
                dataObject.PartType = TMBAPartType.TMBAPartTypePCB;
                dataObject.ParentPartData = n.DataContext.ParentPartDataObject;
            });
        }

        public static IAssemblyTreeNode PresentAsMbaPartView(this IAssemblyTreeNode treeNode)
        {
            // Same as the PCB part case but marks the part as MBA and shows it with an
            // AssemblyViewModel.
            return treeNode.PresentAsView<PartDataObject, IMBA_PartDataModel, AssemblyViewModel>((PartDataObject dataObject, IMBA_PartDataModel m, AssemblyTreeNode n) =>
            {
                dataObject.PartType = TMBAPartType.TMBAPartTypeMBA;
                dataObject.ParentPartData = n.DataContext.ParentPartDataObject;
            });
        }

        public static IAssemblyTreeNode PresentAsStepPartView(this IAssemblyTreeNode treeNode)
        {
            // Same as the PCB part case but marks the part as a STEP model.
            return treeNode.PresentAsView<PartDataObject, IMBA_PartDataModel, StepPartViewModel>((PartDataObject dataObject, IMBA_PartDataModel m, AssemblyTreeNode n) =>
            {
                dataObject.PartType = TMBAPartType.TMBAPartTypeSTEPModel;
                dataObject.ParentPartData = n.DataContext.ParentPartDataObject;
            });
        }

        /// <summary>
        /// Presents the root. Its data object is built directly instead of by ToDataObject, because
        /// the root has no parent view model to take a ParentId from.
        /// </summary>
        public static IAssemblyTreeNode PresentAsRootAssemblyView(this IAssemblyTreeNode treeNode, bool isExpanded = false)
        {
            // Only the controllers are set; ParentId and ParentPartData stay unset on the root's
            // data object.
            treeNode.CreateViewModel<GenericTreeItemDataObject, IMBA_SceneObjectDataModel, AssemblyViewModel>((node, model) => 
            new GenericTreeItemDataObject()
            {
                DocumentController = node.DataContext.DocumentController,
                ObjectStateController = node.DataContext.ObjectStateController,
                SelectionController = node.DataContext.SelectionController
            },
                                                                                                              (node, dataObject) => 
                                                                                                              new AssemblyViewModel(node.DataContext.MainViewModel, dataObject, System.IO.Path.GetFileName(node.DataContext.ServerDocument.GetFileName())) { IsExpanded = isExpanded });
            // The caption is the document's file name without its folder path, taken through
            // Path.GetFileName.
            return treeNode;
        }

        public static IAssemblyTreeNode PresentAsBoardView(this IAssemblyTreeNode treeNode)
        {
            // Boards record the enclosing part's data object so selection and state can be tied
            // back to their part.
            return treeNode.PresentAsView<PartItemDataObject, IMBA_BoardDataModel, PCBBaseViewModel>((PartItemDataObject dataObject, IMBA_BoardDataModel m, AssemblyTreeNode n) =>
            {
                dataObject.ParentPartData = n.DataContext.ParentPartDataObject;
            });                
        }

        public static IAssemblyTreeNode PresentAsLayerListView(this IAssemblyTreeNode treeNode)
        {
            // With no action, a layer list carries only ParentId and the controllers.
            return treeNode.PresentAsView<PartItemDataObject, IMBA_SceneObjectDataModel, LayerListViewModel>(null);
        }

        public static IAssemblyTreeNode PresentAsLayerGroupView(this IAssemblyTreeNode treeNode, LayerGroupFilter filter)
        {
            // Stores the filter on the group's data object; no parent part is recorded.
            return treeNode.PresentAsView<LayerGroupDataObject, IMBA_BoardLayerDataModel, LayerGroupViewModel>((LayerGroupDataObject dataObject, IMBA_BoardLayerDataModel m, AssemblyTreeNode n) =>
            {
                dataObject.Filter = filter;
            });
        }

        public static IAssemblyTreeNode PresentAsLayerView(this IAssemblyTreeNode treeNode, PCB.V7_Layer layerId)
        {
            // layerId is usually the V7_Layer that CreateNodesForBoardLayers passed to its action.
            return treeNode.PresentAsView<LayerDataObject, IMBA_BoardLayerDataModel, LayerViewModel>((LayerDataObject dataObject, IMBA_BoardLayerDataModel m, AssemblyTreeNode n) =>
            {
                dataObject.ParentPartData = n.DataContext.ParentPartDataObject;
                dataObject.LayerId = layerId;
            });
        }

        public static IAssemblyTreeNode PresentAsNetListView(this IAssemblyTreeNode treeNode)
        {
            // A net list node takes the base fields only.
            return treeNode.PresentAsView<PartItemDataObject, IMBA_SceneObjectDataModel, NetListViewModel>(null);
        }

        public static IAssemblyTreeNode PresentAsNetClassView(this IAssemblyTreeNode treeNode)
        {
            // Net classes record the enclosing part from the context in effect when they are
            // presented.
            return treeNode.PresentAsView<PartItemDataObject, IMBA_NetClassDataModel, NetClassViewModel>((PartItemDataObject dataObject, IMBA_NetClassDataModel m, AssemblyTreeNode n) =>
            {
                dataObject.ParentPartData = n.DataContext.ParentPartDataObject;
            });
        }

        public static IAssemblyTreeNode PresentAsNetView(this IAssemblyTreeNode treeNode)
        {
            // Nets record the enclosing part in the same way as net classes.
            return treeNode.PresentAsView<PartItemDataObject, IMBA_NetDataModel, NetViewModel>((PartItemDataObject dataObject, IMBA_NetDataModel m, AssemblyTreeNode n) =>
            {
                dataObject.ParentPartData = n.DataContext.ParentPartDataObject;
            });
        }

        public static IAssemblyTreeNode PresentAsComponentGroupView(this IAssemblyTreeNode treeNode, ComponentGroupFilter filter)
        {
            // Stores the filter on the component group's data object.
            return treeNode.PresentAsView<ComponentGroupDataObject, IMBA_PartDataModel, ComponentGroupViewModel>((ComponentGroupDataObject dataObject, IMBA_PartDataModel m, AssemblyTreeNode n) =>
            {
                dataObject.Filter = filter;
            });
        }

        public static IAssemblyTreeNode PresentAsComponentView(this IAssemblyTreeNode treeNode)
        {
            // Components record the enclosing part from the current context.
            return treeNode.PresentAsView<PartItemDataObject, IMBA_ComponentDataModel, ComponentViewModel>((PartItemDataObject dataObject, IMBA_ComponentDataModel m, AssemblyTreeNode n) =>
            {
                dataObject.ParentPartData = n.DataContext.ParentPartDataObject;
            });
        }

        public static IAssemblyTreeNode PresentAsLogicalConnectionView(this IAssemblyTreeNode treeNode)
        {
            // Logical and physical connection nodes carry only the base fields.
            return treeNode.PresentAsView<LogicalConnectionDataObject, IMBA_ConnectionDataModel, LogicalConnectionViewModel>(null);
        }

        public static IAssemblyTreeNode PresentAsPhysicalConnectionView(this IAssemblyTreeNode treeNode)
        {
            return treeNode.PresentAsView<PhysicalConnectionDataObject, IMBA_PhysicalConnectionDataModel, PhysicalConnectionViewModel>(null);
        }

        public static IAssemblyTreeNode PresentAsConnectionListView(this IAssemblyTreeNode treeNode)
        {
            // A connection list node takes the base fields only.
            return treeNode.PresentAsView<ConnectionGroupDataObject, IMBA_SceneObjectDataModel, ConnectionListViewModel>(null);
        }
        #endregion
        /// <summary>
        /// Returns the list itself rather than a copy: later registrations show up in it, in the
        /// order nodes were presented.
        /// </summary>
        public static IEnumerable<IAssemblyTreeItemViewModel> GetViewModels(this IAssemblyTreeNode treeNode)
        {
            AssemblyTreeNode viewModelTreeNode = (AssemblyTreeNode)treeNode;
            return viewModelTreeNode.DataContext.ViewModels;
        }

        /// <summary>
        /// Requires the node to have been presented, since it reads the caption of the node's view
        /// model.
        /// </summary>
        public static string AsString(this IAssemblyTreeNode treeNode)
        {
            AssemblyTreeNode viewModelTreeNode = (AssemblyTreeNode)treeNode;
            return viewModelTreeNode.ViewModel.Caption;
        }
      
      
        #endregion


        #region Node structures.
        /// <summary>
        /// Data shared by nodes in one part's subtree. Child contexts made by CreateChildContext
        /// change only the enclosing part and keep references to everything else.
        /// </summary>
        private class AssemblyTreeNodeDataContext : IAssemblyTreeNodeContext
        {
            /// <summary>
            /// One list is shared across a root context and all contexts derived from it.
            /// </summary>
            private List<IAssemblyTreeItemViewModel> viewModels;

            public AssemblyTreeNodeDataContext(IAssemblyTreeViewModel mainViewModel, IPartDataObject parentPart, IMBA_ServerDocument serverDocument)
            {
                viewModels = new List<IAssemblyTreeItemViewModel>();
                MainViewModel = mainViewModel;
                ParentPartDataObject = parentPart;
                ServerDocument = serverDocument;
                DocumentController = serverDocument.GetState_Controller();
                DocumentDataModel = serverDocument.GetState_DataModel();
                ObjectStateController = DocumentController.GetObjectStateController();
                SelectionController = DocumentController.GetSelectionController();
            }

            /// <summary>
            /// Used only by CreateChildContext, which fills every field itself.
            /// </summary>
            private AssemblyTreeNodeDataContext()
            {

            }

            public IAssemblyTreeViewModel MainViewModel { get; set; }
            public IPartDataObject ParentPartDataObject { get; set; }
            public IMBA_DocumentController DocumentController { get; set; }
            public IMBA_ServerDocument ServerDocument { get; private set; }
            public IMBA_DocumentDataModel DocumentDataModel { get; private set; }
            public IMBA_ObjectStateController ObjectStateController { get; set; }
            public IMBA_SelectionController SelectionController { get; set; }

            public void RegisterViewModel(IAssemblyTreeItemViewModel viewModel)
            {
                viewModels.Add(viewModel);
            }

            /// <summary>
            /// Copies every reference except the enclosing part, so all contexts register into the
            /// same list. Holding the same controller references, they all act on the same
            /// document.
            /// </summary>
            public AssemblyTreeNodeDataContext CreateChildContext(IPartDataObject parentPart)
            {
                return new AssemblyTreeNodeDataContext()
                {
                    viewModels = this.viewModels,
                    MainViewModel = this.MainViewModel,
                    ParentPartDataObject = parentPart,
                    ServerDocument = this.ServerDocument,
                    DocumentDataModel = this.DocumentDataModel,
                    DocumentController = this.DocumentController,
                    ObjectStateController = this.ObjectStateController,

                    SelectionController = this.SelectionController
                };
            }

            public IEnumerable<IAssemblyTreeItemViewModel> ViewModels
            {
                get
                {
                    return viewModels;
                }
            }
        }

        /// <summary>
        /// A data model and view model pair. It is the base of tree nodes and also the detached
        /// parent that CreatePartNode builds.
        /// </summary>
        private class AssemblyTreeNodeData
        {
            public IMBA_CoreObjectDataModel DataModel { get; set; }
            public IAssemblyTreeItemViewModel ViewModel { get; set; }

        }

        private class AssemblyTreeNode : AssemblyTreeNodeData, IAssemblyTreeNode
        {
            /// <summary>
            /// Typed as the base pair, so a parent can be either a full node or the detached pair
            /// from CreatePartNode.
            /// </summary>
            public AssemblyTreeNodeData Parent { get; }

            /// <summary>
            /// Settable because AsNewPartDataContext swaps it. Children created before the swap
            /// keep the old context.
            /// </summary>
            public AssemblyTreeNodeDataContext DataContext { get; set; }

            public AssemblyTreeNode(AssemblyTreeNodeData parent, IMBA_CoreObjectDataModel dataModel, IAssemblyTreeItemViewModel viewModel)
            {
                this.Parent = parent;
                this.DataModel = dataModel;
                this.ViewModel = viewModel;
            }

            //Root constructor
            public AssemblyTreeNode(IMBA_CoreObjectDataModel dataModel, IAssemblyTreeItemViewModel viewModel)
            {
                this.Parent = null;
                this.DataModel = dataModel;
                this.ViewModel = viewModel;
            }

            /// <summary>
            /// The child takes this node as its parent and shares the node's current context by
            /// reference.
            /// </summary>
            public IAssemblyTreeNode CreateChild(IMBA_CoreObjectDataModel dataModel, IAssemblyTreeItemViewModel viewModel = null)
            {
                return new AssemblyTreeNode(this, dataModel, viewModel) { DataContext = this.DataContext };
            }
        }
    }
    #endregion
}
