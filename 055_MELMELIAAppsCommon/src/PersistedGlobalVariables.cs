using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common.XJInteger;
using MELMELIA.XJEase;
using MELMELIA.XJEase.Symbols;

namespace MELMELIA.AppsCommon
{
	/// <summary>
	/// Keeps the values of the project's global XJEase variables between runtimes: saved from one
	/// runtime when its session ends and restored into the next before its session starts.
	/// </summary>
	public class PersistedGlobalVariables
	{
		private readonly List<VariableSymbol> m_globals;
		private readonly Dictionary<string, IXJEaseValue> m_values = new Dictionary<string, IXJEaseValue>();

		public PersistedGlobalVariables(IEnumerable<VariableSymbol> globals)
		{
			// Only integer and string globals can be read from and written to a runtime.
			m_globals = globals.Where(g => g.Type == ExpressionType.Integer || g.Type == ExpressionType.String).ToList();
		}

		/// <summary>Reads the current value of each global from the runtime.</summary>
		public void Save(XJERuntime runtime)
		{
			foreach (var global in m_globals)
			{
				if (global.Type == ExpressionType.Integer)
					m_values[global.Name] = runtime.ReadIntGlobal(global.Name);
				else
					m_values[global.Name] = runtime.ReadStringGlobal(global.Name);
			}
		}

		/// <summary>Writes the saved values into the runtime; globals never saved keep their initial values.</summary>
		public void Restore(XJERuntime runtime)
		{
			foreach (var entry in m_values)
			{
				if (entry.Value is IntValue intValue)
					runtime.SetGlobal(entry.Key, intValue);
				else
					runtime.SetGlobal(entry.Key, (StringValue)entry.Value);
			}
		}
	}
}
