/*
 * Before a project is saved, warns about project files referenced by absolute path. The module
 * registers a decorator type and hooks the Activating event of every registration that exposes
 * IProjectSaveManager. When such a saver is built, the handler swaps in a
 * CheckForAbsolutePathsProjectSaver that wraps the original. Save and SaveAs run the check and
 * then delegate; the warning box has only an OK button and does not stop the save.
 * CopyAllProjectFiles passes straight through.
 */
using System.Linq;
using System.Windows.Forms;
using Autofac;
using MELMELIA.AppsCommon.BusinessLayer;
using MELMELIA.AppsCommon.BusinessLayer.SaveAs;
using MELMELIA.Collections;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon
{
    public class CheckForAbsolutePathsModule : FeatureModuleBase
    {
        protected override void Load(ContainerBuilder builder)
        {
            // The decorator is registered only as itself, not as IProjectSaveManager, so the
            // registration check below never matches it and it is never wrapped again. A new
            // instance is made for each saver it wraps.
            builder.RegisterType<CheckForAbsolutePathsProjectSaver>().AsSelf().InstancePerDependency();
        }

        protected override void AttachToComponentRegistration(global::Autofac.Core.IComponentRegistry componentRegistry, global::Autofac.Core.IComponentRegistration registration)
        {
            // Only typed service entries are checked, so the hook is attached just to
            // registrations that expose IProjectSaveManager by type.
            if (registration.Services.OfType<global::Autofac.Core.TypedService>().Any(
                    s => s.ServiceType == typeof(IProjectSaveManager)))
            {
                registration.Activating += IProjectSaver_Activating;
            }
        }

        void IProjectSaver_Activating(object sender, global::Autofac.Core.ActivatingEventArgs<object> e)
        {
            // The TypedParameter fills the decorator's IProjectSaveManager constructor argument
            // with the instance just activated, instead of having the container resolve one.
            var raw = e.Context.Resolve<CheckForAbsolutePathsProjectSaver>(new TypedParameter(typeof(IProjectSaveManager), e.Instance));

            // Replacing the activated instance means consumers receive the decorator, which holds
            // the real saver inside it.
            e.Instance = raw;
        }
    }

    class CheckForAbsolutePathsProjectSaver : IProjectSaveManager
    {
        private readonly IProjectSaveManager m_saver;

        public CheckForAbsolutePathsProjectSaver(IProjectSaveManager saver)
        {
            m_saver = saver;
        }

        public void CopyAllProjectFiles(IProjectState projectState, CopyProjectConfig config,
           System.Collections.Generic.List<Errors.Error> errors, bool updateFile)
        {
            m_saver.CopyAllProjectFiles(projectState, config, errors, updateFile);
        }

        public void Save(IProjectState projectState, string projectPath)
        {
            CheckForAbsolutePaths(projectState);

            m_saver.Save(projectState, projectPath);
        }

        public bool SaveAs(IProjectState projectState, CopyProjectConfig config, ISaveUi saveUi)
        {
            CheckForAbsolutePaths(projectState);

            return m_saver.SaveAs(projectState, config, saveUi);
        }

        /// <summary>
        /// Duplicate entries are dropped and pack files are allowed to be absolute. Each remaining
        /// hit is shown as "name (type)", one per line. The query is deferred: Any evaluates it
        /// once and StringJoin evaluates it again. If nothing matches, no box is shown.
        /// </summary>
        void CheckForAbsolutePaths(IProjectState projectState)
        {
            var absFiles = projectState.Preamble.Files.Distinct()
                      .Where(f => IO.PathUtils.IsAbsolute(f.ProjectFile.FileName))
                      .Where(f => f.ProjectFile.Type != MELMELIA.Common.MelmeliaFileType.PackFile)
                      .Select(f => $"{f.ProjectFile.FileName} ({f.ProjectFile.Type})");

            if (absFiles.Any())
            {
                MessageBox.Show(
               null, absFiles.StringJoin("\r\n"), "Absolute Paths Found", MessageBoxButtons.OK,
               MessageBoxIcon.Warning);
            }
        }
    }
}
