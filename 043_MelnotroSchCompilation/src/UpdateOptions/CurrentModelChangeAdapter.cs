/*
 * Holds, as plain get/set state, one proposed replacement of the current model name for a model
 * type. From that state it works out whether the change alters anything and which name is in
 * effect.
 */
using System;
using RT_Workspace;
using UpdateOptions.Interfaces;

namespace Melnotro.Sch.Compilation.UpdateOptions
{
    public class CurrentModelChangeAdapter : ICurrentModelChange
    {
        private bool enabled;
        private string modelType;
        private IComponentImplementation newModel;
        private string newModelName;
        private string origModelName;

        public bool GetEnabled()
        {
            return enabled;
        }

        public string GetModelType()
        {
            return modelType;
        }

        public IComponentImplementation GetNewModel()
        {
            return newModel;
        }

        public string GetNewModelName()
        {
            return newModelName;
        }

        public string GetOrigModelName()
        {
            return origModelName;
        }

        public void SetEnabled(bool value)
        {
            enabled = value;
        }

        public void SetModelType(string value)
        {
            modelType = value;
        }

        public void SetNewModel(IComponentImplementation value)
        {
            newModel = value;
        }

        public void SetNewModelName(string value)
        {
            newModelName = value;
        }

        public void SetOrigModelName(string value)
        {
            origModelName = value;
        }

        /// <summary>
        /// True when both names match ignoring case, including when both are null, meaning the
        /// change would leave the name as it is.
        /// </summary>
        public bool IsNull()
        {
            return string.Equals(origModelName, newModelName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The new name applies only while the change is enabled; otherwise the original stays in
        /// effect.
        /// </summary>
        public string ModelName()
        {
            return enabled ? newModelName : origModelName;
        }
    }
}
