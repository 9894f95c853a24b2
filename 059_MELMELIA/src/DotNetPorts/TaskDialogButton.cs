/*
 * A task dialog button whose Enabled and ShowShieldIcon settings can still change while bound,
 * with each change pushed to the live dialog through UpdateControlVolatileState. Text and Visible
 * are frozen once bound. The static presets build a new instance on every access, so callers never
 * share one object. Equality and hashing are value-based over Tag, the texts and every flag, but
 * Id is not compared.
 */
using System;
using System.Collections.Generic;
using MELMELIA.DotNetPorts.Win32;
using MELMELIA.Win32;

namespace MELMELIA.DotNetPorts
{
    public class TaskDialogButton : TaskDialogButtonBase, IEquatable<TaskDialogButton>
    {
        /// <summary>
        /// Buttons start enabled and visible, without the shield icon.
        /// </summary>
        private bool m_enabled = true;
        private bool m_showShieldIcon;
        private bool m_visible = true;

        public TaskDialogButton()
            : this(null!) { }

        /// <summary>
        /// Assigning Enabled here is a no-op when it equals the default true. When it is false, the
        /// update that follows does nothing because BoundPage is still null.
        /// </summary>
        public TaskDialogButton(string? text, bool enabled = true, bool allowCloseDialog = true)
            : base(text) {
            AllowCloseDialog = allowCloseDialog;
            Enabled = enabled;
        }

        /// <summary>
        /// Each get returns a fresh button, so setting Cancel.Enabled = false on one result leaves
        /// later results untouched.
        /// </summary>
        public static TaskDialogButton Abort => new("Abort");

        /// <summary>
        /// IsCancelButton has a private init, so only presets inside this class can mark a button
        /// this way.
        /// </summary>
        public static TaskDialogButton Cancel => new("&Cancel") { IsCancelButton = true };

        public static TaskDialogButton Close => new("&Close");

        public static TaskDialogButton Continue => new("Con&tinue");

        /// <summary>
        /// Unlike the other presets, Help passes allowCloseDialog as false.
        /// </summary>
        public static TaskDialogButton Help => new("&Help", true, false) { IsHelpButton = true };

        public static TaskDialogButton Ignore => new("&Ignore");

        public static TaskDialogButton No => new("&No");

        public static TaskDialogButton OK => new("&OK");

        public static TaskDialogButton Retry => new("&Retry");

        public static TaskDialogButton TryAgain => new("&Try Again");

        public static TaskDialogButton Yes => new("&Yes");

        public bool AllowCloseDialog { get; set; }

        /// <summary>
        /// Enabled is rejected during navigation, not when merely bound, so it can be toggled on a
        /// live dialog.
        /// </summary>
        public bool Enabled {
            get => m_enabled;
            set {
                if (m_enabled != value) {
                    // The check runs before the field is written, so a rejected change leaves the
                    // old value in place.
                    ThrowIfNavigating();
                    m_enabled = value;
                    // Resends both the enabled and the shield state for this button's Id.
                    UpdateControlVolatileState();
                }
            }
        }

        /// <summary>
        ///     Indicates whether to show User Account Control (UAC) shield icon on the button.
        /// </summary>
        public bool ShowShieldIcon {
            get => m_showShieldIcon;
            set {
                if (m_showShieldIcon != value) {
                    ThrowIfNavigating();
                    m_showShieldIcon = value;
                    UpdateControlVolatileState();
                }
            }
        }

        /// <summary>
        /// Visible uses ThrowIfBound, so unlike Enabled it can only change before the button is
        /// bound.
        /// </summary>
        public bool Visible {
            get => m_visible;
            set {
                if (m_visible != value) {
                    ThrowIfBound();
                    m_visible = value;
                }
            }
        }

        internal bool IsCancelButton { get; private init; }

        internal bool IsHelpButton { get; private init; }

        public event EventHandler? Click;

        /// <summary>
        ///     Invokes a notification that the button has been pressed.
        /// </summary>
        public void PerformClick() {
            // Requires a bound dialog, then sends TdmClickButton with this button's Id.
            ThrowIfNotBound();
            PerformDialogOperation(WindowsMessage.TdmClickButton, Id);
        }

        /// <summary>
        /// For example, the OK preset gives "&amp;OK True True".
        /// </summary>
        public override string ToString() => string.Format("{0} {1} {2}", Text, Enabled, Visible);

        public override bool Equals(object? other)
            => other is TaskDialogButton button && Equals(button);

        /// <summary>
        /// Two separately built OK presets compare equal, because Id and BoundPage are not part of
        /// the comparison.
        /// </summary>
        public bool Equals(TaskDialogButton button)
            => button is not null
               && EqualityComparer<object?>.Default.Equals(Tag, button.Tag)
               && Text == button.Text
               && DisplayText == button.DisplayText
               && AllowCloseDialog == button.AllowCloseDialog
               && Enabled == button.Enabled
               && ShowShieldIcon == button.ShowShieldIcon
               && Visible == button.Visible
               && IsCancelButton == button.IsCancelButton
               && IsHelpButton == button.IsHelpButton;

        /// <summary>
        /// Combines the same fields that Equals compares, so equal buttons hash alike.
        /// </summary>
        public override int GetHashCode() {
            HashCode hash = default;

            hash.Add(Tag);
            hash.Add(Text);
            hash.Add(DisplayText);
            hash.Add(AllowCloseDialog);
            hash.Add(Enabled);
            hash.Add(ShowShieldIcon);
            hash.Add(Visible);
            hash.Add(IsCancelButton);
            hash.Add(IsHelpButton);

            return hash.ToHashCode();
        }

        /// <summary>
        /// Both null gives true. If only left is null, left?.Equals yields null, which is not true.
        /// If only right is null, Equals returns false.
        /// </summary>
        public static bool operator ==(TaskDialogButton? left, TaskDialogButton? right)
            => left is not null || right is not null ? left?.Equals(right) is true : true;

        /// <summary>
        /// The exact negation of ==: both null gives false, and one null gives true.
        /// </summary>
        public static bool operator !=(TaskDialogButton? left, TaskDialogButton? right)
            => left is not null || right is not null ? left?.Equals(right) is not true : false;

        internal void NotifyClicked() {
            Click?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// UpdateDialogState routes through BoundPage?, so on an unbound button this sends nothing.
        /// </summary>
        protected override void UpdateControlVolatileState() {
            UpdateDialogState(WindowsMessage.TdmEnableButton, Id, m_enabled);
            UpdateDialogState(WindowsMessage.TdmSetButtonElevationRequiredState, Id, m_showShieldIcon);
            base.UpdateControlVolatileState();
        }
    }
}
