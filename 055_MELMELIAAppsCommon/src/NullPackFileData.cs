using System.Collections.Generic;
using System.Linq;
using MELMELIA.Errors;
using MELMELIA.XJEase.Preamble;

namespace MELMELIA.AppsCommon
{
    /// <summary>
    /// The pack file of a project that was not opened from one: nothing is opened, and opening refuses.
    /// </summary>
    public class NullPackFileData : IPackFileData
    {
        public bool Opened => false;

        public IProjectState ProjectState => null;

        public bool CanModify => true;

        public string PackFileVersion => null;

        public bool IsSigned => false;

        public IEnumerable<Error> OpenErrors => Enumerable.Empty<Error>();

        public bool Open(string packFilePath, OpenVariantParameters variant = null) => false;
    }
}
