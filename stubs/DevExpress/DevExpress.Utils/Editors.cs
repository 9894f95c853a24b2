// Stand-in for DevExpress.XtraEditors (WinForms): plain controls holding their properties; they paint nothing of their own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { Default, TopCenter, TopLeft, TopRight, MiddleCenter, MiddleLeft, MiddleRight, BottomCenter, BottomLeft, BottomRight }

    public enum BlobCloseButtonStyle { None, Caption, Glyph }

    public class XtraUserControl : UserControl, ISupportLookAndFeel
    {
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }

    public class PanelControl : Panel, ISupportLookAndFeel
    {
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }

    public class LabelControl : Label
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public class SimpleButton : Button, ISupportLookAndFeel
    {
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public DefaultBoolean ShowFocusRectangle { get; set; }
    }

    public class DropDownButton : SimpleButton
    {
    }

    /// <summary>Base of every editor: the value and its settings live in the repository item.</summary>
    public class BaseEdit : Control, ISupportLookAndFeel
    {
        private object editValue;

        public BaseEdit()
        {
            Properties = CreateRepositoryItem();
            Properties.OwnerEdit = this;
        }

        public RepositoryItem Properties { get; }

        protected virtual RepositoryItem CreateRepositoryItem()
        {
            RepositoryItem item = EditorRegistrationInfo.Default.CreateRepositoryItem(EditorTypeName);
            return item ?? new RepositoryItem();
        }

        public virtual string EditorTypeName => "BaseEdit";

        public UserLookAndFeel LookAndFeel => Properties.LookAndFeel;

        public BorderStyles BorderStyle
        {
            get => Properties.BorderStyle;
            set => Properties.BorderStyle = value;
        }

        public bool ReadOnly
        {
            get => Properties.ReadOnly;
            set => Properties.ReadOnly = value;
        }

        public object EditValue
        {
            get => editValue;
            set
            {
                if (Equals(editValue, value)) return;
                editValue = value;
                base.Text = value?.ToString() ?? string.Empty;
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public override string Text
        {
            get => base.Text;
            set => EditValue = value;
        }

        public event EventHandler EditValueChanged;
    }

    public class TextEdit : BaseEdit
    {
        public override string EditorTypeName => "TextEdit";
        public new RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => base.CreateRepositoryItem() as RepositoryItemTextEdit ?? new RepositoryItemTextEdit();
    }

    public class MemoEdit : TextEdit
    {
        public override string EditorTypeName => "MemoEdit";
        public new RepositoryItemMemoEdit Properties => (RepositoryItemMemoEdit)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemMemoEdit();
    }

    public class ButtonEdit : TextEdit
    {
        public override string EditorTypeName => "ButtonEdit";
        public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => base.CreateRepositoryItem() as RepositoryItemButtonEdit ?? new RepositoryItemButtonEdit();
    }

    public class PopupBaseEdit : ButtonEdit
    {
        /// <summary>Opens the drop-down: its size and place come from the overridable calculations.</summary>
        public virtual void ShowPopup()
        {
            PopupBaseForm form = CreatePopupForm();
            if (form == null) return;
            form.Bounds = CalcPopupFormBounds(CalcPopupFormSize());
        }

        protected virtual PopupBaseForm CreatePopupForm() => null;
        protected virtual Size CalcPopupFormSize() => new Size(Width, 200);
        protected virtual Rectangle CalcPopupFormBounds(Size size)
        {
            Point origin = Parent != null ? Parent.PointToScreen(new Point(Left, Bottom)) : new Point(Left, Bottom);
            return new Rectangle(origin, size);
        }
    }

    public class LookUpEdit : PopupBaseEdit
    {
        public override string EditorTypeName => "LookUpEdit";
        public new RepositoryItemLookUpEdit Properties => (RepositoryItemLookUpEdit)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => base.CreateRepositoryItem() as RepositoryItemLookUpEdit ?? new RepositoryItemLookUpEdit();
        protected override PopupBaseForm CreatePopupForm() => new PopupLookUpEditForm(this);
    }

    public class CheckEdit : BaseEdit
    {
        public override string EditorTypeName => "CheckEdit";
    }

    public class RadioGroup : BaseEdit
    {
        public override string EditorTypeName => "RadioGroup";
    }

    public class ProgressBarControl : BaseEdit
    {
        public override string EditorTypeName => "ProgressBarControl";
        public new RepositoryItemProgressBar Properties => (RepositoryItemProgressBar)base.Properties;
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemProgressBar();
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }

    public enum ButtonPredefines { Ellipsis, Close, Right, Left, Up, Down, OK, Plus, Minus, Redo, Undo, Delete, Search, Clear, Separator, Combo, SpinUp, SpinDown, SpinRight, SpinLeft, DropDown, Glyph }

    public enum ProgressViewStyle { Broken, Solid }

    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            ImageLocation imageLocation, Image image, KeyShortcut shortcut, AppearanceObject appearance, string toolTip,
            object tag, object superTip, bool enableImageTransparency)
        {
            Kind = kind;
            Caption = caption;
            Width = width;
            Enabled = enabled;
            Visible = visible;
            IsLeft = isLeft;
            ImageLocation = imageLocation;
            Image = image;
            Shortcut = shortcut;
            Appearance = appearance;
            ToolTip = toolTip;
            Tag = tag;
        }

        public ButtonPredefines Kind { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; } = -1;
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool IsLeft { get; set; }
        public ImageLocation ImageLocation { get; set; }
        public Image Image { get; set; }
        public KeyShortcut Shortcut { get; set; }
        public AppearanceObject Appearance { get; set; }
        public string ToolTip { get; set; }
        public object Tag { get; set; }
    }

    public class EditorButtonCollection : List<EditorButton>
    {
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of an editor; the same item can be shared by grid columns.</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        public BaseEdit OwnerEdit { get; internal set; }
        public virtual string EditorTypeName => "BaseEdit";
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public BorderStyles BorderStyle { get; set; }
        public bool AutoHeight { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AllowFocused { get; set; } = true;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceFocused { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();

        public virtual BaseEditViewInfo CreateViewInfo() => new BaseEditViewInfo(this);

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public override string EditorTypeName => "TextEdit";
        public string NullValuePrompt { get; set; }
        public bool NullValuePromptShowForEmptyValue { get; set; }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        public override string EditorTypeName => "MemoEdit";
        public ScrollBars ScrollBars { get; set; } = ScrollBars.Vertical;
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public override string EditorTypeName => "ButtonEdit";
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public event ButtonPressedEventHandler ButtonClick;

        /// <summary>Raised when a button of the editor is pressed.</summary>
        public void RaiseButtonClick(ButtonPressedEventArgs e) => ButtonClick?.Invoke(OwnerEdit, e);

        public override BaseEditViewInfo CreateViewInfo() => new ButtonEditViewInfo(this);
    }

    public class RepositoryItemLookUpEdit : RepositoryItemButtonEdit
    {
        public override string EditorTypeName => "LookUpEdit";
        public bool UseDropDownRowsAsMaxCount { get; set; }
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        public Color StartColor { get; set; }
        public Color EndColor { get; set; }
        public ProgressViewStyle ProgressViewStyle { get; set; }
    }

    public class RepositoryItemCollection : List<RepositoryItem>
    {
    }
}

namespace DevExpress.XtraEditors.Registrator
{
    [AttributeUsage(AttributeTargets.Class)]
    public class UserRepositoryItemAttribute : Attribute
    {
        public UserRepositoryItemAttribute(string registrationMethodName) { RegistrationMethodName = registrationMethodName; }
        public string RegistrationMethodName { get; }
    }

    public class EditorClassInfo
    {
        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType,
            BaseEditPainter painter, bool designTimeVisible, Image image)
        {
            Name = name;
            EditorType = editorType;
            PropertiesType = propertiesType;
            ViewInfoType = viewInfoType;
            Painter = painter;
            DesignTimeVisible = designTimeVisible;
            Image = image;
        }

        public string Name { get; }
        public Type EditorType { get; }
        public Type PropertiesType { get; }
        public Type ViewInfoType { get; }
        public BaseEditPainter Painter { get; }
        public bool DesignTimeVisible { get; }
        public Image Image { get; }
    }

    public class EditorClassInfoCollection : List<EditorClassInfo>
    {
        public EditorClassInfo this[string name] => Find(i => i.Name == name);
    }

    /// <summary>Editor name -> editor and repository item classes, so custom editors get their own settings class.</summary>
    public class EditorRegistrationInfo
    {
        public static EditorRegistrationInfo Default { get; } = new EditorRegistrationInfo();

        public EditorClassInfoCollection Editors { get; } = new EditorClassInfoCollection();

        public RepositoryItem CreateRepositoryItem(string editorName)
        {
            EditorClassInfo info = Editors[editorName];
            return info == null ? null : (RepositoryItem)Activator.CreateInstance(info.PropertiesType);
        }
    }
}

namespace DevExpress.XtraEditors.Drawing
{
    public class BaseEditPainter
    {
    }

    public class ButtonEditPainter : BaseEditPainter
    {
    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    public class BaseEditViewInfo
    {
        public BaseEditViewInfo(RepositoryItem item) { Item = item; }
        public RepositoryItem Item { get; }
        public BaseEdit OwnerEdit => Item.OwnerEdit;
    }

    public class ButtonEditViewInfo : BaseEditViewInfo
    {
        public ButtonEditViewInfo(RepositoryItem item) : base(item) { }

        protected virtual Color NullValuePromptForeColor => SystemColors.GrayText;
    }

    public class LookUpEditViewInfo : ButtonEditViewInfo
    {
        public LookUpEditViewInfo(RepositoryItem item) : base(item) { }
    }
}

namespace DevExpress.XtraEditors.Popup
{
    public class PopupBaseForm : Form
    {
        public PopupBaseForm(PopupBaseEdit ownerEdit)
        {
            OwnerEdit = ownerEdit;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
        }

        public PopupBaseEdit OwnerEdit { get; }
        public BlobCloseButtonStyle CloseButtonStyle { get; set; }

        private PopupBaseFormViewInfo viewInfo;
        public PopupBaseFormViewInfo ViewInfo => viewInfo ?? (viewInfo = CreateViewInfo());

        protected virtual Size DefaultMinFormSize => new Size(100, 20);
        protected virtual PopupBaseFormViewInfo CreateViewInfo() => new PopupBaseFormViewInfo(this);
    }

    public class PopupLookUpEditForm : PopupBaseForm
    {
        public PopupLookUpEditForm(LookUpEdit ownerEdit) : base(ownerEdit) { }
        protected override PopupBaseFormViewInfo CreateViewInfo() => new PopupLookUpEditFormViewInfo(this);
    }

    public class PopupBaseFormViewInfo
    {
        public PopupBaseFormViewInfo(PopupBaseForm form) { Form = form; }
        public PopupBaseForm Form { get; }
    }

    public class PopupLookUpEditFormViewInfo : PopupBaseFormViewInfo
    {
        public PopupLookUpEditFormViewInfo(PopupLookUpEditForm form) : base(form) { }

        /// <summary>Height of the size grip bar under the list.</summary>
        protected virtual int CalcSizeBarHeight(Size gripSize) => gripSize.Height;
    }
}

namespace DevExpress.XtraEditors.Mask { internal class NsPlaceholder { } }

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>A memory stream (the stand-in keeps no recently-used buffers).</summary>
    public class MRUMemoryStream : System.IO.MemoryStream
    {
    }
}
