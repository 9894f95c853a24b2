using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MELMELIA.Controls
{
	/// <summary>
	/// The options dialog: one tab per page; OK has every page commit its settings.
	/// </summary>
	public partial class OptionsDialog : XJDialog
	{
		private readonly TabControl m_tabs = new TabControl { Dock = DockStyle.Fill };
		private readonly List<OptionsPage> m_pages;

		public OptionsDialog(IFormLayoutSettings layoutSettings, IEnumerable<OptionsPage> pages) : base(layoutSettings)
		{
			m_pages = pages.ToList();
			foreach (var page in m_pages)
			{
				var tab = new TabPage(page.Title);
				page.Dock = DockStyle.Fill;
				tab.Controls.Add(page);
				m_tabs.TabPages.Add(tab);
			}

			var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
			var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			ok.Click += (s, e) => m_pages.ForEach(p => p.CommitSettings());
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
			buttons.Controls.AddRange(new Control[] { cancel, ok });
			Controls.Add(m_tabs);
			Controls.Add(buttons);
			AcceptButton = ok;
			CancelButton = cancel;
		}
	}
}
