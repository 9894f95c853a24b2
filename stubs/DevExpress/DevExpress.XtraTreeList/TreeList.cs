// Stand-in for DevExpress.XtraTreeList (WinForms): a plain control holding columns, nodes and options; it paints nothing.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Handler;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }
    public enum TreeListDragNodesMode { None, Standard, Advanced }
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }
    public enum LineStyle { Default, None, Percent50, Solid, Dark, Light, Wide, Large }
    public enum TreeListState { Regular, NodePressed, ColumnPressed, ColumnDragging, ColumnSizing, Editing, NodeDragging }

    public class TreeListAppearanceCollection
    {
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();

        public void Reset()
        {
            foreach (AppearanceObject a in new[] { Row, FocusedRow, SelectedRow, HideSelectionRow })
                a.Reset();
        }
    }

    public class TreeListOptionsView
    {
        public DrawFocusRectStyle FocusRectStyle { get; set; } = DrawFocusRectStyle.CellFocus;
        public DefaultBoolean ColumnHeaderAutoHeight { get; set; }
    }

    public class TreeListOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool MultiSelect { get; set; }
    }

    public class OptionsLayoutTreeList { }
    public class TreeListOptionsMenu { }
    public class TreeListOptionsBehavior { }
    public class TreeListOptionsCustomization { }

    public class TreeListMultiSelection : List<TreeListNode> { }

    public class TreeListHitInfo
    {
        public TreeListNode Node { get; set; }
        public TreeListColumn Column { get; set; }
    }

    public class CustomDrawEventArgs : EventArgs
    {
        public CustomDrawEventArgs(Graphics graphics, Rectangle bounds)
        {
            Graphics = graphics;
            Bounds = bounds;
        }

        public Graphics Graphics { get; }
        public Rectangle Bounds { get; }
        public bool Handled { get; set; }

        /// <summary>Draws the element the default way (the stand-in paints nothing).</summary>
        public void DefaultDraw() { }
    }

    public class CustomDrawEmptyAreaEventArgs : CustomDrawEventArgs
    {
        public CustomDrawEmptyAreaEventArgs(Graphics graphics, Rectangle bounds) : base(graphics, bounds) { }
    }

    public class CustomDrawNodeButtonEventArgs : CustomDrawEventArgs
    {
        public CustomDrawNodeButtonEventArgs(Graphics graphics, Rectangle bounds, TreeListNode node) : base(graphics, bounds) { Node = node; }
        public TreeListNode Node { get; }
        public bool Expanded => Node != null && Node.Expanded;
    }

    public class CustomDrawColumnHeaderEventArgs : CustomDrawEventArgs
    {
        public CustomDrawColumnHeaderEventArgs(Graphics graphics, Rectangle bounds, TreeListColumn column, Rectangle sortShapeRect)
            : base(graphics, bounds)
        {
            Column = column;
            SortShapeRect = sortShapeRect;
        }

        public TreeListColumn Column { get; }
        public Rectangle SortShapeRect { get; }
    }

    public class CustomDrawNodeIndicatorEventArgs : CustomDrawEventArgs
    {
        public CustomDrawNodeIndicatorEventArgs(Graphics graphics, Rectangle bounds) : base(graphics, bounds) { }
    }

    public delegate void CustomDrawEmptyAreaEventHandler(object sender, CustomDrawEmptyAreaEventArgs e);
    public delegate void CustomDrawNodeButtonEventHandler(object sender, CustomDrawNodeButtonEventArgs e);
    public delegate void CustomDrawColumnHeaderEventHandler(object sender, CustomDrawColumnHeaderEventArgs e);

    public class TreeList : Control, ISupportLookAndFeel, ISupportInitialize
    {
        private TreeListHandler handler;
        private int updateCount;

        public TreeList()
        {
            Nodes = new TreeListNodes(this, null);
        }

        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();
        public TreeListColumnCollection Columns { get; } = new TreeListColumnCollection();
        public TreeListNodes Nodes { get; }
        public TreeListMultiSelection Selection { get; } = new TreeListMultiSelection();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public OptionsLayoutTreeList OptionsLayout { get; } = new OptionsLayoutTreeList();
        public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsCustomization OptionsCustomization { get; } = new TreeListOptionsCustomization();

        public BorderStyles BorderStyle { get; set; }
        public int RowHeight { get; set; } = -1;
        public int ColumnPanelRowHeight { get; set; } = -1;
        public TreeListDragNodesMode DragNodesMode { get; set; }
        public string ParentFieldName { get; set; } = "ParentID";
        public string KeyFieldName { get; set; } = "ID";
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public LineStyle TreeLineStyle { get; set; }
        public object SelectImageList { get; set; }
        public object StateImageList { get; set; }
        public int TopVisibleNodeIndex { get; set; }
        public TreeListNode FocusedNode { get; set; }
        public TreeListColumn FocusedColumn { get; set; }

        /// <summary>Number of nodes at every level.</summary>
        public int AllNodesCount => Nodes.CountAll();

        public TreeListHandler Handler => handler ?? (handler = CreateHandler());

        protected virtual TreeListHandler CreateHandler() => new TreeListHandler(this);

        public event CustomDrawEmptyAreaEventHandler CustomDrawEmptyArea;
        public event CustomDrawNodeButtonEventHandler CustomDrawNodeButton;
        public event CustomDrawColumnHeaderEventHandler CustomDrawColumnHeader;

        public void ClearNodes()
        {
            Nodes.Clear();
            Selection.Clear();
            FocusedNode = null;
        }

        public void ClearFocusedColumn() => FocusedColumn = null;

        public void BeginUpdate() => updateCount++;

        public void EndUpdate()
        {
            if (updateCount > 0 && --updateCount == 0) Invalidate();
        }

        public void RefreshCell(TreeListNode node, TreeListColumn column) => Invalidate();

        /// <summary>The stand-in lays nothing out, so no node or column is under any point.</summary>
        public TreeListHitInfo CalcHitInfo(Point point) => new TreeListHitInfo();

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn
    {
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public SortOrder SortOrder { get; set; }
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
    }

    public class TreeListColumnCollection : List<TreeListColumn>
    {
        public event CollectionChangeEventHandler CollectionChanged;

        public new void Add(TreeListColumn column)
        {
            base.Add(column);
            CollectionChanged?.Invoke(this, new CollectionChangeEventArgs(CollectionChangeAction.Add, column));
        }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        internal TreeListNode(TreeList treeList, TreeListNode parent)
        {
            TreeList = treeList;
            ParentNode = parent;
            Nodes = new TreeListNodes(treeList, this);
        }

        public TreeList TreeList { get; }
        public TreeListNode ParentNode { get; }
        public TreeListNodes Nodes { get; }
        public bool Expanded { get; set; }
        public object Tag { get; set; }
    }

    public class TreeListNodes : List<TreeListNode>
    {
        private readonly TreeList treeList;
        private readonly TreeListNode owner;

        internal TreeListNodes(TreeList treeList, TreeListNode owner)
        {
            this.treeList = treeList;
            this.owner = owner;
        }

        public TreeListNode Add()
        {
            var node = new TreeListNode(treeList, owner);
            Add(node);
            return node;
        }

        internal int CountAll()
        {
            int count = Count;
            foreach (TreeListNode node in this) count += node.Nodes.CountAll();
            return count;
        }
    }
}

namespace DevExpress.XtraTreeList.Handler
{
    public class TreeListStateData
    {
        public TreeListNode AnchorNode { get; set; }
    }

    public class TreeListControlState
    {
        public TreeListControlState(TreeListHandler handler, TreeListState state)
        {
            Handler = handler;
            State = state;
        }

        public TreeListHandler Handler { get; }
        public TreeListState State { get; }
    }

    /// <summary>Input handler: holds the current state of the tree list and the data shared between states.</summary>
    public class TreeListHandler
    {
        public TreeListHandler(TreeList treeList) { TreeList = treeList; }

        public TreeList TreeList { get; }
        protected TreeListStateData StateData { get; } = new TreeListStateData();
        public TreeListControlState ControlState { get; private set; }

        public void SetControlState(TreeListState state) => ControlState = CreateState(state);

        protected virtual TreeListControlState CreateState(TreeListState state) => new TreeListControlState(this, state);
    }
}
