/*
 * Reaches the schematic server, starting it when its module is not yet loaded, and walks the
 * objects of a schematic container through SchIterator. The iterator is configured by chained
 * calls after Create and then enumerated through Get, which releases each visited COM object as it
 * advances and destroys the underlying iterator when enumeration ends.
 */
using System.Collections.Generic;
using Melnotro.Designer.SystemDesign.External.Dxp;
using RT_ClientServerInterface;
using RT_Library;
using Rt_Schematic;

namespace Melnotro.Designer.SystemDesign.External.Sch
{
	internal static class SchHelper
	{
		private const string SchServerName = "SCH";

		private static IServerModule GetServerModule()
		{
			var module = DxpHelper.GetServerModuleByName(SchServerName);
			// A missing module triggers one start attempt and a second lookup; null may still come
			// back.
			if (module == null)
			{
				StartServer();
				module = DxpHelper.GetServerModuleByName(SchServerName);
			}

			return module;
		}

		private static ISch_ServerInterface GetServer()
		{
			// The cast gives null if the module does not implement the server interface, and both
			// load methods then return null.
			return GetServerModule() as ISch_ServerInterface;
		}

		internal static void StartServer()
		{
			DxpHelper.StartServer(SchServerName);
		}

		internal static ISch_Component LoadComponentFromLibrary(string libReference, string libName)
		{
			return GetServer()?.LoadComponentFromLibrary(libReference, libName);
		}

		internal static ISch_Component LoadComponentFromLibrary(TLibIdentifierKind libIdentifierKind, string libIdentifier, string designItemId)
		{
			return GetServer()?.LoadComponent(libIdentifierKind, libIdentifier, designItemId);
		}
	}

	internal struct SchIterator
	{
		private readonly ISch_BasicContainer container;

		private ISch_Iterator iterator;

		private ISch_BasicContainer currentObject;

		private bool releaseComObject;

		internal SchIterator(ISch_BasicContainer container, TObjectSet set)
		{
			this.container = container;
			iterator = container.SchIterator_Create();
			iterator.AddFilter_ObjectSet(ref set);
			currentObject = null;
			releaseComObject = true;
		}

		internal static SchIterator Create(ISch_BasicContainer container, params TObjectId[] objectIds)
		{
			Basic.SetWrapper<TObjectId> set = new Basic.SetWrapper<TObjectId>(objectIds);
			// The ids are wrapped and converted into the set type the object filter accepts.
			return new SchIterator(container, (TObjectSet)set);
		}

		internal SchIterator OnFirstLevel()
		{
			iterator.SetState_IterationDepth(TIterationDepth.eIterateFirstLevel);
			// Being a struct, this returns a copy that carries the change, so configuration is
			// chained on the returned value.
			return this;
		}

		internal SchIterator OnAllLevels()
		{
			iterator.SetState_IterationDepth(TIterationDepth.eIterateAllLevels);
			return this;
		}

		internal SchIterator OnCurrentPartPrimitives()
		{
			iterator.AddFilter_CurrentPartPrimitives();
			return this;
		}

		internal SchIterator OnCurrentDisplayModePrimitives()
		{
			iterator.AddFilter_CurrentDisplayModePrimitives();
			return this;
		}

		internal SchIterator WithSkipReleaseComObject()
		{
			// With this set, yielded objects stay alive after the loop moves on; otherwise each
			// one is released as the next is fetched.
			releaseComObject = false;
			return this;
		}

		internal IEnumerable<ISch_BasicContainer> Get()
		{
			try
			{
				for (CurrentObject = iterator.FirstSchObject(); CurrentObject != null; CurrentObject = iterator.NextSchObject())
				{
					yield return CurrentObject;
				}
			}
			finally
			{
				CurrentObject = null;

				// The iterator is saved first because Destroy takes the field by reference, and
				// the saved wrapper is released afterwards.
				var iteratorToRelease = iterator;
				container.SchIterator_Destroy(ref iterator);
				ComObjectReleaser.ReleaseComObject(iteratorToRelease);
			}
		}

		private ISch_BasicContainer CurrentObject
		{
			get { return currentObject; }
			set
			{
				if (releaseComObject && (currentObject != null))
				{
					ComObjectReleaser.ReleaseComObject(currentObject);
				}

				currentObject = value;
			}
		}
	}
}
