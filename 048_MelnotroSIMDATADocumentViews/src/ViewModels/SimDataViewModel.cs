/*
 * Backs a WPF panel that shows measurement cursors A and B, the deltas between them and summary
 * measurements of the active wave, all read from the active chart of a server document. Server
 * view notifications arrive through ReceiveNotification and are dispatched by code to refresh
 * methods, which rebuild the Cursors, CursorsWaveMeasurement, Measurements and Waves collections
 * from the chart. When the user edits a cursor row's X or Y text, Cursors.ItemChanged delivers the
 * edit. It is parsed, range-checked against the cursor's wave and written to the chart cursor, and
 * then the panel is refreshed and the chart redrawn. prevCursorA and prevCursorB snapshot the last
 * rows built from the chart so that rejected edits can be reverted. Commands copy the tables to
 * the clipboard as comma-separated text, add the selected source wave to the chart, or open the
 * source data editor.
 */
using Melnotro.Dxp.Classes.Wpf;
using BasicTypes;
using RT_ClientServerInterface;
using rt_basic;
using SDFInterfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.SimData.DocumentViews.Common;
using Melnotro.SimData.DocumentViews.Model;
using Cursor = Melnotro.SimData.DocumentViews.Model.Cursor;
using MessageBox = Melnotro.Controls.Wpf.MessageBox;

namespace Melnotro.SimData.DocumentViews.ViewModels
{
	/// <summary>
	/// Holds no chart state of its own beyond the snapshots and bound collections; every chart
	/// value is re-read through the document reference on each refresh.
	/// </summary>
	internal class SimDataViewModel : NotifyPropertyChangedBase, IServerViewNotificationHandler
	{
		/// <summary>
		/// Significant digits used for cursor X/Y texts and for the cursor delta table; the
		/// waveform table uses 3 instead.
		/// </summary>
		private const int MaxPrecision = 4;
		private DXP.ServerDocumentReference isdfDocumentReference;
		private string name;
		private IClient client;
		private string waveMeasurementsCaption;
		private Cursor selectedCursor;
		private Wave selectedWave;
		private Cursor prevCursorA;
		private Cursor prevCursorB;

		/// <summary>
		/// Each read walks the whole chain again, so these yield null whenever the document is not
		/// an ISDFDocument or has no active chart, and callers must check before use.
		/// </summary>
		private IChartCollection Charts => (isdfDocumentReference.Document as ISDFDocument)?.GetProperty_ChartCollection();
		private IChart ActiveChart => Charts?.GetProperty_ActiveChart();
		/// <summary>
		/// Cursor interface 0 is treated as cursor A and 1 as cursor B throughout.
		/// </summary>
		private IMeasurementCursor CursorA => ActiveChart?.GetProperty_CursorInterface(0);
		private IMeasurementCursor CursorB => ActiveChart?.GetProperty_CursorInterface(1);
		/// <summary>
		/// Null when the client does not implement IProcessLauncher, in which case SendMessage does
		/// nothing.
		/// </summary>
		private IProcessLauncher Launcher => client as IProcessLauncher;

		/// <summary>
		/// Used as the frequency shown when the two cursors share an X position, avoiding a
		/// division by zero.
		/// </summary>
		private double smallestDataValue = 1.5E-45;
		/// <summary>
		/// Seeds the running minimum and, negated, the running maximum in
		/// ProcessValuesBetweenCursors.
		/// </summary>
		private double largestDataValue = 3.4E+38;
		private const string ClipboardValueSeparator = ",";

		public ObservableCollection<WaveMeasurement> Measurements { get; } = new ObservableCollection<WaveMeasurement>();

		public ObservableCollection<Wave> Waves { get; } = new ObservableCollection<Wave>();

		/// <summary>
		/// Item-level change events from this collection drive Cursors_ItemChanged, so edits in the
		/// cursor grid reach the chart.
		/// </summary>
		public ObservableItemsCollection<Cursor> Cursors { get; } = new ObservableItemsCollection<Cursor>();

		/// <summary>
		/// Holds the delta rows between cursors A and B; rebuilt by CalculateMeasurement and
		/// exported by GetMeasurementsData.
		/// </summary>
		public ObservableCollection<Measurement> CursorsWaveMeasurement { get; } = new ObservableCollection<Measurement>();

		public SimDataViewModel(
			DXP.ServerDocumentReference isdfDocumentReference, IClient client
		)
		{
			this.isdfDocumentReference = isdfDocumentReference;
			this.client = client;

			// Copy and edit commands have no CanExecute guard; AddWaveCommand is enabled only
			// while a wave is selected.
			CopyCursorDataCommand = new RelayCommand<object>(p => CopyCursorData());
			CopyWaveformDataCommand = new RelayCommand<object>(p => CopyWaveformData());
			CopyAllDataCommand = new RelayCommand<object>(p => CopyAllData());
			EditSourceDataCommand = new RelayCommand<object>(p => EditSourceData());
			AddWaveCommand = new RelayCommand<object>(p => AddWave(), c => SelectedWave != null);
			// Fills Measurements with its fixed rows before any notification arrives, so the
			// waveform table is never empty at first display.
			InitData();

			// Subscribed after construction work so that building the initial state raises no edit
			// handling.
			Cursors.ItemChanged += Cursors_ItemChanged;
		}

		public ICommand EditSourceDataCommand { get; private set; }

		public ICommand AddWaveCommand { get; private set; }

		public ICommand CopyCursorDataCommand { get; }

		public ICommand CopyWaveformDataCommand { get; }

		public ICommand CopyAllDataCommand { get; }

		public Cursor SelectedCursor
		{
			get
			{
				return selectedCursor;
			}
			set
			{
				// Only an actual change of selection makes the chart select the matching wave.
				if (Set(ref selectedCursor, value))
				{
					ChangeCurrentWave(selectedCursor);
				}
			}
		}

		public Wave SelectedWave
		{
			get
			{
				return selectedWave;
			}
			set
			{
				Set(ref selectedWave, value);
			}
		}

		public string NameTest
		{
			get
			{
				return name;
			}
			set
			{
				Set(ref name, value);
			}
		}

		public string WaveMeasurementsCaption
		{
			get
			{
				return waveMeasurementsCaption;
			}
			set
			{
				Set(ref waveMeasurementsCaption, value);
			}
		}

		public void ReceiveNotification(INotification notification)
		{
			// Notifications of any other kind are ignored.
			if (notification is IViewNotification viewNotification)
			{
				ProcessNotification(viewNotification);
			}
		}

		public void SendMessage(string command, string paramSet, IServerDocumentView serverDocumentView)
		{
			// The length passed is the parameter text length plus one, or 0 for null; a null
			// paramSet produces an empty StringBuilder.
			Launcher?.SendMessage(
				new StringBuilder(command), new StringBuilder(paramSet), paramSet != null ? paramSet.Length + 1 : 0,
				serverDocumentView
			);
		}

		private void ShowInvalidFloatingPointValueErrorMessage(string value)
		{
			ShowError($"'{value}' is not a valid floating point value");
		}

		private void ShowError(string text)
		{
			MessageBox.Show(text, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
		}

		/// <summary>
		/// Applies a user edit of one cursor row: each text must parse, then a changed X moves the
		/// cursor along X and resamples Y from the wave, while a changed Y moves it along Y and
		/// derives X from the wave. Comparisons are against the snapshot from the last refresh, so
		/// only the edited coordinate is applied.
		/// </summary>
		private void Cursors_ItemChanged(object sender, ItemPropertyChangedEventArgs<Cursor> e)
		{
			double curLWave = 0, curRWave = 0, curTWave = 0, curBWave = 0;
			// The snapshot must match both the row's cursor index and wave name; it is the value
			// restored when an edit is rejected.
			Cursor prevCursor = GetPrevCursor(e.Item.WaveName, e.Item.Index);
			double xValue = 0;
			// A parse failure reverts the text and stops, so the Y check and range checks do not
			// run for this edit.
			if (!MiscUtils.TryConvertTextToValue(e.Item.X, ref xValue))
			{
				ShowInvalidFloatingPointValueErrorMessage(e.Item.X);
				e.Item.X = prevCursor.X;
				return;
			}
			double yValue = 0;
			if (!MiscUtils.TryConvertTextToValue(e.Item.Y, ref yValue))
			{
				ShowInvalidFloatingPointValueErrorMessage(e.Item.Y);
				e.Item.Y = prevCursor.Y;
				return;
			}

			// A row whose wave no longer matches the chart cursor's wave is dropped silently.
			IMeasurementCursor cursor = GetMeasurementCursor(e.Item.WaveName, e.Item.Index);
			if (cursor == null)
			{
				return;
			}

			IPlottedWave wave = cursor.GetProperty_WaveInterface();
			if (wave == null)
			{
				return;
			}

			// Fills the wave's X range (left, right) and Y range (top, bottom) used for the checks
			// below.
			wave.GetState_MinMax(ref curLWave, ref curRWave, ref curTWave, ref curBWave);
			// Item1 records an applied X change and Item2 an applied Y change; both stay unset
			// when every change is rejected.
			Tuple<bool?, bool?> xYFlags = null;
			if (prevCursor.X != e.Item.X)
			{
				if (MiscUtils.IsBetween(xValue, curLWave, curRWave))
				{
					cursor.SetProperty_XVal(xValue);
					cursor.SetProperty_YVal(wave.GetProperty_YValue(xValue));
					xYFlags = new Tuple<bool?, bool?>(true, null);
				}
				else
				{
					// The message reports the X of the first and last sample points rather than
					// the min/max range used by the check.
					string leftXValue = MiscUtils.ValueToText(wave.GetProperty_XReal(0));
					int pointCount = wave.GetProperty_PointCount();
					string rightXValue = MiscUtils.ValueToText(wave.GetProperty_XReal(pointCount - 1));
					string errorMessage = $"Value is out of range. Range for this wave is: {leftXValue} < x < {rightXValue}";
					ShowError(errorMessage);
					e.Item.X = prevCursor.X;
				}
			}

			if (prevCursor.Y != e.Item.Y)
			{
				if (MiscUtils.IsBetween(yValue, curTWave, curBWave))
				{
					cursor.SetProperty_YVal(yValue);
					cursor.SetProperty_XVal(wave.GetProperty_XValue(yValue));
					// Keeps Item1 from the X branch, so editing both coordinates in one change
					// still records both.
					xYFlags = new Tuple<bool?, bool?>(xYFlags?.Item1, true);
				}
				else
				{
					string errorMessage = "Value is out of range. Range for this wave is: " +
										  MiscUtils.ValueToText(curTWave) + " < x < " + MiscUtils.ValueToText(curBWave);
					ShowError(errorMessage);
					e.Item.Y = prevCursor.Y;
				}
			}

			// Redraws only when at least one coordinate was accepted; the refresh rebuilds Cursors
			// and the snapshots from the chart.
			if (xYFlags != null && (xYFlags.Item1 == true || xYFlags.Item2 == true))
			{
				Notify_UpdateCursorValues();
				Notify_UpdatePanelControls();
				Charts?.GetProperty_ViewManager().InvalidateWindows();
			}
		}

		private void ProcessNotification(IViewNotification notification)
		{
			// Each code maps to one refresh path; codes not listed are ignored.
			switch (notification.GetCode())
			{
				case (int)TChartNotification.chnAllSimulationDataChanged:
					Notify_UpdateCursorValues();
					break;
				case (int)TChartNotification.chnCursorValueChanged:
					Notify_UpdateWaveMeasurementValues();
					break;
				case (int)TChartNotification.chnSourceWaveChanged:
					Notify_UpdateWavesList();
					break;
				case (int)TChartNotification.chnModeChanged:
					Notify_UpdatePanelControls();
					break;
				case (int)TChartNotification.chnClosing:
					Notify_InvalidChart();
					break;
			}
		}

		private void Notify_InvalidChart()
		{
		}

		/// <summary>
		/// Resamples each cursor's Y at its current X, so after a mode change the cursor sits on
		/// its wave again, then refreshes both tables.
		/// </summary>
		private void Notify_UpdatePanelControls()
		{
			if (ActiveChart != null)
			{
				// Cursors without a wave are skipped because there is nothing to sample.
				for (var i = 0; i < ActiveChart.GetProperty_CursorCount(); i++)
				{
					if (IsCursorNotNull(ActiveChart.GetProperty_CursorInterface(i)))
					{
						IMeasurementCursor cursor = ActiveChart.GetProperty_CursorInterface(i);
						IPlottedWave wave = cursor?.GetProperty_WaveInterface();
						if (wave != null)
						{
							var yVal = wave.GetProperty_YValue(cursor.GetProperty_XVal());
							cursor.SetProperty_YVal(yVal);
						}
					}
				}
			}

			Notify_UpdateCursorValues();
			Notify_UpdateWaveMeasurementValues();
		}

		/// <summary>
		/// True only when the cursor exists and is attached to a wave; every cursor read in this
		/// class is guarded by it.
		/// </summary>
		private bool IsCursorNotNull(IMeasurementCursor cursor)
		{
			return cursor != null && cursor.GetProperty_WaveInterface() != null;
		}

		/// <summary>
		/// Texts are formatted to MaxPrecision digits, which is also the form later compared
		/// against edits.
		/// </summary>
		private Cursor CreateCursor(CursorIndex index, string waveName, double x, double y)
		{
			return new Cursor
			{
				Index = index,
				WaveName = waveName,
				X = MiscUtils.ValueToTextWithPrecision(x, MaxPrecision),
				Y = MiscUtils.ValueToTextWithPrecision(y, MaxPrecision)
			};
		}

		private void CreateCursorA()
		{
			if (ActiveChart != null && IsCursorNotNull(CursorA))
			{
				var x = CursorA.GetProperty_XVal();
				// X passes through GetAxisValue before display, the same conversion
				// CalculateMeasurement applies to both cursors.
				var xb = MiscUtils.GetAxisValue(x, TScaleMode.smLinear, ActiveChart.GetProperty_LogScaleBase());
				var y = CursorA.GetProperty_YVal();
				var waveName = CursorA.GetProperty_WaveInterface().GetProperty_Name();
				var cursor = CreateCursor(CursorIndex.A, waveName, xb, y);
				Cursors.Add(cursor);
				// A clone is stored so that later edits to the bound row do not alter the snapshot
				// used for reverting.
				prevCursorA = cursor.Clone();
			}
		}

		private void CreateCursorB()
		{
			if (ActiveChart != null && IsCursorNotNull(CursorB))
			{
				var x = CursorB.GetProperty_XVal();
				double xb = MiscUtils.GetAxisValue(x, TScaleMode.smLinear, ActiveChart.GetProperty_LogScaleBase());
				var y = CursorB.GetProperty_YVal();
				string waveName = CursorB.GetProperty_WaveInterface().GetProperty_Name();
				Cursor cursor = CreateCursor(CursorIndex.B, waveName, xb, y);
				Cursors.Add(cursor);
				prevCursorB = cursor.Clone();
			}
		}

		/// <summary>
		/// Rebuilds the cursor rows from the chart, recomputes the deltas, possibly shows the
		/// panel, then repaints each attached cursor's measurement data on screen.
		/// </summary>
		private void Notify_UpdateCursorValues()
		{
			if (ActiveChart == null)
			{
				return;
			}

			// Clearing first means a cursor detached from its wave simply disappears from the
			// grid, and its old snapshot is kept but not refreshed.
			Cursors.Clear();
			CreateCursorA();
			CreateCursorB();

			CalculateMeasurement();

			if (ActiveChart.GetProperty_DocumentOptions().GetProperty_ShowSimDataPanel()
				&& !IsCursorNotNull(CursorA) | IsCursorNotNull(CursorB)
				)
			{
				SendMessage("Client:CustomizeResources", "Action = Show | ObjectKind = Panel | ID = SimDataPanel", null);
			}

			// Repaints through the plot that owns each cursor's wave, found with GetPlotByWave.
			for (int i = 0; i < ActiveChart.GetProperty_CursorCount(); i++)
			{
				if (IsCursorNotNull(ActiveChart.GetProperty_CursorInterface(i)))
				{
					IMeasurementCursorData data = ActiveChart.GetPlotByWave(ActiveChart.GetProperty_CursorInterface(i).GetProperty_WaveInterface()).GetProperty_MeasurementCursorData();
					ActiveChart.GetProperty_Painter().Export_ToScreen_Paint((IPrimitive)data);
				}
			}
		}

		/// <summary>
		/// Fills the delta table; nothing but the cleared table results unless both cursors are
		/// attached to waves.
		/// </summary>
		private void CalculateMeasurement()
		{
			if (ActiveChart == null)
			{
				return;
			}

			CursorsWaveMeasurement.Clear();
			if (!IsCursorNotNull(CursorA) || !IsCursorNotNull(CursorB))
			{
				return;
			}

			double xB = MiscUtils.GetAxisValue(CursorB.GetProperty_XVal(), TScaleMode.smLinear, ActiveChart.GetProperty_LogScaleBase());
			double xA = MiscUtils.GetAxisValue(CursorA.GetProperty_XVal(), TScaleMode.smLinear, ActiveChart.GetProperty_LogScaleBase());
			double deltaX = (xB - xA);
			double deltaY = CursorB.GetProperty_YVal() - CursorA.GetProperty_YVal();
			// The first row always holds delta X (B minus A) and delta Y; for example A at (1, 2)
			// and B at (4, 7) gives X 3 and value 5.
			Measurement measurement = new Measurement(MiscUtils.DeltaTypeStrings[TDeltaType.dtDeltaXY]);
			measurement.X = MiscUtils.ValueToTextWithPrecision(deltaX, MaxPrecision);
			measurement.Value = MiscUtils.ValueToTextWithPrecision(deltaY, MaxPrecision);
			CursorsWaveMeasurement.Add(measurement);
			// Min, max, mean and the rest are only meaningful along a single wave, so they are
			// added only when both cursors share the same wave.
			if (CursorA.GetProperty_WaveInterface() == CursorB.GetProperty_WaveInterface())
			{
				CursorsWaveMeasurement.Add(GetMeasurement(TDeltaType.dtDeltaMinY, ActiveChart));
				CursorsWaveMeasurement.Add(GetMeasurement(TDeltaType.dtDeltaMaxY, ActiveChart));
				CursorsWaveMeasurement.Add(GetMeasurement(TDeltaType.dtDeltaMeanY, ActiveChart));
				// The RMS, integral and rate rows appear only when the chart's X units are exactly
				// "s".
				if (ActiveChart.GetProperty_XUnits()?.Equals("s", StringComparison.InvariantCulture) ?? false)
				{
					CursorsWaveMeasurement.Add(GetMeasurement(TDeltaType.dtDeltaRMSY, ActiveChart));
					CursorsWaveMeasurement.Add(GetMeasurement(TDeltaType.dtDeltaIntegralY, ActiveChart));
					// The rate is 1/|deltaX|; deltaX of -0.002 gives 500 before formatting and the
					// "Hz" suffix.
					var f = deltaX != 0 ? Math.Abs(1 / deltaX) : smallestDataValue;
					var item = GetMeasurement(TDeltaType.dtDeltaRate, ActiveChart);
					item.X = MiscUtils.ValueToTextWithPrecision(f, MaxPrecision) + "Hz";
					CursorsWaveMeasurement.Add(item);
				}
			}
		}

		/// <summary>
		/// Computes the value for one delta type over the span between the cursors and wraps it in
		/// a formatted row.
		/// </summary>
		private Measurement GetMeasurement(TDeltaType deltaType, IChart chart)
		{
			var value = ProcessValuesBetweenCursors(chart, deltaType);
			return GetMeasurement(deltaType, chart, value);
		}

		private Measurement GetMeasurement(TDeltaType deltaType, IChart chart, double val)
		{
			return new Measurement(MiscUtils.DeltaTypeStrings[deltaType], MiscUtils.ValueToTextWithPrecision(val, MaxPrecision));
		}

		/// <summary>
		/// Walks the sample points of cursor A's wave from the left cursor to the right cursor,
		/// treating the two cursor positions as the span's end points, and accumulates a mean, RMS,
		/// integral, minimum or maximum over the segments. For example, A at x 2 and B at x 0 with
		/// samples at 0, 1, 2, 3: the sample at 0 is skipped, 0 to 1 forms one segment, and at 2
		/// the end point is clamped to B's... to A's Y at x 2 and the walk returns.
		/// </summary>
		private double ProcessValuesBetweenCursors(IChart chart, TDeltaType deltaItem)
		{
			double xaVal = MiscUtils.GetAxisValue(CursorA.GetProperty_XVal(), TScaleMode.smLinear, chart.GetProperty_LogScaleBase());
			double xbVal = MiscUtils.GetAxisValue(CursorB.GetProperty_XVal(), TScaleMode.smLinear, chart.GetProperty_LogScaleBase());
			double resultValue = CursorA.GetProperty_YVal();
			// Coinciding cursors span nothing, so cursor A's Y is returned for every type.
			if (xaVal == xbVal)
			{
				return resultValue;
			}

			double xLeft, yLeft, xRight, yRight;
			// Orders the cursors so the walk always runs left to right whichever cursor is further
			// right.
			if (xaVal < xbVal)
			{
				xLeft = xaVal;
				yLeft = CursorA.GetProperty_YVal();
				xRight = xbVal;
				yRight = CursorB.GetProperty_YVal();
			}
			else
			{
				xLeft = xbVal;
				yLeft = CursorB.GetProperty_YVal();
				xRight = xaVal;
				yRight = CursorA.GetProperty_YVal();
			}
			// The previous point starts at the left cursor, so the first segment runs from the
			// cursor position to the first sample beyond it.
			double xPrevVal = xLeft;
			double yPrevVal = yLeft;
			double yArea = 0d;
			double yMin = largestDataValue;
			double yMax = -largestDataValue;
			double yMean = 0d;

			// RMS needs the mean over the same span first, obtained by a recursive call with the
			// mean type.
			if (deltaItem == TDeltaType.dtDeltaRMSY)
			{
				yMean = ProcessValuesBetweenCursors(chart, TDeltaType.dtDeltaMeanY);
			}

			IPlottedWave wave = CursorA.GetProperty_WaveInterface();
			// Uses cursor A's wave; when this is called from CalculateMeasurement both cursors
			// share it.
			for (int i = 0; i < CursorA.GetProperty_WaveInterface().GetProperty_PointCount(); i++)
			{
				var xRealValue = wave.GetProperty_XReal(i);
				// Samples at or left of the previous point are skipped, which also drops samples
				// before the left cursor.
				if (xRealValue > xPrevVal)
				{
					double lastY;
					// The last segment is cut at the right cursor and ends at its stored Y rather
					// than at a sample.
					if (xRealValue < xRight)
					{
						lastY = wave.GetProperty_YPlot(i);
					}
					else
					{
						xRealValue = xRight;
						lastY = yRight;
					}
					// The third slot is filled with the running min or max, so each step takes the
					// extreme of both segment ends and the value so far.
					var yMinMaxValues = new[] { yPrevVal, lastY, 0d };
					switch (deltaItem)
					{
						case TDeltaType.dtDeltaMeanY:
							yArea += MiscUtils.IntegrationSegmentArea(xPrevVal, yPrevVal, xRealValue, lastY);
							if (xRealValue == xLeft)
							{
								resultValue = 0;
							}
							else
							{
								// The mean is the accumulated area divided by the width covered so
								// far, updated on every segment so an early return still has a
								// value.
								resultValue = yArea / (xRealValue - xLeft);
							}

							break;
						case TDeltaType.dtDeltaRMSY:
						case TDeltaType.dtDeltaIntegralY:
							{
								double dU_1, dU_2;
								if (deltaItem == TDeltaType.dtDeltaRMSY)
								{
									dU_1 = yPrevVal - yMean;
									dU_2 = lastY - yMean;
								}
								else
								{
									dU_1 = yPrevVal;
									dU_2 = lastY;
								}
								// Both RMS and integral integrate squared values (RMS after
								// subtracting the mean) and report the square root of area over
								// width.
								yArea += MiscUtils.IntegrationSegmentArea(xPrevVal, dU_1 * dU_1, xRealValue, dU_2 * dU_2);
								var deltaX = xRealValue - xLeft;
								if (deltaX == 0)
								{
									resultValue = 0;
								}
								else
								{
									resultValue = Math.Sqrt(yArea / deltaX);
								}
								break;
							}
						case TDeltaType.dtDeltaMinY:
							yMinMaxValues[2] = yMin;
							yMin = yMinMaxValues.Min();
							resultValue = yMin;
							break;
						case TDeltaType.dtDeltaMaxY:
							yMinMaxValues[2] = yMax;
							yMax = yMinMaxValues.Max();
							resultValue = yMax;
							break;
					}
					// Reaching the right cursor ends the walk; the return after the loop is
					// reached only when no sample lies at or beyond it.
					if (xRealValue == xRight)
					{
						return resultValue;
					}
					xPrevVal = xRealValue;
					yPrevVal = lastY;
				}
			}
			return resultValue;
		}

		/// <summary>
		/// Recomputes the waveform table for the active wave within the visible chart bounds; with
		/// no chart, a Fourier chart or no active wave it just blanks the values.
		/// </summary>
		private void Notify_UpdateWaveMeasurementValues()
		{
			if (ActiveChart == null || ActiveChart.GetProperty_ChartType() == TSimViewChartType.svct_Fourier || ActiveChart.GetProperty_ActiveWave() == null)
			{
				ClearDataInWaveMeasurementsList();
				return;
			}

			// The First lookups below throw if a type is missing, so the list is rebuilt unless
			// each type appears exactly once.
			if (!IsMeasurementsListCorrect())
			{
				InitWaveMeasurementsListView();
			}

			WaveMeasurementsCaption = "Waveform - " + ActiveChart.GetProperty_ActiveWave().GetProperty_Name();
			TCoord boundsCoordSmallest = new TCoord { X = 0, Y = 0 };
			TCoord boundsCoordLargest = new TCoord { X = 0, Y = 0 };
			// On a logarithmic X scale the axis limits are exponents and are raised to the log
			// base; base 10 with limits -3 and 2 gives 0.001 to 100.
			if (ActiveChart.GetProperty_XScaleMode() == TScaleMode.smLogarithmic)
			{
				boundsCoordSmallest.X = Math.Pow(ActiveChart.GetProperty_LogScaleBase(), ActiveChart.GetProperty_XMin());
				boundsCoordLargest.X = Math.Pow(ActiveChart.GetProperty_LogScaleBase(), ActiveChart.GetProperty_XMax());
			}
			else
			{
				boundsCoordSmallest.X = ActiveChart.GetProperty_XMin();
				boundsCoordLargest.X = ActiveChart.GetProperty_XMax();
			}

			IPlottedWave wave = ActiveChart.GetProperty_ActiveWave();

			IPlotAxis axis = ActiveChart.GetPlotByWave(wave).GetAxisForWave(wave);
			string units = axis.GetUnitsString(wave);

			// In the sweeps view the Y bounds come from the plot's cellular range after
			// GetState_YMinMax; otherwise from the axis scale.
			if (ActiveChart.GetProperty_View() == TChartView.cvSweeps)
			{
				axis.GetProperty_ParentPlot().GetState_YMinMax();
				boundsCoordSmallest.Y = axis.GetProperty_ParentPlot().GetProperty_CellularYMin();
				boundsCoordLargest.Y = axis.GetProperty_ParentPlot().GetProperty_CellularYMax();
			}
			else
			{
				axis.GetScaleDetails(ref boundsCoordSmallest.Y, ref boundsCoordLargest.Y);
			}

			WaveMeasurement riseTimeMeasurement = Measurements.First(item => item.Type == WaveMeasurementType.RiseTime);
			WaveMeasurement fallTimeMeasurement = Measurements.First(item => item.Type == WaveMeasurementType.FallTime);
			double riseTime = 0;
			double fallTime = 0;
			// Rise and fall times, like the base and top lines, are not computed when the chart's
			// Fourier flag is set and show "-" instead.
			if (!ActiveChart.GetProperty_FourierFlag() &&
				ActiveChart.GetProperty_ActiveWave().GetRiseFallTime(boundsCoordSmallest, boundsCoordLargest, ref riseTime, ref fallTime))
			{
				riseTimeMeasurement.Value = MiscUtils.ValueToText(riseTime);
				fallTimeMeasurement.Value = MiscUtils.ValueToText(fallTime);
			}
			else
			{
				riseTimeMeasurement.Value = "-";
				fallTimeMeasurement.Value = "-";
			}

			WaveMeasurement minMeasurement = Measurements.First(item => item.Type == WaveMeasurementType.Min);
			TCoord minItem = new TCoord { X = 0, Y = 0 };
			if (ActiveChart.GetProperty_ActiveWave().GetMinimum(boundsCoordSmallest, boundsCoordLargest, ref minItem))
			{
				minMeasurement.Value = MiscUtils.ValueToTextWithPrecision(minItem.Y, 3) + units;
				minMeasurement.X = MiscUtils.ValueToTextWithPrecision(minItem.X, 3) + ActiveChart.GetProperty_XUnits();
			}
			else
			{
				minMeasurement.Value = "-";
				minMeasurement.X = string.Empty;
			}

			WaveMeasurement maxMeasurement = Measurements.First(item => item.Type == WaveMeasurementType.Max);
			// The max lookup reuses minItem as its output coordinate.
			if (ActiveChart.GetProperty_ActiveWave().GetMaximum(boundsCoordSmallest, boundsCoordLargest, ref minItem))
			{
				maxMeasurement.Value = MiscUtils.ValueToTextWithPrecision(minItem.Y, 3) + units;
				maxMeasurement.X = MiscUtils.ValueToTextWithPrecision(minItem.X, 3) + ActiveChart.GetProperty_XUnits();
			}
			else
			{
				maxMeasurement.Value = "-";
				maxMeasurement.X = string.Empty;
			}

			WaveMeasurement baseLineMeasurement = Measurements.First(item => item.Type == WaveMeasurementType.BaseLine);
			WaveMeasurement topLineMeasurement = Measurements.First(item => item.Type == WaveMeasurementType.TopLine);
			double baseLineValue = 0;
			double topLineValue = 0;
			if (!ActiveChart.GetProperty_FourierFlag() && ActiveChart.GetProperty_ActiveWave().GetLineValues(boundsCoordSmallest, boundsCoordLargest, ref baseLineValue, ref topLineValue))
			{
				baseLineMeasurement.Value = MiscUtils.ValueToTextWithPrecision(baseLineValue, 3) + units;
				topLineMeasurement.Value = MiscUtils.ValueToTextWithPrecision(topLineValue, 3) + units;
			}
			else
			{
				baseLineMeasurement.Value = "-";
				topLineMeasurement.Value = "-";
			}
		}

		/// <summary>
		/// The three tables are joined with line breaks; the delta table is written without a
		/// starred title.
		/// </summary>
		private void CopyAllData()
		{
			string cursorsData = GetCursorData();
			string measurementsData = GetMeasurementsData();
			string waveformData = GetWaveformData();
			Clipboard.SetText(string.Join(Environment.NewLine, cursorsData, measurementsData, waveformData));
		}

		private void CopyWaveformData()
		{
			Clipboard.SetText(GetWaveformData());
		}

		private void CopyCursorData()
		{
			string cursorsData = GetCursorData();
			string measurementsData = GetMeasurementsData();
			Clipboard.SetText(string.Join(Environment.NewLine, cursorsData, measurementsData));
		}

		private string GetWaveformData()
		{
			string header = GenerateHeader(WaveMeasurementsCaption);
			string body = GenerateBody(Measurements);
			return string.Join(Environment.NewLine, header, body);
		}

		private string GetCursorData()
		{
			string header = GenerateHeader("Measurement Cursors");
			string body = GenerateBody(Cursors);
			return string.Join(Environment.NewLine, header, body);
		}

		/// <summary>
		/// Builds comma-separated text from properties marked with ClipboardAttribute, ordered by
		/// the attribute's Order. The header row is taken from the first item only, and an empty
		/// collection yields an empty string.
		/// </summary>
		private string GenerateBody<T>(IEnumerable<T> items)
		{
			var hasHeader = true;

			var result = new StringBuilder();
			foreach (var item in items)
			{
				// The query is deferred, so it is evaluated once for the header and again for the
				// values of each item.
				var props = item.GetType().GetProperties()
					.Select(x => new
					{
						Property = x,
						Attribute = x.GetCustomAttributes(typeof(ClipboardAttribute), false).FirstOrDefault() as ClipboardAttribute
					})
					.Where(i => i.Attribute != null)
					.OrderBy(i => i.Attribute.Order);
				if (hasHeader)
				{
					// An attribute without a name falls back to the property's name.
					var header = string.Join(ClipboardValueSeparator, props.Select(x => x.Attribute.Name ?? x.Property.Name));
					result.AppendLine(header);
					hasHeader = false;
				}
				// Null property values become empty fields.
				var itemStr = string.Join(ClipboardValueSeparator, props.Select(x => x.Property.GetValue(item)));
				result.AppendLine(itemStr);
			}
			return result.ToString();
		}

		private string GetMeasurementsData()
		{
			return GenerateBody(CursorsWaveMeasurement);
		}

		/// <summary>
		/// Frames the title with lines of asterisks as long as the title; "Measurement Cursors"
		/// gets 19 on each side.
		/// </summary>
		private string GenerateHeader(string title)
		{
			string separator = new string('*', title.Length);
			return string.Join(Environment.NewLine, separator, title, separator);
		}

		/// <summary>
		/// Copies the source wave chosen in the list into the active chart as a new plotted wave,
		/// then marks the document modified.
		/// </summary>
		private void AddWave()
		{
			if (Charts == null || ActiveChart == null || Charts.GetProperty_IObjectHandle() == IntPtr.Zero)
			{
				return;
			}

			// Read before ShowWave changes the count, so the initial X grid is set only when the
			// chart had no plotted waves.
			bool isFirstWave = (ActiveChart.GetProperty_PlottedWaveCount() == 0);
			ISourceWave sourceWave = ActiveChart.GetProperty_SourceWaveByName(SelectedWave.Name);
			if (sourceWave == null)
			{
				return;
			}

			IPlottedWave plottedWave = sourceWave.MakeCopy();
			plottedWave.CreateWaveFromRef();
			ActiveChart.ShowWave(plottedWave, false, false, false);
			if (isFirstWave)
			{
				ActiveChart.SetState_InitialGridX();
			}

			Charts.GetProperty_ViewManager().InvalidateWindows();
			Charts.SetProperty_Modified(true);
		}

		private void EditSourceData()
		{
			// Passes an empty StringBuilder to the chart collection's source-data command.
			Charts?.GetProperty_Commands().SourceData(new StringBuilder());
		}

		/// <summary>
		/// Every value of the enum, used by IsMeasurementsListCorrect to check that each type has a
		/// row.
		/// </summary>
		private static WaveMeasurementType[] measurementTypes = (WaveMeasurementType[])Enum.GetValues(typeof(WaveMeasurementType));

		private void InitWaveMeasurementsListView()
		{
			Measurements.Clear();
			Measurements.Add(new WaveMeasurement(WaveMeasurementType.RiseTime, "Rise Time"));
			Measurements.Add(new WaveMeasurement(WaveMeasurementType.FallTime, "Fall Time"));
			Measurements.Add(new WaveMeasurement(WaveMeasurementType.Min, "Min"));
			Measurements.Add(new WaveMeasurement(WaveMeasurementType.Max, "Max"));
			Measurements.Add(new WaveMeasurement(WaveMeasurementType.BaseLine, "Base Line"));
			Measurements.Add(new WaveMeasurement(WaveMeasurementType.TopLine, "Top Line"));
			WaveMeasurementsCaption = "Waveform Measurements";
		}

		private void ClearDataInWaveMeasurementsList()
		{
			WaveMeasurementsCaption = "Waveform Measurements";
			foreach (WaveMeasurement item in Measurements)
			{
				item.ClearMeasurements();
			}
		}

		/// <summary>
		/// True only when the row count equals the number of enum values and each value has exactly
		/// one row.
		/// </summary>
		private bool IsMeasurementsListCorrect()
		{
			return measurementTypes.Length == Measurements.Count
				   && measurementTypes.All(type => Measurements.Count(item => item.Type == type) == 1);
		}

		private void InitData()
		{
			InitWaveMeasurementsListView();
		}

		/// <summary>
		/// Rebuilds the wave list from the active chart's source waves by name, the list AddWave
		/// chooses from.
		/// </summary>
		private void Notify_UpdateWavesList()
		{
			if (Charts == null || ActiveChart == null || Charts.GetProperty_IObjectHandle() == IntPtr.Zero)
			{
				return;
			}

			if (Waves != null)
			{
				Waves.Clear();
				int count = ActiveChart.GetProperty_SourceWaveCount();
				for (int i = 0; i < count; i++)
				{
					Waves.Add(new Wave() { Name = ActiveChart.GetProperty_SourceWave(i).GetProperty_Name() });
				}
			}

			// NameTest ends up holding the number of waves as text.
			NameTest = Waves?.Count().ToString();
		}

		/// <summary>
		/// Selects on the chart the wave named in the chosen cursor row, checking cursor A before
		/// cursor B.
		/// </summary>
		private void ChangeCurrentWave(Cursor cursor)
		{
			if (cursor == null || Charts == null || ActiveChart == null)
			{
				return;
			}

			IPlottedWave wave = null;
			if (TryGetWave(CursorA, cursor.WaveName, out wave) || TryGetWave(CursorB, cursor.WaveName, out wave))
			{
				Charts.GetProperty_ViewManager().SelectWave(wave);
			}
		}

		/// <summary>
		/// Succeeds only when the cursor has a wave whose name equals waveName; on failure wave is
		/// reset to null.
		/// </summary>
		private bool TryGetWave(IMeasurementCursor cursor, string waveName, out IPlottedWave wave)
		{
			wave = cursor?.GetProperty_WaveInterface();
			if (wave != null && waveName.Equals(wave.GetProperty_Name()))
			{
				return true;
			}

			wave = null;
			return false;
		}

		/// <summary>
		/// Returns the chart cursor for a grid row only when both its index and its current wave
		/// name match the row.
		/// </summary>
		private IMeasurementCursor GetMeasurementCursor(string waveName, CursorIndex index)
		{
			if (index == CursorIndex.A && IsCursorNotNull(CursorA) && CursorA.GetProperty_WaveInterface().GetProperty_Name() == waveName)
			{
				return CursorA;
			}
			if (index == CursorIndex.B && IsCursorNotNull(CursorB) && CursorB.GetProperty_WaveInterface().GetProperty_Name() == waveName)
			{
				return CursorB;
			}
			return null;
		}

		/// <summary>
		/// Returns the snapshot matching both index and wave name, or null when the row no longer
		/// matches the snapshot.
		/// </summary>
		private Cursor GetPrevCursor(string waveName, CursorIndex index)
		{
			if (index == CursorIndex.A && prevCursorA.WaveName == waveName)
			{
				return prevCursorA;
			}
			if (index == CursorIndex.B && prevCursorB.WaveName == waveName)
			{
				return prevCursorB;
			}
			return null;
		}
	}
}
