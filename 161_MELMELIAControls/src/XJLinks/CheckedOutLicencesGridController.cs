/*
 * Builds the grid model for a module's checked-out licences. GetModelAsync fetches them on a
 * thread-pool task, merges entries that share feature, user and host, and sorts them. It returns a
 * lazy sequence of rows: a header row, then one read-only text row per licence. Cells are only
 * created when the caller enumerates the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MELMELIA.Controls.GridModel;
using MELMELIA.Hwif;

namespace MELMELIA.Controls.XJLinks
{
	[Lifetime(Lifetime.InstancePerDependency)]
	internal class CheckedOutLicencesGridController
	{
		private readonly ILicensingController m_licensingController;

		public CheckedOutLicencesGridController(ILicensingController licensingController)
		{
			m_licensingController = licensingController;
		}
		
		public async Task<IEnumerable<IEnumerable<IGridCell>>> GetModelAsync(AuthModule module)
		{
			// With ConfigureAwait(false), the rest of this method may not run on the caller's
			// thread, but the cells are created later, during enumeration.
			var checkouts = await Task.Run(() => GetCheckedOutLicences(module)).ConfigureAwait(false);

			IEnumerable<IEnumerable<IGridCell>> GetGridCells()
			{
				yield return GetGridHeader();

				foreach (var checkout in checkouts)
				{
					yield return GetGridRow(checkout);
				}
			}
			
			return GetGridCells();
		}
		
		IEnumerable<CheckedOutLicence> GetCheckedOutLicences(AuthModule module)
		{
			var checkouts = new List<CheckedOutLicence>();

			foreach (var checkout in m_licensingController.GetCheckedOutLicences(module))
			{
				// Each incoming licence is searched for linearly among those already kept.
				var index = checkouts.FindIndex(c => CheckedOutLicenceEqualityComparer.Instance.Equals(c, checkout));
				if (index >= 0)
				{
					// A kept reservation is replaced by the later duplicate; a kept real checkout
					// is never replaced. For example, a reservation followed by a checkout for the
					// same feature, user and host leaves only the checkout.
					if (checkouts[index].IsReservation)
					{
						checkouts[index] = checkout;
					}
				}
				else
				{
					checkouts.Add(checkout);
				}
			}
			
			// Sorted by feature, then user, then host, all ignoring case under the current
			// culture.
			return checkouts
				.OrderBy(x => x.Feature, StringComparer.CurrentCultureIgnoreCase)
				.ThenBy(x => x.Username, StringComparer.CurrentCultureIgnoreCase)
				.ThenBy(x => x.Host, StringComparer.CurrentCultureIgnoreCase);
		}
		
		IEnumerable<IGridCell> GetGridHeader()
		{
			yield return new GridCellColumnHeader { Text = "User" };
			yield return new GridCellColumnHeader { Text = "Host" };
			yield return new GridCellColumnHeader { Text = "Feature" };
		}
		
		IEnumerable<IGridCell> GetGridRow(CheckedOutLicence licence)
		{
			yield return new GridCellTextBox{ Text = licence.Username, EditableMode = SourceGrid.EditableMode.None };
			yield return new GridCellTextBox{ Text = licence.Host, EditableMode = SourceGrid.EditableMode.None };
			yield return new GridCellTextBox{ Text = GetLicenceDescription(licence), EditableMode = SourceGrid.EditableMode.None };
		}
		
		private static string GetLicenceDescription(CheckedOutLicence licence)
		{
			// For example, a reserved feature X is shown as "X (reserved)".
			return licence.IsReservation ? $"{licence.Feature} (reserved)" : licence.Feature;
		}
		
		/// <summary>
		/// Identity is feature, user and host under ordinal string equality; IsReservation is
		/// ignored so that a reservation and a checkout count as duplicates.
		/// </summary>
		class CheckedOutLicenceEqualityComparer : IEqualityComparer<CheckedOutLicence>
		{
			public static IEqualityComparer<CheckedOutLicence> Instance { get; } = new CheckedOutLicenceEqualityComparer();

			private CheckedOutLicenceEqualityComparer()
			{
			}

			public bool Equals(CheckedOutLicence x, CheckedOutLicence y)
			{
				if (x is null) return y is null;
				else if (y is null) return false;
				else return x.Feature == y.Feature && x.Username == y.Username && x.Host == y.Host;
			}

			public int GetHashCode(CheckedOutLicence obj)
			{
				return HashCode.Combine(obj.Feature, obj.Username, obj.Host);
			}
		}
	}
}
