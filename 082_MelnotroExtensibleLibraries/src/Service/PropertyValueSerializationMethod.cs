namespace Melnotro.ExtensibleLibraries.Service
{
    /// <summary>
    /// Describes how a property value has been serialized to a string.
    /// </summary>
    public enum PropertyValueSerializationMethod
    {
        /// <summary>
        /// The aliases below reuse these values, so renumbering one also changes what every alias
        /// name maps to.
        /// </summary>
        Conversion = 0,
        Xml = 1,
        DataContract = 2,
        Binary = 3,

        // The names the library and stack-up file formats write.
        PlainText = Conversion,
        String = Conversion,
        XmlSerializer = Xml,
        DataContractSerializer = DataContract,
        BinaryFormatter = Binary,
        BinarySerializer = Binary,
    }
}
