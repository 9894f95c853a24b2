/*
 * Writes a stackup document to one CSV-style text file in four blocks: a layer table for each
 * stack, an impedance table, a via-span table and a back-drill table, each with a title line and a
 * header row. When the impedance, via or back-drill block has nothing to list, a single "No ..."
 * line replaces it. Export puts the exporter's dimension preferences into the global
 * DimPreferences.Current for the whole write and restores the old value afterwards. Before a
 * header is written, SelectColumnDimUnit picks one unit for each dimensional ColumnData, so that
 * WriteColumnNames can print the unit and CellValueToString can format every cell of that column
 * in it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Melnotro.Data.Dimensional;
using Melnotro.ExtensibleLibraries;
using Melnotro.ImpedanceCalculator.Abstractions;
using Melnotro.Infrastructure.Extensions;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Implementation.DocumentExporters
{
	public class CsvDocumentExporter : DocumentExporterBase
	{
		public CsvDocumentExporter(IStackupDocument document, string outputPath, DimPreferences dimPreferences = null)
			: base(document, outputPath, dimPreferences)
		{
		}

		public override void Export()
		{
			// The exporter's preferences become the global current ones for the duration of the
			// write, so formatting and parsing that read DimPreferences.Current use them. The
			// finally restores the previous value even if opening or writing the file throws.
			var oldDimPreferences = DimPreferences.Current;
			DimPreferences.Current = DimPreferences;

			try
			{
				// The file is overwritten, because append is false, and written as UTF-8; blank
				// lines separate the four sections.
				using (var writer = new StreamWriter(OutputPath, false, Encoding.UTF8))
				{
					WriteStackup(writer);
					writer.WriteLine();
					WriteImpedances(writer);
					writer.WriteLine();
					WriteViaSpans(writer);
					writer.WriteLine();
					WriteBackDrills(writer);
				}
			}
			finally
			{
				DimPreferences.Current = oldDimPreferences;
			}
		}

		private void WriteStackup(StreamWriter writer)
		{
			var count = 0;

			foreach (var stack in Document.Stackup.Stacks)
			{
				WriteStack(writer, stack);

				// Only the first stack is followed by an extra blank line, since WriteStack does
				// not end with one.
				if (count == 0)
					writer.WriteLine();

				count++;
			}
		}

		private void WriteStack(StreamWriter writer, ILayerStack stack)
		{
			// Columns and units are computed separately for each stack, so two stacks can have
			// different column sets and units.
			var columns = CollectLayerColumns(stack);

			writer.WriteLine(Document.StackupInfoService.GetLayerStackDisplayName(stack.Id, false));
			WriteColumnNames(writer, columns);
			// WriteColumnNames leaves its line open, so this call ends the header row.
			writer.WriteLine();

			foreach (var layer in stack.Layers)
			{
				// Disabled and hidden layers get no row, but CollectLayerColumns still uses their
				// properties and values when it chooses columns and units.
				if (!layer.IsEnabled)
					continue;

				if (layer.IsHidden())
					continue;

				var columnCount = 0;

				foreach (var column in columns)
				{
					if (columnCount++ > 0)
						writer.Write(columnSeparator);

					var value = GetLayerCellValue(layer, column);

					writer.Write(CellValueToString(value, column));
				}

				writer.WriteLine();
			}
		}

		private string CellValueToString(object value, ColumnData column)
		{
			// Null, including a property a layer lacks, becomes an empty cell. Enums print their
			// description. Dimensional values use the column's chosen preferences, or the
			// exporter's when the column has none, as with mixed dimensions or no dimensional
			// values.
			if (value == null)
				return string.Empty;

			if (value.GetType().IsEnum)
				return ObjectExtensions.GetEnumDescription(value);

			if (value is IDimValue dimValue)
				return dimValue.ToString((IFormatProvider)null, (IDimPreferences)(column.DimPreferences ?? DimPreferences));

			return value.ToString();
		}

		/// <summary>
		/// The three fixed leading columns are attached properties. GetLayerCellValue reads them
		/// through layer.GetPropertyValue instead of the property dictionary, and their
		/// DefaultOrdering of 0 to 2 puts them first in CollectLayerColumns's sort.
		/// </summary>
		private static readonly IPropertyMetadata LayerNumberColumn = new AttachedPropertyMetadata(new PropertyId(Guid.Empty, null, "LayerNumber"))
		{
			PropertyName = "LayerNumber",
			DisplayName = "Number",
			DefaultOrdering = 0
		};

		private static readonly IPropertyMetadata LayerNameColumn = new AttachedPropertyMetadata(new PropertyId(Guid.Empty, null, "Name"))
		{
			PropertyName = "Name",
			DisplayName = "Name",
			DefaultOrdering = 1
		};

		private static readonly IPropertyMetadata LayerTypeColumn = new AttachedPropertyMetadata(new PropertyId(Guid.Empty, null, "Type"))
		{
			PropertyName = "Type",
			DisplayName = "Type",
			DefaultOrdering = 2
		};

		private IEnumerable<ColumnData> CollectLayerColumns(ILayerStack stack)
		{
			// The list starts with the fixed Number, Name and Type columns. It then gains a column
			// for each property key found on any layer whose type has metadata for that key; keys
			// without metadata are skipped, and a property name already present is not added
			// twice.
			var columns = new List<ColumnData>
			{
				new ColumnData(LayerNumberColumn),
				new ColumnData(LayerNameColumn),
				new ColumnData(LayerTypeColumn)
			};

			foreach (var layer in stack.Layers)
			{
				foreach (var layerProperty in layer.Properties.Keys)
				{
					var property = layer.Type.DefaultProperties.Dictionary.GetOrDefault(layerProperty);

					if (property == null)
						continue;

					if (columns.Any(c => c.Property.PropertyName == property.PropertyName))
						continue;

					columns.Add(new ColumnData(property));
				}
			}
            
			foreach (var column in columns)
			{
				// Each column's unit is chosen from the values of all layers in the stack, hidden
				// and disabled ones included.
				SelectColumnDimUnit(column, stack.Layers.Select(l => GetLayerCellValue(l, column)));
			}
            
			// Attached-property columns sort first by their own ordering, while all other columns
			// get int.MaxValue and then sort by their metadata ordering. OrderBy is stable, so
			// ties keep the order in which the columns were collected.
			return columns.OrderBy(c => c.Property is AttachedPropertyMetadata apm ? apm.DefaultOrdering : int.MaxValue).ThenBy(c => c.Property.DefaultOrdering).ToList();
		}

		private void SelectColumnDimUnit(ColumnData column, IEnumerable<object> columnValues)
		{
			// OfType drops nulls and values that are not dimensional; if none remain, the column
			// gets no preferences and its header shows no unit.
			var dimValues = columnValues.OfType<IDimValue>().ToList();

			if (dimValues.Count == 0)
				return;

			// Columns that mix dimensions are left unconfigured. Only a column with a single
			// dimension gets preferences of its own, built from the exporter's.
			var dimensions = dimValues.Select(dv => dv.DimUnit.Dimension).Distinct().ToList();

			// one dimension: select the most frequent unit of the displayed values
			if (dimensions.Count == 1)
			{
				column.DimPreferences = new DimPreferences((IDimPreferences)DimPreferences);
				column.Dimension = dimensions.First();

				// A unit the exporter preferences already set for this dimension is kept.
				// Otherwise each value is formatted with the exporter preferences and parsed back,
				// and the unit that appears most often wins: two values printed in unit A and one
				// in unit B give A. On a tie, the unit seen first wins, because GroupBy keeps
				// first-seen order and OrderByDescending is stable.
				if (!column.DimUnitId.HasValue)
				{
					var unitFrequencies = dimValues
						.Select(dv => DimValue.Parse(dv.ToString((IFormatProvider)null, (IDimPreferences)DimPreferences), column.Dimension.Value))
						.GroupBy(dv => dv.DimUnitId, dv => dv.DimUnitId)
						.OrderByDescending(g => g.Count())
						.Select(g => g.Key)
						.First();

					// The winning unit becomes the column's preference for this dimension, with
					// automatic precision for that unit's system, and replaces any existing entry.
					var unitPreferences = new DimUnitPreferences(unitFrequencies, null);
					var unit = DimUnitRepository.Units[unitFrequencies];
					unitPreferences.AutoPrecisions[unit.System] = new DimUnitAutoPrecision();
					column.DimPreferences.UnitPreferences.AddOrReplace(unitPreferences);
				}

				// Set in either case, so the column's unit preference carries this format whether
				// it was inherited or just chosen.
				column.DimUnitPreferences.Format = "ND";
			}
		}

		private object GetLayerCellValue(ILayer layer, ColumnData column)
		{
			// Attached-property columns are read by name through the layer's accessor. Other
			// columns come from the layer's property dictionary and yield null when the layer
			// lacks the key.
			if (column.Property is AttachedPropertyMetadata apm)
			{
				return layer.GetPropertyValue(apm.PropertyName);
			}

			return layer.Properties.GetOrDefault(column.Property.PropertyName);
		}

		/// <summary>
		/// Describes one output column: either a fixed header text (Name, used by the impedance
		/// table) or property metadata (the layer tables). Only SelectColumnDimUnit sets Dimension
		/// and DimPreferences, and the unit preference and unit id are derived from them on every
		/// read.
		/// </summary>
		private class ColumnData
		{
			public ColumnData(string name)
			{
				Name = name;
			}

			public ColumnData(IPropertyMetadata property)
			{
				Property = property;
			}

			public string Name { get; }
			public IPropertyMetadata Property { get; }
            /// <summary>
            /// A fixed header text takes precedence over the metadata's display name.
            /// </summary>
            public string ActualName => Name ?? Property?.ActualDisplayName;
			public Dimension? Dimension { get; set; }
			public DimPreferences DimPreferences { get; set; }
			public DimUnitPreferences DimUnitPreferences => Dimension == null ? null : DimPreferences?.UnitPreferences.Dictionary.GetOrDefault(Dimension.Value);
			public DimUnitId? DimUnitId => DimUnitPreferences?.DimUnitId;
		}

		private void WriteColumnNames(StreamWriter writer, IEnumerable<ColumnData> columns)
		{
			var count = 0;

			foreach (var column in columns)
			{
				if (count++ > 0)
					writer.Write(columnSeparator);

				// The unit designator is appended in parentheses only when a unit was chosen and
				// its designator is not empty; a Trace width column resolved to a unit shown as
				// "mm" gets the header "Trace width (mm)".
				var unitName = column.DimUnitId == null ? null : DimUnitRepository.Units[column.DimUnitId.Value].DisplayDesignator;

				if (string.IsNullOrEmpty(unitName))
				{
					writer.Write(column.ActualName);
				}
				else
				{
					writer.Write($"{column.ActualName} ({unitName})");
				}
			}
		}

		private void WriteImpedances(StreamWriter writer)
		{
			// Only enabled transmission lines are listed. Each is joined with its impedance
			// profile, its trace layer and its optional top and bottom reference layers from the
			// same stack, then sorted by profile type and target impedance.
			var impedances = Document.Stackup.TransmissionLines.Where(tl => tl.IsEnabled).Select(tl => new
			{
					TransmissionLine = tl,
					Profile = Document.Stackup.ImpedanceProfiles.GetByKey(tl.Id.ProfileId),
					Layer = Document.Stackup.GetLayer(new LayerId(tl.Id.LayerId, tl.Id.StackId)),
					TopRefLayer = tl.TopRefLayerId.HasValue ? Document.Stackup.GetLayer(new LayerId(tl.TopRefLayerId.Value, tl.Id.StackId)) : null,
					BotRefLayer = tl.BottomRefLayerId.HasValue ? Document.Stackup.GetLayer(new LayerId(tl.BottomRefLayerId.Value, tl.Id.StackId)) : null
				})
				.OrderBy(x => x.Profile.Type)
				.ThenBy(x => x.Profile.Impedance).ToList();

			if (impedances.Count == 0)
			{
				writer.WriteLine("No impedances");
				return;
			}

			var c00 = new ColumnData("#");
			var c01 = new ColumnData("Target impedance");
			var c02 = new ColumnData("Type");
			var c03 = new ColumnData("Trace layer");
			var c04 = new ColumnData("Calculated impedance");
			var c05 = new ColumnData("Trace width");
			var c06 = new ColumnData("Gap");
			var c07 = new ColumnData("Reference layers");
			var c08 = new ColumnData("Stack");

			var columns = new List<ColumnData> { c00, c01, c02, c03, c04, c05, c06, c07, c08 };
			// Units are chosen only for the four dimensional columns. The calculated column pools
			// single-ended and differential impedances so both share one unit, and nulls from
			// missing electric parameters are ignored.
			SelectColumnDimUnit(c01, impedances.Select(tl => (object)tl.Profile.Impedance));
			SelectColumnDimUnit(c04, impedances.Select(tl => (object)tl.TransmissionLine.ElectricParameters?.Z).Concat(impedances.Select(tl => (object)tl.TransmissionLine.ElectricParameters?.Zdif)));
			SelectColumnDimUnit(c05, impedances.Select(tl => (object)tl.TransmissionLine.TraceWidth));
			SelectColumnDimUnit(c06, impedances.Select(tl => (object)tl.TransmissionLine.TraceGap));

			writer.WriteLine("Impedances");
			WriteColumnNames(writer, columns);
			writer.WriteLine();

			var index = 1;

			foreach (var walue in impedances)
			{
				var rowCount = 0;

				foreach (var column in columns)
				{
					if (rowCount++ > 0)
						writer.Write(columnSeparator);

					// Rows dispatch on the fixed header text, so renaming a ColumnData above also
					// requires renaming its case here; a name with no matching case leaves its
					// cell empty.
					switch (column.Name)
					{
						case "#":
							writer.Write(index);
							break;
						case "Target impedance":
							writer.Write(CellValueToString(walue.Profile.Impedance, column));
							break;
						case "Calculated impedance":
							// Differential lines show the differential impedance and the others
							// the single-ended one; missing electric parameters give an empty
							// cell.
							writer.Write(CellValueToString(walue.TransmissionLine.IsDifferential ? walue.TransmissionLine.ElectricParameters?.Zdif : walue.TransmissionLine.ElectricParameters?.Z, column));
							break;
						case "Type":
							writer.Write(walue.TransmissionLine.IsDifferential ? "Diff pair" : "Single");
							break;
						case "Trace layer":
							writer.Write(walue.Layer.Name);
							break;
						case "Trace width":
							writer.Write(CellValueToString(walue.TransmissionLine.TraceWidth, column));
							break;
						case "Gap":
							// Single-ended lines leave the gap cell empty, even though their gaps
							// took part in choosing the column's unit.
							if (!walue.TransmissionLine.IsDifferential)
								break;
							writer.Write(CellValueToString(walue.TransmissionLine.TraceGap, column));
							break;
						case "Reference layers":
							// The top and bottom reference names are joined with ";" only when
							// both exist.
							if (walue.TopRefLayer != null)
								writer.Write(walue.TopRefLayer.Name);
							if (walue.BotRefLayer != null)
							{
								if (walue.TopRefLayer != null)
									writer.Write(";");
								writer.Write(walue.BotRefLayer.Name);
							}
							break;
						case "Stack":
							writer.WriteLine(Document.StackupInfoService.GetLayerStackDisplayName(walue.TransmissionLine.Id.StackId, false));
							break;
					}
				}

				writer.WriteLine();
				index++;
			}
		}

		/// <summary>
		/// Overload for tables whose headers are plain strings without units.
		/// </summary>
		private void WriteColumnNames(StreamWriter writer, List<string> columnNames)
		{
			var count = 0;

			foreach (var column in columnNames)
			{
				if (count++ > 0)
					writer.Write(columnSeparator);

				writer.Write(column);
			}
		}
		    
		private void WriteViaSpans(StreamWriter writer)
		{
			// Via spans from all stacks are listed together, and the Stack column tells which
			// stack each one belongs to.
			var viaSpans = Document.Stackup.Stacks.SelectMany(s => s.ViaSpans).ToList();

			if (viaSpans.Count == 0)
			{
				writer.WriteLine("No via types");
				return;
			}
                    
			var columns = new List<string> { "#", "Name", "Type", "Layers", "Stack" };
			writer.WriteLine("Via types");
			WriteColumnNames(writer, columns);
			writer.WriteLine();

			// The number grows with each written row, so a symmetric span takes two numbers: a
			// symmetric span followed by a non-symmetric one gives rows 1, 2 and 3.
			var index = 1;

			foreach (var viaSpan in viaSpans)
			{
				var startLayer = viaSpan.StartLayerId == null ? null : Document.Stackup.GetLayer(new LayerId(viaSpan.StartLayerId.Value, viaSpan.ViaSpanId.StackId));
				var stopLayer = viaSpan.StopLayerId == null ? null : Document.Stackup.GetLayer(new LayerId(viaSpan.StopLayerId.Value, viaSpan.ViaSpanId.StackId));

				// second pass writes the line for the symmetric span
				for (var isUpper = 1; isUpper <= 2; isUpper++)
				{
					var rowCount = 0;

					foreach (var column in columns)
					{
						if (rowCount++ > 0)
							writer.Write(columnSeparator);

						switch (column)
						{
							case "#":
								writer.Write(index);
								break;
							case "Name":
								// The first row uses the span's individual auto-name and the
								// mirrored row its symmetrical auto-name.
								if (isUpper == 1)
									writer.Write(Document.StackupInfoService.GetViaSpanAutoName(viaSpan.ViaSpanId, LayerSpanAutoNameType.Individual));
								else
									writer.Write(Document.StackupInfoService.GetViaSpanAutoName(viaSpan.ViaSpanId, LayerSpanAutoNameType.Symmetrical));
								break;
							case "Type":
								writer.Write(ObjectExtensions.GetEnumDescription(viaSpan.Type));
								break;
							case "Layers":
								// A missing start or stop layer prints as an empty name on that
								// side of the dash.
								writer.Write($"{startLayer?.Name}-{stopLayer?.Name}");
								break;
							case "Stack":
								writer.WriteLine(Document.StackupInfoService.GetLayerStackDisplayName(viaSpan.ViaSpanId.StackId, false));
								break;
						}
					}

					writer.WriteLine();
					index++;

					// A span that is not symmetric stops after one row. For a symmetric span, the
					// start and stop layers are replaced by their mirror layers from the stack's
					// layer info before the second pass.
					if (!viaSpan.IsSymmetric)
						break;

					var layerSpanInfo = Document.Stackup.Stacks.GetByKey(viaSpan.ViaSpanId.StackId).LayerStackInfo;
					startLayer = layerSpanInfo.GetSymmetricLayer(viaSpan.StartLayerId, false);
					stopLayer = layerSpanInfo.GetSymmetricLayer(viaSpan.StopLayerId, false);
				}
			}
		}

		private void WriteBackDrills(StreamWriter writer)
		{
			// Only back-drill spans are exported; other drill span types are left out.
			var drillSpans = Document.Stackup.Stacks.SelectMany(s => s.DrillSpans).Where(d => d.Type == DrillSpanType.BackDrill).ToList();

			if (drillSpans.Count == 0)
			{
				writer.WriteLine("No back drills");
				return;
			}

			var columns = new List<string> { "#", "Name", "Layers", "Stack" };
			writer.WriteLine("Back drills");
			WriteColumnNames(writer, columns);
			writer.WriteLine();

			var index = 1;

			foreach (var drillSpan in drillSpans)
			{
				var startLayer = drillSpan.StartLayerId == null ? null : Document.Stackup.GetLayer(new LayerId(drillSpan.StartLayerId.Value, drillSpan.DrillSpanId.StackId));
				var stopLayer = drillSpan.StopLayerId == null ? null : Document.Stackup.GetLayer(new LayerId(drillSpan.StopLayerId.Value, drillSpan.DrillSpanId.StackId));

				// second pass writes the line for the symmetric span
				for (var isUpper = 1; isUpper <= 2; isUpper++)
				{
					var rowCount = 0;

					foreach (var column in columns)
					{
						if (rowCount++ > 0)
							writer.Write(columnSeparator);

						switch (column)
						{
							case "#":
								writer.Write(index);
								break;
							case "Name":
								if (isUpper == 1)
									writer.Write(Document.StackupInfoService.GetDrillSpanAutoName(drillSpan.DrillSpanId, LayerSpanAutoNameType.Individual));
								else
									writer.Write(Document.StackupInfoService.GetDrillSpanAutoName(drillSpan.DrillSpanId, LayerSpanAutoNameType.Symmetrical));
								break;
							case "Layers":
								writer.Write($"{startLayer?.Name}-{stopLayer?.Name}");
								break;
							case "Stack":
								writer.WriteLine(Document.StackupInfoService.GetLayerStackDisplayName(drillSpan.DrillSpanId.StackId, false));
								break;
						}
					}

					writer.WriteLine();
					index++;

					// Same two-row scheme as the via spans: a second, mirrored row is written only
					// for symmetric back drills.
					if (!drillSpan.IsSymmetric)
						break;

					var layerSpanInfo = Document.Stackup.Stacks.GetByKey(drillSpan.DrillSpanId.StackId).LayerStackInfo;
					startLayer = layerSpanInfo.GetSymmetricLayer(drillSpan.StartLayerId, false);
					stopLayer = layerSpanInfo.GetSymmetricLayer(drillSpan.StopLayerId, false);
				}
			}
		}

		/// <summary>
		/// The culture's list separator, such as "," for en-US and ";" in many European cultures,
		/// is read once, when the exporter is created.
		/// </summary>
		private string columnSeparator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
	}
}
