/*
 * XML-serializable record of a file name and its file type, both written as attributes of a
 * CategoriseDeviceInfo element. XmlSerializer needs a public parameterless constructor, which the
 * empty one supplies. The other constructor sets both values directly.
 */
using System.Diagnostics;
using System.Xml.Serialization;
using MELMELIA.IO;

namespace MELMELIA.ProjectClasses
{
    [XmlType(TypeName = "CategoriseDeviceInfo")]
    public class CategoriseDeviceInfo
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_fileName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MelmeliaFileType m_fileType;

        [XmlAttribute]
        public string FileName
        {
            [DebuggerStepThrough]
            get { return m_fileName; }
            set { m_fileName = value; }
        }
        
        [XmlAttribute]
        public MelmeliaFileType FileType
        {
            [DebuggerStepThrough]
            get { return m_fileType; }
            set { m_fileType = value; }
        }
        
        public CategoriseDeviceInfo()
        {
        }

        public CategoriseDeviceInfo(string fileName, MelmeliaFileType type) : this()
        {
            FileName = fileName;
            FileType = type;
        }
    }
}
