/*
 * Wraps logical objects in adapters that expose the Rt_SystemDesign interfaces, and creates at
 * most one adapter per object. GetAdapter is the entry point. It returns null for a null object;
 * otherwise it reuses the adapter cached on the object's Adapter property or asks CreateAdapter to
 * build one. CreateAdapter picks the adapter class from the object's runtime type and hands
 * physical connections and conflicts to their own selectors. Each selector throws
 * NotImplementedException for a type it does not know.
 */
using System;
using Melnotro.Designer.SystemDesign.Eco.ConflictManage;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Nets;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Adapters
{
    internal static class AdapterFactory
    {
        /// <summary>
        /// The family checks use 'is', so subclasses of LogicalConnection, PhysicalConnection,
        /// BaseNet and ConflictBase are matched here. They come first because the checks after them
        /// compare exact types.
        /// </summary>
        private static Object CreateAdapter(BaseLogicalObject adaptedObject)
        {
            if (adaptedObject is LogicalConnection)
            {
                return new ConnectionAdapter((LogicalConnection) adaptedObject);
            }
            if (adaptedObject is PhysicalConnection)
            {
                return GetPhysicalConnectionAdapter((PhysicalConnection) adaptedObject);
            }
            if (adaptedObject is BaseNet)
            {
                return new NetAdapter((BaseNet) adaptedObject);
            }
            if (adaptedObject is ConflictBase)
            {
                return GetConflictAdapter((ConflictBase) adaptedObject);
            }

            // From here on, the runtime type must equal the listed type exactly. A subclass of
            // Pin, for example, matches nothing and reaches the exception.
            var type = adaptedObject.GetType();
            if (type == typeof(Parameter))
            {
                    return new ParameterAdapter((Parameter)adaptedObject);
            }
            if (type == typeof(Pin))
            {
                return new PinAdapter((Pin) adaptedObject);
            }
            if (type == typeof(Component))
            {
                return new ComponentAdapter((Component) adaptedObject);
            }
            if (type == typeof(ModuleEntry))
            {
                return new ModuleEntryAdapter((ModuleEntry) adaptedObject);
            }
            if (type == typeof(ConnectionEntry))
            {
                return new ConnectionEntryAdapter((ConnectionEntry) adaptedObject);
            }
            if (type == typeof(FunctionalBlock))
            {
                return new FunctionalBlockAdapter((FunctionalBlock) adaptedObject);
            }
            if (type == typeof(Module))
            {
                return new ModuleAdapter((Module) adaptedObject);
            }
            if (type == typeof(LogicalDocument))
            {
                return new LogicalDocumentAdapter((LogicalDocument) adaptedObject);
            }
            throw new NotImplementedException("CreateAdapter is not implemented for " + type.FullName);
        }

        /// <summary>
        /// Tests Wire before PinToPinConnection and returns on the first match. Of these two, only
        /// PinToPinConnection gets the generic PhysicalConnectionAdapter.
        /// </summary>
        private static Object GetPhysicalConnectionAdapter(PhysicalConnection adaptedObject)
        {
            if (adaptedObject is Wire)
            {
                return new WireAdapter((Wire) adaptedObject);
            }
            if (adaptedObject is PinToPinConnection)
            {
                return new PhysicalConnectionAdapter<PinToPinConnection>((PinToPinConnection) adaptedObject);
            }
            throw new NotImplementedException($"{nameof(GetPhysicalConnectionAdapter)} is not implemented for {adaptedObject.GetType()}");
        }

        private static Object GetConflictAdapter(ConflictBase adaptedObject)
        {
            if (adaptedObject is ConflictPinNetName)
            {
                return new ConflictPinNetNameAdapter((ConflictPinNetName) adaptedObject);
            }
            throw new NotImplementedException($"{nameof(GetConflictAdapter)} is not implemented for {adaptedObject.GetType()}");
        }

        /// <summary>
        /// The cached adapter is stored as Object, so the final cast throws InvalidCastException if
        /// the adapter built for this object does not implement T. Because T is constrained to
        /// class, default(T) is null.
        /// </summary>
        internal static T GetAdapter<T>(this BaseLogicalObject adaptedObject) where T : class
        {
            if (adaptedObject == null)
            {
                return default(T);
            }
            // Creating the adapter on the first request keeps one adapter per object, so repeated
            // lookups return the same instance.
            if (adaptedObject.Adapter == null)
            {
                adaptedObject.Adapter = CreateAdapter(adaptedObject);
            }
            return (T) adaptedObject.Adapter;
        }
    }
}
