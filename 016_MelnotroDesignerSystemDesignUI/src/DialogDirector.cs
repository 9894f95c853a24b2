using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Infrastructure.Messaging.Implementation;
using Melnotro.Designer.SystemDesign.Services.DialogDirector;
using Melnotro.Designer.SystemDesign.UI.Messages;
using Melnotro.Designer.SystemDesign.UI.ViewModels;

namespace Melnotro.Designer.SystemDesign.Services.DialogDirector
{
    /// <summary>The dialogs the editor opens; a view model exports the contract "NameViewModel".</summary>
    public enum DialogType
    {
        SplitEntries,
        Split,
        OverviewConflicts
    }
}

namespace Melnotro.Designer.SystemDesign.UI
{
    using Melnotro.Designer.SystemDesign.Services.DialogDirector;
    using Melnotro.Designer.SystemDesign.UI.ViewModels;

    /// <summary>Opens a dialog or popup by type and returns what its view model produced.</summary>
    public interface IDialogDirector
    {
        T ShowDialog<T>(DialogType dialogType, object parameters, DialogOptions options = null);
        T ShowPopup<T>(PopupType popupType, object parameters, DialogOptions options = null);
    }

    /// <summary>Size and resizing of a dialog window.</summary>
    public class DialogOptions
    {
        public ResizeMode ResizeMode { get; set; } = ResizeMode.NoResize;
        public double MinHeight { get; set; }
        public double MinWidth { get; set; }
        public double Width { get; set; } = double.NaN;
        public double Height { get; set; } = double.NaN;
    }

    /// <summary>
    /// Finds the view model exported for a dialog type, initializes it with the parameters, shows it in a
    /// modal window (closed by its DialogMessage) and returns its result, or default when none is exported.
    /// </summary>
    [Export(typeof(IDialogDirector))]
    public class DialogDirector : IDialogDirector
    {
        [Import(AllowDefault = true)]
        private System.ComponentModel.Composition.Hosting.ExportProvider exportProvider;

        public T ShowDialog<T>(DialogType dialogType, object parameters, DialogOptions options = null)
            => Show<T>(ViewModelAttribute.GetContractByType(dialogType), parameters, options);

        public T ShowPopup<T>(PopupType popupType, object parameters, DialogOptions options = null)
            => Show<T>(ViewModelAttribute.GetContractByType(popupType), parameters, options);

        private T Show<T>(string contract, object parameters, DialogOptions options)
        {
            var viewModel = exportProvider?.GetExportedValueOrDefault<IViewModel>(contract);
            if (viewModel == null)
                return default(T);
            viewModel.Initialize(parameters);

            options = options ?? new DialogOptions();
            var window = new Window
            {
                Title = (viewModel as ViewModelBase)?.Title,
                Content = new ContentControl { Content = viewModel },
                DataContext = viewModel,
                ResizeMode = options.ResizeMode,
                MinHeight = options.MinHeight,
                MinWidth = options.MinWidth,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                SizeToContent = double.IsNaN(options.Width) ? SizeToContent.WidthAndHeight : SizeToContent.Manual
            };
            if (!double.IsNaN(options.Width)) window.Width = options.Width;
            if (!double.IsNaN(options.Height)) window.Height = options.Height;

            Action<DialogMessage> close = message =>
            {
                if (message.MessageType == DialogMessageType.Close && ReferenceEquals(message.Sender, viewModel))
                    window.Close();
            };
            Messenger.Default.Register(this, close);
            try
            {
                window.ShowDialog();
            }
            finally
            {
                Messenger.Default.Unregister(this, close);
            }
            var result = viewModel.GetResult();
            return result is T ? (T)result : default(T);
        }
    }
}

namespace Melnotro.Designer.SystemDesign.UI.Messages
{
    public enum DialogMessageType
    {
        Close
    }
}

namespace Melnotro.Designer.SystemDesign.UI.ViewModels
{
    /// <summary>The popups the editor opens at the cursor.</summary>
    public enum PopupType
    {
        HitTestPopup
    }

    /// <summary>A view model that brings its own WPF control (an options page).</summary>
    public interface IUserControl
    {
        UserControl Control { get; }
        IViewModel ViewModel { get; }
    }
}
