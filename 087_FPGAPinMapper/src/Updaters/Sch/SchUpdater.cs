/*
 * Base for classes that change schematic objects. DoUpdate resolves the project's unified data
 * model, holds a read section on it and runs the caller's action under a wait cursor, and inside
 * that action GetSchObject maps model objects to schematic objects. Each object change goes
 * through UpdateSchObjectWithBeginEndModifyMessage, which brackets it with robot begin and end
 * modify messages, disabled drawing and import pre- and post-processing. The robot manager is
 * created on first use and released by Dispose.
 */
using System;
using Melnotro.Controls.Wpf;
using FPGA.PinMapper.Adapters;
using FPGA.PinMapper.Helpers;
using FPGA.PinMapper.Helpers.Sch;
using FPGA.PinMapper.Infrastructure;
using FPGA.PinMapper.Model;
using Rt_Schematic;
using Rt_UnifiedDataModel;

namespace FPGA.PinMapper.Updaters.Sch
{
    internal abstract class SchUpdater : IDisposable
    {
        private RobotManagerWrapper robotManager;
        private IUnifiedDataModel unifiedDataModel;

        internal SchUpdater()
        {
        }

        public void Dispose()
        {
            robotManager?.Dispose();
            robotManager = null;
        }

        protected void PreProcess()
        {
            SchHelper.PreProcess();
        }

        protected void PostProcess()
        {
            SchHelper.PostProcess();
        }

        protected RobotManagerWrapper RobotManager
        {
            get
            {
                // Created lazily, so an updater that never modifies an object never creates one;
                // after Dispose clears it, the next access creates a new one.
                if (robotManager == null)
                    robotManager = new RobotManagerWrapper();

                return robotManager;
            }
        }

        protected void UpdateSchObjectWithBeginEndModifyMessage<T>(T obj, Action<T> action)
            where T : ISch_GraphicalObject
        {
            RobotManager.BroadcastMessage(obj, ROBOT_MESSAGE.ROBOT_ENGINE_BEGIN_MODIFY, null);

            obj.SetState_EnableDraw(false);
            obj.GraphicallyInvalidate();

            obj.PreProcess_Import_FromUser();
            try
            {
                // The finally block post-processes the import, restores drawing and sends the end
                // message even when the action throws, so begin and end messages stay paired.
                action(obj);
            }
            finally
            {
                obj.PostProcess_Import_FromUser();

                obj.SetState_EnableDraw(true);
                obj.GraphicallyInvalidate();

                RobotManager.BroadcastMessage(obj, ROBOT_MESSAGE.ROBOT_ENGINE_END_MODIFY, null);
            }
        }

        private IUnifiedDataModel GetUnifiedDataModel(string projectFullPath)
        {
            var project = EdpHelper.GetProjectFromPath(projectFullPath, true);
            return project?.DM_DataModel();
        }

        private IUnifiedDataModel UnifiedDataModel
        {
            get
            {
                // This is valid only after DoUpdate has set the model, so calling GetSchObject
                // before that throws.
                if (unifiedDataModel == null)
                    throw new NullReferenceException(nameof(unifiedDataModel));

                return unifiedDataModel;
            }
        }

        protected T GetSchObject<T>(ModelObject modelObject)
            where T : class
        {
            return SchHelper.GetSchObject<T>(UnifiedDataModel, modelObject.Handle);
        }

        protected void DoUpdate(string projectFullPath, Action action)
        {
            unifiedDataModel = GetUnifiedDataModel(projectFullPath);
            // A project that cannot be found or that has no data model is reported through
            // Messages, and the action is not run.
            if (unifiedDataModel == null)
            {
                Messages.FailedToGetTheUnifiedDataModelError(projectFullPath);
                return;
            }

            unifiedDataModel.BeginRead();
            try
            {
                using (new WaitCursor())
                    action();
            }
            finally
            {
                // EndRead runs even when the action throws, pairing with BeginRead; the field
                // still holds the model after DoUpdate returns.
                unifiedDataModel.EndRead();
            }
        }
    }
}
