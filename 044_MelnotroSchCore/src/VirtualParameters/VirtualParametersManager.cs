/*
 * Attaches text and color annotations to components, nets and pins that are found by physical name
 * through the project adapter. Each request is recorded by object id in virtualParametersInfo, so
 * it can be reapplied in DocumentOpen. It is also applied at once to the owner of the object's
 * schematic data, when that owner is an ISchVirtualParametersContainer. Containers that receive
 * parameters are tracked so ClearVirtualParameters can clear and redraw them. A net parameter goes
 * to its longest connection, or to a connected component pin when the net has only empty
 * connections.
 */
using Melnotro.Sch.Base;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Core.Interfaces;
using Melnotro.Sch.Core.ProjectUtils;
using Melnotro.Sch.DataModel.EngineObjects;
using Rt_Schematic;
using RT_Workspace;
using SCHInterfaces;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Melnotro.Sch.Core.VirtualParameters
{
	/// <summary>
	/// Represents information about virtual parameter instance
	/// </summary>
	class VirtualParameterInfo
	{
		/// <summary>
		/// Text of the virtual parameter
		/// </summary>
		public string Text { get; set; }

		/// <summary>
		/// Color of the virtual parameter
		/// </summary>
		public uint Color { get; set; }

		/// <summary>
		/// Pin designator (only for pin virtual parameters)
		/// </summary>
		public string Pin { get; set;}
	}

	/// <summary>
	/// Represents COM like manager for handling virtual parameters (i.e. parameters present in IISchVirtualParametersContainer)
	/// </summary>
    public class VirtualParametersManager : IVirtualParametersManager
	{
		private readonly Func<IProjectAdapterExt> projectAdapterProvider;
		private readonly Func<Layer2Id, CoreObject> dataProvider;
		/// <summary>
		/// Containers that have received parameters. It is emptied by ClearVirtualParameters and
		/// pruned by DocumentClose and ProcessObjects; being a set, repeated adds keep one entry.
		/// </summary>
		private readonly HashSet<ISchVirtualParametersContainer> virtualParametersContainers = new();
		/// <summary>
		/// Maps object id to every parameter recorded for it; repeated adds append duplicates, and
		/// only ClearVirtualParameters empties it.
		/// </summary>
		private readonly Dictionary<Layer2Id, List<VirtualParameterInfo>> virtualParametersInfo = new();

		public VirtualParametersManager(Func<IProjectAdapterExt> projectAdapterProvider, Func<Layer2Id, CoreObject> dataProvider)
		{
			this.projectAdapterProvider = projectAdapterProvider;
			this.dataProvider = dataProvider;
		}

		/// <inheritdoc />
		public void AddComponentVirtualParameter(string physicalName, string text, uint color)
		{
			// Every part matching the name gets a recorded entry and an immediate application.
			foreach (Part component in FindComponentByPhysicalName(physicalName))
			{
				AddVirtualParameterInfo(component.Id, text, color, null);

				AddCoreObjectVirtualParameter(component, text, color, null);
			}
		}

		/// <inheritdoc />
		public void AddNetVirtualParameter(string physicalName, string text, uint color)
		{
			IProjectAdapterExt adapter = projectAdapterProvider();
			foreach (ConnectionLink connectionLink in adapter.GetConnectionLinksByPhysicalName(physicalName))
			{
				(Layer2Id id, string pin) = FindConnectionForVirtualParameter(connectionLink);
				AddVirtualParameterInfo(id, text, color, pin);

				// Only objects implementing IHasSchData are updated now; for others, the parameter
				// exists only in the recorded info.
				if (dataProvider(id) is IHasSchData coreObject)
				{
					AddCoreObjectVirtualParameter(coreObject, text, color, pin);
				}
			}
		}

		/// <inheritdoc />
		public void AddPinVirtualParameter(string physicalName, string text, uint color)
		{
			// Expects exactly one hyphen, for example "U1-3" gives component "U1" and pin "3";
			// inputs such as "U1" or "U1-A-3" are ignored.
			string [] parts = physicalName.Split('-');
			if ( parts.Length != 2 )
			{
				return;
			}

			IEnumerable<Part> components = FindComponentByPhysicalName(parts[0]);
			foreach ( Part component in components )
			{
				AddVirtualParameterInfo(component.Id, text, color, parts[1]);

				AddCoreObjectVirtualParameter(component, text, color, parts[1]);
			}
		}

		/// <inheritdoc />
		public void ClearVirtualParameters()
		{
			// Each tracked container is cleared and redrawn before both collections are emptied.
			foreach ( ISchVirtualParametersContainer virtualParametersContainer in virtualParametersContainers )
			{
				virtualParametersContainer.ClearVirtualParameters();
				GraphicallyInvalidate(virtualParametersContainer);
			}
			virtualParametersContainers.Clear();
			virtualParametersInfo.Clear();
		}

		/// <inheritdoc />
		public void DocumentOpen(SchematicData schematicData)
		{
			// Reapplies the recorded parameters to each object with a matching id; the containers
			// are tracked again through AddCoreObjectVirtualParameter.
			IEnumerable<CoreObject> objects = schematicData.GetCoreObjects();
			foreach ( CoreObject coreObject in objects )
			{
				if ( coreObject is IHasSchData geom &&
					virtualParametersInfo.TryGetValue(coreObject.Id, out List<VirtualParameterInfo> parameters) )
				{
					foreach ( VirtualParameterInfo parameterInfo in parameters )
					{
						AddCoreObjectVirtualParameter(geom, parameterInfo.Text, parameterInfo.Color, parameterInfo.Pin);
					}
				}
			}
		}

		/// <inheritdoc />
		public void DocumentClose(string documentPath)
		{
			// Drops containers whose owner document name matches the path, ignoring case.
			// Containers that are not graphical objects compare against null and are kept. The
			// recorded info is kept, so reopening the document reapplies it.
			virtualParametersContainers.RemoveWhere(virtualParametersContainer =>
				string.Equals((virtualParametersContainer as IGraphicalObject)?.GetOwnerDocumentExt().GetState_DocumentName(),
					documentPath, StringComparison.OrdinalIgnoreCase));
		}

		/// <inheritdoc />
		public void ProcessObjects(ProcessAction process)
		{
			foreach ( var obj in process.Deleted )
			{
				// Only owners of deleted objects that are tracked containers are removed; other
				// deleted objects are skipped.
				if ( !(obj.GetOwner() is ISchVirtualParametersContainer virtualParametersContainer) ||
					!virtualParametersContainers.Contains(virtualParametersContainer) )
					continue;

				virtualParametersContainers.Remove(virtualParametersContainer);
			}
		}

		private void AddCoreObjectVirtualParameter(IHasSchData coreObject, string text, uint color, string pinName)
		{
			// The parameter is placed on the owner of the object's schematic data, not on the
			// object itself.
			var owner = coreObject.GetSchData().GetOwner();

			if ( owner is not ISchVirtualParametersContainer virtualParametersContainer )
				return;
			
			// For a pin, the target becomes the component's pin with that designator in the
			// current mode, while the container stays the owning component.
			if ( !string.IsNullOrEmpty(pinName) )
			{
				owner = (owner as SchComponent).GetState_PinByDesignator_ForCurrentMode(pinName) as ISch_BasicContainer;
			}
			virtualParametersContainer.AddVirtualParameter(owner, text, color);
			virtualParametersContainers.Add(virtualParametersContainer);

			GraphicallyInvalidate(virtualParametersContainer);
		}

		private void GraphicallyInvalidate(ISchVirtualParametersContainer virtualParametersContainer)
		{
			(virtualParametersContainer as IGraphicalObject)?.GraphicallyInvalidate();
		}

		private IEnumerable<Part> FindComponentByPhysicalName(string physicalName)
		{
			IProjectAdapterExt adapter = projectAdapterProvider();
			// The adapter is fetched only when enumeration starts, because this is an iterator.
			foreach (Part component in adapter.GetPartsByPhysicalName(physicalName))
			{
				yield return component;
			}
		}

		/// <summary>
		/// Finds device/pin for virtual parameter
		/// </summary>
		/// <param name="connectionLink">Connection link to search in</param>
		/// <returns>Device/Pin identifier and, if parameter should be for pin, the name of the pin; if parameter should be net, the name is null</returns>
		private (Layer2Id, string) FindConnectionForVirtualParameter(ConnectionLink connectionLink)
		{
			// There are two cases: a net with only empty connections targets a connected pin's
			// component, otherwise the longest connection is used.
			IEnumerable<Connection> connections = connectionLink.GetConnections(dataProvider);
			if ( connectionLink.ContainsOnlyEmptyConnections(dataProvider) )
			{
				// Uses the first real pin found; if none resolves to a Pin, the result falls
				// through to Layer2Id.Empty with no pin name.
				Layer2Id pinId = GetConnectedPinId(connections);
				if (dataProvider(pinId) is Pin pin)
				{
					return (pin.OwnerObject.Id, pin.Designator);
				}
			}
			else
			{
				return new ValueTuple<Layer2Id, string>(GetLongestConnectionId(connections), null);
			}
			return new ValueTuple<Layer2Id, string>(Layer2Id.Empty, null);
		}

		private Layer2Id GetConnectedPinId(IEnumerable<Connection> connections)
		{
			foreach (Connection connection in connections)
			{
				foreach (var junction in connection.GetJunctions())
				{
					// Skips empty pin ids and those that SchematicUtils.IsNextGuid flags.
					if ( junction.PinId != Layer2Id.Empty && !SchematicUtils.IsNextGuid(junction.PinId) )
					{
						return junction.PinId;
					}
				}
			}

			return Layer2Id.Empty;
		}

		private Layer2Id GetLongestConnectionId(IEnumerable<Connection> connections)
		{
			Layer2Id id = Layer2Id.Empty;
			// Example: segments of length 3 and 5 in connection A and 4 in connection B select A.
			// Because the comparison is strict, ties keep the earlier connection, and all-zero
			// lengths give Layer2Id.Empty.
			double maxLength = 0;
			foreach (Connection connection in connections)
			{
				foreach (Segment segment in connection.GetSegments())
				{
					var p1 = new rt_basic.TLocation() { X = segment.GetJunction1().Location.X, Y = segment.GetJunction1().Location.Y };
					var p2 = new rt_basic.TLocation() { X = segment.GetJunction2().Location.X, Y = segment.GetJunction2().Location.Y };
					double length = GeomUtils.CalculateDistance(p1, p2);
					if ( length > maxLength )
					{
						id = connection.Id;
						maxLength = length;
					}
				}
			}

			return id;
		}

		private void AddVirtualParameterInfo(Layer2Id id, string text, uint color, string pin)
		{
			// The list for an id is created on its first use.
			if ( !virtualParametersInfo.TryGetValue(id, out List<VirtualParameterInfo> list) )
			{
				virtualParametersInfo.Add(id, list = new List<VirtualParameterInfo>());
			}

			list.Add(new VirtualParameterInfo() { Text = text, Color = color, Pin = pin });
		}
	}
}
