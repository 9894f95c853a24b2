using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Melnotro.Controls.Wpf
{
    /// <summary>Shows the wait cursor until disposed.</summary>
    public class WaitCursor : IDisposable
    {
        private readonly Cursor previous;

        public WaitCursor()
        {
            previous = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;
        }

        public void Dispose()
        {
            Mouse.OverrideCursor = previous;
        }
    }

    /// <summary>Runs one action now and the other when disposed.</summary>
    public class TryFinally : IDisposable
    {
        private Action finallyAction;

        public TryFinally(Action tryAction, Action finallyAction)
        {
            this.finallyAction = finallyAction;
            tryAction?.Invoke();
        }

        public static TryFinally Nothing() => new TryFinally(null, null);

        public void Dispose()
        {
            var action = finallyAction;
            finallyAction = null;
            action?.Invoke();
        }
    }

    /// <summary>A value with one variant for normal and one for high screen resolutions.</summary>
    public class DpiDepended<T>
    {
        private readonly T lowDpiValue;
        private readonly T highDpiValue;

        public DpiDepended(T lowDpiValue, T highDpiValue)
        {
            this.lowDpiValue = lowDpiValue;
            this.highDpiValue = highDpiValue;
        }

        /// <summary>The variant for the resolution the visual is shown at.</summary>
        public T For(Visual visual)
        {
            var scale = visual == null ? 1.0 : VisualTreeHelper.GetDpi(visual).DpiScaleX;
            return scale > 1.25 ? highDpiValue : lowDpiValue;
        }
    }

    public static class ThreadExtensions
    {
        /// <summary>Whether the thread is the one of the application's UI dispatcher.</summary>
        public static bool GetIsAppUiThread(this Thread thread)
        {
            var dispatcher = Application.Current?.Dispatcher;
            return dispatcher != null && dispatcher.Thread == thread;
        }
    }

    /// <summary>Display names of enum values, taken from their Display or Description attributes.</summary>
    public static class EnumHelper
    {
        public static string GetDisplayValue(Enum value)
        {
            if (value == null)
                return string.Empty;
            var field = value.GetType().GetField(value.ToString());
            if (field == null)
                return value.ToString();
            var display = field.GetCustomAttribute<DisplayAttribute>();
            if (display != null)
                return display.GetName() ?? value.ToString();
            var description = field.GetCustomAttribute<DescriptionAttribute>();
            return description?.Description ?? value.ToString();
        }

        public static IEnumerable<T> GetValues<T>() where T : struct
        {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }
    }

    public static class EnumHelper<T> where T : struct, Enum
    {
        /// <summary>The values of T from <paramref name="first"/> on, in the order of their numbers.</summary>
        public static IEnumerable<T> GetValues(T first)
        {
            var start = Convert.ToInt64(first);
            return Enum.GetValues(typeof(T)).Cast<T>().Where(v => Convert.ToInt64(v) >= start).OrderBy(v => Convert.ToInt64(v));
        }

        public static string GetDisplayValue(T value) => EnumHelper.GetDisplayValue(value);
    }
}
