/*
 * Shows the overview-conflicts dialog for a logical document and applies the choices it returns.
 * The dialog receives the document and the composition service and returns an array of
 * UserActionResult. A null or empty result ends the call. The results are applied in three passes
 * by type: renamed external net names on pins, renamed net names on physical connections, and then
 * resolved pin net-name conflicts. Pin renames and conflict resolutions are collected by a single
 * ConflictResolver and run together through the document's CommandContext at the end. Net names on
 * physical connections are set directly through their wrappers instead.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Melnotro.Designer.SystemDesign.Eco.ConflictManage;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.Services;
using Melnotro.Designer.SystemDesign.UI;
using Melnotro.Designer.SystemDesign.UI.DataWrappers.PhysicalConnectionWrapper;
using Melnotro.Designer.SystemDesign.UI.Models.ConnectionManager;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Infrastructure.Composition;
using System.Windows;
using System;

namespace Melnotro.Designer.SystemDesign.Services.ConflictResolutions
{
	[Export(typeof(IConflictResolutionService))]
	public class ConflictResolutionService : IConflictResolutionService
	{
		#region Fields

		private readonly IComponentCompositionService compositionService;
		private readonly IPropertyCommandService propertyCommandService;
	    private readonly IDialogDirector dialogDirector;

		#endregion

		#region Constructors

		[ImportingConstructor]
		public ConflictResolutionService(
			[Import]IComponentCompositionService compositionService,
			[Import]IPropertyCommandService propertyCommandService,
			[Import]IDialogDirector dialogDirector)
		{
			this.compositionService = compositionService;
			this.propertyCommandService = propertyCommandService;
		    this.dialogDirector = dialogDirector;
		}

		#endregion

		#region Service Implementation

		public void Resolve(LogicalDocument document)
		{
            // The dialog can be resized. It opens at 890 by 600 and cannot be made smaller than
            // 890 by 468.
            var options = new DialogOptions
            {
                ResizeMode = ResizeMode.CanResize,
                MinHeight = 468,
                MinWidth = 890,
                Width = 890,
                Height = 600,
            };

		    var result = dialogDirector.ShowDialog<UserActionResult[]>(
			    DialogDirector.DialogType.OverviewConflicts,
			    new Tuple<LogicalDocument, IComponentCompositionService>(document, compositionService), options);

			if (result.IsNullOrEmpty()) { return; }

			var resolver = new ConflictResolver(propertyCommandService, null);

			foreach (var renamedExternalNetName in result.OfType<RenamedExternalNetName>())
			{
			    // Ids that do not resolve to a Pin in the document are skipped.
			    var pin = document?.GetItemById(renamedExternalNetName.PinId) as Pin;
				if (pin != null)
				{
					resolver.SetExternalNetName(pin, renamedExternalNetName.Value, true);
				}
			}

			foreach (var actionResult in result.OfType<RenameInternalNetName>())
			{
			    // Finds the connection by ConnectionId, then the physical connection inside it by
			    // PhysicalConnectionId.
			    var pconnection = (document?.Connections
				    .FirstOrDefault(c => c.Id == actionResult.ConnectionId))
				    .GetPhysicalConnections()
				    .FirstOrDefault(p => p.Id == actionResult.PhysicalConnectionId);

				if (pconnection != null)
				{
					PhysicalConnectionWrapperFactory
						.GetPhysicalConnectionWrapper(pconnection, compositionService, document?.Context)
						.NetName = actionResult.Value;
				}
			}

			foreach (var resolvedConflict in result.OfType<ResolvedConflict>())
			{
			    var unresolvedCoflicts =
				    document?.Conflicts.OfType<ConflictPinNetName>().FirstOrDefault(x => x.Id == resolvedConflict.ConflictId);

			    // Only pin net-name conflicts that exist and are still unresolved are handled. The
			    // "?? true" turns a conflict that was not found into a skip.
			    if ((unresolvedCoflicts?.IsResolved ?? true) == false)
			    {
				    if (resolvedConflict.ResolveType == ResolveType.SwapPins)
				    {
					    var swappedPins = GetSwapedPins(document, resolvedConflict);
					    if (swappedPins.Item1 != null && swappedPins.Item2 != null)
					    {
						    // Each swapped pin gets the net name that SwappedPins stores under its
						    // own id.
						    resolver.SetExternalNetName(swappedPins.Item1, resolvedConflict.SwappedPins[swappedPins.Item1.Id], false);
						    resolver.SetExternalNetName(swappedPins.Item2, resolvedConflict.SwappedPins[swappedPins.Item2.Id], false);
					    }
				    }
				    else if (resolvedConflict.ResolveType == ResolveType.SwapPinSequence)
				    {
					    var swappedPins = GetSwapedPins(document, resolvedConflict);
					    if (swappedPins.Item1 != null && swappedPins.Item2 != null)
					    {
						    resolver.SwapPins(swappedPins.Item1, swappedPins.Item2);
					    }
				    }
				    else
				    {
					    // Any other resolve type assigns the chosen Value to the conflict's own
					    // pin.
					    resolver.SetExternalNetName(unresolvedCoflicts.Pin, resolvedConflict.Value, false);
				    }

				    // The conflict is passed to resolver.Resolve for every resolve type, including
				    // when the swap branches found no pins.
				    resolver.Resolve(unresolvedCoflicts);
			    }
			}

			document?.CommandContext.Execute(resolver.Commands);
		}

	    /// <summary>
	    /// Collects the pins of the module entries on the conflict's connection whose ids are keys
	    /// in SwappedPins, and returns the first and last of them. With no match both items are
	    /// null; with a single match both items are the same pin. The document is not null-checked
	    /// here, but callers only reach this after a conflict was found in that document.
	    /// </summary>
	    private static Tuple<Pin, Pin> GetSwapedPins(LogicalDocument document, ResolvedConflict resolvedConflict)
	    {
			var swappedPins = document.Connections
				.Where(c => c.Id == resolvedConflict.ConnectionId)
				.SelectMany(c => c.ModuleEntries)
				.SelectMany(e => e.GetPins())
				.Where(i => resolvedConflict.SwappedPins.ContainsKey(i.Id)).ToArray();

		    if (swappedPins.Length == 0)
		    {
				return new Tuple<Pin, Pin>(null, null);
			}

			var firstSwappedPin = swappedPins.First();
			var secondSwappedPin = swappedPins.Last();

			return new Tuple<Pin, Pin>(firstSwappedPin, secondSwappedPin);
		}

		#endregion
	}
}
