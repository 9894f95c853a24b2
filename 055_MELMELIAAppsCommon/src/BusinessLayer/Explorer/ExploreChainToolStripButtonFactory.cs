/*
 * Builds the toolbar entry that lets an explorer jump to a JTAG chain. Each route from the chain
 * routes controller that has at least one pin becomes a menu item, named through the chain name
 * collection. Clicking that item hands the route's pins to the explorer form or provider that was
 * given to Create. With no routes the result is null, one route gives its single item, and several
 * routes are grouped under a drop-down.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autofac;
using MELMELIA.AppsCommon.BusinessLayer.Controllers;
using MELMELIA.AppsCommon.PresentationLayer.Explorer;
using MELMELIA.AppsCommon.Properties;
using MELMELIA.Common;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.BusinessLayer.Explorer
{
	/// <summary>
	/// One instance per project scope; each button sends clicks to the parent or provider
	/// passed to the Create call that built it.
	/// </summary>
	[Lifetime(Lifetime.InstancePerMatchingLifetimeScope, LifetimeScope.Project)]
	internal class ExploreChainToolStripButtonFactory : IExploreChainToolStripButtonFactory
	{
		private readonly IChainRoutesController m_chainRoutesController;
		private readonly IJtagChainNameCollection m_jtagChainNameCollection;

		public ExploreChainToolStripButtonFactory(IChainRoutesController chainRoutesController, IJtagChainNameCollection jtagChainNameCollection)
		{
			m_chainRoutesController = chainRoutesController;
			m_jtagChainNameCollection = jtagChainNameCollection;
		}

		public ToolStripItem Create(ExplorerForm parent)
		{
			return CreateItem(parent, null);
		}

		public ToolStripItem Create(IExplorerProvider provider)
		{
			return CreateItem(null, provider);
		}

		/// <summary>
		/// When reached through Create, exactly one of parent and provider is non-null; if both
		/// were set the form would win, and if neither were set a click would do nothing.
		/// </summary>
		private ToolStripItem CreateItem(ExplorerForm parent, IExplorerProvider provider)
		{
			// This is a deferred query: each Count, First or ToArray call below runs GetAllRoutes
			// again and builds fresh menu items, so the items returned come from the last
			// enumeration.
			IEnumerable<ToolStripItem> itemList = m_chainRoutesController.GetAllRoutes()
				.Where(r => r.Value.Count > 0)
				.Select(r => new {r, name = m_jtagChainNameCollection[r.Key]})
				.Select(a => CreateChainToolStripItem(a.name, a.r.Value, parent, provider));

			if (itemList.Count() == 0)
			{
				return null;
			}
			else if (itemList.Count() == 1)
			{
				var item = itemList.First();
				item.Image = Resources.chainview;
				return item;
			}
			else
			{
				var item = new ToolStripDropDownButton {Text = "JTAG Chains"};
				item.DropDownItems.AddRange(itemList.ToArray());
				item.Image = Resources.chainview;
				return item;
			}
		}

		private ToolStripItem CreateChainToolStripItem(string name, List<PinDescriptor> list, ExplorerForm parent, IExplorerProvider provider)
		{
			// The route's pin list rides in Tag; clicks go to the form or provider captured here.
			var item = new ToolStripMenuItem(name) {Tag = list};
			item.Click += (s, e) =>
			{
				if (parent != null)
					parent.ResetCurrentView(list);
				else if (provider != null)
					provider.Show(list);
			};
			return item;
		}
	}
}
