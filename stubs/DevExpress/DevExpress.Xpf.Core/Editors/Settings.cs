// Stand-in for DevExpress.Xpf.Core (DevExpress.Xpf.Editors.Settings, .Helpers): editor settings that grid columns carry.
using System;
using System.Collections.Generic;
using System.Windows;

namespace DevExpress.Xpf.Editors.Settings
{
    public enum EditSettingsHorizontalAlignment { Default, Left, Center, Right, Stretch }

    public class BaseEditSettings : DependencyObject
    {
        /// <summary>Creates the editor registered for this settings type and copies the settings to it.</summary>
        public IBaseEdit CreateEditor()
        {
            var edit = Helpers.EditorSettingsProvider.Default.CreateEditor(GetType());
            if (edit != null) AssignToEditCore(edit);
            return edit;
        }

        protected virtual void AssignToEditCore(IBaseEdit edit) { }

        /// <summary>Runs <paramref name="setter"/> only when the property has a value set on these settings.</summary>
        protected void SetValueFromSettings(DependencyProperty property, Action setter)
        {
            if (ReadLocalValue(property) != DependencyProperty.UnsetValue) setter();
        }
    }

    public class TextEditSettings : BaseEditSettings
    {
        public MaskType MaskType { get; set; }
        public string Mask { get; set; }
        public bool MaskUseAsDisplayFormat { get; set; }
        public EditSettingsHorizontalAlignment HorizontalContentAlignment { get; set; }
    }

    public class ComboBoxEditSettings : TextEditSettings
    {
        public object ItemsSource { get; set; }

        protected override void AssignToEditCore(IBaseEdit edit)
        {
            base.AssignToEditCore(edit);
            if (edit is ComboBoxEdit comboBox && ItemsSource != null) comboBox.ItemsSource = ItemsSource;
        }
    }
}

namespace DevExpress.Xpf.Editors.Helpers
{
    using DevExpress.Xpf.Editors.Settings;

    public class EditorSettingsProvider
    {
        private readonly Dictionary<Type, Func<IBaseEdit>> editorsBySettings = new Dictionary<Type, Func<IBaseEdit>>();
        private readonly Dictionary<Type, Func<BaseEditSettings>> settingsByEditor = new Dictionary<Type, Func<BaseEditSettings>>();

        public static EditorSettingsProvider Default { get; } = new EditorSettingsProvider();

        public void RegisterUserEditor(Type editType, Type editSettingsType, Func<IBaseEdit> createEdit, Func<BaseEditSettings> createEditSettings)
        {
            editorsBySettings[editSettingsType] = createEdit;
            settingsByEditor[editType] = createEditSettings;
        }

        public IBaseEdit CreateEditor(Type editSettingsType)
            => editorsBySettings.TryGetValue(editSettingsType, out var create) ? create() : null;

        public BaseEditSettings CreateEditorSettings(Type editType)
            => settingsByEditor.TryGetValue(editType, out var create) ? create() : null;
    }
}
