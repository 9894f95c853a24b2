/*
 * Bridges the host's counted, index-based lists into .NET sequences and string collections. Most
 * helpers turn a count plus an index getter into a lazy IEnumerable through the first
 * GetEnumerable overload, and interface lists are wrapped in an adapter first. Other helpers walk
 * each server module's documents to collect file names by kind, and convert version-control
 * file-name lists to and from strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RT_ClientServerInterface;
using RT_CommonInterfaces;
using RT_InterfaceListAdapter;
using RT_VCSFileNames;
using rt_basic;

namespace Melnotro.Dxp.Classes
{
	public static class Extensions
	{
		public static IEnumerable<T> GetEnumerable<T>(this int count, Func<int, T> itemProvider)
		{
			return Enumerable.Range(0, count).Select(itemProvider);
		}

		public static IEnumerable<T> GetEnumerable<T>(this IInterfaces list)
		{
			// The count is read at call time, but the cast to T runs per item during enumeration,
			// so a wrong T throws InvalidCastException only when the sequence is iterated.
			return GetEnumerable(list.GetCount(), index => (T) list.GetItem(index));
		}

		public static IEnumerable<T> GetEnumerable<T>(this IInterfaceList list)
		{
			var listAdapter = Basic.DotNetHelpers.Factory.CreateInterfaceListAdapter(list);
			// Items are fetched lazily through the adapter, while the range is fixed by the count
			// read here.
			return GetEnumerable(listAdapter.GetCount(), listAdapter.Get).Cast<T>();
		}

		public static IEnumerable<T> GetEnumerableHardInterface<T>(this IInterfaceList list) where T : class
		{
			var listAdapter = Basic.DotNetHelpers.Factory.CreateInterfaceListAdapter(list);
			return GetEnumerable(listAdapter.GetCount(), listAdapter.Get).Select(DXP.DxpSdkLibrary.GetHardInterfaceByDispatch<T>);
		}

		/// <summary>
		/// Builds a new adapter just to read the count; a count of zero means empty.
		/// </summary>
		public static bool IsEmpty(this IInterfaceList list)
		{
			return Basic.DotNetHelpers.Factory.CreateInterfaceListAdapter(list).GetCount() == 0;
		}

		public static IEnumerable<string> GetOpenDocuments(this IClient client, string documentKind)
		{
			// As an iterator this runs only when enumerated, and both counts are re-read on each
			// loop pass.
			for (int i = 0; i < client.GetCount(); i++)
			{
				IServerModule module = client.GetServerModule(i);

				for (int j = 0; j < module.GetDocumentCount(); j++)
				{
					IServerDocument document = module.GetDocuments(j);

					string documentKindFromDocument = document.GetKind();

					// A document whose kind is empty matches any requested kind. Otherwise the
					// comparison ignores case, so "pcb" matches "PCB".
					if (string.Equals(documentKindFromDocument, string.Empty) ||
					    string.Equals(documentKindFromDocument, documentKind, StringComparison.OrdinalIgnoreCase))
					{
						yield return document.GetFileName();
					}
				}
			}
		}

		public static IList<string> ConvertToStringList(this IVcsFileNamesFactory vcsFileNamesFactory, IVcsFileNames fileNames)
		{
			return Enumerable.Range(0, fileNames.GetCount()).Select(fileNames.GetItems).ToList();
		}

		public static IVcsFileNames CreateFromFileNames(this IVcsFileNamesFactory vcsFileNamesFactory, IEnumerable<string> fileNames)
		{
			// Starts from the factory's empty list and adds each name in input order.
			IVcsFileNames result = vcsFileNamesFactory.GetEmptyList();

			foreach (string fileName in fileNames)
			{
				result.Add(fileName);
			}

			return result;
		}
	}
}
