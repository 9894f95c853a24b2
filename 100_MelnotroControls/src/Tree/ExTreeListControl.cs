/*
 * A user control that hosts one ExTreeList, docked to fill it, and passes most of that tree's
 * properties, collections and methods straight through, so a form can handle the wrapper much like
 * the tree itself. The designer attributes on the forwarded members let the designer persist the
 * tree's columns, appearances, options, repository items and nodes through this control. Its own
 * drawing is only a one-pixel border painted by a Paint handler. The constructor hooks that
 * handler, and EnableCustomDraw and DisableCustomDraw add or remove it. UpdateStyle restyles only
 * the inner tree.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Melnotro.Controls;
using Melnotro.Controls.Interfaces;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.Utils.Serializing;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace Melnotro.Controls.Tree
{
    public partial class ExTreeListControl : XtraUserControl, ISupportInitialize, IMelnotroCustomControl
    {
        public ExTreeListControl()
        {
            // Creates and configures exTreeList. Every forwarding member below dereferences it, so
            // this must run before anything else touches the control.
            InitializeComponent();

            // Paint output goes to an off-screen buffer first and is then copied to the screen in
            // one step.
            DoubleBuffered = true;

            // Hooks the Paint handler that draws the border, right after the inner tree exists.
            EnableCustomDraw();
        }

        /// <summary>
        /// Draws a one-pixel rectangle around the client area. Width and height minus one keep the
        /// right and bottom lines inside, so a 729x355 client gives a rectangle from (0,0) to
        /// (728,354).
        /// </summary>
        private void ExTreeListControlPaint(object sender, PaintEventArgs e)
        {
            Rectangle borderBounds = new Rectangle(0, 0, ClientSize.Width - 1, ClientSize.Height - 1);

            e.Graphics.DrawRectangle(Style.DefaultBorderPen, borderBounds);
        }

        /// <summary>
        /// Passes the node and column to the inner tree's RefreshCell. The wrapper does nothing of
        /// its own here.
        /// </summary>
        public void RefreshCell(TreeListNode node, TreeListColumn column)
        {
            TreeList.RefreshCell(node, column);
        }

        /// <summary>
        /// Gives access to the inner tree for anything not forwarded here. All pass-through members
        /// read and write through this property or the field, so they hold no separate copy of the
        /// values.
        /// </summary>
        public ExTreeList TreeList
        {
            get
            {
                return exTreeList;
            }
        }

        /// <summary>
        /// Hidden from the property grid and never written into designer code. Reading and writing
        /// act on the inner tree's focus directly.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TreeListNode FocusedNode
        {
            get
            {
                return TreeList.FocusedNode;
            }

            set
            {
                TreeList.FocusedNode = value;
            }
        }

        /// <summary>
        /// Hides Control.PointToClient. The screen point is converted relative to the inner tree
        /// instead of this wrapper.
        /// </summary>
        public Point PointToClient(Point point)
        {
            return TreeList.PointToClient(point);
        }

        public string EmptyText
        {
            get
            {
                return TreeList.EmptyText;
            }

            set
            {
                TreeList.EmptyText = value;
            }
        }

        /// <summary>
        /// Overrides AllowDrop so that only the inner tree's value is read and set. The base
        /// implementation is never called, so the wrapper's own drop setting keeps whatever value
        /// it had.
        /// </summary>
        public override bool AllowDrop
        {
            get
            {
                return TreeList.AllowDrop;
            }

            set
            {
                TreeList.AllowDrop = value;
            }
        }

        /// <summary>
        /// The inner tree's border style. The designer sets NoBorder, and the outline comes from
        /// ExTreeListControlPaint instead.
        /// </summary>
        [DefaultValue(DevExpress.XtraEditors.Controls.BorderStyles.Default)]
        [XtraSerializableProperty()]
        [Category("Appearance")]
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle
        {
            get
            {
                return TreeList.BorderStyle;
            }

            set
            {
                TreeList.BorderStyle = value;
            }
        }

        /// <summary>
        /// Returns the tree's own appearance collection. With Content serialization the designer
        /// writes its sub-properties instead of replacing the object, so no setter is needed.
        /// </summary>
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.Cloneable)]
        [XtraSerializablePropertyId(1)]
        public TreeListAppearanceCollection Appearance
        {
            get
            {
                return TreeList.Appearance;
            }
        }

        /// <summary>
        /// The designer sets 19 here. Per the DefaultValue attribute, a value of -1 is left out of
        /// designer code.
        /// </summary>
        [XtraSerializableProperty()]
        [Localizable(true)]
        [Category("Appearance")]
        [DefaultValue(-1)]
        public int ColumnPanelRowHeight
        {
            get
            {
                return TreeList.ColumnPanelRowHeight;
            }
            set
            {
                TreeList.ColumnPanelRowHeight = value;
            }
        }

        /// <summary>
        /// Columns added at design time are written through this property and end up directly in
        /// the inner tree's collection.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(true)]
        [XtraSerializableProperty(true, true, true)]
        public TreeListColumnCollection Columns
        {
            get
            {
                return TreeList.Columns;
            }
        }

        [DefaultValue(TreeListDragNodesMode.None)]
        [Category("Behavior")]
        public TreeListDragNodesMode DragNodesMode
        {
            get
            {
                return TreeList.DragNodesMode;
            }
            set
            {
                TreeList.DragNodesMode = value;
            }
        }

        /// <summary>
        /// The Empty* members forward to the inner tree. The designer sets the text and action to
        /// null, the background to white and the text to a gray color.
        /// </summary>
        public Action EmptyAction
        {
            get
            {
                return TreeList.EmptyAction;
            }
            set
            {
                TreeList.EmptyAction = value;
            }
        }

        public Font EmptyActionFont
        {
            get
            {
                return TreeList.EmptyActionFont;
            }
            set
            {
                TreeList.EmptyActionFont = value;
            }
        }

        public string EmptyActionText
        {
            get
            {
                return TreeList.EmptyActionText;
            }
            set
            {
                TreeList.EmptyActionText = value;
            }
        }

        public Color EmptyColor
        {
            get
            {
                return TreeList.EmptyColor;
            }
            set
            {
                TreeList.EmptyColor = value;
            }
        }

        public Color EmptyTextColor
        {
            get
            {
                return TreeList.EmptyTextColor;
            }
            set
            {
                TreeList.EmptyTextColor = value;
            }
        }

        public Font EmptyTextFont
        {
            get
            {
                return TreeList.EmptyTextFont;
            }
            set
            {
                TreeList.EmptyTextFont = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Options")]
        public OptionsLayoutTreeList OptionsLayout
        {
            get
            {
                return TreeList.OptionsLayout;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [XtraSerializableProperty(DevExpress.Utils.Serializing.XtraSerializationVisibility.Content, DevExpress.Utils.Serializing.XtraSerializationFlags.Cloneable)]
        [Category("Options")]
        public TreeListOptionsMenu OptionsMenu
        {
            get
            {
                return TreeList.OptionsMenu;
            }
        }

        [XtraSerializableProperty(DevExpress.Utils.Serializing.XtraSerializationVisibility.Content, DevExpress.Utils.Serializing.XtraSerializationFlags.Cloneable)]
        [Category("Options")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TreeListOptionsSelection OptionsSelection
        {
            get
            {
                return TreeList.OptionsSelection;
            }
        }

        [XtraSerializableProperty(DevExpress.Utils.Serializing.XtraSerializationVisibility.Content, DevExpress.Utils.Serializing.XtraSerializationFlags.Cloneable)]
        [Category("Options")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TreeListOptionsView OptionsView
        {
            get
            {
                return TreeList.OptionsView;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [XtraSerializableProperty(DevExpress.Utils.Serializing.XtraSerializationVisibility.Content, DevExpress.Utils.Serializing.XtraSerializationFlags.Cloneable)]
        [Category("Options")]
        public TreeListOptionsBehavior OptionsBehavior
        {
            get
            {
                return TreeList.OptionsBehavior;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [XtraSerializableProperty(DevExpress.Utils.Serializing.XtraSerializationVisibility.Content, DevExpress.Utils.Serializing.XtraSerializationFlags.Cloneable)]
        [Category("Options")]
        public TreeListOptionsCustomization OptionsCustomization
        {
            get
            {
                return TreeList.OptionsCustomization;
            }
        }

        /// <summary>
        /// Together with KeyFieldName, this links rows of a bound data source into a hierarchy: a
        /// row's parent is the row whose key field equals its parent field. The defaults are
        /// "ParentID" and "ID".
        /// </summary>
        [Category("Data")]
        [XtraSerializableProperty()]
        [DefaultValue("ParentID")]
        [TypeConverter("DevExpress.XtraTreeList.Design.TypeConverters.FieldNameTypeConverter, DevExpress.XtraTreeList.v14.2.Design")]
        public string ParentFieldName
        {
            get
            {
                return TreeList.ParentFieldName;
            }
            set
            {
                TreeList.ParentFieldName = value;
            }
        }

        [DefaultValue(ShowButtonModeEnum.Default)]
        [Category("Appearance")]
        [XtraSerializableProperty()]
        [Localizable(true)]
        public ShowButtonModeEnum ShowButtonMode
        {
            get
            {
                return TreeList.ShowButtonMode;
            }
            set
            {
                TreeList.ShowButtonMode = value;
            }
        }

        [DefaultValue(LineStyle.Default)]
        [Category("Appearance")]
        [XtraSerializableProperty()]
        public LineStyle TreeLineStyle
        {
            get
            {
                return TreeList.TreeLineStyle;
            }
            set
            {
                TreeList.TreeLineStyle = value;
            }
        }

        /// <summary>
        /// Hides Control.Font rather than overriding it. Setting it changes only the tree's font,
        /// and reading it returns the tree's font, not the wrapper's own.
        /// </summary>
        public Font Font
        {
            get
            {
                return TreeList.Font;
            }

            set
            {
                TreeList.Font = value;
            }
        }

        [XtraSerializableProperty()]
        [Category("Data")]
        [DefaultValue("ID")]
        [TypeConverter("DevExpress.XtraTreeList.Design.TypeConverters.FieldNameTypeConverter, DevExpress.XtraTreeList.v14.2.Design")]
        public string KeyFieldName
        {
            get
            {
                return TreeList.KeyFieldName;
            }
            set
            {
                TreeList.KeyFieldName = value;
            }
        }

        /// <summary>
        /// Forwarded to the inner tree. The wrapper keeps no node list of its own that would need
        /// clearing.
        /// </summary>
        public void ClearNodes()
        {
            exTreeList.ClearNodes();
        }

        public void ClearFocusedColumn()
        {
            exTreeList.ClearFocusedColumn();
        }

        /// <summary>
        /// BeginUpdate and EndUpdate go straight to the inner tree and have to be called in
        /// matching pairs, as on the tree itself.
        /// </summary>
        public void BeginUpdate()
        {
            exTreeList.BeginUpdate();
        }

        public void EndUpdate()
        {
            exTreeList.EndUpdate();
        }

        public TreeListMultiSelection Selection
        {
            get
            {
                return exTreeList.Selection;
            }
        }

        /// <summary>
        /// Hidden from the property grid, but its content is still serialized, so repository items
        /// defined at design time are kept.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        [InheritableCollection]
        public DevExpress.XtraEditors.Repository.RepositoryItemCollection RepositoryItems
        {
            get
            {
                return TreeList.RepositoryItems;
            }
        }

        /// <summary>
        /// Typed as object, the same as on the tree. Null is the default, so no image list is
        /// written into designer code unless one is set.
        /// </summary>
        [TypeConverter(typeof(DevExpress.Utils.Design.ImageCollectionImagesConverter))]
        [Category("Appearance")]
        [DefaultValue((string)null)]
        public object SelectImageList
        {
            get
            {
                return TreeList.SelectImageList;
            }
            set
            {
                TreeList.SelectImageList = value;
            }
        }

        [TypeConverter(typeof(DevExpress.Utils.Design.ImageCollectionImagesConverter))]
        [Category("Appearance")]
        [DefaultValue((string)null)]
        public object StateImageList
        {
            get
            {
                return TreeList.StateImageList;
            }
            set
            {
                TreeList.StateImageList = value;
            }
        }

        /// <summary>
        /// Restyles only the inner tree. The border painted by this control is not affected.
        /// </summary>
        public void UpdateStyle()
        {
            TreeList.UpdateStyle();
        }

        /// <summary>
        /// Uses the tree's node editor at design time. The editor is named by an assembly-qualified
        /// string and is resolved only in the designer.
        /// </summary>
        [Browsable(true)]
        [Editor("DevExpress.XtraTreeList.Design.NodesEditor, DevExpress.XtraTreeList.v14.2.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Data")]
        public TreeListNodes Nodes
        {
            get
            {
                return TreeList.Nodes;
            }
        }

        private void TreeListTopVisibleNodeIndexChanged(object sender, EventArgs e)
        {
        }

        private void VScrollBarScroll(object sender, ScrollEventArgs e)
        {
            exTreeList.TopVisibleNodeIndex = e.NewValue;
        }

        /// <summary>
        /// The point has to be in the inner tree's client coordinates, for example one returned by
        /// PointToClient above.
        /// </summary>
        public TreeListHitInfo CalcHitInfo(Point point)
        {
            return exTreeList.CalcHitInfo(point);
        }

        /// <summary>
        /// BeginInit and EndInit do nothing here. InitializeComponent calls the inner tree's own
        /// BeginInit and EndInit directly.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// Removing a handler that was never added has no effect. Pixels already drawn stay until
        /// the next repaint.
        /// </summary>
        public void DisableCustomDraw()
        {
            Paint -= ExTreeListControlPaint;
        }

        /// <summary>
        /// Each call adds another subscription, so calling it twice draws the border twice on every
        /// paint.
        /// </summary>
        public void EnableCustomDraw()
        {
            Paint += ExTreeListControlPaint;
        }
    }
}
