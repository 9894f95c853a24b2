/*
 * Small conversions and checks shared by view models. They cover percent strings to and from
 * numbers, float clamping, keyboard state tests that decide whether a hot key may be handled, and
 * a combined hash of several values.
 */
using DevExpress.Xpf.Editors;
using System.Windows.Controls;
using System.Windows.Input;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra
{
    public static class ViewModelHelper
    {
        public static string ConvertToPercentString(int value)
        {
            return value + "%";
        }

        /// <summary>
        /// Formats with the current culture, so 12.5f can become "12,5%" under a culture that uses
        /// a comma decimal separator.
        /// </summary>
        public static string ConvertToPercentString(float value)
        {
            return value + "%";
        }

        /// <summary>
        /// Trailing percent signs are stripped before parsing, and the range check includes both
        /// ends. "45%" gives true and 45. "150%" gives false but still leaves 150 in enteredValue.
        /// </summary>
        public static bool TryConvertBackFromPercentString(string str, out int enteredValue, int min = 0, int max = 100)
        {
            enteredValue = 0;

            if (string.IsNullOrWhiteSpace(str))
            {
                return false;
            }

            str = str.TrimEnd('%');
            return int.TryParse(str, out enteredValue) && enteredValue >= min && enteredValue <= max;
        }

        /// <summary>
        /// No range check here, and parsing follows the current culture.
        /// </summary>
        public static bool TryConvertBackFromPercentString(string str, out float enteredValue)
        {
            enteredValue = 0.0f;

            if (string.IsNullOrWhiteSpace(str))
            {
                return false;
            }

            str = str.TrimEnd('%');
            return float.TryParse(str, out enteredValue);
        }

        /// <summary>
        /// A NaN value is returned unchanged, because both comparisons are false for NaN.
        /// </summary>
        public static float Clamp(float value, float min, float max)
        {
            if (value < min)
            {
                return min;
            }

            return value > max ? max : value;
        }

        public static bool IsFocusOnTextEditor(KeyboardDevice keyboard)
        {
            var focusedElement = keyboard.FocusedElement;
            return focusedElement is TextBox || focusedElement is TextEdit;
        }

        public static bool IsControlInModifiers(KeyboardDevice keyboard)
        {
            return (keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;
        }

        /// <summary>
        /// Hot keys are refused while a text box or editor text field has focus, or while Ctrl is
        /// held.
        /// </summary>
        public static bool IsHotKeyCanNotBeProcessed(KeyboardDevice keyboard)
        {
            return IsFocusOnTextEditor(keyboard) || IsControlInModifiers(keyboard);
        }

        /// <summary>
        /// Combines hash codes in order, so swapping parameters usually changes the result. With no
        /// parameters the result is just the initial parameter's hash. A null initial parameter or
        /// element throws NullReferenceException. The unchecked block lets the multiplication wrap
        /// on overflow.
        /// </summary>
        public static int GetViewItemSnapshot(object initialparameter, params object[] parameters)
        {
            var result = initialparameter.GetHashCode();

            foreach (var parameter in parameters)
            {
                unchecked
                {
                    result = (result * 397) ^ parameter.GetHashCode();
                }
            }

            return result;
        }
    }
}
