using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MELMELIA.Test.Ui;

namespace MELMELIA.Controls.MsgBox
{
    /// <summary>
    /// The "don't ask again" state of one message box: whether the box was ticked, and the button
    /// then pressed.
    /// </summary>
    public interface IMessageBoxCheckStateProvider
    {
        bool Checked { get; set; }

        DialogResult? SelectedButton { get; set; }
    }

    /// <summary>Keeps the message box settings of an application.</summary>
    public interface IMessageBoxManager
    {
        /// <summary>The stored setting of the box, made (unticked) if there is none yet.</summary>
        MessageBoxSetting Get(object id);

        /// <summary>State that lives only as long as the returned object.</summary>
        IMessageBoxCheckStateProvider GetSimpleStateProvider(object id, PopupWindowType windowType);

        /// <summary>State stored with the application's settings, so a ticked box stays ticked.</summary>
        IMessageBoxCheckStateProvider GetStickyStateProvider(object id, PopupWindowType windowType);

        void Save();

        void Clear();
    }

    /// <summary>
    /// Message box settings kept in the application's settings folder (file "MessageBoxSettings"),
    /// one entry per box id.
    /// </summary>
    [Lifetime(Lifetime.SingleInstance, ManualRegistration = true)]
    public class MessageBoxManager : IMessageBoxManager
    {
        private readonly ISettingsFile<MessageBoxSetting[]> m_settingsFile;
        private readonly Dictionary<string, MessageBoxSetting> m_settings = new Dictionary<string, MessageBoxSetting>();

        public MessageBoxManager(ISettingsStoreFolder folder)
        {
            m_settingsFile = folder.OpenFile<MessageBoxSetting[]>(new SettingsFileId("MessageBoxSettings"));
            foreach (var setting in m_settingsFile.Load() ?? new MessageBoxSetting[0])
            {
                if (setting?.Id != null)
                {
                    m_settings[setting.Id] = setting;
                }
            }
        }

        public MessageBoxSetting Get(object id)
        {
            string key = id.ToString();
            if (!m_settings.TryGetValue(key, out MessageBoxSetting setting))
            {
                setting = new MessageBoxSetting(key);
                m_settings.Add(key, setting);
            }
            return setting;
        }

        public IMessageBoxCheckStateProvider GetSimpleStateProvider(object id, PopupWindowType windowType)
        {
            return new SingleUseStateProvider();
        }

        public IMessageBoxCheckStateProvider GetStickyStateProvider(object id, PopupWindowType windowType)
        {
            return new StickyStateProvider(this, Get(id));
        }

        public void Save()
        {
            var saved = new MessageBoxSetting[m_settings.Count];
            m_settings.Values.CopyTo(saved, 0);
            m_settingsFile.Save(saved);
        }

        public void Clear()
        {
            m_settings.Clear();
            Save();
        }

        /// <summary>Writes each change through to the stored setting and saves it.</summary>
        private class StickyStateProvider : IMessageBoxCheckStateProvider
        {
            private readonly MessageBoxManager m_manager;
            private readonly MessageBoxSetting m_setting;

            public StickyStateProvider(MessageBoxManager manager, MessageBoxSetting setting)
            {
                m_manager = manager;
                m_setting = setting;
            }

            public bool Checked
            {
                get => m_setting.Checked;
                set
                {
                    m_setting.Checked = value;
                    m_manager.Save();
                }
            }

            public DialogResult? SelectedButton
            {
                get => m_setting.SelectedButton;
                set
                {
                    m_setting.SelectedButton = value;
                    m_manager.Save();
                }
            }
        }
    }

    /// <summary>
    /// A message box with a "don't ask again" check box. Once the box was ticked, later calls
    /// return the button pressed then without showing anything.
    /// </summary>
    public class CheckedMessageBox
    {
        public string Message { get; set; }

        public string Title { get; set; }

        public MessageBoxButtons Buttons { get; set; } = MessageBoxButtons.OK;

        public MessageBoxIcon Icon { get; set; }

        public MessageBoxDefaultButton DefaultButton { get; set; }

        public string CheckBoxText { get; set; } = "Don't show this message again";

        public IMessageBoxCheckStateProvider StateProvider { get; set; }

        public IWin32Window Owner { get; set; }

        public string HelpPath { get; set; }

        public string HelpKeyword { get; set; }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, IMessageBoxCheckStateProvider stateProvider)
        {
            return new CheckedMessageBox { Message = text, Title = caption, Buttons = buttons, Icon = icon, StateProvider = stateProvider }.Show(false);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon,
            MessageBoxDefaultButton defaultButton, MessageBoxOptions options, string helpPath, string keyword, IMessageBoxCheckStateProvider stateProvider)
        {
            return new CheckedMessageBox
            {
                Owner = owner, Message = text, Title = caption, Buttons = buttons, Icon = icon, DefaultButton = defaultButton,
                HelpPath = helpPath, HelpKeyword = keyword, StateProvider = stateProvider
            }.Show(false);
        }

        /// <summary>
        /// Shows the box unless it was ticked before (or <paramref name="forceShow"/> is set). A
        /// ticked box stores the pressed button; Cancel is never stored.
        /// </summary>
        public DialogResult Show(bool forceShow)
        {
            if (!forceShow && StateProvider != null && StateProvider.Checked && StateProvider.SelectedButton.HasValue)
            {
                return StateProvider.SelectedButton.Value;
            }

            using (var form = new CheckedMessageBoxForm(this))
            {
                DialogResult result = Owner != null ? form.ShowDialog(Owner) : form.ShowDialog();
                if (StateProvider != null && result != DialogResult.Cancel && result != DialogResult.None)
                {
                    StateProvider.Checked = form.IsChecked;
                    if (form.IsChecked)
                    {
                        StateProvider.SelectedButton = result;
                    }
                }
                return result;
            }
        }

        private class CheckedMessageBoxForm : Form
        {
            private readonly CheckBox m_checkBox;

            public CheckedMessageBoxForm(CheckedMessageBox box)
            {
                Text = box.Title ?? string.Empty;
                FormBorderStyle = FormBorderStyle.FixedDialog;
                StartPosition = FormStartPosition.CenterParent;
                MaximizeBox = MinimizeBox = ShowInTaskbar = false;
                AutoSize = true;
                AutoSizeMode = AutoSizeMode.GrowAndShrink;
                Padding = new Padding(10);

                var layout = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Dock = DockStyle.Fill };
                var message = new Label { Text = box.Message ?? string.Empty, AutoSize = true, MaximumSize = new Size(480, 0), Margin = new Padding(3, 3, 3, 12) };
                Image image = IconFor(box.Icon);
                if (image != null)
                {
                    message.Image = image;
                    message.ImageAlign = ContentAlignment.TopLeft;
                    message.Padding = new Padding(image.Width + 8, 0, 0, 0);
                    message.MinimumSize = new Size(0, image.Height);
                }
                m_checkBox = new CheckBox { Text = box.CheckBoxText, AutoSize = true, Checked = box.StateProvider?.Checked ?? false };

                var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Anchor = AnchorStyles.Right };
                var results = ButtonResults(box.Buttons);
                var created = new List<Button>();
                for (int i = results.Length - 1; i >= 0; i--)
                {
                    var button = new Button { Text = results[i].ToString(), DialogResult = results[i] };
                    buttons.Controls.Add(button);
                    created.Insert(0, button);
                }
                if (!string.IsNullOrEmpty(box.HelpPath))
                {
                    var help = new Button { Text = "Help" };
                    help.Click += (s, e) => System.Windows.Forms.Help.ShowHelp(this, box.HelpPath, box.HelpKeyword);
                    buttons.Controls.Add(help);
                }

                int defaultIndex = box.DefaultButton == MessageBoxDefaultButton.Button3 ? 2 : box.DefaultButton == MessageBoxDefaultButton.Button2 ? 1 : 0;
                AcceptButton = created[Math.Min(defaultIndex, created.Count - 1)];
                CancelButton = created.Find(b => b.DialogResult == DialogResult.Cancel || b.DialogResult == DialogResult.No) ?? created[created.Count - 1];

                layout.Controls.Add(message);
                layout.Controls.Add(m_checkBox);
                layout.Controls.Add(buttons);
                Controls.Add(layout);
            }

            public bool IsChecked => m_checkBox.Checked;

            private static DialogResult[] ButtonResults(MessageBoxButtons buttons)
            {
                switch (buttons)
                {
                    case MessageBoxButtons.OKCancel: return new[] { DialogResult.OK, DialogResult.Cancel };
                    case MessageBoxButtons.AbortRetryIgnore: return new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                    case MessageBoxButtons.YesNoCancel: return new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                    case MessageBoxButtons.YesNo: return new[] { DialogResult.Yes, DialogResult.No };
                    case MessageBoxButtons.RetryCancel: return new[] { DialogResult.Retry, DialogResult.Cancel };
                    default: return new[] { DialogResult.OK };
                }
            }

            private static Image IconFor(MessageBoxIcon icon)
            {
                switch (icon)
                {
                    case MessageBoxIcon.Error: return SystemIcons.Error.ToBitmap();
                    case MessageBoxIcon.Question: return SystemIcons.Question.ToBitmap();
                    case MessageBoxIcon.Warning: return SystemIcons.Warning.ToBitmap();
                    case MessageBoxIcon.Information: return SystemIcons.Information.ToBitmap();
                    default: return null;
                }
            }
        }
    }
}
