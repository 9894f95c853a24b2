using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Melnotro.Controls.Wpf.ColumnSettings;
using Melnotro.Controls.Wpf.Dialogs;
using Melnotro.Controls.Wpf.Extensions;

namespace Melnotro.Controls.Wpf
{
    /// <summary>One column offered by the column chooser.</summary>
    public class ColumnDisplayViewModel : NotifyPropertyChangedBase
    {
        private string displayName;
        private bool isVisible;

        public string DisplayName
        {
            get => displayName;
            set => Set(ref displayName, value);
        }

        public bool IsVisible
        {
            get => isVisible;
            set => Set(ref isVisible, value);
        }

        /// <summary>The caller's column this entry stands for.</summary>
        public object Origin { get; set; }
    }

    /// <summary>The columns of the column chooser, in the order the user leaves them.</summary>
    public class SelectColumnsViewModel : NotifyPropertyChangedBase
    {
        public SelectColumnsViewModel(IEnumerable<ColumnDisplayViewModel> columns)
        {
            ColumnsSource = new ObservableCollection<ColumnDisplayViewModel>(columns ?? Enumerable.Empty<ColumnDisplayViewModel>());
            MoveUpCommand = new RelayCommand<ColumnDisplayViewModel>(c => Move(c, -1), c => IsReorderAllowed && c != null && ColumnsSource.IndexOf(c) > 0);
            MoveDownCommand = new RelayCommand<ColumnDisplayViewModel>(c => Move(c, 1), c => IsReorderAllowed && c != null && ColumnsSource.IndexOf(c) < ColumnsSource.Count - 1);
        }

        public ObservableCollection<ColumnDisplayViewModel> ColumnsSource { get; }

        public bool IsReorderAllowed { get; set; }

        public RelayCommand<ColumnDisplayViewModel> MoveUpCommand { get; }

        public RelayCommand<ColumnDisplayViewModel> MoveDownCommand { get; }

        public void Move(ColumnDisplayViewModel column, int offset)
        {
            var index = ColumnsSource.IndexOf(column);
            var target = index + offset;
            if (index < 0 || target < 0 || target >= ColumnsSource.Count)
                return;
            ColumnsSource.Move(index, target);
        }
    }

    /// <summary>The column chooser dialog.</summary>
    public static class SelectColumns
    {
        /// <summary>
        /// Lets the user choose (and, when allowed, reorder) the columns. On OK the visible columns get
        /// consecutive VisibleIndex values in the chosen order and hidden ones get -1.
        /// </summary>
        public static bool ShowDialog(IEnumerable<ColumnVisibilityViewModel> columns, bool isReorderAllowed = false,
            HelpWindowDecorator helpDecorator = null, string settingsKey = null, bool showSearch = false)
        {
            var list = columns.ToList();
            var viewModel = new SelectColumnsViewModel(list
                .OrderBy(c => c.IsVisible ? 0 : 1).ThenBy(c => c.VisibleIndex)
                .Select(c => new ColumnDisplayViewModel { DisplayName = c.Header ?? c.FieldName, IsVisible = c.IsVisible, Origin = c }))
            {
                IsReorderAllowed = isReorderAllowed,
            };
            if (!ShowDialog(viewModel, helpDecorator, settingsKey, isReorderAllowed))
                return false;
            var index = 0;
            foreach (var column in viewModel.ColumnsSource)
                ((ColumnVisibilityViewModel)column.Origin).VisibleIndex = column.IsVisible ? index++ : -1;
            return true;
        }

        public static bool ShowDialog(SelectColumnsViewModel viewModel, HelpWindowDecorator helpDecorator, string settingsKey = null, bool isReorderAllowed = false)
        {
            if (isReorderAllowed)
                viewModel.IsReorderAllowed = true;
            var list = new ListBox { ItemsSource = viewModel.ColumnsSource, MinWidth = 260, Height = 360 };
            var check = new FrameworkElementFactory(typeof(System.Windows.Controls.CheckBox));
            check.SetBinding(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, new Binding(nameof(ColumnDisplayViewModel.IsVisible)));
            check.SetBinding(ContentControl.ContentProperty, new Binding(nameof(ColumnDisplayViewModel.DisplayName)));
            list.ItemTemplate = new DataTemplate { VisualTree = check };

            var content = new DockPanel { Margin = new Thickness(8) };
            if (viewModel.IsReorderAllowed)
            {
                var moves = new StackPanel { Margin = new Thickness(8, 0, 0, 0) };
                moves.Children.Add(MoveButton("Up", viewModel.MoveUpCommand, list));
                moves.Children.Add(MoveButton("Down", viewModel.MoveDownCommand, list));
                DockPanel.SetDock(moves, Dock.Right);
                content.Children.Add(moves);
            }
            content.Children.Add(list);

            var result = DialogService.ShowDialog("Select Columns", content, window =>
            {
                helpDecorator?.ApplyTo(window);
                window.KeepRegistrySettings(settingsKey);
            },
                new DialogButtonViewModel { Title = "OK", Result = Dialogs.DialogResult.OK, IsDefault = true },
                new DialogButtonViewModel { Title = "Cancel", Result = Dialogs.DialogResult.Cancel, IsCancel = true });
            return result == Dialogs.DialogResult.OK;
        }

        private static System.Windows.Controls.Button MoveButton(string text, System.Windows.Input.ICommand command, ListBox list)
        {
            var button = new System.Windows.Controls.Button { Content = text, Command = command, MinWidth = 60, Margin = new Thickness(0, 0, 0, 4) };
            button.SetBinding(System.Windows.Controls.Primitives.ButtonBase.CommandParameterProperty, new Binding(nameof(ListBox.SelectedItem)) { Source = list });
            return button;
        }
    }
}
