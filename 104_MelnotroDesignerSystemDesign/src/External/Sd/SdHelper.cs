/*
 * Extension helpers over the system design server: fetches its module, looks up documents by path,
 * and exposes modules, entries and parameters as lazy sequences built from count and index
 * getters.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.External.Dxp;
using Rt_SystemDesign.Interfaces;

namespace Melnotro.Designer.SystemDesign.External.Sd
{
	internal static class SdHelper
	{
		internal static RT_ClientServerInterface.IServerModule GetDxpSystemDesignServerModule()
		{
			const string serverName = "SystemDesigner";
			var module = DxpHelper.GetServerModuleByName(serverName);

			// Unlike the schematic helper, no server start is attempted; a missing module throws.
			if (module == null)
			{
				throw new System.Exception("Unable to retrieve the " + serverName + " server module.");
			}

			return module;
		}

		internal static ISystemDesignServerModule GetEdpSystemDesignServerModule()
		{
			// A direct cast, so a module not implementing the interface throws
			// InvalidCastException.
			return (ISystemDesignServerModule) GetDxpSystemDesignServerModule();
		}

		internal static ISdDocument GetSdDocumentByPath(string documentPath)
		{
			return GetEdpSystemDesignServerModule().GetDocumentDataByPath(documentPath);
		}

		internal static IEnumerable<ISdModule> Modules(this ISdDocument document)
		{
			// The count is read once when enumeration begins; items are fetched by index as the
			// caller advances.
			var moduleCount = document.GetModuleCount();
			for (var i = 0; i < moduleCount; i++)
			{
				yield return document.GetModule(i);
			}
		}

		internal static IEnumerable<ISdModuleEntry> Entries(this ISdModule module)
		{
			var entryCount = module.GetEntryCount();
			for (var i = 0; i < entryCount; i++)
			{
				yield return module.GetEntry(i);
			}
		}

		internal static IEnumerable<ISdParameter> Parameters(this ISdParametrizedObject obj)
		{
			var parameterCount = obj.GetParameterCount();
			for (var i = 0; i < parameterCount; i++)
			{
				yield return obj.GetParameter(i);
			}
		}

		internal static IEnumerable<ISdParameter> ParametersByName(this ISdParametrizedObject obj, string name)
		{
			// Ordinal, case-sensitive comparison; several parameters may share the name.
			return obj.Parameters().Where(p => string.Equals(p.GetName(), name));
		}
	}
}
