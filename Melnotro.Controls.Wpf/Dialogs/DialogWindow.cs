using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using WpfButton = System.Windows.Controls.Button;

namespace Melnotro.Controls.Wpf.Dialogs
{
    /// <summary>
    /// The window the dialog service shows: the given content above a row of buttons. A button
    /// closes the window with its result; closing it any other way gives the cancel button's result.
    /// </summary>
    internal class DialogWindow : Window
    {
        private readonly IList<DialogButtonViewModel> buttons;

        public DialogWindow(string title, object content, IEnumerable<DialogButtonViewModel> buttons,
            FrameworkElement additionalContent = null, bool showAdditionalSeparator = false, Func<bool> canAccept = null)
        {
            this.buttons = buttons.ToList();
            Title = title ?? string.Empty;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ShowInTaskbar = false;
            Result = this.buttons.FirstOrDefault(b => b.IsCancel)?.Result ?? Dialogs.DialogResult.None;

            var buttonPanel = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(8) };
            foreach (var button in this.buttons)
            {
                var model = button;
                var wpfButton = new WpfButton
                {
                    Content = model.Title,
                    IsDefault = model.IsDefault,
                    IsCancel = model.IsCancel,
                    MinWidth = 75,
                    Margin = new Thickness(4, 0, 0, 0),
                    DataContext = model,
                };
                wpfButton.SetBinding(IsEnabledProperty, nameof(DialogButtonViewModel.IsEnabled));
                wpfButton.Click += (s, e) =>
                {
                    var accepting = model.Result == Dialogs.DialogResult.OK || model.Result == Dialogs.DialogResult.Yes || model.Result == Dialogs.DialogResult.Save;
                    if (accepting && canAccept != null && !canAccept())
                        return;
                    Result = model.Result;
                    if (ComponentDispatcher_IsModal())
                        DialogResult = !model.IsCancel;
                    else
                        Close();
                };
                buttonPanel.Children.Add(wpfButton);
            }

            var root = new DockPanel { LastChildFill = true };
            DockPanel.SetDock(buttonPanel, Dock.Bottom);
            root.Children.Add(buttonPanel);
            if (additionalContent != null)
            {
                DockPanel.SetDock(additionalContent, Dock.Bottom);
                root.Children.Add(additionalContent);
                if (showAdditionalSeparator)
                {
                    var separator = new Separator();
                    DockPanel.SetDock(separator, Dock.Bottom);
                    root.Children.Add(separator);
                }
            }
            var body = CreateBody(content);
            root.Children.Add(body);
            if ((content as FrameworkElement)?.DataContext is IDialogEventsProvider events)
                events.DialogAcceptRequested += () => { if (canAccept == null || canAccept()) Accept(); };
            Content = root;
        }

        public DialogResult Result { get; private set; }

        /// <summary>Closes the window as accepted with OK.</summary>
        public void Accept()
        {
            Result = Dialogs.DialogResult.OK;
            if (isModal)
                DialogResult = true;
            else
                Close();
        }

        public DialogResult ShowModal(IntPtr owner)
        {
            if (owner != IntPtr.Zero)
                new System.Windows.Interop.WindowInteropHelper(this).Owner = owner;
            else if (Owner == null)
                Owner = ActiveWindow();
            isModal = true;
            ShowDialog();
            return Result;
        }

        internal static System.Windows.Window ActiveWindow()
        {
            var app = Application.Current;
            if (app == null)
                return null;
            return app.Windows.OfType<System.Windows.Window>().FirstOrDefault(w => w.IsActive) ?? app.MainWindow;
        }

        private bool isModal;

        private bool ComponentDispatcher_IsModal() => isModal;

        private static UIElement CreateBody(object content)
        {
            if (content is UIElement element)
                return element;
            if (content is InformationDialogViewModel information)
            {
                var panel = new DockPanel { Margin = new Thickness(12) };
                UIElement icon = null;
                if (information.Icon is ImageSource image)
                    icon = new Image { Source = image, Width = 32, Height = 32 };
                else if (information.Icon is Geometry geometry)
                    icon = new Path { Data = geometry, Fill = Brushes.Gray, Stretch = Stretch.Uniform, Width = 32, Height = 32 };
                if (icon != null)
                {
                    ((FrameworkElement)icon).Margin = new Thickness(0, 0, 12, 0);
                    ((FrameworkElement)icon).VerticalAlignment = VerticalAlignment.Top;
                    DockPanel.SetDock(icon, Dock.Left);
                    panel.Children.Add(icon);
                }
                panel.Children.Add(new System.Windows.Controls.TextBlock { Text = information.Text, TextWrapping = TextWrapping.Wrap, MaxWidth = 480 });
                return panel;
            }
            return new ContentControl { Content = content, Margin = new Thickness(8) };
        }
    }
}
