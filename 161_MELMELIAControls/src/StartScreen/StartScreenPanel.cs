/*
 * A start-screen control with a left column and a main browser pane on the right; the column holds
 * command buttons, a recent-projects list and an optional news pane. PopulateAndNavigate must run
 * after construction. It swaps in the settings, creates both browsers, subscribes to MRU list
 * changes, fills the MRU buttons and starts one pane loader per browser. The reload methods depend
 * on it, because the loaders are created there. The MRU buttons are rebuilt from the settings list
 * whenever that list raises Changed. The context-menu removals act on that list, not on the
 * buttons.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autofac.Features.OwnedInstances;
using MELMELIA.Common;
using MELMELIA.Controls.Browser;
using MELMELIA.Controls.ToolStrips;
using MELMELIA.DI;
using MELMELIA.Hwif;
using Path = System.IO.Path;

namespace MELMELIA.Controls.StartScreen
{
    public partial class StartScreenPanel : UserControl
    {
        private static readonly Font MruFont = FontFactory.Create("Tahoma", 8.25f, FontStyle.Bold, SystemFonts.MenuFont.FontFamily);

        /// <summary>
        /// The 40-pixel height also sets the command strip's height in AddButton.
        /// </summary>
        private static readonly Size ButtonSize = new Size(177, 40);
        private static readonly Padding ButtonMargin = new Padding(0, 1, 0, 0);

        /// <summary>
        /// X positions where the painted text begins, leaving space on the left for each button's
        /// image.
        /// </summary>
        private const int MainButtonTextOffset = 50;
        private const int MruButtonTextOffset = 20;

        /// <summary>
        /// Each call returns a loader bound to the given browser, wrapped in Owned so that
        /// disposing it releases the loader's scope.
        /// </summary>
        [AutowireAttribute]
        private readonly Func<StartScreenWebBrowser, Owned<IStartScreenPaneLoader>> m_paneManagerFactory;

        /// <summary>
        /// A null-object default, so Dispose and PopulateAndNavigate can unsubscribe from MruList
        /// before real settings arrive.
        /// </summary>
        private IStartScreenSettings m_settings = new NullStartScreenSettings();

        private StartScreenWebBrowser m_browserNews;
        private StartScreenWebBrowser m_browserMain;

        private Owned<IStartScreenPaneLoader> m_mainLoader;
        private Owned<IStartScreenPaneLoader> m_newsLoader;

        private bool m_showNewsPanel;
        private Image m_mruIcon;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public IStartScreenSettings Settings => m_settings;

        [Description("Specifies the licence type of the application")]
        public AuthCodePurpose LicenceType { get; set; }

        [Description("The text on the MRU panel")]
        [DefaultValue("Recent Projects")]
        public string MruPanelTitle
        {
            get => m_panelMru.HeaderText;
            set => m_panelMru.HeaderText = value;
        }

        [Description("Specifies an icon to use for the buttons in the MRU list")]
        public Image MruIcon => m_mruIcon;

        [Description("Display the news panel on the left")]
        [DefaultValue(true)]
        public bool ShowNewsPanel
        {
            get => m_showNewsPanel;
            // With news shown, the MRU panel docks to the top and news fills the rest; with news
            // hidden, the MRU panel fills the column.
            set
            {
                m_showNewsPanel = value;
                m_panelNews.Visible = m_showNewsPanel;
                m_panelMru.Dock = value ? DockStyle.Top : DockStyle.Fill;
            }
        }

        public event EventHandler<MruItemClickedEventArgs> MruItemClicked;

        public event EventHandler<ValueEventArgs<Uri>> MainPaneNavigating;

        public event EventHandler<ValueEventArgs<Uri>> NewsPaneNavigating;

        public StartScreenPanel()
        {
            InitializeComponent();
            // Applies the designer default (true) through the setter, so the docking matches the
            // news panel's visibility.
            ShowNewsPanel = true;
            if (components == null)
            {
                components = new Container();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removes this control's handler from the settings list, so the list no longer
                // holds a delegate that refers to the disposed control.
                m_settings.MruList.Changed -= MruList_Changed;
                components?.Dispose();
                m_mainLoader?.Dispose();
                m_newsLoader?.Dispose();
            }
            base.Dispose(disposing);
        }

        public void PopulateAndNavigate(IStartScreenSettings settings, Image mruIcon)
        {
            m_mruIcon = mruIcon;

            // Disconnect event handler before replacing settings to prevent leaks
            m_settings.MruList.Changed -= MruList_Changed;
            // A null settings argument falls back to the null-object settings.
            m_settings = settings ?? new NullStartScreenSettings();

            // Create browsers based on settings
            m_browserNews = new StartScreenWebBrowser(m_settings.HtmlSettings.StartPageNews)
            {
                Dock = DockStyle.Fill,
                MinimumSize = new Size(MruButtonTextOffset, MruButtonTextOffset),
                TabIndex = 1
            };
            m_browserMain = new StartScreenWebBrowser(m_settings.HtmlSettings.StartPageMain)
            {
                Dock = DockStyle.Fill,
                MinimumSize = new Size(MruButtonTextOffset, MruButtonTextOffset),
                TabIndex = 0
            };

            // Add browsers to containers
            m_panelNews.ContentPanel.Controls.Add(m_browserNews);
            m_splitContainer.Panel2.Controls.Add(m_browserMain);

            // When navigating a pane, this forwards the event from the browser to the client of the UC
            m_browserNews.Navigating += (a, e) => NewsPaneNavigating?.Invoke(a, e);
            m_browserMain.Navigating += (a, e) => MainPaneNavigating?.Invoke(a, e);

            // Whenever the MRU list changes, update the buttons
            m_settings.MruList.Changed += MruList_Changed;
            // Fills the buttons now, because Changed only fires on later edits.
            PopulateMruList();


            // Start navigates immediately only if the browser is already initialised and idle;
            // otherwise the content is applied on a later completed document.
            m_mainLoader = m_paneManagerFactory(m_browserMain);
            m_mainLoader.Value.Start(m_settings.HtmlSettings.StartPageMain, m_settings.HtmlSettings.StartPageMainContent);

            m_newsLoader = m_paneManagerFactory(m_browserNews);
            m_newsLoader.Value.Start(m_settings.HtmlSettings.StartPageNews, m_settings.HtmlSettings.StartPageNewsContent);
        }

        /// <summary>
        /// Waits for the news browser and then the main one; a browser not yet created by
        /// PopulateAndNavigate is skipped.
        /// </summary>
        public async Task WaitForBrowserInitialisationAsync()
        {
            if (m_browserNews != null)
            {
                await m_browserNews.WaitForBrowserInitialisationAsync();
            }
            if (m_browserMain != null)
            {
                await m_browserMain.WaitForBrowserInitialisationAsync();
            }
        }

        /// <summary>
        /// The item draws only its image; the text is painted separately at offset 50. For three
        /// buttons the strip height becomes 3*40+9 = 129.
        /// </summary>
        public void AddButton(StartScreenButton buttonDesc)
        {
            var button = new ToolStripButton
            {
                AutoSize = false,
                DisplayStyle = ToolStripItemDisplayStyle.Image,
                Font = m_toolStripCommands.Font,
                Image = buttonDesc.Image,
                ImageAlign = ContentAlignment.MiddleLeft,
                ImageScaling = ToolStripItemImageScaling.None,
                ImageTransparentColor = Color.Magenta,
                Margin = ButtonMargin,
                Size = ButtonSize,
                Text = buttonDesc.Text
            };
            button.Paint += (_, e) => PaintButtonText(button, e.Graphics, MainButtonTextOffset);
            button.Click += (_, e) => buttonDesc.OnClick();
            m_toolStripCommands.Items.Add(button);
            m_toolStripCommands.Height = (m_toolStripCommands.Items.Count * ButtonSize.Height) + 9;
        }

        public void AddButtons(params StartScreenButton[] buttons)
        {
            foreach (var button in buttons)
            {
                AddButton(button);
            }
        }

        public void ReloadMainPane()
        {
            m_mainLoader.Value.Reload();
        }

        public void ReloadNewsPane()
        {
            m_newsLoader.Value.Reload();
        }

        /// <summary>
        /// Waits for the main browser to go idle, then the news browser; a browser not yet created
        /// is skipped.
        /// </summary>
        public async Task PrepareBrowserToCloseAsync()
        {
            if (m_browserMain != null)
            {
                await m_browserMain.WaitForIdleAsync();
            }
            if (m_browserNews != null)
            {
                await m_browserNews?.WaitForIdleAsync();
            }
        }

        /// <summary>
        /// Rebuilds every MRU button from the settings list. Only the first NumMruItemsDisplayed
        /// entries are shown: a limit of 5 with 8 entries gives buttons for entries 0–4. The file
        /// name without extension is the visible text, while the full path goes in the tooltip and
        /// in Tag, which the click and context-menu handlers read.
        /// </summary>
        private void PopulateMruList()
        {
            m_toolStripMru.Items.Clear();

            var mruList = m_settings.MruList;
            int numItems = Math.Min(m_settings.NumMruItemsDisplayed, mruList.NumEntries);
            var items = new ToolStripItem[numItems];
            for (int i = 0; i < numItems; i++)
            {
                var button = new ToolStripButton
                {
                    Image = MruIcon,
                    ImageScaling = ToolStripItemImageScaling.None,
                    ImageAlign = ContentAlignment.MiddleLeft,
                    DisplayStyle = ToolStripItemDisplayStyle.Image,
                    Font = MruFont,
                    Text = Path.GetFileNameWithoutExtension(mruList[i]),
                    ToolTipText = mruList[i],
                    Tag = mruList[i]
                };
                button.Paint += (_, e) => PaintButtonText(button, e.Graphics, MruButtonTextOffset);
                button.Click += MruButton_Click;
                items[i] = button;
            }

            m_toolStripMru.Items.AddRange(items);
        }

        private void PaintButtonText(ToolStripItem button, Graphics graphics, int offset)
        {
            // The text area runs from the offset to the right edge, full height, with the text
            // vertically centred in black.
            var textArea = new Rectangle(offset, 0, button.Width - offset, button.Height);
            TextRenderer.DrawText(graphics, button.Text, button.Font, textArea, Color.Black, TextFormatFlags.VerticalCenter);
        }

        private void MruList_Changed(object sender, EventArgs e)
        {
            // Changes may arrive off the UI thread; BeginInvoke queues the rebuild on it without
            // waiting for it to finish.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(PopulateMruList));
            }
            else
            {
                PopulateMruList();
            }
        }


        private void MruButton_Click(object sender, EventArgs e)
        {
            var button = sender as ToolStripButton;
            if (button != null)
            {
                // Passes the full path stored in the button's Tag.
                MruItemClicked?.Invoke(this, new MruItemClickedEventArgs(button.Tag as string));
            }
        }


        private void m_contextMru_Opening(object sender, CancelEventArgs e)
        {
            // Finds the MRU button under the cursor. Remove is shown only over a button, with that
            // button's path stored in Remove's Tag, while Remove All stays visible.
            var clientAreaMousePos = m_toolStripMru.PointToClient(MousePosition);
            var item = m_toolStripMru.GetItemAt(clientAreaMousePos);
            string fileName = item?.Tag as string;
            if (fileName != null)
            {
                m_contextMruRemove.Tag = fileName;
                m_contextMruRemove.Visible = true;
            }
            else
            {
                m_contextMruRemove.Visible = false;
            }
        }

        private void m_contextMruRemove_Click(object sender, EventArgs e)
        {
            var fileName = m_contextMruRemove.Tag as string;
            if (fileName != null)
            {
                m_settings.MruList.Remove(fileName);
            }
        }

        private void m_contextMruRemoveAll_Click(object sender, EventArgs e)
        {
            // Removes from the last index down, so earlier indices stay valid: with 3 entries it
            // removes 2, then 1, then 0.
            for (int i = m_settings.MruList.NumEntries - 1; i >= 0; i--)
            {
                m_settings.MruList.Remove(i);
            }
        }

        private void m_panelButtons_Paint(object sender, PaintEventArgs e)
        {
            // The gradient spans a rectangle the size of this whole control, and the paint is
            // clipped to the buttons panel.
            var bounds = new Rectangle(0, 0, Width, Height);
            using (var brush = new LinearGradientBrush(bounds, ProfessionalColors.ToolStripPanelGradientBegin, ProfessionalColors.ToolStripPanelGradientEnd, LinearGradientMode.Horizontal))
            {
                e.Graphics.FillRectangle(brush, bounds);
            }
        }
    }
}
