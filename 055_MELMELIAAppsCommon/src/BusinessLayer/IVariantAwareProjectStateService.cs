/*
 * Hands out the current project state and its engine, preamble and project objects, with
 * ProjectStateChanged announcing state changes.
 */
using System;
using MELMELIA.ProjectClasses;
using MELMELIA.XJEase;

namespace MELMELIA.AppsCommon.BusinessLayer
{
    public interface IVariantAwareProjectStateService
    {
        event EventHandler ProjectStateChanged;

        IProjectState GetState();

        XJEEngine GetEngine();

        Project GetPreamble();

        IProject GetIProject();

        MelmeliaProject GetDeveloperProject();
    }
}
