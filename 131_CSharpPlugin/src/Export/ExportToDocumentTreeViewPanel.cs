/*
 * Builds the tree of TreeViewPanelItem descriptors that a document's tree view panel displays,
 * reading everything from the document's MBA2DocumentDataModel. GetExported(Document) creates a
 * root node and adds one child per superassembly, choosing the board or STEP builder by part type.
 * It then appends a "Mates" branch. A board node nests a "PCB base" node, which holds layers
 * grouped by LayerGroup and nets grouped by net class, followed by up to three component groups
 * split by placement side. Each mate node carries two children captioned from the superassembly or
 * component its mated items refer to. The methods keep no state, so every call builds a new tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CSharpPlugin.PCBLoad;
using CSharpPlugin.PCBLoad.Board.Items;
using CSharpPlugin.Export.TreeViewPanel;
using CSharpPlugin.Parts.Matings;
using RT_MBA.DataModel;
using RT_PCB;

namespace CSharpPlugin.Export
{
    public static class ExportToDocumentTreeViewPanel
    {
        /// <summary>
        /// Returns describing that will be built for Document tree view. 
        /// MBA Document contains an array with SAS objects. 
        /// </summary>
        public static TreeViewPanelItem GetExported(Document document)
        {
            var mbaDocumentDataModel = document.GetState_DataModel() as MBA2DocumentDataModel;
            var arrayOfExported = mbaDocumentDataModel.GetSuperAssemblies();

            // The root uses UID 0 and is visible, unselected, unlocked and opaque. Its name is a
            // fixed placeholder string.
            var tnRoot = new TreeViewPanelItem(0, TreeViewPanelItem.Type.RootNode, true, false, false, false);
            tnRoot.Name = "MBA name...";

            int count = arrayOfExported.GetCount();

            if (count > 0)
            {
                // Children keep the order of the superassembly array, read by position from 0 to
                // count-1.
                for (int i = 0; i < count; i++)
                {
                    // Calls the IMBA_PartDataModel overload, which returns null for any part type
                    // other than board or STEP. A null result here aborts the whole export with an
                    // exception, so no partial tree is returned.
                    TreeViewPanelItem item = GetExported(arrayOfExported.GetItems(i) as IMBA_PartDataModel);
                    if (item == null)
                    {
                        throw new Exception();
                    }
                    tnRoot.Children.Add(item);
                }
            }

            // GetExportedMates always returns a node, so the Mates branch is appended even when
            // the document has no mates.
            TreeViewPanelItem tnMates = GetExportedMates(mbaDocumentDataModel);
            if (tnMates != null)
            {
                tnRoot.Children.Add(tnMates);
            }
            return tnRoot;
        }

        /// <summary>
        /// In case of adding new SAS whole MBA treeview will be rebuilt.
        /// Here we will only create the topper nodel with correct name and nodeID
        /// </summary>
        public static TreeViewPanelItem CreateMBANode(string name, int nodeID)
        {
            // Uses the same default flags as the root: visible, unselected, unlocked and opaque.
            // nodeID becomes the item's InternalItemUID.
            return new TreeViewPanelItem(nodeID, TreeViewPanelItem.Type.MBA, true, false, false, false) { Name = name };
        }

        /// <summary>
        /// Export tree view items for mates.
        /// </summary>
        public static TreeViewPanelItem GetExportedMates(MBA2DocumentDataModel documentDataModel)
        {
            var matesList = documentDataModel.GetMates().GetMatesList();

            // Gives the mates list the fixed UID -1000, which differs from the 0 of the root and
            // the -1 of the grouping nodes.
            var resultRoot = new TreeViewPanelItem(-1000, TreeViewPanelItem.Type.MatesList, true, false, false, false) { Name = "Mates" };
            foreach (MatingPair mate in matesList)
            {
                // Adds one child per mating pair, in list order.
                TreeViewPanelItem treeViewMate = GetExportedMate(documentDataModel, mate);
                resultRoot.Children.Add(treeViewMate);
            }

            return resultRoot;
        }

        /// <summary>
        /// Returns tree view name of convenient supeassembly/component.
        /// </summary>
        private static string GetMatedItemTreeViewCaption(MBA2DocumentDataModel documentDataModel, MatingPair matingPair, MatingItem matedItem)
        {
            // Looks up the superassembly that owns the mated item by its UID.
            PartDesignData superassembly = documentDataModel.GetSuperAssembly(matedItem.SuperassemblyUID);
            // For board mates the caption is the superassembly's design file name. For component
            // mates it is the component name. Any other environment returns null, which leaves the
            // node's Name null.
            if (matingPair.Environment == MatingPair.MateEnvironment.Board)
            {
                return superassembly.DesignFileName;
            }

            if (matingPair.Environment == MatingPair.MateEnvironment.Components)
            {
                MBoardComponent component = superassembly.GetComponent(matedItem.ComponentUID);
                if (component == null)
                {
                    return "Board"; //Selection can be about PCB board from PCB sub assembly.
                }
                return component.GetComponentName();
            }
            return null;
        }

        /// <summary>
        /// Export tree view child node for convenient mate.
        /// </summary>
        public static TreeViewPanelItem GetExportedMate(MBA2DocumentDataModel documentDataModel, MatingPair mate)
        {
            // The mate node is keyed by MateID. Its A and B children are keyed by superassembly
            // UID, so both children share a UID when both items lie in one superassembly. Their
            // NodeType (MatedItemA or MatedItemB) tells them apart.
            TreeViewPanelItem tnMate = new TreeViewPanelItem(mate.MateID, TreeViewPanelItem.Type.MatingPair, true, false, false, false);
            tnMate.Name = mate.GetTreeViewCaption();

            TreeViewPanelItem tnItemA = new TreeViewPanelItem(mate.ItemA.SuperassemblyUID, TreeViewPanelItem.Type.MatedItemA, true, false, false, false);
            tnItemA.Name = GetMatedItemTreeViewCaption(documentDataModel, mate, mate.ItemA);
            tnMate.Children.Add(tnItemA);

            TreeViewPanelItem tnItemB = new TreeViewPanelItem(mate.ItemB.SuperassemblyUID, TreeViewPanelItem.Type.MatedItemB, true, false, false, false);
            tnItemB.Name = GetMatedItemTreeViewCaption(documentDataModel, mate, mate.ItemB);
            tnMate.Children.Add(tnItemB);

            return tnMate;
        }

        /// <summary>
        /// Returns an describer which would be published into TreeView
        /// </summary>
        public static TreeViewPanelItem GetExported(IMBA_PartDataModel coreObjectDataModel)
        {
            // Both branches cast to PartDesignData. With `as`, an implementation of another type
            // would arrive as null.
            switch (coreObjectDataModel.GetPartType())
            {
                case RT_MBA.Types.TMBAPartType.MBA_BOARD:
                    return GetExportedPCB(coreObjectDataModel as PartDesignData);
                case RT_MBA.Types.TMBAPartType.MBA_STEP:
                    return GetExportedSTEP(coreObjectDataModel as PartDesignData);
            }
            return null;
        }

        /// <summary>
        /// Returns tree view item for step file data.
        /// </summary>
        public static TreeViewPanelItem GetExportedSTEP(PartDesignData stepDesignData)
        {
            // A STEP part becomes a leaf node. It copies all four state flags from the design data
            // and is named after the design file.
            return new TreeViewPanelItem(stepDesignData.InternalUID, TreeViewPanelItem.Type.Stepfile,
                stepDesignData.IsVisible, stepDesignData.IsSelected, stepDesignData.IsLocked, stepDesignData.IsTransparent)
                {
                    Name = stepDesignData.DesignFileName
                };
        }

        /// <summary>
        /// Returns tree view item for PCB file data.
        /// </summary>
        public static TreeViewPanelItem GetExportedPCB(PartDesignData boardDesignData)
        {
            // The board node always has transparency false, unlike the STEP node, which copies
            // IsTransparent.
            TreeViewPanelItem treeNodeRoot = new TreeViewPanelItem(
                boardDesignData.InternalUID,
                TreeViewPanelItem.Type.PCBBoard,
                boardDesignData.IsVisible,
                boardDesignData.IsSelected,
                boardDesignData.IsLocked,
                false);

            treeNodeRoot.Name = boardDesignData.GetName();
            // Children are added in a fixed order: the base node first, then the top, bottom and
            // other component groups. Each group is added only when it is non-empty.
            treeNodeRoot.Children.Add(GetExportedBoard(boardDesignData));

            TreeViewPanelItem tnTopComponents = GetExportedComponents(boardDesignData, TComponentPlacementType.COMPONENT_PLACEMENT_TOP);
            if (tnTopComponents != null)
            {
                treeNodeRoot.Children.Add(tnTopComponents);
            }

            TreeViewPanelItem tnBottomComponents = GetExportedComponents(boardDesignData, TComponentPlacementType.COMPONENT_PLACEMENT_BOTTOM);
            if (tnBottomComponents != null)
            {
                treeNodeRoot.Children.Add(tnBottomComponents);
            }

            TreeViewPanelItem tnUnknownComponents = GetExportedComponents(boardDesignData, TComponentPlacementType.COMPONENT_PLACEMENT_UNKNOWN);
            if (tnUnknownComponents != null)
            {
                treeNodeRoot.Children.Add(tnUnknownComponents);
            }

            return treeNodeRoot;
        }

        /// <summary>
        /// Returns tree view items each represents component from board subassembly or VFG.
        /// </summary>
        private static TreeViewPanelItem GetExportedComponents(PartDesignData boardDesignData, TComponentPlacementType componentPlacementType)
        {
            // Capacity is the total component count, so the list never reallocates. Filtering
            // keeps the source order of the components.
            var componentsPlacedAtTheSameSide = new List<MBoardComponent>(boardDesignData.Components.Count);
            foreach (MBoardComponent curComponent in boardDesignData.Components)
            {
                if (curComponent.ComponentPlacementType == componentPlacementType)
                {
                    componentsPlacedAtTheSameSide.Add(curComponent);
                }
            }
            // Returns null for an empty side so that GetExportedPCB leaves the group out.
            if (componentsPlacedAtTheSameSide.Count == 0)
            {
                return null;
            }

            // These defaults apply only if the placement value matches none of the cases. The node
            // would then be an unknown-side list with an empty name.
            var nodeType = TreeViewPanelItem.Type.UnknownSideComponentsList;
            string groupName = "";
            switch (componentPlacementType)
            {
                case TComponentPlacementType.COMPONENT_PLACEMENT_TOP:
                    {
                        nodeType = TreeViewPanelItem.Type.TopSideComponentsList;
                        groupName = "Top Side Components";
                        break;
                    }
                case TComponentPlacementType.COMPONENT_PLACEMENT_BOTTOM:
                    {
                        nodeType = TreeViewPanelItem.Type.BottomSideComponentsList;
                        groupName = "Bottom Side Components";
                        break;
                    }
                case TComponentPlacementType.COMPONENT_PLACEMENT_UNKNOWN:
                    {
                        nodeType = TreeViewPanelItem.Type.UnknownSideComponentsList;
                        groupName = "Other Components";
                        break;
                    }
            }

            // The group node uses UID -1 because it stands for no engine object.
            var resultNode = new TreeViewPanelItem(-1, nodeType, true, false, false, false) { Name = groupName };

            foreach (MBoardComponent boardComponent in componentsPlacedAtTheSameSide)
            {
                // Each component node copies visibility, selection, lock and transparency from the
                // component, and its caption comes from TreeNodeName.
                TreeViewPanelItem treeViewPanelItem = new TreeViewPanelItem(boardComponent.InternalUID, TreeViewPanelItem.Type.Component, 
                    boardComponent.IsVisible, boardComponent.IsSelected, boardComponent.IsLocked, boardComponent.IsTransparent);
                    treeViewPanelItem.Name= boardComponent.TreeNodeName;
                    resultNode.Children.Add(treeViewPanelItem);
            }

            return resultNode;
        }

        /// <summary>
        /// Returns tree view nodes that represents board from PCB subassembly.
        /// </summary>
        private static TreeViewPanelItem GetExportedBoard(PartDesignData boardDesignData)
        {
            // The base node always gets a Layers child and then a Nets child, even when either one
            // would be empty.
            TreeViewPanelItem tnBoard = new TreeViewPanelItem(-1, TreeViewPanelItem.Type.PCBBoardBase, true, false, false, false);
            tnBoard.Name = "PCB base (" + boardDesignData.DesignFileName + ")";
            tnBoard.Children.Add(GetExportedLayers(boardDesignData));
            tnBoard.Children.Add(GetExportedNets(boardDesignData));
            return tnBoard;
        }

        /// <summary>
        /// Returns tree view nodes that represents layers of board from PCB subassembly.
        /// </summary>
        private static TreeViewPanelItem GetExportedLayers(PartDesignData boardDesignData)
        {
            var resultNode = new TreeViewPanelItem(-1, TreeViewPanelItem.Type.LayersGroupsList, true, false, false, false) { Name = "Layers" };

            // A list is pre-created for every declared LayerGroup, so the indexer below finds a
            // key for any layer whose group is a declared member. An undeclared value would throw
            // KeyNotFoundException.
            Dictionary<LayerGroup, List<BoardLayer>> layersGroups = new Dictionary<LayerGroup, List<BoardLayer>>();
            foreach (LayerGroup layerGroup in Enum.GetValues(typeof(LayerGroup)))
            {
                layersGroups.Add(layerGroup,  new List<BoardLayer>());
            }

            foreach (BoardLayer boardLayer in boardDesignData.LayerStack.Values)
            {
                layersGroups[boardLayer.LayerGroup].Add(boardLayer);
            }

            // Groups come out in enum declaration order, and empty groups are skipped. Inside a
            // group, layers follow the enumeration order of LayerStack.Values.
            foreach (LayerGroup layerGroup in Enum.GetValues(typeof(LayerGroup)))
            {
                if (layersGroups[layerGroup].Count == 0)
                {
                    continue;
                }

                var curNode = new TreeViewPanelItem(-1, TreeViewPanelItem.Type.LayersGroup, true, false, false, false);
                curNode.Name = BoardLayer.LayerGroupToString(layerGroup);

                foreach (BoardLayer boardLayer in layersGroups[layerGroup])
                {
                    TreeViewPanelItem layerNode = new TreeViewPanelItem(boardLayer.InternalUID, TreeViewPanelItem.Type.Layer, boardLayer.IsVisible, boardLayer.IsSelected, boardLayer.IsLocked, false);
                    layerNode.Name = boardLayer.Name;
                    // Only layer nodes get a SortIndex, taken from the layer stack position. All
                    // other nodes keep the default 0.
                    layerNode.SortIndex = boardLayer.LayerStackIndex;
                    curNode.Children.Add(layerNode);
                }

                resultNode.Children.Add(curNode);
            }

            return resultNode;
        }

        /// <summary>
        /// Returns tree view nodes that represents nets of board from PCB subassembly.
        /// </summary>
        private static TreeViewPanelItem GetExportedNets(PartDesignData boardDesignData)
        {
            var resultNode= new TreeViewPanelItem(-1, TreeViewPanelItem.Type.NetsList, true, false, false, false);
            resultNode.Name = "Nets";

            // Maps a class name to its node, so each class gets exactly one node, created the
            // first time any net names it. Class nodes therefore appear under Nets in first-seen
            // order.
            Dictionary<string, TreeViewPanelItem> classesNodes = new Dictionary<string, TreeViewPanelItem>();

            foreach (BoardNet boardNet in boardDesignData.Nets)
            {
                var curNode = new TreeViewPanelItem(boardNet.InternalUID, TreeViewPanelItem.Type.Net, boardNet.IsVisible, boardNet.IsSelected, boardNet.IsLocked, false);
                curNode.Name = boardNet.Name;
                curNode.IsVisible = boardNet.IsVisible;
                curNode.IsSelected = boardNet.IsSelected;
                curNode.IsLocked = boardNet.IsLocked;
                curNode.IsTransparent = false;

                // NetClasses is split on commas and each part is trimmed. For example, "Power,
                // GND" gives "Power" and "GND", and the same net node instance is then added under
                // both class nodes. An empty string gives one class named "".
                IEnumerable<string> classList = boardNet.NetClasses.Split(',').Select(n => n.Trim());
                foreach (string classItem in classList)
                {
                    // The class "N/A" puts the net directly under Nets instead of under a class
                    // node.
                    if (classItem == "N/A")
                    {
                        resultNode.Children.Add(curNode);
                        continue;
                    }

                    TreeViewPanelItem netClassNode;
                    bool classNodeIsFound = classesNodes.TryGetValue(classItem, out netClassNode);
                    if (!classNodeIsFound)
                    {
                        netClassNode = new TreeViewPanelItem(-1, TreeViewPanelItem.Type.NetClass, true, false, false, false);
                        netClassNode.Name = classItem;
                        resultNode.Children.Add(netClassNode);
                        classesNodes.Add(classItem, netClassNode);
                    }
                    netClassNode.Children.Add(curNode);
                }
            }
            return resultNode;
        }
    }
}
