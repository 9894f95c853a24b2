/*
 * Pairs a name with a byte payload and writes or reads both through a serializer under the "Name"
 * and "Data" keys.
 */
using _RT = RT_SchDataModel;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataEmbeddedObject
    {
        public SchDataEmbeddedObject()
        {
            // Starts with an empty array and empty string so export has values even before
            // anything is set.
            data = new byte[0];
            name = string.Empty;
        }
        
        public byte[] GetData() { return data; }
        public string GetName() { return name; }
        
        public void SetData(byte[] value) { data = value; }
        public void SetName(string value) { name = value; }
        
        public void ExportToFile(_RT.ISchDataSerializer serializer)
        {
            serializer.Export_DynamicString(name, "Name");
            serializer.Export_Binary(data, "Data");
        }

        /// <summary>
        /// Reads the fields in the same order that ExportToFile writes them; the name is passed by
        /// reference, and the data array is replaced through the out parameter.
        /// </summary>
        public void ImportFromFile(_RT.ISchDataSerializer serializer)
        {
            serializer.Import_DynamicString(ref name, "Name");
            serializer.Import_Binary(out data, "Data");
        }
        
        private byte[] data;
        private string name;
    }
}
