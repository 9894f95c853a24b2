using Melnotro.Sch.Compilation.AdaptersUtils;
using RT_Workspace;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Sch.Compilation.Adapters
{
	/// <summary>
	/// Using this class on main thread allow main thread to check parameter changes from compiler thread
	/// when error markers blocker enabled. Background compilation threads can't check parameter changes
	/// directly to avoid thread safety issues.
	/// </summary>
	public class ParameterChangesAdapter : IParameterChanges
	{
		private readonly BaseAdapter adapter;
		private readonly List<ParameterChangeAdapter> parameterChanges;

		public ParameterChangesAdapter(BaseAdapter adapter)
		{
			this.adapter = adapter;
			parameterChanges = new List<ParameterChangeAdapter>();
		}

		public void Clear()
		{
			parameterChanges.Clear();
		}

		public void AddChange(
			string origName,
			string newName,
			string newValue,
			bool newExists,
			bool enabled,
			bool visibleOnAdd)
		{
			// Only the first change for a given original name is kept; later calls with the same
			// name, compared ignoring case, are ignored. A null name counts as the empty string.
			if (parameterChanges.Any(c => c.GetOrigName().Equals(origName ?? string.Empty, StringComparison.OrdinalIgnoreCase)))
			{
				return;
			}

			// The lookup result is cast to ParameterAdapter, so a parameter of any other type is
			// treated as absent and the change records OrigExists as false.
			ParameterAdapter origParameter = adapter.DM_GetParameterByName(origName) as ParameterAdapter;
			ParameterChangeAdapter parameterChange = new ParameterChangeAdapter(origParameter);

			parameterChange.SetOrigName(origName ?? string.Empty);
			parameterChange.SetOrigExists(origParameter != null);
			if (origParameter != null)
			{
				parameterChange.SetOrigValue(origParameter.DM_Value() ?? string.Empty);
				parameterChange.SetIsSystem(UDMUtils.IsSystemParameter(origParameter));
			}
			else
			{
				// A parameter that does not exist yet is never treated as a system parameter.
				parameterChange.SetIsSystem(false);
			}

			parameterChange.SetNewName(newName ?? string.Empty);
			parameterChange.SetNewValue(newValue ?? string.Empty);
			parameterChange.SetNewExists(newExists);

			parameterChange.SetEnabled(enabled);
			parameterChange.SetVisibleOnAdd(visibleOnAdd);

			parameterChanges.Add(parameterChange);
		}

		public IParameterChange ChangeForOrigName(string origName)
		{
			// Unlike AddChange, a null origName is not mapped to the empty string here.
			return parameterChanges.FirstOrDefault(c => c.GetOrigName().Equals(origName, StringComparison.OrdinalIgnoreCase));
		}

		public int ChangesCount()
		{
			return parameterChanges.Count;
		}

		public IParameterChange GetChange(int index)
		{
			// Index must be between zero and ChangesCount() minus one, or the list throws.
			return parameterChanges[index];
		}

		/// <summary>
		/// This functions is used by integrated library compilation checks, so we need to skip
		/// null changes here.
		/// This number is used to check MaxComponentParamsPerSchComp limit.
		/// </summary>
		public int NonNullChangesCount()
		{
			return parameterChanges.Count(p => !p.IsNull());
		}
	}
}
