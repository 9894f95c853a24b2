/*
 * Maps each pin-info storage object to one adapter that exposes it through the plugin interfaces.
 * The adapter is created on first request and cached on the object's Adapter property, so later
 * requests return the same instance. CreateAdapter picks the adapter class by the object's runtime
 * type. GetAdapter is the extension method the adapter classes call whenever they hand a child
 * object to a caller.
 */
using System;
using FPGA.PinMapper.PinInfoDataStorage;

namespace FPGA.PinMapper.Adapters
{
    static class AdapterFactory
    {
        private static object CreateAdapter(BaseAdaptedObject adaptedObject)
        {
            // The comparison is by exact type, so a subclass of any listed type does not match and
            // reaches the exception at the end.
            Type argT = adaptedObject.GetType();

            if (argT == typeof(PinInfoDocument))
            {
                return new PinInfoDocumentAdapter((PinInfoDocument)adaptedObject);
            }

            if (argT == typeof(ComponentInfo))
            {
                return new ComponentInfoAdapter((ComponentInfo)adaptedObject);
            }

            if (argT == typeof(PinTable))
            {
                return new PinTableAdapter((PinTable)adaptedObject);
            }

            if (argT == typeof(PinTableField))
            {
                return new PinTableFieldAdapter((PinTableField)adaptedObject);
            }

            if (argT == typeof(PinTableRecord))
            {
                return new PinInfoAdapter((PinTableRecord)adaptedObject);
            }

            if (argT == typeof(PinInfoDataStorage.Groups.DifferentialPairs.DifferentialPair))
            {
                return new DifferentialPairAdapter((PinInfoDataStorage.Groups.DifferentialPairs.DifferentialPair)adaptedObject);
            }

            throw new NotImplementedException("CreateAdapter is not implemented for " + argT.FullName);
        }

        /// <summary>
        /// A null object gives null, the default for a reference type. The cast to T throws
        /// InvalidCastException if the cached adapter does not implement the requested interface.
        /// </summary>
        internal static T GetAdapter<T>(this BaseAdaptedObject adaptedObject)
            where T : class
        {
            if (adaptedObject == null)
                return default(T);

            if (adaptedObject.Adapter == null)
            {
                adaptedObject.Adapter = CreateAdapter(adaptedObject);
            }

            return (T)adaptedObject.Adapter;
        }
    }
}
