/*
 * Holds a document's version record and measurement system. NormalizeVersion creates a missing
 * version before stamping it with the current numbers.
 */
using RT_MBA.Types;
using Newtonsoft.Json;

namespace CSharpPlugin
{
	public class DocumentSettings
	{
        #region Instance properties

        public DocumentVersion DocumentVersion { get; set; }

        public TMBAMeasurementSystem MeasurementSystem { get; set; }

        #endregion

        public void NormalizeVersion()
        {
            if (DocumentVersion == null)
            {
                DocumentVersion = new DocumentVersion();
            }
            DocumentVersion.Normalize();
        }

        public DocumentVersion.Quality CheckVersion()
        {
            if (DocumentVersion == null)
            {
                // A missing version is reported as NotPresent instead of being dereferenced.
                return DocumentVersion.Quality.NotPresent;
            }
            return DocumentVersion.CheckVersion();
        }
	}
}
