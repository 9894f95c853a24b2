/*
 * Records one model change as an original and a new model, each with a description, plus an
 * enabled flag. The query methods use the flag to decide which side is in effect and classify the
 * change as an add, a remove or a disabled one.
 */
using RT_Workspace;
using UpdateOptions.Interfaces;

namespace Melnotro.Sch.Compilation.UpdateOptions
{
    public class ModelChangeAdapter : IModelChange
    {
        private bool enabled;
        private string modelName;
        private string newDescr;
        private IComponentImplementation newModel;
        private string origDescr;
        private IComponentImplementation origModel;

        public bool GetEnabled()
        {
            return enabled;
        }

        public string GetModelName()
        {
            return modelName;
        }

        public string GetNewDescr()
        {
            return newDescr;
        }

        public IComponentImplementation GetNewModel()
        {
            return newModel;
        }

        public string GetOrigDescr()
        {
            return origDescr;
        }

        public IComponentImplementation GetOrigModel()
        {
            return origModel;
        }

        public void SetEnabled(bool value)
        {
            enabled = value;
        }

        public void SetModelName(string value)
        {
            modelName = value;
        }

        public void SetNewDescr(string value)
        {
            newDescr = value;
        }

        public void SetNewModel(IComponentImplementation value)
        {
            newModel = value;
        }

        public void SetOrigDescr(string value)
        {
            origDescr = value;
        }

        public void SetOrigModel(IComponentImplementation value)
        {
            origModel = value;
        }

        public string Description()
        {
            return enabled ? newDescr : origDescr;
        }

        /// <summary>
        /// An enabled change looks at the new model and a disabled one at the original, so this
        /// reports whether a model is present once the current choice is applied.
        /// </summary>
        public bool Exists()
        {
            return enabled ? newModel != null : origModel != null;
        }

        /// <summary>
        /// Example: with the original null, the new model set and enabled true, IsAdd is true; with
        /// enabled false it is IsDisabledAdd instead, because Exists then checks the null original.
        /// </summary>
        public bool IsAdd()
        {
            return Exists() && origModel == null;
        }

        /// <summary>
        /// Example: with the original set, the new model null and enabled true, IsRemove is true;
        /// with enabled false IsRemove is false and IsDisabledRemove is true.
        /// </summary>
        public bool IsRemove()
        {
            return !Exists() && origModel != null;
        }

        public bool IsDisabledAdd()
        {
            return !enabled && origModel == null && newModel != null;
        }

        public bool IsDisabledRemove()
        {
            return !enabled && origModel != null && newModel == null;
        }
    }
}
