/*
 * Defines a lookup editor whose drop-down is as wide as the editor, opens 2 pixels lower, and has
 * no close button or sizing bar. The editor creates the custom popup form, which in turn creates
 * the custom view info, so each layer swaps in the next one. Its static constructor registers the
 * editor name before any instance exists, and Properties casts the base properties to the matching
 * repository item type.
 */
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.ViewInfo;

namespace Melnotro.Controls.ComboBox
{
    [ToolboxItem(true)]
    public class CustomLookUpEdit : LookUpEdit
    {
        static CustomLookUpEdit()
        {
            RepositoryItemCustomLookUpEdit.RegisterMyLookUpEdit();
        }

        public CustomLookUpEdit()
        {
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemCustomLookUpEdit Properties => base.Properties as RepositoryItemCustomLookUpEdit;

        public override string EditorTypeName => RepositoryItemCustomLookUpEdit.CustomEditName;

        /// <summary>
        /// Keeps the height the base class chose but replaces the width with the editor's own
        /// Width; a base size of 200x150 on a 148-pixel-wide editor becomes 148x150.
        /// </summary>
        protected override Size CalcPopupFormSize()
        {
            var size = base.CalcPopupFormSize();
            return new Size(Width, size.Height);
        }

        /// <summary>
        /// Moves the base bounds down by 2 pixels without changing their size, so (10, 40, 148,
        /// 150) becomes (10, 42, 148, 150).
        /// </summary>
        protected override Rectangle CalcPopupFormBounds(Size size)
        {
            var bounds = base.CalcPopupFormBounds(size);
            return new Rectangle(bounds.X, bounds.Y + 2, bounds.Width, bounds.Height);
        }

        protected override PopupBaseForm CreatePopupForm()
        {
            return new MyLookUpEditPopupForm(this);
        }
    }

    public class MyLookUpEditPopupForm : PopupLookUpEditForm
    {
        public MyLookUpEditPopupForm(CustomLookUpEdit ownerEdit) : base(ownerEdit)
        {
            CloseButtonStyle = BlobCloseButtonStyle.None;
        }

        /// <summary>
        /// A 10x10 minimum lets the popup take small sizes such as a narrow editor's width.
        /// </summary>
        protected override Size DefaultMinFormSize
        {
            get { return new Size(10, 10); }
        }

        protected override PopupBaseFormViewInfo CreateViewInfo()
        {
            return new MyPopupLookUpEditFormViewInfo(this);
        }
    }

    public class MyPopupLookUpEditFormViewInfo : PopupLookUpEditFormViewInfo
    {
        public MyPopupLookUpEditFormViewInfo(PopupLookUpEditForm form) : base(form)
        {
        }

        /// <summary>
        /// Returning 0 gives the bottom size bar no height, so no resize grip area is shown.
        /// </summary>
        protected override int CalcSizeBarHeight(Size gripSize)
        {
            return 0;
        }
    }
}
