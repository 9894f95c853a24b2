/*
 * Holds a preview's pattern and file path as lazily started asynchronous string lookups, either
 * supplied directly or taken from a PreviewModel. Construction evaluates neither.
 */
using System;
using System.Threading.Tasks;
using Melnotro.Edp.Interfaces.ComponentService.Data;

namespace Melnotro.Edp.UI.Classes
{
    public class PreviewInfo
    {
        public PreviewInfo(Lazy<Task<string>> pattern, Lazy<Task<string>> filePath)
        {
            this.Pattern = pattern;
            this.FilePath = filePath;
        }

        /// <summary>
        /// Shares the model's Lazy instances, so a value resolved through either object is resolved
        /// for both.
        /// </summary>
        public PreviewInfo(PreviewModel previewModel)
        {
            Pattern = previewModel.Pattern;
            FilePath = previewModel.FilePath;
        }

        public Lazy<Task<string>> Pattern { get; }

        public Lazy<Task<string>> FilePath { get; }
    }
}
