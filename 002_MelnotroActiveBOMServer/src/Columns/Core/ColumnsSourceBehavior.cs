/*
 * Rebuilds the bands and columns of a DevExpress GridControl from a bindable list of IColumn
 * sources, and writes user changes back to the Columns and SortOrder properties. When Columns
 * changes, OnSourceColumnsChanged compares the new list with the last one using a value-based
 * comparer. An equal list only pushes widths to the grid; a different one goes to ApplyColumns.
 * ApplyColumns removes the behavior-created columns, groups the sources into bands, creates one
 * OwnGridColumn per source, reapplies SortOrder and fits the widths that have no value. After
 * Grid.Loaded, changes to the visible columns and user sorting flow back through SetCurrentValue,
 * with the isApplyingColumns and isApplyingSortNow flags blocking feedback loops.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Melnotro.Controls.Wpf;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Utils;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using Melnotro.BOM;

namespace Melnotro.ActiveBOM.Server.Columns.Core
{
	/// <summary>
	/// Контроллер позволяющий распределить столбцы по свойству, хранящему список
	/// <see cref="IColumn"/> и генерировать <see cref="GridColumn"/> по
	/// прототипам.
	/// </summary>
	public class ColumnsSourceBehavior : Behavior<GridControl>
	{
		/// <summary>
		/// Исходники колонок.
		/// </summary>
		public static readonly DependencyProperty ColumnsProperty = DependencyProperty.Register("Columns", typeof(IEnumerable<IColumn>), typeof(ColumnsSourceBehavior), new PropertyMetadata(Columns_PropertyChanged));

		/// <summary>
		/// The list last applied to the grid. It is the baseline for detecting an unchanged
		/// reassignment and the list whose DataSourceChanged handlers must be detached on the next
		/// change.
		/// </summary>
		private IReadOnlyList<IColumn> columnsPropertyLastAssignedValue;

		/// <summary>
		/// Map origin -> its GridColumn.
		/// </summary>
		private readonly Dictionary<IColumn, GridColumn> columnsByOrigins = new Dictionary<IColumn, GridColumn>();

		/// <summary>
		/// Sort entries refer to IColumn sources, not field names; ApplySortOrder translates them
		/// through columnsByOrigins.
		/// </summary>
		public static readonly DependencyProperty SortOrderProperty = DependencyProperty.Register("SortOrder", typeof(IEnumerable<ColumnSortInfo>), typeof(ColumnsSourceBehavior), new PropertyMetadata(SortOrder_PropertyChanged));

		/// <summary>
		/// True, if <see cref="SortOrder"/> property value is set by this control.
		/// </summary>
		private bool isApplyingSortNow;

		/// <summary>
		/// True, if <see cref="Columns"/> property value is set by this control. Prevents circuit call.
		/// </summary>
		private bool isApplyingColumns;

		/// <summary>
		/// Sort info to detect user-driven sort-actions.
		/// </summary>
		private List<ColumnSortInfo> lastGridSortOrder;

		public ColumnsSourceBehavior()
		{
			// Each behavior instance gets one converter, which asks this behavior to resolve grid
			// columns.
			ExtractOriginOfGridColumnConverter = new ColumnsOriginExtractor(this);
		}

		/// <summary>
		/// Связанный <see cref="GridControl"/>.
		/// </summary>
		public GridControl Grid
		{
			get { return AssociatedObject; }
		}

		public GridTreeView View
		{
			// Returns null before attachment or without a view; the explicit cast throws if the
			// view is of another type.
			get { return (GridTreeView)Grid?.View; }
		}

		/// <summary>
		/// Исходники колонок.
		/// </summary>
		public IEnumerable<IColumn> Columns
		{
			get { return (IEnumerable<IColumn>)GetValue(ColumnsProperty); }
			set { SetValue(ColumnsProperty, value); }
		}

		public IEnumerable<ColumnSortInfo> SortOrder
		{
			get { return (IEnumerable<ColumnSortInfo>)GetValue(SortOrderProperty); }
			set { SetValue(SortOrderProperty, value); }
		}

		public DataTemplateSelector CellTemplateSelector { get; set; }

		/// <summary>
		/// Columns not created by this behavior never block editing; for own columns the source
		/// decides per row.
		/// </summary>
		public bool ProhibitsEditing(object row, GridColumnBase column)
		{
			OwnGridColumn ownCol = column as OwnGridColumn;
			if (ownCol == null) return false;

			return !ownCol.Origin.IsEditableFor(row);
		}

		public bool TryGetOriginOf(GridColumn gridColumn, out IColumn originColumn)
		{
			originColumn = (gridColumn as OwnGridColumn)?.Origin;
			return originColumn != null;
		}

		/// <summary>
		/// Ищет <see cref="GridColumn"/>, чейн свойство <see cref="OwnGridColumn.Origin"/> удовлетворяет предикату
		/// </summary>
		public bool TryFindGridColumn<TColumn>(Func<TColumn, bool> predicate, out GridColumn gridColumn, bool visibleOnly = true)
			where TColumn : class, IColumn
		{
			// Loose grid columns and band columns are both searched, because ApplyColumns places
			// its columns inside bands.
			IEnumerable<OwnGridColumn> gridColumns = Grid.Columns
				.Concat(Grid.Bands.SelectMany(b => b.Columns))
				.OfType<OwnGridColumn>();

			// Loose columns come first, then band columns, and the first match wins. Columns whose
			// source is not a TColumn are skipped without calling the predicate.
			gridColumn = gridColumns
				.Where(gc => gc.Visible || !visibleOnly)
				.Select(gc => new
				{
					gridColumns = gc,
					originCol = gc.Origin as TColumn,
				})
				.Where(a => a.originCol != null && predicate(a.originCol))
				.Select(a => a.gridColumns)
				.FirstOrDefault();

			return gridColumn != null;
		}

		public IValueConverter ExtractOriginOfGridColumnConverter { get; }

		protected override void OnAttached()
		{
			base.OnAttached();

			Grid.Loaded += Grid_Loaded;
		}

		protected override void OnDetaching()
		{
			// Undoes the Loaded subscription and the VisibleColumns value-changed hook added in
			// Grid_Loaded.
			Grid.Loaded -= Grid_Loaded;
			System.ComponentModel.DependencyPropertyDescriptor.FromProperty(GridViewBase.VisibleColumnsProperty, typeof(GridViewBase)).RemoveValueChanged(Grid.View, View_VisibleColumnsChanged);

			base.OnDetaching();
		}

		private static void Columns_PropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
		{
			((ColumnsSourceBehavior)source).OnSourceColumnsChanged((IEnumerable<IColumn>)e.NewValue);
		}

		private static void SortOrder_PropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
		{
			((ColumnsSourceBehavior)source).ApplySortOrder();
		}

		/// <summary>
		/// Only OwnGridColumn instances are removed: a band holding nothing else, including an
		/// empty band, is dropped whole, while a mixed band keeps its foreign columns. Iterating
		/// backwards keeps RemoveAt from shifting indices not yet visited.
		/// </summary>
		private void Clear()
		{
			for (int i = Grid.Bands.Count - 1; i >= 0; i--)
			{
				GridControlBand band = Grid.Bands[i];
				if (band.Columns.All(c => c is OwnGridColumn))
				{
					Grid.Bands.RemoveAt(i);
				}
				else
				{
					for (int j = band.Columns.Count - 1; j >= 0; j--)
					{
						GridColumn column = band.Columns[j];
						if (column is OwnGridColumn)
						{
							band.Columns.RemoveAt(j);
						}
					}
				}
			}
		}

		private void ApplyColumns(IEnumerable<IColumn> columns)
		{
			// Set before the rebuild so the VisibleColumns changes it causes are not written back
			// to Columns.
			isApplyingColumns = true;
			try
			{
				// The map is rebuilt from scratch so that entries for removed sources cannot
				// resolve sort entries.
				columnsByOrigins.Clear();

				// All band and column changes happen between Grid.BeginInit and Grid.EndInit.
				using (new TryFinally(Grid.BeginInit, Grid.EndInit))
				{
					Clear();

					foreach (ColumnGroup columnGroup in ColumnGroup.FromSequence(columns))
					{
						var gridBand = new GridControlBand
						{
							Header = columnGroup.Header,
							HorizontalHeaderContentAlignment = HorizontalAlignment.Center
						};

						IEnumerable<OwnGridColumn> newColumns = columnGroup.Columns.Select(c => new OwnGridColumn(c)
						{
							CellTemplateSelector = CellTemplateSelector,
						});

						gridBand.Columns.Assign(newColumns);

						Grid.Bands.Add(gridBand);

						// The map is filled per band before ApplySortOrder runs, so every new
						// source can be resolved to its grid column.
						foreach (OwnGridColumn newColumn in gridBand.Columns.OfType<OwnGridColumn>())
						{
							columnsByOrigins[newColumn.Origin] = newColumn;
						}
					}

					ApplySortOrder();
				}

				// Width fitting runs after the init block because it measures through the view.
				RefitNoUserSpecificWidths();
			}
			finally
			{
				isApplyingColumns = false;
			}
		}

		/// <summary>
		/// A null SortOrder leaves the grid's sorting untouched. Entries whose source has no grid
		/// column are dropped, the rest keep their order, and an empty result clears the grid sort.
		/// </summary>
		private void ApplySortOrder()
		{
			if (SortOrder == null) return;

			List<GridSortInfo> list = new List<GridSortInfo>();
			foreach (ColumnSortInfo sortInfo in SortOrder)
			{
				GridColumn column;
				if (columnsByOrigins.TryGetValue(sortInfo.Column, out column))
				{
					list.Add(new GridSortInfo(column.FieldName, sortInfo.Direction));
				}
			}
			Grid.SortInfo.Assign(list);
		}

		/// <summary>
		/// Grid columns are matched by header text, so two visible columns with the same header
		/// both resolve to the first one. Null widths and -1 are skipped, and a width is set only
		/// when it differs.
		/// </summary>
		private void UpdateSpecifiedWidths(IEnumerable<IColumn> list)
		{
			TreeListView view = View;
			if (view == null) return;

			foreach (IColumn col in list.Where(column => column.Width != null && (int?)column.Width != -1))
			{
				ColumnBase gridCol = view.VisibleColumns.FirstOrDefault(c => c.Header.ToString() == col.Header);
				if (gridCol != null
					&& col.Width != null
					&& (int?)col.Width != -1
					&& gridCol.Width != col.Width.Value)
				{
					gridCol.Width = col.Width.Value;
				}
			}
		}

		/// <summary>
		/// Fits only the visible own columns whose source has no width. The list is copied first,
		/// so the live VisibleColumns collection is not enumerated while columns change.
		/// </summary>
		private void RefitNoUserSpecificWidths()
		{
			TreeListView view = View;
			if (view == null) return;

			foreach (OwnGridColumn gc in view.VisibleColumns.OfType<OwnGridColumn>().Where(c => !c.Origin.Width.HasValue).ToList())
			{
				view.BestFitMaxRowCount = -1;
				// Example: a content fit of 90 gives 100 and is used as is. A fit of 300 gives
				// 310, which is at least 150, so the column is measured again with its
				// BestFitMaxRowCount at 0; a result of 70 gives 80, set only if the current width
				// is NaN or below 80.
				double width = view.CalcColumnBestFitWidth(gc) + 10;
				if (width < 150)
				{
					gc.Width = width;
				}
				else
				{
					gc.BestFitMaxRowCount = 0;
					double headerWidth = view.CalcColumnBestFitWidth(gc) + 10;
					gc.BestFitMaxRowCount = -1;
					
					if (double.IsNaN(gc.Width) || gc.Width < headerWidth)
					{
						gc.Width = headerWidth;
					}
				}
			}
		}

		private void Grid_Loaded(object sender, RoutedEventArgs e)
		{
			// View-level hooks are added here rather than in OnAttached.
			DependencyPropertyDescriptor.FromProperty(TreeListView.VisibleColumnsProperty, typeof(TreeListView)).AddValueChanged(Grid.View, View_VisibleColumnsChanged);
			View.StartSorting += View_StartSorting;

			// Baseline for View_StartSorting, so the first sort event is compared against the sort
			// order the grid loaded with.
			lastGridSortOrder = GetCurrentGridSortOrder();
		}

		/// <summary>
		/// Maps each grid sort entry back to its source by field name. Entries for foreign columns
		/// or unmatched names are dropped, since TryGetOriginOf returns false for them, including
		/// null.
		/// </summary>
		private List<ColumnSortInfo> GetCurrentGridSortOrder()
		{
			List<ColumnSortInfo> list = new List<ColumnSortInfo>();
			foreach (GridSortInfo si in Grid.SortInfo)
			{
				var col = Grid.Columns.Concat(Grid.Bands.SelectMany(b => b.Columns)).FirstOrDefault(c => c.FieldName == si.FieldName);
				IColumn origin;
				if (TryGetOriginOf(col, out origin))
				{
					list.Add(new ColumnSortInfo(origin,si.SortOrder));
				}
			}

			return list;
		}

		/// <summary>
		/// Respond to user header-click.
		/// </summary>
		private void View_StartSorting(object sender, RoutedEventArgs e)
		{
			// Guards against re-entry if applying the new SortOrder to the grid raises
			// StartSorting again.
			if (isApplyingSortNow) return;
			isApplyingSortNow = true;
			try
			{
				List<ColumnSortInfo> currentSortOrder = GetCurrentGridSortOrder();

				// The event also fires when nothing changed; only a different sequence is
				// published.
				if (currentSortOrder.SequenceEqual(lastGridSortOrder)) return;

				lastGridSortOrder = currentSortOrder;
				// SetCurrentValue keeps any binding on SortOrder intact; the property change then
				// runs ApplySortOrder.
				SetCurrentValue(SortOrderProperty, currentSortOrder);
			}
			finally
			{
				isApplyingSortNow = false;
			}
		}

		/// <summary>
		/// Applies visibility changes and column orders to <see cref="Columns"/> property.
		/// </summary>
		private void View_VisibleColumnsChanged(object sender, EventArgs e)
		{
			// Changes raised while ApplyColumns rebuilds the grid are ignored.
			if (isApplyingColumns) return;

			// Hidden columns are left out and the display order is kept. A hide or reorder
			// therefore yields a different sequence, and OnSourceColumnsChanged rebuilds the grid
			// from it.
			IReadOnlyList<IColumn> visibleColumns = View.VisibleColumns.OfType<OwnGridColumn>().Select(c => c.Origin).ToList().AsReadOnly();
			SetCurrentValue(ColumnsProperty, visibleColumns);
		}

		private void OnSourceColumnsChanged(IEnumerable<IColumn> newValue)
		{
			if (isApplyingColumns) return;

			// Null becomes an empty list; other sequences are copied once, so they are not
			// enumerated again.
			IReadOnlyList<IColumn> columns = newValue as IReadOnlyList<IColumn> ?? (newValue ?? Enumerable.Empty<IColumn>()).ToList();
			IReadOnlyList<IColumn> lastColumns = columnsPropertyLastAssignedValue;
			// Fresh instances with the same type, headers, content type, mask and width count as
			// unchanged. In that case only the grid widths are synced, and the stored list and
			// subscriptions stay as they were.
			if (lastColumns != null && lastColumns.SequenceEqual(columns, ColumnIdentityComparer.Instance))
			{
				UpdateSpecifiedWidths(columns);
				return;
			}

			ApplyColumns(columns);

			lastColumns?.ForEach(column => column.DataSourceChanged -= Column_Changed);
			// Detaching from the new list as well ensures a column present in both lists is
			// subscribed exactly once.
			columns.ForEach(column => column.DataSourceChanged -= Column_Changed);
			columnsPropertyLastAssignedValue = columns;
			columns.ForEach(column => column.DataSourceChanged += Column_Changed);
		}

		private void Column_Changed(object sender, EventArgs e)
		{
			// Rebuilds from the current Columns value, not from the stored list.
			ApplyColumns(Columns);
		}

		/// <summary>
		/// Splits the column sequence into consecutive runs that become grid bands, titled by
		/// ParentHeader.
		/// </summary>
		private class ColumnGroup
		{
			private readonly List<IColumn> columns = new List<IColumn>();

			private ColumnGroup(string header)
			{
				Header = header;
			}

			public string Header { get; }

			public IReadOnlyList<IColumn> Columns
			{
				get { return columns.AsReadOnly(); }
			}

			public static IEnumerable<ColumnGroup> FromSequence(IEnumerable<IColumn> columns)
			{
				var columnsList = columns.ToList();
				var result = new List<ColumnGroup>();
				for (int i = 0; i < columnsList.Count; i++)
				{
					IColumn column = columnsList[i];
					ColumnGroup group = result.LastOrDefault();
					// Example: parents A, B, A. At B a later column still belongs to A, so B joins
					// band A and one band holds all three, unless B has PreventSplittingParent
					// set, which gives bands A, B, A.
					if (group == null || (group.Header != column.ParentHeader
							&& (column.PreventSplittingParent
							    || !columnsList.Where((c, ci) => ci > i && c.ParentHeader == group.Header).Any())))
					{
						group = new ColumnGroup(column.ParentHeader);
						result.Add(group);
					}

					group.columns.Add(column);
				}
				return result;
			}
		}

		/// <summary>
		/// Grid column created by this behavior; it keeps its source, from which it takes its field
		/// name, binding, header and editor settings.
		/// </summary>
		private sealed class OwnGridColumn : GridColumn
		{
			public OwnGridColumn(IColumn origin)
			{
				Origin = origin;
				FieldName = origin.FiledName;
				Binding = origin.CreateDataSource();
				// The header is bound to the source, so header changes appear without a rebuild.
				SetBinding(HeaderProperty, new Binding("Header") { Source = origin });


				TextEditSettings settings = null;
				if (!string.IsNullOrWhiteSpace(origin.EditMaskRegexp))
				{
					settings = new TextEditSettings
					{
						MaskType = MaskType.RegEx,
						Mask = origin.EditMaskRegexp,
					};
				}

				// Money and Numeric are right-aligned. Money replaces any regex mask with a fixed
				// numeric mask that is also used for display.
				switch (origin.ContentType)
				{
					case ColumnContentType.Money:
					case ColumnContentType.Numeric:
					{
						settings = settings ?? new TextEditSettings();
						settings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;

						if (origin.ContentType == ColumnContentType.Money)
						{
							settings.MaskType = MaskType.Numeric;
							settings.Mask = "#############0.00###";
							settings.MaskUseAsDisplayFormat = true;
						}

						break;
					}
				}

				if (settings != null)
				{
					SetCurrentValue(EditSettingsProperty, settings);
				}

				// Header-click sorting is turned off on these columns.
				AllowSorting = DefaultBoolean.False;

				if (origin.Width.HasValue)
				{
					Width = origin.Width.Value;
				}
			}

			public IColumn Origin { get; }

			/// <summary>
			/// Copies the actual width back into the source. Once it has run, the source's Width
			/// has a value, so RefitNoUserSpecificWidths skips this column on later rebuilds.
			/// </summary>
			protected override void OnActualHeaderWidthChanged()
			{
				base.OnActualHeaderWidthChanged();
				
				if (!double.IsNaN(ActualWidth))
				{
					Origin.Width = ActualWidth;
				}
			}
		}

		/// <summary>
		/// One-way converter from a grid column to its source: foreign or null columns give null,
		/// and values that are not a GridColumn fail the cast.
		/// </summary>
		private class ColumnsOriginExtractor : IValueConverter
		{
			private readonly ColumnsSourceBehavior owner;

			public ColumnsOriginExtractor(ColumnsSourceBehavior owner)
			{
				this.owner = owner;
			}

			public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
			{
				IColumn originColumn;
				if (!owner.TryGetOriginOf((GridColumn)value, out originColumn)) return null;

				return originColumn;
			}

			public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
			{
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Compares columns by type, parent header, header, content type, mask and width. The data
		/// source and field name are ignored, so those alone never force a rebuild.
		/// </summary>
		private class ColumnIdentityComparer : IEqualityComparer<IColumn>
		{
			public bool Equals(IColumn x, IColumn y)
			{
				if (ReferenceEquals(x, y))
				{
					return true;
				}

				if (ReferenceEquals(x, null))
				{
					return false;
				}

				if (ReferenceEquals(y, null))
				{
					return false;
				}

				if (x.GetType() != y.GetType())
				{
					return false;
				}

				return string.Equals(x.ParentHeader, y.ParentHeader)
						&& string.Equals(x.Header, y.Header)
						&& x.ContentType == y.ContentType
						&& string.Equals(x.EditMaskRegexp, y.EditMaskRegexp)
						&& x.Width.Equals(y.Width);
			}

			public int GetHashCode(IColumn obj)
			{
				// Unchecked lets the 397-multiply-and-xor mix wrap on overflow. It combines only
				// fields that Equals also compares, so equal columns hash alike.
				unchecked
				{
					int hashCode = (obj.ParentHeader?.GetHashCode() ?? 0);
					hashCode = (hashCode * 397) ^ (obj.Header?.GetHashCode() ?? 0);
					hashCode = (hashCode * 397) ^ (int) obj.ContentType;
					hashCode = (hashCode * 397) ^ (obj.EditMaskRegexp?.GetHashCode() ?? 0);
					hashCode = (hashCode * 397) ^ obj.Width.GetHashCode();
					return hashCode;
				}
			}

			public static IEqualityComparer<IColumn> Instance { get; } = new ColumnIdentityComparer();
		}
	}
}
