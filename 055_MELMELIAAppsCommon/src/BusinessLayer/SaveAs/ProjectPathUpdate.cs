using System.Diagnostics;

using MELMELIA.IO;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
    /// <summary>
    /// Encapsulates the small update operation that is required for files that are output when using SaveProjectAs.
    /// </summary>
    /// <remarks>
    /// When saving a project to a different directory, project-scoped files like the circuit file and layout settings
    /// file will need to have their paths updated (or kept up to date) throughout the process so that when they are
    /// written out, the project structure is not broken.
    /// </remarks>
    [DebuggerDisplay("{GetDebuggerDisplay(),nq}")]
    class ProjectPathUpdate : IUndoable
    {
        readonly RootIoContext m_originalProjectIo;
        readonly IIoContext m_copyToIo;
        readonly MelmeliaFile m_file;

        // Unfortunate that this appears to be variable.  A project can have a different CommonStore from the layout
        // settings file, for example.
        readonly IIoContext m_originalIo;

        readonly string m_originalPath;

        readonly string m_destination;


        public ProjectPathUpdate(RootIoContext originalProjectIo, IIoContext copyToIoContext, MelmeliaFile file,
            string destination)
        {
            m_originalProjectIo = originalProjectIo;
            m_copyToIo = copyToIoContext;
            m_file = file;

            // Original context and absolute path are captured before any update, because undo
            // needs them after the file has changed.
            m_originalIo = file.IoContext;
            m_originalPath = file.GetAbsolutePath();

            m_destination = destination;
        }

        public void UpdateFile()
        {
            PathUpdate.Update(m_originalProjectIo, m_copyToIo, m_file, m_destination);
        }

        /// <summary>
        /// Undo treats the copy-to root as the original root, so the same-root check passes for
        /// files this update moved.
        /// </summary>
        void IUndoable.Undo()
        {
            PathUpdate.Update(m_copyToIo.Root, m_originalIo, m_file, m_originalPath);
        }


        string GetDebuggerDisplay()
        {
            return m_originalPath + " -> " + m_copyToIo.GetFullPath(m_destination);
        }


        /// <summary>
        /// Holds one direction of a path change, so do and undo share the same logic with swapped
        /// arguments.
        /// </summary>
        class PathUpdate
        {
            readonly RootIoContext m_originalRootIo;
            readonly IIoContext m_copyToIo;
            readonly MelmeliaFile m_file;
            readonly string m_destination;


            PathUpdate(RootIoContext originalRootIo, IIoContext copyToIo, MelmeliaFile file, string destination)
            {
                m_originalRootIo = originalRootIo;
                m_copyToIo = copyToIo;
                m_file = file;
                m_destination = destination;
            }


            public static void Update(RootIoContext originalRootIo, IIoContext copyToIo, MelmeliaFile file,
                string destination)
            {
                new PathUpdate(originalRootIo, copyToIo, file, destination).Update();
            }


            void Update()
            {
                // Only update files that are in the same IO root.
                if (!RootIoContextPathEqualityComparer.Instance.Equals(m_file.IoContext.Root, m_originalRootIo))
                {
                    return;
                }

                // Checks the file's current name form, so an absolute entry stays absolute and a
                // relative one stays relative.
                if (IsExistingPathAbsolute)
                {
                    UpdateAbsolutePath();
                }
                else
                {
                    UpdateRelativePath();
                }
            }

            bool IsExistingPathAbsolute => PathUtils.IsAbsolute(m_file.FileName);

            void UpdateAbsolutePath()
            {
                m_file.Update(m_destination, m_copyToIo.BaseContext);
            }

            void UpdateRelativePath()
            {
                // Preserve the relative path, but have it relative to the new location.
                string relativePath = m_copyToIo.Relativise(m_destination);

                m_file.Update(relativePath, m_copyToIo.BaseContext);
            }
        }
    }
}
