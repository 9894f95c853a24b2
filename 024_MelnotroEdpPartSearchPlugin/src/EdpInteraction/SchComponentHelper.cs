/*
 * Reads and rewrites the supplier-link parameters stored on a schematic component. Parameters are
 * gathered into a snapshot list and looked up by case-insensitive name. A supplier-name parameter
 * and a supplier-part-number parameter are paired by a shared zero-based index, with names taken
 * from SupplierConstants. Extraction turns those pairs, plus an optional DigiKey part number, into
 * descriptors for a batch supplier search. Updating deletes the indexed pairs and writes fresh
 * ones from the new manufacturer parts.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Edp.PartSearch.Engine.Interfaces;
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction;
using Melnotro.Edp.SupplyChain.Contracts;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Controls.Wpf;
using Rt_Schematic;

namespace Melnotro.Edp.PartSearch.Plugin.EdpInteraction
{
    internal static class SchComponentHelper
    {
        private static IDxpHelper DxpHelper
        {
            get { return ServiceFactory.Instance.GetDxpHelper(); }
        }

        /// <summary>
        /// Returns the manufacturer parts found for the collected descriptors, or null when the
        /// batch search times out.
        /// </summary>
        public static List<ManufacturerPart> ExtractManufacturerPartsFromSchComponent(ISch_BasicContainer schComponent)
        {
            // Materialised once, so every FindByName call scans the same list instead of
            // re-running the schematic iterator.
            var allParameters = GetAllParameters(schComponent).ToList();
            var partDescriptors = new List<SupplierPartDescriptor>();

            //  Digikey
            var digikeyNumber = FindByName(allParameters, "DigiKeyPartNumber");
            // A DigiKey part number parameter becomes an extra link whose supplier name is fixed
            // to DigiKey, placed ahead of the indexed pairs.
            if (digikeyNumber != null)
            {
                var digikeySpn = digikeyNumber.GetState_Text();
                AddSpnDescriptor(partDescriptors, "DigiKey", digikeySpn);
            }

            // Actual suppliers
            var index = 0;
            var supplierParam = FindByName(allParameters, SupplierConstants.GetSupplierParamName(index));
            // Walks indices upward from zero and stops at the first index with no supplier-name
            // parameter. A gap therefore ends the scan: with parameters for indices 0, 1 and 3,
            // only 0 and 1 are read.
            while (supplierParam != null)
            {
                var currentSupplierName = FindByName(allParameters,
                    SupplierConstants.GetSupplierPartNumberParamName(index));
                // An index with a supplier name but no part number parameter is skipped without a
                // warning; only empty values reach the warning in AddSpnDescriptor.
                if (currentSupplierName != null)
                {
                    var supplierName = supplierParam.GetState_Text();
                    var supplierPartNumber = currentSupplierName.GetState_Text();
                    AddSpnDescriptor(partDescriptors, supplierName, supplierPartNumber);
                }
                index++;
                supplierParam = FindByName(allParameters, SupplierConstants.GetSupplierParamName(index));
            }
            
            return SupplierLinksManagerHelper.BatchPartSearchBySpnList(partDescriptors);
        }

        public static void UpdateSchComponent(ISch_Component component,
            IList<ManufacturerPart> oldLinks, IList<ManufacturerPart> newLinks)
        {
            // The snapshot is taken before any removal, so lookups in the deletion loop still find
            // parameters by name after they have been removed from the component.
            var allParameters = GetAllParameters(component).ToList();
            var index = 0;

            // Remove all old links
            var supplierParam = FindByName(allParameters, SupplierConstants.GetSupplierParamName(index));
            // Uses the same stop-at-first-gap rule as extraction, so indexed pairs beyond a gap
            // stay on the component.
            while (supplierParam != null)
            {
                component.Remove_Parameter(supplierParam);
                var currentSupplierName = FindByName(allParameters,
                    SupplierConstants.GetSupplierPartNumberParamName(index));
                if (currentSupplierName != null)
                {
                    component.Remove_Parameter(currentSupplierName);
                }
                index++;
                supplierParam = FindByName(allParameters, SupplierConstants.GetSupplierParamName(index));
            }

            // Insert new links
            index = 0;
            // The index runs across every supplier link of every part, so two parts with two links
            // each produce indices 0 to 3.
            foreach (var manufacturerPart in newLinks)
            {
                foreach (var supplierLink in manufacturerPart.SupplierLinks)
                {
                    // Supplier
                    var supplierParam2 = component.AddSchParameter();
                    // Visibility follows the global setting for the Supplier parameter, and only
                    // visible parameters are invalidated for redraw.
                    supplierParam2.SetState_IsHidden(!DxpHelper.GetParamIsVisible("Supplier"));
                    supplierParam2.SetState_ParamType(TParameterType.eParamType_STRING);
                    supplierParam2.SetState_Name(SupplierConstants.GetSupplierParamName(index));
                    supplierParam2.SetState_Text(supplierLink.SupplierName);
                    supplierParam2.SetState_ReadOnlyState(
                        TParameter_ReadOnlyState.eParameter_ReadOnly_NotEditableInProperties |
                        TParameter_ReadOnlyState.eParameter_ReadOnly_AttributeValueNotEditable);
                    if (!supplierParam2.GetState_IsHidden())
                    {
                        supplierParam2.GraphicallyInvalidate();
                    }
                    // Supplier Part Number
                    var supplierPartParam = component.AddSchParameter();
                    supplierPartParam.SetState_IsHidden(!DxpHelper.GetParamIsVisible("Supplier Part Number"));
                    supplierPartParam.SetState_ParamType(TParameterType.eParamType_STRING);
                    supplierPartParam.SetState_Name(SupplierConstants.GetSupplierPartNumberParamName(index));
                    supplierPartParam.SetState_Text(supplierLink.SupplierPartNumber);
                    supplierPartParam.SetState_ReadOnlyState(
                        TParameter_ReadOnlyState.eParameter_ReadOnly_NotEditableInProperties |
                        TParameter_ReadOnlyState.eParameter_ReadOnly_AttributeValueNotEditable);
                    if (!supplierPartParam.GetState_IsHidden())
                    {
                        supplierPartParam.GraphicallyInvalidate();
                    }
                    // done
                    index++;
                }
            }
        }

        private static void AddSpnDescriptor(IList<SupplierPartDescriptor> descriptors, string supplier, string partNumber)
        {
            // Shows a warning and adds nothing when either value is null or empty, so one bad pair
            // does not stop the other pairs from being collected.
            if (string.IsNullOrEmpty(supplier) || string.IsNullOrEmpty(partNumber))
            {
                MessageBox.ShowWarning("Could not add supplier link. Supplier Part Number does not exist.", "Warning");
                return;
            }
            descriptors.Add(new SupplierPartDescriptor(SupplierConstants.PrepareSupplierName(supplier), partNumber));
        }

        /// <summary>
        /// Lazily yields only the container's direct parameters by filtering the iterator to
        /// parameter objects; the iterator is destroyed once enumeration runs past the last
        /// parameter.
        /// </summary>
        private static IEnumerable<ISch_Parameter> GetAllParameters(ISch_BasicContainer obj)
        {
            var iterator = obj.SchIterator_Create();
            var objectSet = new TObjectSet(TObjectId.eParameter);
            iterator.SetState_IterationDepth(TIterationDepth.eIterateFirstLevel);
            iterator.AddFilter_ObjectSet(ref objectSet);

            var param = iterator.FirstSchObject() as ISch_Parameter;
            while (param != null)
            {
                yield return param;
                param = iterator.NextSchObject() as ISch_Parameter;
            }

            obj.SchIterator_Destroy(ref iterator);
        }

        private static ISch_Parameter FindByName(IEnumerable<ISch_Parameter> list, string name)
        {
            // Returns the first match, ignoring case under the invariant culture, or null when no
            // parameter has that name.
            return list.FirstOrDefault(item => item.GetState_Name().Equals(name, System.StringComparison.InvariantCultureIgnoreCase));
        }
    }
}
