/*
 * Builds Save As presenters, either for a project that is already open or by first opening a
 * project file from disk. Each presenter gets its own path calculator, validator and
 * additional-files provider tied to that project. The dialog factories and shared services are
 * passed through unchanged.
 */
using System;
using Autofac;
using Autofac.Features.OwnedInstances;
using MELMELIA.Controls;
using MELMELIA.AppsCommon.BusinessLayer.Controllers;
using MELMELIA.AppsCommon.PresentationLayer.Dialogs.SaveAs;
using System.IO;
using MELMELIA.IO;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
    /// <summary>
    /// The factory lives for the application scope and holds no per-project state; all
    /// project-specific objects are created inside Create.
    /// </summary>
    [LifetimeAttribute(Lifetime.InstancePerMatchingLifetimeScope, LifetimeScope.Application)]
    class SaveAsPresenterFactory : ISaveAsPresenterFactory
    {
        private readonly Func<Owned<ISaveAsDialog>> m_saveDialogFactory;
        private readonly Func<Owned<ISharedFilesDialog>> m_sharedFilesFactory;
        private readonly IFileDialogFactory m_fileDialogFactory;
        private readonly SavePathCalculator.Factory m_savePathCalcFactory;
        private readonly IProjectOpener m_projectOpener;
        private readonly ISharedFilesCompiler m_sharedFilesCompiler;

        public SaveAsPresenterFactory(
            Func<Owned<ISaveAsDialog>> saveDialogFactory,
            Func<Owned<ISharedFilesDialog>> sharedFilesFactory,
            IFileDialogFactory fileDialogFactory,
            SavePathCalculator.Factory savePathCalcFactory,
            IProjectOpener projectOpener,
            ISharedFilesCompiler sharedFilesCompiler)
        {
            m_saveDialogFactory = saveDialogFactory;
            m_sharedFilesFactory = sharedFilesFactory;
            m_fileDialogFactory = fileDialogFactory;
            m_savePathCalcFactory = savePathCalcFactory;
            m_projectOpener = projectOpener;
            m_sharedFilesCompiler = sharedFilesCompiler;
        }

        public ISaveAsPresenter Create(string projectPath)
        {
            string dir = Path.GetDirectoryName(projectPath);
            IIoContext context = new BaseIoContext(dir);
            string filename = Path.GetFileName(projectPath);

            // The project is opened in an IO context rooted at the file's own directory. If
            // opening yields no project state, null is returned instead of a presenter.
            IProjectState projectState = m_projectOpener.OpenProject(context, filename).projectState;

            if (projectState == null) return null;

            return Create(projectState);
        }


        public ISaveAsPresenter Create(IProjectState projectState, params PathValidation[] additionalPathValidation)
        {
            // The calculator gets a fresh ProjectFileEnumerator over this project. The validator
            // uses that calculator, so the path it checks is built from the same project files.
            ISavePathCalculator pathCalc = m_savePathCalcFactory(projectState, new ProjectFileEnumerator(projectState));
            var additionalFiles = CreateAdditionalFiles(projectState);
            return new SaveAsPresenter(m_saveDialogFactory, m_sharedFilesFactory, m_fileDialogFactory, new SaveAsModelValidator(pathCalc, additionalPathValidation), additionalFiles, projectState, m_sharedFilesCompiler);
        }

        private AdditionalFilesProvider CreateAdditionalFiles(IProjectState projectState)
        {
            return new AdditionalFilesProvider(projectState);
        }
    }
}
