/*
 * Shows one row per XJLink device in a WinForms list, with its columns defined by the ColumnId
 * enum and each value's attribute giving header text and default width. The constructor builds a
 * Column per attributed value and adds every header, then ApplyLayout hides or resizes them from
 * the current Settings. Showing or hiding a column inserts or removes its header and reorders each
 * item's sub-items by name so they line up with the visible columns again. Leaving Details view or
 * reading LayoutSettings copies the live widths and visibility back into m_settings. Each row
 * fills itself in through an async Refresh that polls the device for version data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;

using Autofac.Features.AttributeFilters;

using MELMELIA.Collections;
using MELMELIA.DI;
using MELMELIA.Reflection;
using MELMELIA.Hwif;

namespace MELMELIA.Controls
{
	public class XJLinkListView : MELMELIAListView
	{
		/// <summary>
		/// Declaration order matters: SetColumnVisible compares ids to decide where a re-shown
		/// column is inserted.
		/// </summary>
		public enum ColumnId
		{
			[ColumnDetailsAttribute("Serial Number", 114)] SerialNumber,
			[ColumnDetailsAttribute("Name", 134)] Name,
			[ColumnDetailsAttribute("Type", 80)] Type,
			[ColumnDetailsAttribute("Firmware Version", 100)] FirmwareVersion,
			[ColumnDetailsAttribute("Hardware Version", 100)] HardwareVersion,
			[ColumnDetailsAttribute("Driver Version", 100)] DriverVersion,
			[ColumnDetailsAttribute("XJLink2 ID", 75)] XJLinkId,
			/// <summary>
			/// Count has no ColumnDetailsAttribute, so the Where filters drop it; its value (7)
			/// only sizes m_allColumns.
			/// </summary>
			Count,
		}

		/// <summary>
		/// Header.Tag points back to this Column, which lets SetColumnVisible read the Id from a
		/// header in Columns.
		/// </summary>
		public class Column
		{
			private readonly XJLinkListView m_owner;

			public ColumnId Id { get; }

			public string Text { get; }

			internal ColumnHeader Header { get; }

			internal Column(XJLinkListView owner, ColumnId id, ColumnDetailsAttribute details)
			{
				this.m_owner = owner;
				this.Id = id;
				this.Text = details.Text;
				this.Header = new ColumnHeader
				{
					Name = id.ToString(),
					Text = details.Text,
					Width = details.DefaultWidth,
					Tag = this
				};
			}

			/// <summary>
			/// A column counts as visible exactly when its header is currently in the owner's
			/// Columns collection.
			/// </summary>
			public bool Visible
			{
				get
				{
					return this.m_owner.IsColumnVisible(this);
				}

				set
				{
					this.m_owner.SetColumnVisible(this, value);
				}
			}
		}

		[AttributeUsage(AttributeTargets.Field)]
		internal sealed class ColumnDetailsAttribute : Attribute
		{
			public string Text { get; }

			public int DefaultWidth { get; }

			public ColumnDetailsAttribute(string text, int defaultWidth)
			{
				this.Text = text;
				this.DefaultWidth = defaultWidth;
			}
		}

		[Serializable]
		public class Settings
		{
			[XmlElement]
			public View View
			{
				get;
				set;
			}

			[XmlElement("Columns")]
			public SerializableList<ColumnSetting> Columns
			{
				get;
				set;
			}

			/// <summary>
			/// Builds a new instance on each call: every attributed column at its default width,
			/// all visible except XJLinkId; View is left at the enum's zero value, LargeIcon.
			/// </summary>
			public static Settings Default
			{
				get
				{
					var columns = EnumExtensions.GetValues<ColumnId>()
						.Select(id => new
						{
							id = id,
							a = id.GetAttribute<ColumnDetailsAttribute>()
						})
						.Where(a => a.a != null)
						.Select(a => new ColumnSetting(
							id: a.id,
							width: a.a.DefaultWidth,
							visible: a.id != ColumnId.XJLinkId
						));

					return new Settings
					{
						Columns = new SerializableList<ColumnSetting>(columns)
					};
				}
			}

			/// <summary>
			/// With an empty column list, ApplyLayout leaves every column as it is.
			/// </summary>
			public Settings()
			{
				Columns = new SerializableList<ColumnSetting>();
			}
		}

		[Serializable]
		[XmlRoot("Column")]
		public class ColumnSetting
		{
			[XmlAttribute]
			public ColumnId Id
			{
				get;
				set;
			}

			[XmlAttribute]
			public int Width
			{
				get;
				set;
			}

			/// <summary>
			/// Initialised to true, so a deserialised setting without this attribute keeps its
			/// column visible.
			/// </summary>
			[XmlAttribute]
			public bool Visible
			{
				get;
				set;
			} = true;

			public ColumnSetting()
			{
			}

			public ColumnSetting(ColumnId id, int width, bool visible = true)
				: this()
			{
				Id = id;
				Width = width;
				Visible = visible;
			}

			public override string ToString()
			{
				return string.Format("{0} Width={1} {2}", Id, Width, Visible ? "visible" : "hidden");
			}
		}

		/// <summary>
		/// Looks up the current device object for a serial number through XJLink.Find.
		/// </summary>
		[Lifetime(Lifetime.LifetimeScope)]
		private class Controller : IController
		{
			public IXJLink FindBySerialNumber(uint serialNo)
			{
				return XJLink.Find(serialNo);
			}
		}

		internal interface IController
		{
			IXJLink FindBySerialNumber(uint serialNo);
		}

		/// <summary>
		/// Assigned only through the Autowire attribute; RefreshXJLinks calls it without a null
		/// check.
		/// </summary>
		[Autowire]
		private readonly IController m_controller;

		public XJLinkListView()
		{
			SmallImageList = Icons.SmallImages;
			LargeImageList = Icons.LargeImages;

			IEnumerable<Column> allColumns = EnumExtensions.GetValues<ColumnId>()
				.Select(id => new
				{
					id = id,
					a = id.GetAttribute<ColumnDetailsAttribute>()
				})
				.Where(a => a.a != null)
				.Select(a => new Column(this, a.id, a.a));

			// Every column starts in Columns so ApplyLayout can remove hidden ones; m_allColumns
			// keeps all of them, hidden or not.
			foreach (var c in allColumns)
			{
				m_allColumns[c.Id] = c;
				Columns.Add(c.Header);
			}

			// Headers are looked up by Name, which the Column constructor sets to the enum name.
			SetComparer(Columns["Name"], StringComparer.CurrentCultureIgnoreCase);
			SetComparer(Columns["Type"], StringComparer.CurrentCultureIgnoreCase);

			// Field initialisers run before this body, so m_settings is Settings.Default here and
			// XJLinkId ends up hidden.
			ApplyLayout();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				SmallImageList = null;
				LargeImageList = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Refresh runs after Items.Add so the item already sees its ListView and picks the
		/// serial-number text for the current view; each call also re-enables sorting on the first
		/// column.
		/// </summary>
		public void AddLink(IXJLink link)
		{
			var newItem = new XJLinkListViewItem(link);
			Items.Add(newItem);
			newItem.Refresh();
			newItem.Selected = true;
			ColumnSortingEnabled = true;
			SortOrder = SortOrder.SortColumn(0);
		}

		/// <summary>
		/// Unlike AddLink, leaves sorting untouched.
		/// </summary>
		public void AddFaultyLink(FaultyXJLink link)
		{
			var newItem = new XJLinkListViewItem(link);
			Items.Add(newItem);
			newItem.Refresh();
			newItem.Selected = true;
		}

		public void AddRange(IEnumerable<IXJLink> range)
		{
			foreach (var link in range)
				AddLink(link);
		}

		/// <summary>
		/// Only the first item with a matching serial is removed; the break is needed because
		/// changing Items during the foreach would invalidate the enumeration.
		/// </summary>
		public void RemoveLink(uint serialNumber)
		{
			foreach (XJLinkListViewItem item in Items)
			{
				if (item.Link.SerialNumber == serialNumber)
				{
					Items.Remove(item);
					break;
				}
			}
		}

		/// <summary>
		/// Assigning Link refreshes the row; nothing happens if no item has this serial number.
		/// </summary>
		public void UpdateLink(IXJLink link)
		{
			foreach (XJLinkListViewItem item in Items)
			{
				if (item.Link.SerialNumber == link.SerialNumber)
				{
					item.Link = link;
					break;
				}
			}
		}

		/// <summary>
		/// Removals are collected and applied after the loop because Items cannot change while it
		/// is being enumerated; items whose device lookup returns null are dropped, the rest get
		/// the new link and refresh.
		/// </summary>
		public void RefreshXJLinks()
		{
			List<XJLinkListViewItem> itemsToRemove = new List<XJLinkListViewItem>();

			foreach (XJLinkListViewItem item in Items)
			{
				IXJLink link = item.Tag as IXJLink;
				if (link != null)
				{
					IXJLink updatedLink = m_controller.FindBySerialNumber(link.SerialNumber);
					if (updatedLink == null)
						itemsToRemove.Add(item);
					else
						item.Link = updatedLink;
				}
				else
				{
					// Assume faulty link
					itemsToRemove.Add(item);
				}
			}

			foreach (XJLinkListViewItem item in itemsToRemove)
				Items.Remove(item);
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public XJLink Selected
		{
			// Returns null for no selection, several selected items, or a selected item whose Tag
			// is not an XJLink instance.
			get
			{
				// Ensure that only one item is selected
				if (SelectedItems.Count != 1)
					return null;

				return SelectedItems[0].Tag as XJLink;
			}
		}

		#region View settings

		/// <summary>
		/// Gets or sets the view in which XJLink items are arranged in the list.
		/// </summary>
		public new View View
		{
			get { return base.View; }
			set
			{
				if (value != base.View)
				{
					// Column widths and visibility are captured only while leaving Details, the
					// one view that shows them.
					if (base.View == View.Details)
						StoreLayout();

					base.View = value;
					// The serial-number text depends on the view (plain number in Details, number
					// plus name otherwise), so every row is rewritten.
					UpdateAllItems();
				}
			}
		}

		/// <summary>
		/// Gets or sets the settings of this view.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Settings LayoutSettings
		{
			get
			{
				// Returns the live m_settings object itself; later StoreLayout calls replace its
				// Columns list.
				if (View == View.Details)
					StoreLayout();

				m_settings.View = View;
				return m_settings;
			}
			set
			{
				// A null value resets the view to the default layout.
				Settings newSettings = value ?? Settings.Default;

				// View is set before the new settings are assigned, so any Details layout stored on
				// leaving that view goes into the old settings object and not into the new one.
				View = newSettings.View;
				m_settings = newSettings;
				ApplyLayout();
			}
		}

		#endregion

		#region Columns

		public IReadOnlyDictionary<ColumnId, Column> AllColumns
		{
			get
			{
				return m_allColumns;
			}
		}

		internal bool IsColumnVisible(Column column)
		{
			return Columns.Contains(column.Header);
		}

		/// <summary>
		/// Example: with SerialNumber, Name and FirmwareVersion shown, showing Type (2) stops the
		/// scan at FirmwareVersion (3) and inserts at index 2; showing DriverVersion (5) finds no
		/// larger id and appends.
		/// </summary>
		private void SetColumnVisible(Column column, bool value)
		{
			if (IsColumnVisible(column) == value)
				return;

			using (GetUpdater())
			{
				if (value)
				{
					// Find the (rough) location to insert the column
					// using the column order in the column header enum
					int colIndex;
					for (colIndex = 0; colIndex < Columns.Count; colIndex++)
					{
						Column col = Columns[colIndex].Tag as Column;
						if (col != null && col.Id > column.Id)
							break;
					}
					Columns.Insert(colIndex, column.Header);
				}
				else
				{
					Columns.Remove(column.Header);
				}

				// Fix mismatch in index between items and columns
				foreach (ListViewItem item in Items)
				{
					int newColIndex = 0;
					foreach (ColumnHeader col in Columns)
					{
						var subItem = item.SubItems[col.Name];
						int subItemIndex = item.SubItems.IndexOf(subItem);
						if (subItemIndex != newColIndex)
						{
							item.SubItems.RemoveAt(subItemIndex);
							item.SubItems.Insert(newColIndex, subItem);
						}
						newColIndex++;
					}
				}
			}
		}

		#endregion

		#region Support methods

		private void UpdateAllItems()
		{
			foreach (var item in Items)
				((XJLinkListViewItem)item).Refresh();
		}

		/// <summary>
		/// Setting col.Visible goes through SetColumnVisible; columns missing from the settings
		/// keep their current state.
		/// </summary>
		private void ApplyLayout()
		{
			foreach (var colSetting in m_settings.Columns)
			{
				Column col;
				if (m_allColumns.TryGetValue(colSetting.Id, out col))
				{
					col.Header.Width = colSetting.Width;
					col.Visible = colSetting.Visible;
				}
			}
		}

		/// <summary>
		/// Records every column, hidden ones included, so hidden columns keep their last width for
		/// when they are shown again.
		/// </summary>
		private void StoreLayout()
		{
			var newSettings = new SerializableList<ColumnSetting>();

			foreach (var col in m_allColumns.Values)
			{
				bool visible = IsColumnVisible(col);
				newSettings.Add(new ColumnSetting(col.Id, col.Header.Width, visible));
			}
			m_settings.Columns = newSettings;
		}

		#endregion

		#region Fields and other classes

		/// <summary>
		/// One static instance shared by all list views, which is why Dispose only detaches its
		/// image lists.
		/// </summary>
		private static readonly XJLinkIcons Icons = new XJLinkIcons();

		private Settings m_settings = Settings.Default;

		private readonly Dictionary<ColumnId, Column> m_allColumns = new Dictionary<ColumnId, Column>((int)ColumnId.Count);

		#region XJLinkListViewItem

		/// <summary>
		/// Sub-items are found by names equal to ColumnId names, which is what SetColumnVisible
		/// relies on when reordering.
		/// </summary>
		private class XJLinkListViewItem : ListViewItem
		{
			private IXJLink m_link;

			public IXJLink Link
			{
				get { return m_link; }
				set
				{
					m_link = value;
					Refresh();
				}
			}

			/// <summary>
			/// Reads and writes sub-item text by ColumnId through pr, creating the sub-item on
			/// first access.
			/// </summary>
			public IndexedProperty<ColumnId, string> Fields;

			public XJLinkListViewItem(IXJLink link)
			{
				m_link = link;

				Fields = new IndexedProperty<ColumnId, string>(
					c => pr(c).Text,
					(c, v) => (pr(c).Text = v)
					);

				// Make this sub-item name match the column name used in the ListView
				this.SubItems[0].Name = "SerialNumber";
			}

			/// <summary>
			/// async void, so callers never wait for it; each pass rewrites all fields, and it
			/// tries up to 20 times 100 ms apart, about 2 s, until every value is known.
			/// </summary>
			public async void Refresh()
			{
				string typeDescPrefix = "";
				string firmwareVersion = null;
				Version hardwareVersion = XJLink.ZeroVersion;
				Version driverVersion = XJLink.ZeroVersion;
				string xjlink2Id = null;

				// If link has not been assigned yet, return.
				if (Link == null)
					return;

				Tag = Link;

				if (Link is FaultyXJLink)
				{
					typeDescPrefix = "Faulty ";
					ImageIndex = Icons.GetIconIndex(Link, true);
					ForeColor = Color.Red;
				}
				else
				{
					ImageIndex = Icons.GetIconIndex(Link, false);
					ForeColor = ForeColor;
				}

				// Before the item is added, ListView is null and the large-icon text is used.
				if (this.ListView != null && this.ListView.View == View.Details)
					Fields[ColumnId.SerialNumber] = Link.SerialNumber.ToString();
				else
					Fields[ColumnId.SerialNumber] = GetLargeIconText(Link);

				Fields[ColumnId.Name] = Link.Name;
				Fields[ColumnId.Type] = typeDescPrefix + Link.TypeDescription;

				// Get driver version, firmware version, XJLink2 ID, and hardware version
				// Try for up to 2 seconds until all of them are known.
				const int maxTries = 20;
				for (int i = 0; i < maxTries; i++)
				{
					if (!(Link is FaultyXJLink))
					{
						firmwareVersion = Link.FirmwareVersion;
						hardwareVersion = Link.HardwareVersion;
						driverVersion = Link.DriverVersion;
						// Only get XJLink2 ID for XJLink2 devices
						xjlink2Id = GetXJLink2Id();
					}

					Fields[ColumnId.FirmwareVersion] = firmwareVersion != null ? firmwareVersion : "N/A";
					Fields[ColumnId.HardwareVersion] = hardwareVersion.Equals(XJLink.ZeroVersion) ? "N/A" : string.Format("{0}.{1}", hardwareVersion.Major, hardwareVersion.Minor);
					Fields[ColumnId.DriverVersion] = driverVersion.Equals(XJLink.ZeroVersion) ? "N/A" : driverVersion.ToString();
					Fields[ColumnId.XJLinkId] = xjlink2Id != null ? xjlink2Id : "N/A";

					// Stop updating when faulty or when all of them are known
					if ((Link is FaultyXJLink) || (firmwareVersion != null && !hardwareVersion.Equals(XJLink.ZeroVersion) && !driverVersion.Equals(XJLink.ZeroVersion) && xjlink2Id != null))
						break;

					await Task.Delay(TimeSpan.FromMilliseconds(100));
				}
			}

			/// <summary>
			/// A plain XJLink gives "N/A", which is not null and so counts as known for the polling
			/// exit; otherwise FpgaId is hex padded to five digits, e.g. 0x1A2 gives "001A2".
			/// </summary>
			private string GetXJLink2Id()
			{
				if (Link.Type == XJLinkType.XJLink)
					return "N/A";
				else
					return Link.FpgaId.ToString("X5");
			}

			/// <summary>
			/// Serial 12345 named "Lab" gives "12345" and "(Lab)" on two lines; an empty name gives
			/// just "12345".
			/// </summary>
			private static string GetLargeIconText(IXJLink link)
			{
				if (link.Name.Length == 0)
					return link.SerialNumber.ToString();

				return string.Format("{0}\r\n({1})", link.SerialNumber, link.Name);
			}

			/// <summary>
			/// A missing sub-item is created empty, named after the column and appended, so later
			/// lookups by name find it.
			/// </summary>
			private ListViewItem.ListViewSubItem pr(ColumnId column)
			{
				var subitem = SubItems[column.ToString()];
				if (subitem == null)
				{
					subitem = new ListViewItem.ListViewSubItem(this, "")
					{
						Name = column.ToString()
					};
					SubItems.Add(subitem);
				}

				return subitem;
			}
		}
		#endregion

		#endregion
	}
}
