/*
 * Groups the settings and shared services that part search view models read, such as the highlight
 * text, busy indicator, drag-drop manager, messenger, download and export commands, the command
 * provider, the dispatcher and the A365 exposure view model. Every value is set once in the
 * constructor and exposed through get-only properties. The context itself can't be repointed after
 * creation, but the objects it references can still change.
 */
using Melnotro.Edp.PartSearch.Views.Common;
using Melnotro.Edp.PartSearch.Views.Common.A365Exposure;
using Melnotro.Edp.PartSearch.Views.Common.DragDrop;
using Melnotro.Edp.Search.Common.Interfaces.PartRequest;
using DevExpress.Mvvm;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Threading;

namespace Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels
{
	public class PartSearchInteractionContext
	{
		public string TextToHighlight { get; }

		public IBusyIndicator BusyIndicator { get; }

		public DragDropManager DragDropManager { get; }

		public bool IsSupplierLinksSelectable { get; }

		public bool IsEmbeddedMode { get; }

		public IMessenger MvvmMessenger { get; }

		public ParameterGrouping ParameterGrouping { get; }

		public ICommand DownloadCommand { get; }

		/// <summary>
		/// Export operation view models are looked up by OperationKind, so there is at most one per
		/// kind.
		/// </summary>
		public IDictionary<OperationKind, ExportOperationViewModel> ExportOperations { get; }

		public IPartRequestCommandsProvider CommandFactory { get; }

		public Dispatcher Dispatcher { get; }

		public A365ExposureViewModel A365ExposureViewModel { get; }

		/// <summary>
		/// Each argument is stored exactly as passed, with no null checks. Reference arguments such
		/// as the export dictionary stay shared with the caller and are not copied.
		/// </summary>
		public PartSearchInteractionContext(
			string textToHighlight,
			IBusyIndicator busyIndicator,
			DragDropManager dragDropManager,
			bool isSupplierLinksSelectable,
			bool isEmbeddedMode,
			IMessenger mvvmMessenger,
			ParameterGrouping parameterGrouping,
			ICommand downloadCommand,
			IDictionary<OperationKind, ExportOperationViewModel> exportOperations,
			IPartRequestCommandsProvider commandFactory,
			Dispatcher dispatcher,
			A365ExposureViewModel a365ExposureViewModel)
		{
			TextToHighlight = textToHighlight;
			BusyIndicator = busyIndicator;
			DragDropManager = dragDropManager;
			IsSupplierLinksSelectable = isSupplierLinksSelectable;
			IsEmbeddedMode = isEmbeddedMode;
			MvvmMessenger = mvvmMessenger;
			ParameterGrouping = parameterGrouping;
			DownloadCommand = downloadCommand;
			ExportOperations = exportOperations;
			CommandFactory = commandFactory;
			Dispatcher = dispatcher;
			A365ExposureViewModel = a365ExposureViewModel;
		}
	}
}
