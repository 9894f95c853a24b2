/*
 * Central catalog of BOM parameter and column names, with nested static classes for supplier,
 * manufacturer, designator, system and totals names. Besides constants, it builds indexed names
 * such as "Supplier 2" or "Manufacturer Part Number 3", and variant names such as "Quantity@A".
 * The IsSupplierParameter and IsManufacturerParameter predicates reverse that naming. They match a
 * base name at the start of the string and require an unsigned number after it, using the shared
 * private TryExtractNumberSuffix. The lookup sets and prefix checks compare names ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.BOM.Schema
{
    public static class ParameterName
    {
        // Designator
        public const string LogicalDesignator = "LogicalDesignator";
        /// <summary>
        /// PhysicalDesignator maps to the plain column text "Designator". The same two designator
        /// constants are repeated in the nested Designator class.
        /// </summary>
        public const string PhysicalDesignator = "Designator";

        // Identification
        public const string PhysicalPath = "PhysicalPath";
        public const string UniqueId = "UniqueId";
        public const string UniqueIdName = "UniqueIdName";
        public const string UniqueIdPath = "UniqueIdPath";

        public const string SourceUniqueId = "SourceUniqueId";
        public const string SourceHierarchicalPath = "SourceHierarchicalPath";
        public const string SourceDesignator = "SourceDesignator";

        public const string PartType = "PartType";
        public const string Comment = "Comment";
        public const string Note = "Note";
        public const string LineNumber = "Line #";
        public const string LibraryReference = "LibRef";

        // More detailed signal
        public const string DesignItemId = "DesignItemId";
        public const string SourceLibraryName = "SourceLibraryName";

        public const string ModuleAssembly = "ModuleAssembly";

        public const string Description = "Description";

        // Documentation
        public const string OwnerDocumentPath = "Document";
        public const string SourceDocumentPath = "SourceDocumentPath";
        public const string SourceDocumentName = "SourceDocumentName";

        public const string OwnerProjectPath = "Project";

        public const string Title = "Title";

        // Physical variant
        public const string CurrentVariant = "Variant";

        // Electrical details
        public const string Footprint = "Footprint";
        public const string SimModel = "SimModel";
        public const string Value = "Value";

        // Placement
        public const string DesignatorX_Mil = "Designator-X(Mil)";
        public const string DesignatorY_Mil = "Designator-Y(Mil)";
        /// <summary>
        /// Placement columns come in Mil and mm pairs for each of X and Y. The unit is part of the
        /// column text, so each unit needs its own constant.
        /// </summary>
        public const string DesignatorX_mm = "Designator-X(mm)";
        public const string DesignatorY_mm = "Designator-Y(mm)";

        public const string ReferenceLocationX_Mil = "Ref-X(Mil)";
        public const string ReferenceLocationY_Mil = "Ref-Y(Mil)";
        public const string ReferenceLocationX_mm = "Ref-X(mm)";
        public const string ReferenceLocationY_mm = "Ref-Y(mm)";

        public const string CenterLocationX_Mil = "Center-X(Mil)";
        public const string CenterLocationY_Mil = "Center-Y(Mil)";
        public const string CenterLocationX_mm = "Center-X(mm)";
        public const string CenterLocationY_mm = "Center-Y(mm)";

        public const string FirstPadLocationX_Mil = "Pad-X(Mil)";
        public const string FirstPadLocationY_Mil = "Pad-Y(Mil)";
        public const string FirstPadLocationX_mm = "Pad-X(mm)";
        public const string FirstPadLocationY_mm = "Pad-Y(mm)";

        // Sub-part(s)
        public const string Index = "Index";
        public const string SubPartCount = "Sub-Parts";
        public const string SubPartsUniqueNames = "SubPartsUniqueNames";

        // Model(s)
        public const string PinCount = "Pins";
        public const string ModelCount = "Models";

        public const string ComponentKind = "ComponentKind";
        public const string ObjectKind = "ObjectKind";
        public const string ObjectKindString = "Object Kind";

        // Grouping
        public const string Quantity = "Quantity";
        /// <summary>
        /// Quantity and Price are the base names that QuantityForVariant and PriceForVariant extend
        /// with a variant suffix.
        /// </summary>
        public const string Price = "Price";
        public const string Layer = "Layer";
        public const string Rotation = "Rotation";
        public const string Height_Mil = "Height(Mil)";
        public const string Height_mm = "Height(mm)";
        public const string Fitted = "Fitted";
        public const string AlternativeGroupName = "Alternative Group Name";

        // Vault items
        public const string VaultGuid = "VaultGUID";
        public const string ItemGuid = "ItemGUID";
        public const string RevisionGuid = "RevisionGUID";
        public const string ItemId = "Item ID";
        public const string Revision = "Revision";
        public const string RevisionId = "Revision ID";
        public const string RevisionState = "Revision State";
        public const string RevisionStatus = "Revision Status";
        public const string RevisionApplicability = "Revision Applicability";
        public const string ComponentType = "ComponentType";
        public const string Folder = "Folder";

        // Target Price
        public const string TargetPrice = "TargetPrice";

        // Item type
        public const string ItemType = "ItemType";
        public const string Status = "Status";

        // Extra parameters used during BOM export
        public const string BomStatus = "BOM Status";
        public const string BomStatusDetails = "BOM Status Details";
        public const string TotalPrice = "Total Price";
        public const string DigiKeyPartNumber = "DigiKeyPartNumber";


        /// <summary>
        /// Appends "@" and the variant name to the base name. A null or empty variant returns the
        /// base name unchanged: ("Quantity", "A") gives "Quantity@A" and ("Quantity", "") gives
        /// "Quantity". A whitespace-only variant is not treated as empty, so " " gives "Quantity@
        /// ".
        /// </summary>
        public static string ForVariant(string parameterName, string variantName)
        {
            if (string.IsNullOrEmpty(variantName))
            {
                return parameterName;
            }
            return $"{parameterName}@{variantName}";
        }

        /// <summary>
        /// Returns a lazy projection, so names are built when the result is enumerated, one per
        /// variant in input order. A null or empty entry yields the bare base name, and a null
        /// sequence throws ArgumentNullException at the call.
        /// </summary>
        public static IEnumerable<string> ForVariants(string parameterName, IEnumerable<string> variantNames)
        {
            return variantNames.Select(variantName => ForVariant(parameterName, variantName));
        }

        public static string QuantityForVariant(string variantName)
        {
            return ForVariant(Quantity, variantName);
        }

        public static string PriceForVariant(string variantName)
        {
            return ForVariant(Price, variantName);
        }

        /// <summary>
        /// Returns the unsigned number that follows baseString in checkedString, or null. The
        /// prefix match ignores case, and the remainder is trimmed and must parse as uint. Base
        /// "Supplier" with "supplier 12" gives 12. "Supplier" alone gives null because the empty
        /// remainder fails to parse. "Supplier Part Number 2" also gives null because "Part Number
        /// 2" is not a number.
        /// </summary>
        private static uint? TryExtractNumberSuffix(string baseString, string checkedString)
        {
            // A null name becomes empty so StartsWith does not throw. The empty string then fails
            // the prefix check against every non-empty base name used here.
            checkedString = checkedString ?? "";
            if (!checkedString.StartsWith(baseString, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            // Trim lets a space sit between the base name and the number, matching the "Name N"
            // form the builders below produce.
            if (!uint.TryParse(checkedString.Substring(baseString.Length).Trim(), out var number))
            {
                return null;
            }
            return number;
        }

        /// <summary>
        /// Supplier column names. Builders turn a zero-based supplierIndex into a one-based suffix,
        /// so index 0 gives "... 1".
        /// </summary>
        public static class Supplier
        {
            public const string SupplierName = "Supplier";
            public const string SupplierPartNumber = "Supplier Part Number";
            public const string SupplierStock = "Supplier Stock";
            public const string SupplierUnitPrice = "Supplier Unit Price";
            public const string SupplierSubtotal = "Supplier Subtotal";
            public const string SupplierSubtotalPerBoard = "Supplier Subtotal per Board";
            public const string SupplierOrderQty = "Supplier Order Qty";
            public const string SupplierCurrency = "Supplier Currency";
            public const string SupplierPackaging = "Supplier Packaging";

            /// <summary>
            /// Set of all supplier parameters.
            /// </summary>
            private static HashSet<string> Parameters { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                SupplierName,
                SupplierPartNumber,
                SupplierStock,
                SupplierUnitPrice,
                SupplierSubtotal,
                SupplierSubtotalPerBoard,
                SupplierOrderQty,
                SupplierCurrency,
                SupplierPackaging
            };

            /// <summary>
            /// Name and PartNumber have no special case for -1, so index -1 gives "Supplier 0" and
            /// "Supplier Part Number 0". The other supplier builders map -1 to a fixed name
            /// instead.
            /// </summary>
            public static string Name(int supplierIndex)
            {
                return $"{SupplierName} {supplierIndex + 1}";
            }

            public static string PartNumber(int supplierIndex)
            {
                return $"{SupplierPartNumber} {supplierIndex + 1}";
            }

            /// <summary>
            /// Index -1 selects a fixed column name with no number. Any other index n gives the
            /// base name plus n+1, e.g. 2 gives "Supplier Unit Price 3".
            /// </summary>
            public static string UnitPrice(int supplierIndex)
            {
                if (supplierIndex == -1)
                {
                    // Needed for backwards compatibility
                    return "DigiKey Unit Price";
                }
                return $"{SupplierUnitPrice} {supplierIndex + 1}";
            }

            public static string Subtotal(int supplierIndex)
            {
                if (supplierIndex == -1)
                {
                    // Needed for backwards compatibility
                    return "DigiKey Subtotal";
                }
                return $"{SupplierSubtotal} {supplierIndex + 1}";
            }
            public static string SubtotalPerBoard(int supplierIndex)
            {
                if (supplierIndex == -1)
                {
                    // Needed for backwards compatibility
                    return "DigiKey Subtotal per Board";
                }
                return $"{SupplierSubtotalPerBoard} {supplierIndex + 1}";
            }

            public static string Currency(int supplierIndex)
            {
                if (supplierIndex == -1)
                {
                    // Needed for backwards compatibility
                    return "DigiKey Currency";
                }
                return $"{SupplierCurrency} {supplierIndex + 1}";
            }

            public static string Stock(int supplierIndex)
            {
                if (supplierIndex == -1)
                {
                    // Needed for backwards compatibility
                    return "DigiKey Stock";
                }
                return $"{SupplierStock} {supplierIndex + 1}";
            }

            public static string OrderQuantity(int supplierIndex)
            {
                if (supplierIndex == -1)
                {
                    // Needed for backwards compatibility
                    return "DigiKey Order Qty";
                }
                return $"{SupplierOrderQty} {supplierIndex + 1}";
            }

            public static string Packaging(int supplierIndex)
            {
                if (supplierIndex == -1)
                {
                    // Needed for backwards compatibility
                    return $"DigiKey Packaging";
                }
                return $"{SupplierPackaging} {supplierIndex + 1}";
            }


            /// <summary>
            /// This is a plain prefix test without the number check. The bare "Supplier Stock"
            /// matches, as does any text that continues after it.
            /// </summary>
            public static bool IsSupplierStockParameter(string parameterName)
            {
                return parameterName.StartsWith(SupplierStock, StringComparison.OrdinalIgnoreCase);
            }

            /// <summary>
            /// True when the name is one of the base supplier names followed by a number, e.g.
            /// "Supplier Unit Price 2". Bare base names, the fixed names used for index -1, and
            /// null all return false. Overlapping prefixes are harmless: for "Supplier Subtotal per
            /// Board 1", the "Supplier Subtotal" entry fails to parse the rest, but the longer
            /// entry matches.
            /// </summary>
            public static bool IsSupplierParameter(string parameterName)
            {
                return Parameters.Any(baseName =>
                {
                    return ParameterName.TryExtractNumberSuffix(baseName, parameterName) != null;
                });
            }
        }

        /// <summary>
        /// Manufacturer column names with one-based index suffixes. In every manufacturer builder,
        /// -1 maps to a fixed name built from the base name with no number.
        /// </summary>
        public static class Manufacturer
        {
            public const string ManufacturerName = "Manufacturer";
            public const string ManufacturerPartNumber = "Manufacturer Part Number";
            public const string ManufacturerLifecycle = "Manufacturer Lifecycle";
            public const string ManufacturerPackaging = "Manufacturer Packaging";

            /// <summary>
            /// Set of all manufacturer parameters.
            /// </summary>
            private static HashSet<string> Parameters { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                ManufacturerName,
                ManufacturerPartNumber,
                ManufacturerLifecycle,
                ManufacturerPackaging
            };

            public static string Name(int manufacturerIndex)
            {
                if (manufacturerIndex == -1)
                {
                    // Needed for backwards compatibility
                    return $"DigiKey {ManufacturerName}";
                }
                return $"{ManufacturerName} {manufacturerIndex + 1}";
            }
            
            public static string PartNumber(int manufacturerIndex)
            {
                if (manufacturerIndex == -1)
                {
                    // Needed for backwards compatibility
                    return $"DigiKey {ManufacturerPartNumber}";
                }
                return $"{ManufacturerPartNumber} {manufacturerIndex + 1}";
            }

            public static string Lifecycle(int manufacturerIndex)
            {
                if (manufacturerIndex == -1)
                {
                    // Needed for backwards compatibility
                    return $"DigiKey {ManufacturerLifecycle}";
                }
                return $"{ManufacturerLifecycle} {manufacturerIndex + 1}";
            }

            public static string Packaging(int manufacturerIndex)
            {
                if (manufacturerIndex == -1)
                {
                    // Needed for backwards compatibility
                    return $"DigiKey {ManufacturerPackaging}";
                }
                return $"{ManufacturerPackaging} {manufacturerIndex + 1}";
            }

            /// <summary>
            /// These overloads number manufacturer columns by solution. The suffix is solutionIndex
            /// * suppliersPerSolution + 1. Solution 2 with 3 suppliers per solution gives
            /// "Manufacturer 7".
            /// </summary>
            public static string Name(int solutionIndex, int suppliersPerSolution)
            {
                if (solutionIndex == -1)
                {
                    // Needed for backwards compatibility
                    return $"DigiKey {ManufacturerName}";
                }
                // Math.Max raises a zero or negative supplier count to 1. Without it, every
                // solution would collapse onto suffix 1; with it, solution 2 and count 0 gives
                // "Manufacturer 3".
                return $"{ManufacturerName} {solutionIndex * Math.Max(1, suppliersPerSolution) + 1}";
            }

            public static string PartNumber(int solutionIndex, int suppliersPerSolution)
            {
                if (solutionIndex == -1)
                {
                    // Needed for backwards compatibility
                    return $"DigiKey {ManufacturerPartNumber}";
                }
                return $"{ManufacturerPartNumber} {solutionIndex * Math.Max(1, suppliersPerSolution) + 1}";
            }

            public static string Lifecycle(int solutionIndex, int suppliersPerSolution)
            {
                if (solutionIndex == -1)
                {
                    // Needed for backwards compatibility
                    return $"DigiKey {ManufacturerLifecycle}";
                }
                return $"{ManufacturerLifecycle} {solutionIndex * Math.Max(1, suppliersPerSolution) + 1}";
            }

            public static string Packaging(int solutionIndex, int suppliersPerSolution)
            {
                if (solutionIndex == -1)
                {
                    // Needed for backwards compatibility
                    return $"DigiKey {ManufacturerPackaging}";
                }
                return $"{ManufacturerPackaging} {solutionIndex * Math.Max(1, suppliersPerSolution) + 1}";
            }

            /// <summary>
            /// Same numeric-suffix rule as IsSupplierParameter. Bare base names and the fixed names
            /// returned for index -1 return false, because those have no trailing number or start
            /// with another word.
            /// </summary>
            public static bool IsManufacturerParameter(string name)
            {
                return Parameters.Any(baseName =>
                {
                    return ParameterName.TryExtractNumberSuffix(baseName, name) != null;
                });
            }
        }

        public static class Designator
        {
            public const string LogicalDesignator = "LogicalDesignator";
            public const string PhysicalDesignator = "Designator";

            /// <summary>
            /// This is an exact-match set lookup, unlike the prefix-and-number tests above. Only
            /// "LogicalDesignator" and "Designator" match, in any letter case.
            /// </summary>
            public static bool IsDesignatorParameter(string parameterName)
            {
                return Parameters.Contains(parameterName);
            }

            /// <summary>
            /// Set with all designator parameters.
            /// </summary>
            public static HashSet<string> Parameters { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
                {
                    LogicalDesignator,
                    PhysicalDesignator
                };
        }

        /// <summary>
        /// Because this nested class is named System, an unqualified System inside ParameterName
        /// resolves to it rather than the System namespace. Namespace members must be reached
        /// through using directives or global::.
        /// </summary>
        public static class System
        {
            public const string RowNumber = "#";
            public const string Id = "%ID%";
            public const string ParentId = "%PARENTID%";
            public const string CatalogId = "%CATALOGID%";
        }

        /// <summary>
        /// Names for totals and version-control revision values. They are plain constants with no
        /// builder or matching logic.
        /// </summary>
        public static class Totals
        {
            public const string TotalQuantity = "TotalQuantity";
            public const string TotalRows = "TotalRows";
            public const string ActualPriceTotal = "ActualPriceTotal";
            public const string ActualPricePerBoard = "ActualPricePerBoard";
            public const string TargetPriceTotal = "TargetPriceTotal";
            public const string TargetPricePerBoard = "TargetPricePerBoard";

            public const string VcsProjectRevisionNumber = "VersionControl_ProjFolderRevNumber";
            public const string VcsRevisionNumber = "VersionControl_RevNumber";
        }

    }
}
