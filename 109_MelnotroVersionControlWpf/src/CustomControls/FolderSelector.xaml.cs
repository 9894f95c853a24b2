/*
 * A user control that edits a folder path through a text box and a browse command. The Path
 * dependency property binds two-way by default. The browse command opens the folder chooser seeded
 * with Description and the current Path, writes the chosen folder back to Path, and pushes it to
 * the bound source at once. Keyboard focus that lands on the control is passed on to its inner
 * text box.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.FileDialogs;

namespace Melnotro.VersionControl.Wpf.CustomControls
{
    /// <summary>
    /// Interaction logic for FolderSelector.xaml
    /// </summary>
    public partial class FolderSelector : UserControl
    {
        #region Properties

        public ICommand SelectRepositoryFolderCommand { get; private set; }

        public bool ShowAddNewFolder
        {
            get { return (bool)GetValue(ShowAddNewFolderProperty); }
            set { SetValue(ShowAddNewFolderProperty, value); }
        }

        public static readonly DependencyProperty PathProperty =
            DependencyProperty.Register("Path", typeof(string), typeof(FolderSelector),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public string Path
        {
            get { return GetValue(PathProperty) as string; }
            set { SetValue(PathProperty, value); }
        }

        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register("Description", typeof(string), typeof(FolderSelector));

        public string Description
        {
            get { return GetValue(DescriptionProperty) as string; }
            set { SetValue(DescriptionProperty, value); }
        }

        /// <summary>
        /// Defaults to false.
        /// </summary>
        public static readonly DependencyProperty ShowAddNewFolderProperty =
            DependencyProperty.Register("ShowAddNewFolder", typeof(bool), typeof(FolderSelector), new PropertyMetadata(false));

        #endregion

        public FolderSelector()
        {
            InitializeComponent();

            // The command parameter is passed along, but BrowseFolder does not use it.
            SelectRepositoryFolderCommand = new RelayCommand<object>(x => BrowseFolder(x));

            GotFocus += OnGotFocus;
            Unloaded += OnUnloaded;
        }

        /// <summary>
        /// Detaches both handlers added in the constructor, this one included, when the control is
        /// unloaded.
        /// </summary>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            GotFocus -= OnGotFocus;
            Unloaded -= OnUnloaded;
        }

        private void OnGotFocus(object sender, RoutedEventArgs e)
        {
            // Forwards focus so that tabbing or clicking onto the control puts the caret in the
            // path text box.
            TextControl.Focus();
        }

        private void BrowseFolder(object parameter)
        {
            string path;
            // If the chooser is cancelled, Path and its source stay unchanged.
            if (FolderChooserDialog.Show(Description, Path, out path))
            {
                Path = path;
                // Explicitly pushes the new value to the bound source once the dialog is
                // confirmed.
                GetBindingExpression(PathProperty).UpdateSource();
            }
        }
    }
}
