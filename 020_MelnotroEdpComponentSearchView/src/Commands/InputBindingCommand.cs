/*
 * Builds a command that also carries a keyboard gesture, and composes a readable shortcut label
 * from the modifier and the key once, at construction; for example Control with Delete gives
 * "Ctrl+Del".
 */
using System;
using System.Windows.Input;
using Melnotro.Controls.Wpf;

namespace Melnotro.Edp.ComponentSearch.View.Commands
{
    public class InputBindingCommand : SimpleCommand
    {
        public InputBindingCommand(Action execute, Func<bool> canExecute, Key gestureKey, ModifierKeys gestureModifier) : base(execute, canExecute)
        {
            GestureKey = gestureKey;
            GestureModifier = gestureModifier;
            // Computed only here; the gesture properties are get-only, so the label always matches
            // them.
            GestureDisplayText = GetModifierDisplayText() + GetGestureKeyDisplayText();
        }

        public Key GestureKey { get; }
        public ModifierKeys GestureModifier { get; }
        public string GestureDisplayText { get; }

        private string GetGestureKeyDisplayText()
        {
            switch (GestureKey)
            {
                case Key.Delete:
                    return "Del";
                default:
                    return GestureKey.ToString();
            }
        }

        private string GetModifierDisplayText()
        {
            switch (GestureModifier)
            {
                case ModifierKeys.None:
                    return string.Empty;
                case ModifierKeys.Control:
                    return "Ctrl+";
                // Other modifiers use the enum name, so Alt gives "Alt+" and a combined
                // Control|Shift gives "Control, Shift+".
                default:
                    return $"{GestureModifier}+";
            }
        }
    }
}
