using System.Collections.Generic;

namespace Melnotro.BOM.Repository
{
    /// <summary>
    /// Defines a minimalistic interface to access for component/group related operations in VCS BOM.
    /// </summary>
    public interface IBomRepositoryComponent
    {
        /// <summary>
        /// Returns a repository for given component <seealso cref="IBomRepository"/>
        /// </summary>
        IBomRepository Repository { get; }

        /// <summary>
        /// Returns an index of component on project in context.
        /// </summary>
        int Index { get; }

        /// <summary>
        /// Returns a value of item type of component. Can be one of these "Part", "SubPart", "Group", "Glue".
        /// </summary>
        string ItemType { get; }

        /// <summary>
        /// Returns the value of Logical designator attribute of component.
        /// </summary>
        string LogicalDesignator { get; }

        /// <summary>
        /// Returns the value of Physical designator attribute of component.
        /// </summary>
        string PhysicalDesignator { get; }

        /// <summary>
        /// Returns the value of Physical path attribute of component.
        /// </summary>
        string PhysicalPath { get; }

        /// <summary>
        /// Returns the value of Unique ID attribute of component.
        /// </summary>
        string UniqueId { get; }

        /// <summary>
        /// Returns the value of Unique ID name attribute of component.
        /// </summary>
        string UniqueIdName { get; }
        
        /// <summary>
        /// Returns the value of Unique ID path attribute of component.
        /// </summary>
        string UniqueIdPath { get; }

        /// <summary>
        /// Returns the value of Part type attribute of component.
        /// </summary>
        string PartType { get; }

        /// <summary>
        /// Returns the value of Library reference attribute of component.
        /// </summary>
        string LibraryReference { get; }

        /// <summary>
        /// Returns the value of Source library name attribute of component.
        /// </summary>
        string SourceLibraryName { get; }
        
        /// <summary>
        /// Returns the value of Description attribute of component.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Returns the value of Owner document path attribute of component.
        /// </summary>
        string OwnerDocumentPath { get; }
        
        /// <summary>
        /// Returns the value of Owner project path attribute of component.
        /// </summary>
        string OwnerProjectPath { get; }
        
        /// <summary>
        /// Returns the value of Variant attribute of component.
        /// </summary>
        string Variant { get; }
        
        /// <summary>
        /// Returns the value of Footprint attribute of component.
        /// </summary>
        string Footprint { get; }
        
        /// <summary>
        /// Returns the value of Comment attribute of component.
        /// </summary>
        string Comment { get; }
        
        /// <summary>
        /// Returns the value of Design item ID attribute of component.
        /// </summary>
        string DesignItemId { get; }
        
        /// <summary>
        /// Returns the value of Library identifier attribute of component.
        /// </summary>
        string LibraryIdentifier { get; }
        
        /// <summary>
        /// Returns the value of Is fitted attribute of component.
        /// </summary>
        bool IsFitted { get; }
        
        /// <summary>
        /// Returns the value of Designator location attribute of component.
        /// </summary>
        ICoordPoint DesignatorLocation { get; }

        /// <summary>
        /// Returns the value of Height attribute of component.
        /// </summary>
        ICoord Height { get; }

        /// <summary>
        /// Returns the value of SubPart count attribute of component.
        /// </summary>
        int SubPartCount { get; }

        /// <summary>
        /// Returns the value of SubParts unique ID names attribute of component.
        /// </summary>
        string SubPartsUniqueIdNames { get; }

        /// <summary>
        /// Returns the value of Pin count attribute of component.
        /// </summary>
        int PinCount { get; }

        /// <summary>
        /// Returns the value of Model count attribute of component.
        /// </summary>
        int ModelCount { get; }

        /// <summary>
        /// Returns the value of Component kind attribute of component.
        /// </summary>
        int ComponentKind { get; }

        /// <summary>
        /// Returns the value of Object kind attribute of component.
        /// </summary>
        int ObjectKind { get; }

        /// <summary>
        /// Returns the value of Object kind string attribute of component.
        /// </summary>
        string ObjectKindString { get; }

        /// <summary>
        /// Returns the value of Vault GUID attribute of component.
        /// </summary>
        string VaultGuid { get; }

        /// <summary>
        /// Returns the value of Item GUID attribute of component.
        /// </summary>
        string ItemGuid { get; }

        /// <summary>
        /// Returns the value of Revision GUID attribute of component.
        /// </summary>
        string RevisionGuid { get; }

        /// <summary>
        /// Indicates if component has parameters written from PCB
        /// </summary>
        bool HasPcbParameters { get; }
                        
        /// <summary>
        /// Returns the value of Reference location attribute of component.
        /// </summary>
        ICoordPoint ReferenceLocation { get; }
        
        /// <summary>
        /// Returns the value of Center location attribute of component.
        /// </summary>
        ICoordPoint CenterLocation { get; }
        
        /// <summary>
        /// Returns the value of First pin location attribute of component.
        /// </summary>
        ICoordPoint FirstPinLocation { get; }
        
        /// <summary>
        /// Returns the value of Rotation attribute of component.
        /// </summary>
        double Rotation { get; }
        
        /// <summary>
        /// Returns the value of Layer attribute of component.
        /// </summary>
        string Layer { get; }

        /// <summary>
        /// Returns the enumerator to walk component's parameters.
        /// </summary>
        IEnumerable<IBomRepositoryParameter> Parameters { get; }
        
        /// <summary>
        /// Returns the enumerator to walk component's parameters inside <c>_!COMPONENT_LevelN!SEPARATOR</c> when BomManager is launched with <c>-DbParameters</c> option.
        /// </summary>
        IEnumerable<IBomRepositoryParameter> ComponentParameters { get; }
        
        /// <summary>
        ///  Indicates if component has variation stored in TEXT_NODE
        /// </summary>
        bool HasVariations { get; }
        
        /// <summary>
        /// Returns the enumerator to walk variations.
        /// Key represents variant name while value represents variant values.
        /// </summary>
        IReadOnlyDictionary<string, IBomRepositoryComponent> Variations { get; }
    }
}
