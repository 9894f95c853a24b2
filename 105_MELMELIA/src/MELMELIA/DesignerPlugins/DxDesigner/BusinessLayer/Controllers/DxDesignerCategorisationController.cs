/*
 * Assigns a categorisation string to board components looked up by physical reference, one device
 * at a time or in bulk, and reports failures in plugin message boxes. Both paths go through
 * CategoriseDeviceCore, which resolves the component from the netlist builder's board and returns
 * an Error instead of throwing. The single-device path shows that error at once. The bulk path
 * collects all errors and merges those of the same kind into one box.
 */
using Autofac;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.AppsCommon;
using MELMELIA.Collections;
using MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.Controllers;
using MELMELIA.DesignerPlugins.DxDesigner.BusinessLayer.NetClasses;
using MELMELIA.Errors;

namespace MELMELIA.DesignerPlugins.DxDesigner.BusinessLayer.Controllers
{
	[Lifetime(Lifetime.SingleInstance, LifetimeScope.Project)]
	class DxDesignerCategorisationController : CategorisationControllerBase
	{
		public DxDesignerCategorisationController(
			IProjectState projState,
			IXJEaseLibraryController library,
			IDesignerMessages messages,
			IProjectSaveManager saver,
			INetlistBuilder importer)
			: base(
				  projState,
				  library,
				  messages,
				  saver,
				  importer)
		{
		}

		protected override bool CategoriseDevice(string deviceReference, string categorisation)
		{
			if (!CategoriseDeviceCore(deviceReference, categorisation, out Error error))
			{
				m_messages.DisplayErrorInPluginMessageBox(error.BareMessage, "Categorise Device Error");
				return false;
			}

			return true;
		}

		protected override void CategoriseDevices(IEnumerable<string> references, string categorisation)
		{
			var errors = new List<Error>();
			foreach (var reference in references)
			{
				if (!CategoriseDeviceCore(reference, categorisation, out Error error))
				{
					errors.Add(error);
				}
			}

			// Errors that share a format text are merged. For example, missing references R1 and
			// R2 give one box ending "physical reference: R1, R2.", because each error carries one
			// argument and the joined list fills {0}.
			foreach (var errorGroup in errors.GroupBy(e => e.RawMessage.Format))
			{
				var message = string.Format(errorGroup.Key, errorGroup.SelectMany(e => e.RawMessage.GetArguments()).StringJoin(", "));
				m_messages.DisplayErrorInPluginMessageBox(message, "Categorise Device Error");
			}
		}

		private bool CategoriseDeviceCore(string deviceReference, string categorisation, out Error error)
		{
			error = null;

			// A reference that is not on the board, or whose component is not a
			// DxDesignerComponent, gives null here and is reported as not found.
			var component = m_netlistBuilder.DesignerBoard.GetComponentByReference(deviceReference) as DxDesignerComponent;
			if (component == null)
			{
				error = new Error(
					"Unable to find devices with the physical reference: {0}.",
					deviceReference);
			}
			else if (component.CategorisationString != categorisation && !component.SetCategorisationString(categorisation))
			{
				// Writing is skipped when the value already matches, so only a failed
				// SetCategorisationString reaches this branch.
				error = new Error(
					"Unable to set attribute on devices: {0}",
					component.Reference);
			}

			return error == null;
		}
	}
}
