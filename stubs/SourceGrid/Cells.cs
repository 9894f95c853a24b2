// Stand-in for SourceGrid: cells, their views, editors and controllers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevAge.Windows.Forms;

namespace SourceGrid.Cells
{
    public interface ICell
    {
        Views.IView View { get; set; }
        Editors.EditorBase Editor { get; set; }
        object Tag { get; set; }
        object Value { get; set; }
        Controllers.ControllerContainer Controller { get; }
        void AddController(Controllers.IController controller);
    }

    public class Cell : Virtual.CellVirtual
    {
        public Cell()
        {
        }

        public Cell(object value)
        {
            Value = value;
        }

        public Cell(object value, Type type) : this(value)
        {
            Editor = new Editors.TextBox(type);
        }

        public virtual string DisplayText => Value?.ToString() ?? "";
        public string ToolTipText { get; set; }
        public int RowSpan { get; set; } = 1;
        public int ColumnSpan { get; set; } = 1;
        public Grid Grid { get; private set; }
        public RowInfo Row { get; private set; }
        public ColumnInfo Column { get; private set; }

        internal void Bind(Grid grid, RowInfo row, ColumnInfo column)
        {
            Grid = grid;
            Row = row;
            Column = column;
        }

        public T FindController<T>() where T : class, Controllers.IController => Controllers.OfType<T>().FirstOrDefault();
    }

    /// <summary>A cell showing a check box; its editor says whether a click may toggle it.</summary>
    public class CheckBox : Cell
    {
        public CheckBox(string caption, bool? checkValue) : base(checkValue)
        {
            Caption = caption;
            Editor = new Editors.EditorBase(typeof(bool));
        }

        public string Caption { get; set; }

        public bool? Checked
        {
            get => Value as bool?;
            set => Value = value;
        }
    }

    public class Link : Cell
    {
        public Link(object value) : base(value)
        {
        }
    }

    public class ColumnHeader : Cell
    {
        public ColumnHeader(object value) : base(value)
        {
        }

        public IComparer SortComparer { get; set; }
    }

    public class RowHeader : Cell
    {
        public RowHeader(object value) : base(value)
        {
        }
    }
}

namespace SourceGrid.Cells.Virtual
{
    public class CellVirtual : ICell
    {
        private readonly List<Controllers.IController> controllers = new List<Controllers.IController>();

        private object value;

        public Editors.EditorBase Editor { get; set; }
        public Views.IView View { get; set; } = Views.Cell.Default;
        public object Tag { get; set; }

        /// <summary>A new value is drawn: the grid the cell is in is repainted.</summary>
        public object Value
        {
            get => value;
            set
            {
                this.value = value;
                (this as Cell)?.Grid?.Invalidate();
            }
        }
        public Controllers.ControllerContainer Controller => new Controllers.ControllerContainer(controllers);

        public void AddController(Controllers.IController controller) => controllers.Add(controller);

        internal IEnumerable<Controllers.IController> Controllers => controllers;
    }
}

namespace SourceGrid.Cells.Views
{
    public interface IView
    {
        Color BackColor { get; set; }
    }

    public class Cell : IView, ICloneable
    {
        public static Cell Default => new Cell();

        public Color ForeColor { get; set; } = SystemColors.WindowText;
        public Color BackColor { get; set; } = SystemColors.Window;
        public Font Font { get; set; }
        public DevAge.Drawing.ContentAlignment TextAlignment { get; set; } = DevAge.Drawing.ContentAlignment.MiddleLeft;
        public bool WordWrap { get; set; }

        public virtual object Clone() => MemberwiseClone();
    }

    public class ComboBox : Cell
    {
        public new static ComboBox Default => new ComboBox();
    }
}

namespace SourceGrid.Cells.Editors
{
    /// <summary>A cell's editor; this one shows no control (a check box cell's, which a click toggles).</summary>
    public class EditorBase
    {
        public EditorBase(Type valueType)
        {
            ValueType = valueType;
        }

        public Type ValueType { get; }
        public EditableMode EditableMode { get; set; } = EditableMode.Default;
        public bool EnableEdit { get; set; } = true;
        public bool AllowNull { get; set; }
        public CellContext EditCellContext { get; internal set; }
        /// <summary>Whether the editor's control is open on a cell.</summary>
        public bool IsEditing { get; internal set; }
        public Position EditPosition => EditCellContext.Position;
        public Grid Grid => EditCellContext.Grid;
    }

    /// <summary>An editor showing a WinForms control of type T.</summary>
    public abstract class EditorControlBase : EditorBase
    {
        private Control control;

        protected EditorControlBase(Type valueType) : base(valueType)
        {
        }

        public Control Control => control ?? (control = CreateControl());

        protected abstract Control CreateControl();
    }

    public class TextBox : EditorControlBase
    {
        public TextBox(Type valueType) : base(valueType)
        {
        }

        public new DevAgeTextBox Control => (DevAgeTextBox)base.Control;

        protected override System.Windows.Forms.Control CreateControl() => new DevAgeTextBox();
    }

    public class TextBoxButton : EditorControlBase
    {
        public TextBoxButton(Type valueType) : base(valueType)
        {
        }

        public new DevAgeTextBoxButton Control => (DevAgeTextBoxButton)base.Control;

        protected override System.Windows.Forms.Control CreateControl() => new DevAgeTextBoxButton();
    }

    public class ComboBox : EditorControlBase
    {
        private ICollection standardValues = new object[0];

        public ComboBox(Type valueType) : base(valueType)
        {
        }

        public ComboBox(Type valueType, ICollection standardValues, bool standardValuesExclusive) : base(valueType)
        {
            StandardValues = standardValues;
            Control.DropDownStyle = standardValuesExclusive ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
        }

        /// <summary>The values offered; the drop-down list shows them.</summary>
        public ICollection StandardValues
        {
            get => standardValues;
            set
            {
                standardValues = value ?? new object[0];
                Control.Items.Clear();
                Control.Items.AddRange(standardValues.Cast<object>().ToArray());
            }
        }

        public bool UseCellViewProperties { get; set; }

        public object StandardValueAtIndex(int index) => standardValues.Cast<object>().ElementAt(index);

        public new DevAgeComboBox Control => (DevAgeComboBox)base.Control;

        protected override System.Windows.Forms.Control CreateControl() => new DevAgeComboBox();
    }
}

namespace SourceGrid.Cells.Controllers
{
    public interface IController
    {
    }

    /// <summary>Receives the events of the cells it is added to.</summary>
    public class ControllerBase : IController
    {
        public virtual void OnValueChanged(CellContext sender, EventArgs e)
        {
        }

        public virtual void OnClick(CellContext sender, EventArgs e)
        {
        }

        public virtual void OnDoubleClick(CellContext sender, EventArgs e)
        {
        }

        public virtual void OnMouseDown(CellContext sender, MouseEventArgs e)
        {
        }

        public virtual void OnMouseUp(CellContext sender, MouseEventArgs e)
        {
        }

        public virtual void OnKeyDown(CellContext sender, KeyEventArgs e)
        {
        }

        public virtual void OnFocusEntered(CellContext sender, EventArgs e)
        {
        }

        public virtual void OnFocusLeft(CellContext sender, EventArgs e)
        {
        }

        public virtual void OnEditStarting(CellContext sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        public virtual void OnEditEnded(CellContext sender, EventArgs e)
        {
        }
    }
}

namespace SourceGrid.Cells.Controllers
{
    /// <summary>The controllers of one cell.</summary>
    public class ControllerContainer
    {
        private readonly IEnumerable<IController> controllers;

        public ControllerContainer(IEnumerable<IController> controllers)
        {
            this.controllers = controllers;
        }

        /// <summary>The first controller of the type, or null.</summary>
        public IController FindController(Type type) => controllers.FirstOrDefault(type.IsInstanceOfType);
    }

    /// <summary>A controller that passes the cell events it receives on as events.</summary>
    public class CustomEvents : ControllerBase
    {
        public event EventHandler DoubleClick;

        public override void OnDoubleClick(CellContext sender, EventArgs e) => DoubleClick?.Invoke(sender, e);
    }
}
