using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace MELMELIA.NetList
{
	/// <summary>
	/// Each instance keeps its own cache, so one name always maps to the same BomField object
	/// within a factory.
	/// </summary>
	public class BomFieldFactory
	{
		public NetClasses.BomField this[string name]
		{
			get
			{
				NetClasses.BomField result;
				// An exact hit skips normalising; otherwise the raw name is cached after the first
				// lookup.
				if (m_fields.TryGetValue(name, out result))
					return result;

				// No exact match, try regularising the name and look up that
				var newName = Regularise(name);
				if (!m_fields.TryGetValue(newName, out result))
				{
					// Not previously seen either, check if it's one of the known bom fields
					if (!m_builtinFields.TryGetValue(newName, out result))
					{
						// It's not even a known bom field, so create a new one
						result = new NetClasses.BomField(newName);
					}
				}

				// Cache the result under the original name
				return m_fields[name] = result;
			}
		}

		/// <summary>
		/// Names with mixed case keep their letters and only lose underscores; "partNumber" stays
		/// as it is.
		/// </summary>
		private string Regularise(string name)
		{
			var sb = new StringBuilder();
			// A name with no letters counts as all upper, and so does an all-lowercase one, so
			// "accel_xout" also becomes "Accel Xout".
			var isAllUpper = IsAllUpperCase(name) || IsAllLowerCase(name);
			var spaceOrStart = true;
			foreach (var c in name)
			{
				var newchar = c;
				if (c == '_')
				{
					// Convert underscores to spaces
					newchar = ' ';
				}
				else if (isAllUpper)
				{
					// Convert ACCEL_XOUT to Accel Xout
					if (spaceOrStart)
						newchar = char.ToUpperInvariant(c);
					else
						newchar = char.ToLowerInvariant(c);
				}

				sb.Append(newchar);
				spaceOrStart = newchar == ' ';
			}

			return sb.ToString();
		}

		private static bool IsAllUpperCase(string name)
		{
			return !name.Any(ch => char.IsLower(ch));
		}

		private static bool IsAllLowerCase(string name)
		{
			return !name.Any(ch => char.IsUpper(ch));
		}

		static BomFieldFactory()
		{
			// Initialise normalised known fields
			m_builtinFields = typeof(NetClasses.BomField).GetFields(BindingFlags.Public | BindingFlags.Static).
				Where(f => f.Name != nameof(NetClasses.BomField.None) && f.FieldType == typeof(NetClasses.BomField)).
				ToDictionary(f => ((NetClasses.BomField)f.GetValue(null)).Name, f => (NetClasses.BomField)f.GetValue(null));
		}

		private readonly static Dictionary<string, NetClasses.BomField> m_builtinFields;
		private readonly Dictionary<string, NetClasses.BomField> m_fields = new Dictionary<string, NetClasses.BomField>();
	}
}
