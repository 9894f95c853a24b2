using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Melnotro.BOM.Schema
{
    /// <summary>
    /// An enumeration of possible source of BOM parameter information (which fields in BOM are reserved for this information).
    /// </summary>
    public enum BomParameterSource : byte
    {
        /// <summary>
        /// Parameter originates from SCH.
        /// </summary>
        SCH = 0,

        /// <summary>
        /// Parameter originates from PCB.
        /// </summary>
        PCB = 1,

        /// <summary>
        /// Parameter originates from DataBase.
        /// </summary>
        DB = 2,

        /// <summary>
        /// Parameter originates from Vault.
        /// </summary>
        Vault = 3,

        /// <summary>
        /// Parameter is added by user via BOM document UI.
        /// </summary>
        Manual = 4,

        /// <summary>
        /// Parameter is extracted from design document.
        /// </summary>
        Document = 5,

        /// <summary>
        /// Parameter is extracted from cloud database.
        /// </summary>
        Cloud = 6,

        /// <summary>
        /// Parameter is an artifact of Bom Manager. Computed or added by rules.
        /// </summary>
        BOM = 7,

        // Names used by the BOM engine, the Active BOM and the repository. Every one of them falls into one of
        // the eight sources above, which are the eight priority classes the engine ranks parameter sources by.
        CalculatedField = BOM,
        System = BOM,
        Generated = BOM,
        Synced = BOM,
        Internal = BOM,
        Bom = BOM,
        PcbData = PCB,
        VaultData = Vault,
        Server = Vault,
        SchematicData = SCH,
        Schematic = SCH,
        Component = SCH,
        LibrarySymbol = Cloud,
        Data = Cloud,
        CloudOrSolutions = Cloud,
        SupplierPartChoice = Cloud,
        LibraryModel = DB,
        Database = DB,
        ProjectData = Manual,
        Custom = Manual,
        User = Manual,
        Bom_UserDefined = Manual,
        ProjectFile = Document,
        None = Document
    }

    /// <summary>
    /// An enum that lists the simple type values that BOM parameters can be of.
    /// At the moment only leaf values exist (i.e. array and object BOM parameters are not supported).
    /// </summary>
    public enum BomParameterType : byte
    {
        /// <summary>
        /// A string parameter.
        /// </summary>
        String = 0,

        /// <summary>
        /// A Boolean parameter.
        /// </summary>
        Boolean = 1,

        /// <summary>
        /// An integer parameter.
        /// </summary>
        Integer = 2,

        /// <summary>
        /// A floating point parameter.
        /// </summary>
        Float = 3,

        // Names used by the BOM engine and the exporters for the same types.
        Number = Integer,
        Int = Integer,
        NumberInt = Integer,
        Double = Float,
        NumberFloat = Float,
        Numeric = Float,
        Money = Float,
        // Names the BOM repository gives to design parameters by kind; their values are text.
        StringParameter = String,
        ComponentParameter = String,
        PhysicalParameter = String,
        ImplementationParameter = String,
        VariationParameter = String,
    }

    /// <summary>
    /// A parameter definition contains name, type and some memorized rules which give understanding whether change is needed or not.
    /// </summary>
    /// <remarks>
    /// User parameters which attributes collide with auxiliary attributes names defined by <see cref="IBomRepository"/> may cause problems. Avoid such names.
    /// </remarks>
    public interface IBomParameterDefinition : System.IEquatable<IBomParameterDefinition>
    {
        /// <summary>
        /// Stores the parameter name.
        /// </summary>
        string Name { get; }
        
        /// <summary>
        /// Stores the parameter type.
        /// </summary>
        BomParameterType Type { get; }
        
        /// <summary>
        /// Stores the parameter source.
        /// </summary>
        BomParameterSource Source { get; }
        
        /// <summary>
        /// Indicates to ignore this parameter while computing data hash, i.e. it's an auxiliary parameter that doesn't affect the BOM.
        /// Like HRID or CheckedOutRevision. Also used to indicate variation parameters during bom update.
        /// </summary>
        bool IsSystem { get; }

        /// <summary>
        /// Gets the equality comparer for a parameter within a specific schema. Used by BOM GUI application.
        /// </summary>
        IEqualityComparer<IBomParameter> EqualityComparer { get; }

        /// <summary>
        /// Gets the comparer for a parameter within a specific schema. Used by BOM GUI application.
        /// </summary>
        IComparer<IBomParameter> Comparer { get; }
    }

    /// <summary>
    /// A parameter for a BOM component. Contains both a definition and value.
    /// </summary>
    public interface IBomParameter : IBomParameterDefinition, System.IEquatable<IBomParameter>, System.IComparable<IBomParameter>
    {
        /// <summary>
        /// Returns the value. Uses the default value if there is no value.
        /// If target type of parameter is not assignable with specified type exception will be thrown.
        /// </summary>
        T GetValue<T>(T defaultValue = default(T));
        
        /// <summary>
        /// Sets the value. 
        /// If target type of parameter is not assignable with specified type exception will be thrown.
        /// </summary>
        void SetValue<T>(T value);

        /// <summary>
        /// Sets the value produced by delegate.
        /// </summary>
        void SetValue<T>(System.Func<T> valueFactory);

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        object Value { get; set; }

        /// <summary>
        /// Gets or sets the string value.
        /// </summary>
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        string StrValue { get; set; }
        
        /// <summary>
        /// Gets or sets the Boolean value.
        /// </summary>
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        bool BoolValue { get; set; }

        /// <summary>
        /// Gets or sets the int value.
        /// </summary>
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        int IntValue { get; set; }

        /// <summary>
        /// Gets or sets the floating-point value.
        /// </summary>
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        double FloatValue { get; set; }
    }
}
