// Stand-in for DevExpress.XtraGrid (WinForms): a plain control holding its views; views hold columns and appearances and paint nothing.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid
{
    public class ViewRepositoryCollection : List<BaseView>
    {
    }

    public class GridControl : Control, ISupportInitialize
    {
        private BaseView mainView;
        private InfoCollection availableViews;

        public ViewRepositoryCollection ViewCollection { get; } = new ViewRepositoryCollection();

        public BaseView MainView
        {
            get => mainView ?? (MainView = CreateDefaultView());
            set
            {
                mainView = value;
                if (value != null)
                {
                    value.GridControl = this;
                    if (!ViewCollection.Contains(value)) ViewCollection.Add(value);
                }
            }
        }

        protected virtual BaseView CreateDefaultView() => CreateView("GridView");

        /// <summary>Creates a view through the registrator registered under that view name.</summary>
        public BaseView CreateView(string viewName)
        {
            if (availableViews == null)
            {
                availableViews = new InfoCollection();
                RegisterAvailableViewsCore(availableViews);
            }
            BaseInfoRegistrator registrator = availableViews[viewName];
            if (registrator == null) throw new ArgumentException("Unknown view: " + viewName, nameof(viewName));
            return registrator.CreateView(this);
        }

        protected virtual void RegisterAvailableViewsCore(InfoCollection collection)
        {
            collection.Add(new GridInfoRegistrator());
        }

        public void SwitchPaintStyle(string paintStyleName)
        {
            foreach (BaseView view in ViewCollection) view.PaintStyleName = paintStyleName;
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Registrator
{
    public abstract class BaseInfoRegistrator
    {
        public abstract string ViewName { get; }
        public abstract BaseView CreateView(GridControl grid);
        public abstract BaseViewInfo CreateViewInfo(BaseView view);
    }

    public class GridInfoRegistrator : BaseInfoRegistrator
    {
        public override string ViewName => "GridView";
        public override BaseView CreateView(GridControl grid) => new GridView(grid);
        public override BaseViewInfo CreateViewInfo(BaseView view) => new GridViewInfo((GridView)view);
    }

    public class InfoCollection : List<BaseInfoRegistrator>
    {
        public BaseInfoRegistrator this[string viewName] => Find(r => r.ViewName == viewName);
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn
    {
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public ColumnSortOrder SortOrder { get; set; }
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
    }

    public class GridColumnCollection : List<GridColumn>
    {
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component, ISupportInitialize
    {
        public GridControl GridControl { get; set; }
        public string Name { get; set; }
        public string PaintStyleName { get; set; } = "Default";
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public BorderStyles BorderStyle { get; set; }
        protected virtual string ViewName => "BaseView";

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Views.Base.ViewInfo
{
    public class BaseViewInfo
    {
        public BaseViewInfo(BaseView view) { View = view; }
        public BaseView View { get; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridViewAppearances
    {
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
        public AppearanceObject GroupPanel { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();

        public void Reset()
        {
            foreach (AppearanceObject a in new[] { Row, FocusedRow, SelectedRow, HideSelectionRow, GroupPanel, HeaderPanel })
                a.Reset();
        }
    }

    public class GridOptionsSelection
    {
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool EnableAppearanceFocusedCell { get; set; } = true;
    }

    public class GridOptionsView
    {
        public DefaultBoolean ColumnHeaderAutoHeight { get; set; }
    }

    public class ColumnHeaderCustomDrawEventArgs : EventArgs
    {
        public ColumnHeaderCustomDrawEventArgs(Graphics graphics, GridColumn column, ObjectInfoArgs info)
        {
            Graphics = graphics;
            Column = column;
            Info = info;
        }

        public Graphics Graphics { get; }
        public GridColumn Column { get; }
        public ObjectInfoArgs Info { get; }
        public Rectangle Bounds => Info.Bounds;
        public bool Handled { get; set; }

        /// <summary>Draws the default header (the stand-in paints nothing).</summary>
        public void DefaultDraw() { }
    }

    public delegate void ColumnHeaderCustomDrawEventHandler(object sender, ColumnHeaderCustomDrawEventArgs e);

    public class GridView : BaseView
    {
        public GridView() : this(null) { }
        public GridView(GridControl grid) { GridControl = grid; }

        protected override string ViewName => "GridView";
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridColumnCollection Columns { get; } = new GridColumnCollection();

        public event ColumnHeaderCustomDrawEventHandler CustomDrawColumnHeader;
    }
}

namespace DevExpress.XtraGrid.Drawing
{
    public class GridColumnInfoArgs : HeaderObjectInfoArgs
    {
        public GridColumn Column { get; set; }
    }

    public class GridFilterButtonInfoArgs : ObjectInfoArgs
    {
        public bool Filtered { get; set; }
    }

    public class GridElementsPainter
    {
        public ObjectPainter Column { get; } = new ObjectPainter();
    }

    public class GridPainter
    {
        public GridElementsPainter ElementsPainter { get; } = new GridElementsPainter();
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridViewInfo : BaseViewInfo
    {
        public GridViewInfo(GridView view) : base(view) { }

        public GridPainter Painter { get; } = new GridPainter();

        /// <summary>Sets the header's state and the state of its inner elements (sort glyph, filter button).</summary>
        protected virtual void CalcColumnInfoState(GridColumnInfoArgs ci)
        {
            ci.State = ObjectState.Normal;
        }
    }
}
