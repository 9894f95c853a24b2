/*
 * Sets, creates or removes named parameters on a ParametrizedObject as commands, and offers a
 * static helper that wraps a single set into one multi-command.
 */
using System;
using System.Linq;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Infrastructure.Commands.Interfaces;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Editing
{
    internal class ParameterEditor : BaseLogicalObjectEditor
    {
        internal ParameterEditor(IPropertyCommandService propertyCommandService,
            Action<ICommand> commandOutputer = null) : base(propertyCommandService, commandOutputer)
        {
        }

        /// <summary>
        /// Only the first parameter matching the name is updated. If none matches, a new one is
        /// created with an id from document, or from obj.Document when none is passed, and added to
        /// "Parameters".
        /// </summary>
        internal void SetParameterValue(ParametrizedObject obj, string parameterName,
            string parameterValue, LogicalDocument document = null)
        {
            var parameter = obj.GetParametersByName(parameterName).FirstOrDefault();
            if (parameter != null)
            {
                SetProperty(parameter, p => p.Value, parameterValue);
                return;
            }
            if (document == null) document = obj.Document;
            parameter = new Parameter(document.GenObjectId(), parameterName, parameterValue);
            AddItem(obj, parameter, "Parameters");
        }

        /// <summary>
        /// Every parameter with the name gets a remove command, so duplicates are all cleared and a
        /// missing name adds nothing.
        /// </summary>
        internal void RemoveParameterIfExists(ParametrizedObject obj, string parameterName)
        {
            var parameters = obj.GetParametersByName(parameterName);
            foreach (var parameter in parameters)
            {
                RemoveItem(obj, parameter, "Parameters");
            }
        }

        /// <summary>
        /// Relies on obj.Document for any new parameter's id.
        /// </summary>
        public static ICommand GetAddOrSetParameterValueCommand(IPropertyCommandService propertyCommandService,
            ParametrizedObject obj, string parameterName, string parameterValue)
        {
            var e = new ParameterEditor(propertyCommandService);
            e.SetParameterValue(obj, parameterName, parameterValue);
            return e.GetMultiCommand();
        }
    }
}
