/*
 * Describes one node of the exported tree view: the object's UID in the engine, a NodeType tag, a
 * display name, four state flags and a sort index. Nodes link into a tree through Children, which
 * the constructor creates empty and callers fill. NodeType and the Children reference are fixed
 * after construction, while the name, flags and sort index can still be changed.
 */
using System;
using System.Collections.Generic;

namespace CSharpPlugin.Export.TreeViewPanel
{
    /// <summary>
    /// Descriptor of data that will be exported into panel.
    /// </summary>
    public class TreeViewPanelItem
    {
        /// <summary>
        /// Each builder in ExportToDocumentTreeViewPanel tags every node it creates with exactly
        /// one of these kinds.
        /// </summary>
        public enum Type
        {
            RootNode,
            PCBBoard,
            PCBBoardBase,
            LayersGroupsList,
            LayersGroup,
            Layer,
            NetsList,
            NetClass,
            Net,
            UnknownSideComponentsList,
            TopSideComponentsList,
            BottomSideComponentsList,
            Component,
            Stepfile,
            MatesList,
            MatingPair,
            MatedItemA,
            MatedItemB,
            MBA
        }
        public string Name { get; set; }

        /// <summary>
        /// Objects UID in MBA engine
        /// </summary>
        public int InternalItemUID { get; private set; }

        public List<TreeViewPanelItem> Children { get; }
        public Type NodeType { get; }
        public bool IsVisible { get; set; }
        public bool IsLocked { get; set; }
        public bool IsSelected { get; set; }
        public bool IsTransparent { get; set; }
        /// <summary>
        /// Defaults to 0. Only layer nodes set it.
        /// </summary>
        public int SortIndex { get; set; }

        /// <summary>
        /// Parameters come in the order visible, selected, locked, transparent, and every caller
        /// passes them by position, so swapping two flags here would silently change all nodes.
        /// </summary>
        public TreeViewPanelItem(int internalItemUID, Type type, bool isVisible, bool isSelected, bool isLocked, bool isTransparent)
        {
            InternalItemUID = internalItemUID;
            Children = new List<TreeViewPanelItem>();
            NodeType = type;
            IsVisible = isVisible;
            IsLocked = isLocked;
            IsSelected = isSelected;
            IsTransparent = isTransparent;
        }
    }
}
