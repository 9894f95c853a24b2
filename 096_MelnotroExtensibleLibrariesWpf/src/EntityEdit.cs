/*
 * Text editor for a reference to an entity, identified by EntityTypeId and resolved through an
 * IEntityLibraryUIProvider. Display text comes from the nested converter, which passes the edit
 * value together with the provider to a multi-value display converter. For that reason a change of
 * provider or type id forces the text to be recomputed. Typed text does not go through the
 * converter; the Validate handler copies it into EditValue. The SelectEntity command opens the
 * provider's selection dialog and writes the chosen reference through SetEditValue, which also
 * handles an editor that sits inside a grid cell.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Melnotro.ExtensibleLibraries.Wpf.Converters;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Wpf;
using Melnotro.Infrastructure.Wpf.Composition;
using Melnotro.Infrastructure.Wpf.Extensions;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Editors.Validation;
using DevExpress.Xpf.Editors.Validation.Native;
using DevExpress.Xpf.Grid;

namespace Melnotro.ExtensibleLibraries.Wpf
{
    public class EntityEdit : TextEdit
    {
        /// <summary>
        /// Optional UI service passed to the selection dialog. When it is null, one is resolved
        /// from the DI container reached from this element.
        /// </summary>
        public static readonly DependencyProperty UiServiceProperty =
            DependencyProperty.Register(
                "UiService",
                typeof(IUIService),
                typeof(EntityEdit),
                new PropertyMetadata(null));

        public static readonly DependencyProperty EntityLibraryUIProviderProperty =
            DependencyProperty.Register(
                "EntityLibraryUIProvider",
                typeof(IEntityLibraryUIProvider),
                typeof(EntityEdit),
                new PropertyMetadata(null, SettingsChanged));

        public static readonly DependencyProperty EntityTypeIdProperty =
            DependencyProperty.Register(
                "EntityTypeId",
                typeof(Guid?),
                typeof(EntityEdit),
                new PropertyMetadata(null, SettingsChanged));

        /// <summary>
        /// Routed command bound in the constructor. It is enabled only while both EntityTypeId and
        /// EntityLibraryUIProvider are set.
        /// </summary>
        public static readonly RoutedCommand SelectEntityCommand =
           new RoutedCommand("SelectEntity", typeof(EntityEdit));

        protected static void SettingsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((EntityEdit)d).SettingsChanged();
        }

        static EntityEdit()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(EntityEdit), new FrameworkPropertyMetadata(typeof(EntityEdit)));

            // Registers this editor with the DevExpress editor settings provider.
            // EntityEditSettings does the same in its own static constructor, so whichever type is
            // used first performs the registration.
            EntityEditSettings.RegisterEntityEdit();
        }

        public EntityEdit()
        {
            Converter = new EntityReferenceToTextConverter(this);
            ValidateOnTextInput = false;
            Validate += EntityEdit_Validate;
            CommandBindings.Add(new CommandBinding(SelectEntityCommand, SelectEntityExecuted, SelectEntityCanExecute));
        }

        public IUIService UiService
        {
            get { return (IUIService)GetValue(UiServiceProperty); }
            set { SetValue(UiServiceProperty, value); }
        }

        public IEntityLibraryUIProvider EntityLibraryUIProvider
        {
            get { return (IEntityLibraryUIProvider)GetValue(EntityLibraryUIProviderProperty); }
            set { SetValue(EntityLibraryUIProviderProperty, value); }
        }

        public Guid? EntityTypeId
        {
            get { return (Guid?)GetValue(EntityTypeIdProperty); }
            set { SetValue(EntityTypeIdProperty, value); }
        }

        protected override BaseEditSettings CreateEditorSettings()
        {
            return new EntityEditSettings();
        }

        private void SettingsChanged()
        {
            this.ForceChangeDisplayText();
        }

        protected EntityReferenceToTextConverter Converter { get; }

        protected override string FormatDisplayText(object editValue, bool applyFormatting)
        {
            return Converter.Convert(editValue, typeof(string), null, null)?.ToString();
        }

        /// <summary>
        /// Acts only on validation caused by text input; other update sources are left untouched.
        /// An EntityReference value is stored as is, and anything else is stored as its string or
        /// as null. An exception from the assignment becomes the validation error, using the
        /// message of the innermost exception.
        /// </summary>
        private void EntityEdit_Validate(object sender, ValidationEventArgs e)
        {
            if (e.UpdateSource == UpdateEditorSource.TextInput)
            {
                try
                {
                    switch (e.Value)
                    {
                        case EntityReference entityReference:
                            EditValue = entityReference;
                            break;
                        default:
                            EditValue = e.Value?.ToString();
                            break;
                    }
                }
                catch (Exception ex)
                {
                    e.SetError(ex.GetBaseException().Message);
                }

                e.Handled = true;
            }
        }

        protected class EntityReferenceToTextConverter : IValueConverter
        {
            private readonly EntityEdit edit;
            private readonly EntityPropertyValueDisplayConverter multiConverter;

            public EntityReferenceToTextConverter(EntityEdit edit)
            {
                this.edit = edit;

                multiConverter = new EntityPropertyValueDisplayConverter();
            }

            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                // The display converter receives a two-element array: the value, followed by the
                // current provider. The text therefore reflects whichever provider is set at the
                // time of formatting.
                return multiConverter.Convert(new[] { value, edit.EntityLibraryUIProvider }, targetType, parameter, culture);
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                // Conversion from text back to a reference is not supported here; typed input
                // reaches EditValue through EntityEdit_Validate instead.
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// For in-place editing in a grid, the cell's row and column are made current and its
        /// editor is shown before the value is assigned. The edit is then committed so the grid
        /// writes the value to the row. If the cell data, the view or the grid is missing, nothing
        /// is assigned. Outside a grid the value is assigned directly.
        /// </summary>
        protected virtual void SetEditValue(object value)
        {
            if (EditMode == EditMode.InplaceActive)
            {
                var gridCellData = DataContext as DevExpress.Xpf.Grid.EditGridCellData;
                var gridView = this.FindVisualParent<DevExpress.Xpf.Grid.GridViewBase>();
                var gridcontrol = gridView?.Grid;

                if (gridCellData?.RowData != null && gridView != null && gridcontrol != null)
                {
                    gridcontrol.CurrentItem = gridCellData.RowData.Row;
                    gridcontrol.CurrentColumn = gridCellData.Column;
                    gridView.ShowEditor();

                    EditValue = value;

                    gridView.CommitEditing();
                }
            }
            else
            {
                EditValue = value;
            }
        }

        private void SelectEntityExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (EntityTypeId != null)
            {
                // EntityLibraryUIProvider is not checked here; SelectEntityCanExecute keeps the
                // command disabled while it is null.
                EntityReference? reference = EntityLibraryUIProvider.SelectEntityDialog(EntityTypeId.Value, UiService ?? this.GetDIContainer()?.TryResolve<IUIService>());

                // A null result leaves the current value unchanged.
                if (reference != null)
                    SetEditValue(reference);
            }

            e.Handled = true;
        }

        private void SelectEntityCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = EntityTypeId != null && EntityLibraryUIProvider != null;
            e.Handled = true;
        }
    }
}
