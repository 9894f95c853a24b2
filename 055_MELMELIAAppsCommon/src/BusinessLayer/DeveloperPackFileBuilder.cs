/*
 * Packs a project like its base builder, optionally adding layout viewer entries. Build fills
 * m_layoutFiles, either from a preset EmbeddedViewers collection or by generating viewers into a
 * temporary directory, then calls base.Build; if that reaches BuildCore, the entries are appended
 * to the file list. The field holds entries only for the span of one Build call.
 */
using System.Collections.Generic;
using System.Threading;
using MELMELIA.Common;
using MELMELIA.Controls.PCBInvestigator;
using MELMELIA.ProjectClasses;
using MELMELIA.XJEase.Pack;

namespace MELMELIA.AppsCommon.BusinessLayer
{
    public class DeveloperPackFileBuilder : PackFileBuilder
    {
        public bool IncludeViewers { get; set; }
        public EmbeddedViewerCollection EmbeddedViewers { get; set; }

        /// <summary>
        /// Set only during Build; null means there are no viewer entries to add.
        /// </summary>
        private IEnumerable<PackFileEntry> m_layoutFiles;

        public DeveloperPackFileBuilder(string filename) : base(filename)
        {}

        public DeveloperPackFileBuilder(string filename, string workingDir) : base(filename, workingDir)
        {}

        public override bool Build(Project project)
        {
            try
            {
                using (TempDir workingDir = new TempDir())
                {
                    if (IncludeViewers)
                    {
                        if (EmbeddedViewers != null)
                        {
                            // Errors from the preset collection are reported, but its viewers are
                            // still used.
                            AddErrors(EmbeddedViewers.Errors);
                            m_layoutFiles = EmbeddedViewers.Viewers;
                        }
                        else
                        {
                            using (LayoutViewerControllerCollection controllers = new LayoutViewerControllerCollection(project))
                            {
                                IEnumerable<PackFileEntry> layoutFiles;
                                IEnumerable<string> errors = controllers.CreateEmbeddedViewers(
                                    workingDir.Path, CancellationToken.None, out layoutFiles);
                                AddErrors(errors);

                                m_layoutFiles = layoutFiles;
                            }
                        }
                    }

                    // Called inside the using block, so the temporary directory the viewers were
                    // generated into is still held while packing runs.
                    return base.Build(project);
                }
            }
            finally
            {
                // Cleared even when building throws, so a later Build without viewers adds no
                // stale entries.
                this.m_layoutFiles = null;
            }
        }

        protected override bool BuildCore(List<PackFileEntry> files)
        {
            List<PackFileEntry> allFiles = files;
            if (m_layoutFiles != null)
            {
                // Copies the list rather than adding to the caller's list.
                allFiles = new List<PackFileEntry>(files);
                allFiles.AddRange(m_layoutFiles);
            }

            return base.BuildCore(allFiles);
        }
    }
}
