using System;
using System.Globalization;
using System.Linq;
using Microsoft.Win32;

namespace Melnotro.Controls.Wpf.Extensions
{
    /// <summary>Keeps a window's size and position under a registry key of the current user.</summary>
    public static class WindowExtensions
    {
        private const string ValueName = "WindowPlacement";

        /// <summary>Applies the placement saved under the key; false when none is saved or it cannot be read.</summary>
        public static bool TryApplyRegistrySettingsToTheWindow(this System.Windows.Window window, string registryKey, double? defaultHeight, double? defaultWidth)
        {
            if (window == null || string.IsNullOrEmpty(registryKey))
                return false;
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(registryKey))
                {
                    var parts = (key?.GetValue(ValueName) as string)?.Split(';');
                    if (parts == null || parts.Length != 4)
                        return false;
                    var values = parts.Select(p => double.Parse(p, CultureInfo.InvariantCulture)).ToArray();
                    window.WindowStartupLocation = System.Windows.WindowStartupLocation.Manual;
                    window.SizeToContent = System.Windows.SizeToContent.Manual;
                    window.Left = values[0];
                    window.Top = values[1];
                    window.Width = values[2] > 0 ? values[2] : defaultWidth ?? window.Width;
                    window.Height = values[3] > 0 ? values[3] : defaultHeight ?? window.Height;
                    return true;
                }
            }
            catch (Exception e) when (e is FormatException || e is System.Security.SecurityException || e is UnauthorizedAccessException)
            {
                return false;
            }
        }

        public static void SaveWindowSettings(this System.Windows.Window window, string registryKey)
        {
            if (window == null || string.IsNullOrEmpty(registryKey))
                return;
            try
            {
                using (var key = Registry.CurrentUser.CreateSubKey(registryKey))
                {
                    key?.SetValue(ValueName, string.Join(";", new[] { window.Left, window.Top, window.ActualWidth, window.ActualHeight }
                        .Select(v => v.ToString(CultureInfo.InvariantCulture))));
                }
            }
            catch (Exception e) when (e is System.Security.SecurityException || e is UnauthorizedAccessException)
            {
            }
        }

        /// <summary>Restores the saved placement and saves it again when the window closes.</summary>
        internal static void KeepRegistrySettings(this System.Windows.Window window, string registryKey, double? defaultHeight = null, double? defaultWidth = null)
        {
            if (string.IsNullOrEmpty(registryKey))
                return;
            if (!window.TryApplyRegistrySettingsToTheWindow(registryKey, defaultHeight, defaultWidth))
            {
                if (defaultHeight != null) window.Height = defaultHeight.Value;
                if (defaultWidth != null) window.Width = defaultWidth.Value;
            }
            window.Closing += (s, e) => window.SaveWindowSettings(registryKey);
        }
    }
}
