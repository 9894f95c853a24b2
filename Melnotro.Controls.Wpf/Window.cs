using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Melnotro.Controls.Wpf
{
    /// <summary>The library's window: a standard window whose caption buttons can be switched off.</summary>
    public class Window : System.Windows.Window
    {
        public static readonly DependencyProperty HasCloseButtonProperty = DependencyProperty.Register(
            nameof(HasCloseButton), typeof(bool), typeof(Window), new PropertyMetadata(true, OnCaptionButtonsChanged));

        public static readonly DependencyProperty HasMaxButtonProperty = DependencyProperty.Register(
            nameof(HasMaxButton), typeof(bool), typeof(Window), new PropertyMetadata(true, OnCaptionButtonsChanged));

        public static readonly DependencyProperty HasMinButtonProperty = DependencyProperty.Register(
            nameof(HasMinButton), typeof(bool), typeof(Window), new PropertyMetadata(true, OnCaptionButtonsChanged));

        private const int GWL_STYLE = -16;
        private const int WS_SYSMENU = 0x80000;
        private const int WS_MAXIMIZEBOX = 0x10000;
        private const int WS_MINIMIZEBOX = 0x20000;

        public Window()
        {
            SourceInitialized += (s, e) => ApplyCaptionButtons();
        }

        public bool HasCloseButton
        {
            get => (bool)GetValue(HasCloseButtonProperty);
            set => SetValue(HasCloseButtonProperty, value);
        }

        public bool HasMaxButton
        {
            get => (bool)GetValue(HasMaxButtonProperty);
            set => SetValue(HasMaxButtonProperty, value);
        }

        public bool HasMinButton
        {
            get => (bool)GetValue(HasMinButtonProperty);
            set => SetValue(HasMinButtonProperty, value);
        }

        /// <summary>Centres the window on the screen the mouse pointer is on.</summary>
        public void CenterWindowOnMouseScreen()
        {
            var mouse = System.Windows.Forms.Control.MousePosition;
            var area = System.Windows.Forms.Screen.FromPoint(mouse).WorkingArea;
            var source = PresentationSource.FromVisual(this);
            var scaleX = source?.CompositionTarget?.TransformFromDevice.M11 ?? 1.0;
            var scaleY = source?.CompositionTarget?.TransformFromDevice.M22 ?? 1.0;
            var width = double.IsNaN(Width) ? ActualWidth : Width;
            var height = double.IsNaN(Height) ? ActualHeight : Height;
            WindowStartupLocation = WindowStartupLocation.Manual;
            Left = area.Left * scaleX + (area.Width * scaleX - width) / 2;
            Top = area.Top * scaleY + (area.Height * scaleY - height) / 2;
        }

        private static void OnCaptionButtonsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((Window)d).ApplyCaptionButtons();
        }

        private void ApplyCaptionButtons()
        {
            var handle = new WindowInteropHelper(this).Handle;
            if (handle == IntPtr.Zero)
                return;
            var style = GetWindowLong(handle, GWL_STYLE);
            style = HasCloseButton ? style | WS_SYSMENU : style & ~WS_SYSMENU;
            style = HasMaxButton ? style | WS_MAXIMIZEBOX : style & ~WS_MAXIMIZEBOX;
            style = HasMinButton ? style | WS_MINIMIZEBOX : style & ~WS_MINIMIZEBOX;
            SetWindowLong(handle, GWL_STYLE, style);
        }

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
    }
}
