using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Melnotro.Controls.Wpf;
using VaultExplorer.Common.Interfaces.DynamicButtons;
using VaultExplorer.Common.Wpf.ViewModels.MenuItems;

namespace VaultExplorer.Common.Wpf.ViewModels.MenuItems
{
    /// <summary>An entry of a context or header menu.</summary>
    public abstract class MenuItemViewModelBase : NotifyPropertyChangedBase
    {
    }

    public class MenuItemViewModel : MenuItemViewModelBase
    {
        private object header;
        private ICommand command;
        private object commandParameter;

        public object Header { get => header; set => Set(ref header, value); }

        public ICommand Command { get => command; set => Set(ref command, value); }

        public object CommandParameter { get => commandParameter; set => Set(ref commandParameter, value); }

        /// <summary>What the entry stands for (read by its command).</summary>
        public object Tag { get; set; }

        public ObservableCollection<MenuItemViewModelBase> SubItems { get; } = new ObservableCollection<MenuItemViewModelBase>();
    }

    public class MenuSeparatorViewModel : MenuItemViewModelBase
    {
    }
}

namespace VaultExplorer.Common.Wpf.ViewModels.Buttons
{
    /// <summary>A header button that opens a menu of actions.</summary>
    public class HeaderPopupButtonViewModel : NotifyPropertyChangedBase, IButtonDescriptor
    {
        public string Id { get; set; }

        public string Caption { get; set; }

        public Func<IStateDescriptor, bool> IsVisibleHandler { get; set; }

        public ObservableCollection<MenuItemViewModelBase> ActionsMenu { get; } = new ObservableCollection<MenuItemViewModelBase>();
    }

    /// <summary>A header "add" button: a click runs its first action, its arrow opens the menu.</summary>
    public class HeaderAddWithPopupButtonViewModel : HeaderPopupButtonViewModel
    {
        public ICommand AddCommand => ActionsMenu.OfType<MenuItemViewModel>().FirstOrDefault()?.Command;
    }
}

namespace VaultExplorer.Common.Wpf.Utils
{
    public static class WpfIcons
    {
        /// <summary>The bitmap as a frozen WPF image (null for none).</summary>
        public static ImageSource ConvertToWfpImage(Bitmap bitmap)
        {
            if (bitmap == null)
            {
                return null;
            }
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                stream.Position = 0;
                var image = new BitmapImage();
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();
                image.Freeze();
                return image;
            }
        }
    }
}

namespace VaultExplorer.Common.Wpf.Classes
{
    /// <summary>What a right-click on a grid hit: a column header, or the row's item.</summary>
    public class TableViewCommandParameter : VaultExplorer.Common.Wpf.Commands.GridViewCommandParameter
    {
        public TableViewCommandParameter(ContextMenuEventArgs args)
        {
            for (var element = args?.OriginalSource as System.Windows.DependencyObject; element != null; element = VisualTreeHelper.GetParent(element))
            {
                if (element.GetType().Name.Contains("ColumnHeader"))
                {
                    InColumnHeader = true;
                    return;
                }
                if (HitItem == null && element is System.Windows.FrameworkElement framework && framework.DataContext != null && !(framework.DataContext is ViewModels.AbstractVirtualFolderViewModel))
                {
                    HitItem = framework.DataContext;
                    InRow = true;
                }
            }
        }
    }
}
