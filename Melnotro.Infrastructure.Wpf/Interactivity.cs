using System.Linq;
using System.Windows;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Interactivity;
using Melnotro.Infrastructure.Interactivity.Choice;
using Melnotro.Infrastructure.Interactivity.FileDialogs;

namespace Melnotro.Infrastructure.Wpf.Interactivity
{
    /// <summary>Base of the processes that ask the user: the context to fill in and the container of the UI.</summary>
    public abstract class InteractiveProcessBase<TContext> : IInteractiveProcess<TContext> where TContext : InteractiveProcessContext
    {
        protected InteractiveProcessBase(TContext context, IDIContainer container)
        {
            Context = context;
            Container = container;
        }

        public TContext Context { get; }

        protected IDIContainer Container { get; }

        public abstract void Run();
    }
}

namespace Melnotro.Infrastructure.Wpf.Interactivity.Choice
{
    using Melnotro.Infrastructure.Wpf.Interactivity;

    /// <summary>Lets the user pick one option of the choice scope; closing the dialog keeps the automatic option.</summary>
    public class ChoiceProcess : InteractiveProcessBase<ChoiceContext>
    {
        public ChoiceProcess(ChoiceContext context, IDIContainer container)
            : base(context, container)
        {
        }

        public override void Run()
        {
            var scope = Context.Scope;
            var list = new System.Windows.Controls.ListBox { DisplayMemberPath = nameof(ChoiceOption.DisplayName), ItemsSource = scope.Options, MinWidth = 300, MinHeight = 120 };
            list.SelectedItem = scope.Options.FirstOrDefault(o => Equals(o.Id, scope.SelectedOptionId ?? scope.DefaultAutomaticOptionId)) ?? scope.Options.FirstOrDefault();
            var panel = new System.Windows.Controls.StackPanel { Margin = new Thickness(8) };
            if (!string.IsNullOrEmpty(scope.Description))
                panel.Children.Add(new System.Windows.Controls.TextBlock { Text = scope.Description, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 0, 0, 8) });
            panel.Children.Add(list);
            var result = Melnotro.Controls.Wpf.Dialogs.DialogService.ShowDialog(scope.DisplayName, panel, null,
                new Melnotro.Controls.Wpf.Dialogs.DialogButtonViewModel { Title = "OK", Result = Melnotro.Controls.Wpf.Dialogs.DialogResult.OK, IsDefault = true },
                new Melnotro.Controls.Wpf.Dialogs.DialogButtonViewModel { Title = "Cancel", Result = Melnotro.Controls.Wpf.Dialogs.DialogResult.Cancel, IsCancel = true });
            if (result == Melnotro.Controls.Wpf.Dialogs.DialogResult.OK && list.SelectedItem is ChoiceOption option)
                scope.SelectedOptionId = option.Id;
            else
                Context.ApplyAutomaticResult();
        }
    }
}

namespace Melnotro.Infrastructure.Wpf.Interactivity.FileDialogs
{
    using Melnotro.Infrastructure.Wpf.Interactivity;

    /// <summary>Asks for a file to open with the standard dialog.</summary>
    public class FileOpenProcess : InteractiveProcessBase<FileOpenContext>
    {
        public FileOpenProcess(FileOpenContext context, IDIContainer container)
            : base(context, container)
        {
        }

        public override void Run()
        {
            var dialog = new Microsoft.Win32.OpenFileDialog { CheckFileExists = Context.CheckFileExists };
            FileDialogSetup.Apply(dialog, Context);
            Context.Success = dialog.ShowDialog() == true;
            if (Context.Success)
                Context.FileName = dialog.FileName;
        }
    }

    /// <summary>Asks for a file to save to with the standard dialog.</summary>
    public class FileSaveProcess : InteractiveProcessBase<FileSaveContext>
    {
        public FileSaveProcess(FileSaveContext context, IDIContainer container)
            : base(context, container)
        {
        }

        public override void Run()
        {
            var dialog = new Microsoft.Win32.SaveFileDialog();
            FileDialogSetup.Apply(dialog, Context);
            Context.Success = dialog.ShowDialog() == true;
            if (Context.Success)
                Context.FileName = dialog.FileName;
        }
    }

    internal static class FileDialogSetup
    {
        public static void Apply(Microsoft.Win32.FileDialog dialog, FileDialogContext context)
        {
            dialog.Title = context.DisplayName ?? string.Empty;
            dialog.InitialDirectory = context.InitialDirectory ?? string.Empty;
            dialog.FileName = context.FileName ?? string.Empty;
            dialog.Filter = context.Filter ?? string.Empty;
            dialog.FilterIndex = context.FilterIndex;
            dialog.AddExtension = context.AddExtension;
            dialog.ValidateNames = context.ValidateNames;
            dialog.DereferenceLinks = context.DereferenceLinks;
        }
    }
}

namespace Melnotro.Infrastructure.Wpf.Interactivity.Confirmation
{
    using Melnotro.Infrastructure.Interactivity.Confirmation;
    using Melnotro.Infrastructure.Wpf.Interactivity;

    /// <summary>Asks the yes/no question in a message box; closing the box answers No.</summary>
    public class ConfirmationProcess : InteractiveProcessBase<ConfirmationProcessContext>
    {
        public ConfirmationProcess(ConfirmationProcessContext context, IDIContainer container)
            : base(context, container)
        {
        }

        public override void Run()
        {
            var answer = Melnotro.Controls.Wpf.MessageBox.Show(Context.Description, Context.DisplayName, MessageBoxButton.YesNo, MessageBoxImage.Question);
            Context.Result = answer == MessageBoxResult.Yes ? ConfirmationResult.Yes : ConfirmationResult.No;
        }
    }
}
