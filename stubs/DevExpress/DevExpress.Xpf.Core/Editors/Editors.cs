// Stand-in for DevExpress.Xpf.Core (DevExpress.Xpf.Editors): plain editor controls holding an edit value.
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using DevExpress.Xpf.Editors.Popups;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.XtraEditors.DXErrorProvider;

namespace DevExpress.Xpf.Editors
{
    public enum EditMode { Standalone, InplaceInactive, InplaceActive }
    public enum MaskType { None, Simple, Regular, RegEx, Numeric, DateTime }
    public enum UpdateEditorSource { DontValidate, ValueChanging, TextInput, LostFocus, EnterKeyPressed }

    public delegate void EditValueChangedEventHandler(object sender, EditValueChangedEventArgs e);
    public delegate void ValidationEventHandler(object sender, ValidationEventArgs e);
    public delegate void OpenPopupEventHandler(object sender, OpenPopupEventArgs e);

    public interface IBaseEdit
    {
        object EditValue { get; set; }
    }

    public class BaseEdit : Control, IBaseEdit
    {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register("EditValue", typeof(object), typeof(BaseEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((BaseEdit)d).OnEditValueChanged(e.OldValue, e.NewValue)));
        public static readonly DependencyProperty DisplayTextProperty = DependencyProperty.Register("DisplayText", typeof(string), typeof(BaseEdit));
        public static readonly DependencyProperty EditModeProperty = DependencyProperty.Register("EditMode", typeof(EditMode), typeof(BaseEdit));
        public static readonly DependencyProperty HasValidationErrorProperty = DependencyProperty.Register("HasValidationError", typeof(bool), typeof(BaseEdit));

        public object EditValue { get => GetValue(EditValueProperty); set => SetValue(EditValueProperty, value); }
        public string DisplayText { get => (string)GetValue(DisplayTextProperty); private set => SetValue(DisplayTextProperty, value); }
        public EditMode EditMode { get => (EditMode)GetValue(EditModeProperty); set => SetValue(EditModeProperty, value); }
        public bool HasValidationError { get => (bool)GetValue(HasValidationErrorProperty); private set => SetValue(HasValidationErrorProperty, value); }
        public bool ValidateOnTextInput { get; set; } = true;

        /// <summary>True once the value was changed since the editor was opened.</summary>
        public bool IsValueChanged { get; set; }

        public event EditValueChangedEventHandler EditValueChanged;
        public event ValidationEventHandler Validate;

        protected virtual BaseEditSettings CreateEditorSettings() => null;

        protected virtual string FormatDisplayText(object editValue, bool applyFormatting) => editValue?.ToString() ?? string.Empty;

        public void ForceChangeDisplayText() => DisplayText = FormatDisplayText(EditValue, true);

        /// <summary>Raises Validate for the current value and keeps the outcome in HasValidationError.</summary>
        public bool DoValidate() => DoValidate(UpdateEditorSource.DontValidate);

        public bool DoValidate(UpdateEditorSource updateSource)
        {
            var args = new ValidationEventArgs(EditValue, updateSource);
            Validate?.Invoke(this, args);
            HasValidationError = !args.IsValid;
            return args.IsValid;
        }

        protected virtual void OnEditValueChanged(object oldValue, object newValue)
        {
            ForceChangeDisplayText();
            IsValueChanged = true;
            EditValueChanged?.Invoke(this, new EditValueChangedEventArgs(oldValue, newValue));
        }
    }

    public class TextEditBase : BaseEdit
    {
    }

    public class TextEdit : TextEditBase
    {
    }

    public class PopupBaseEdit : TextEdit, IPopupContentOwner
    {
        public PopupBaseEdit()
        {
            Popup = new Popup { PlacementTarget = this, Child = new PopupContentControl() };
            Popup.Opened += (s, e) => OnPopupOpened();
        }

        public Popup Popup { get; }

        FrameworkElement IPopupContentOwner.Child => (FrameworkElement)Popup.Child;

        public event OpenPopupEventHandler PopupOpening;

        /// <summary>Opens the popup unless a PopupOpening handler cancels.</summary>
        public void ShowPopup()
        {
            var args = new OpenPopupEventArgs();
            PopupOpening?.Invoke(this, args);
            if (!args.Cancel) Popup.IsOpen = true;
        }

        protected virtual void OnPopupOpened() { }

        protected virtual bool ProcessPopupKeyDown(KeyEventArgs e)
        {
            if (e.Key != Key.Escape && e.Key != Key.Return) return false;
            Popup.IsOpen = false;
            return true;
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (Popup.IsOpen && ProcessPopupKeyDown(e)) e.Handled = true;
            else if (!Popup.IsOpen && e.Key == Key.F4) { ShowPopup(); e.Handled = true; }
            base.OnPreviewKeyDown(e);
        }
    }

    public class DateEdit : PopupBaseEdit
    {
    }

    public class ComboBoxEdit : PopupBaseEdit
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(object), typeof(ComboBoxEdit));
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(ComboBoxEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((ComboBoxEdit)d).EditValue = e.NewValue));

        public object ItemsSource { get => GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
    }

    public class EditValueChangedEventArgs : RoutedEventArgs
    {
        public EditValueChangedEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }
        public object OldValue { get; }
        public object NewValue { get; }
    }

    public class ValidationEventArgs : RoutedEventArgs
    {
        public ValidationEventArgs(object value, UpdateEditorSource updateSource) { Value = value; UpdateSource = updateSource; IsValid = true; }
        public object Value { get; }
        public UpdateEditorSource UpdateSource { get; }
        public bool IsValid { get; set; }
        public object ErrorContent { get; set; }
        public ErrorType ErrorType { get; set; }

        public void SetError(object errorContent)
        {
            IsValid = false;
            ErrorContent = errorContent;
            ErrorType = ErrorType.Critical;
        }
    }

    public class SpinEventArgs : RoutedEventArgs
    {
        public SpinEventArgs(bool isSpinUp) { IsSpinUp = isSpinUp; }
        public bool IsSpinUp { get; }
    }

    public class OpenPopupEventArgs : RoutedEventArgs
    {
        public bool Cancel { get; set; }
    }
}

namespace DevExpress.Xpf.Editors.Popups
{
    public interface IPopupContentOwner
    {
        FrameworkElement Child { get; }
    }

    public class PopupContentControl : ContentControl
    {
    }
}
