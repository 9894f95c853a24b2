/*
 * Stores or clears a pin's external net name, kept as a parameter named "ExternalNetName" and
 * edited through a lazily created ParameterEditor that shares this editor's AddCommand.
 */
using System;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Infrastructure.Commands.Interfaces;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Editing
{
    internal class PinEditor : BaseLogicalObjectEditor
    {
        private ParameterEditor parameterEditor;

        private ParameterEditor ParameterEditor
        {
            get
            {
                if (parameterEditor == null) parameterEditor = new ParameterEditor(PropertyCommandService, AddCommand);
                return parameterEditor;
            }
        }

        internal PinEditor(IPropertyCommandService propertyCommandService,
            Action<ICommand> commandOutputer = null) : base(propertyCommandService, commandOutputer)
        {
        }

        internal void SetExternalNetName(Pin pin, string netName,
            LogicalDocument document = null)
        {
            const string exParameterName = "ExternalNetName";
            // A null or empty name removes every parameter with that name instead of storing an
            // empty value; any other name updates the existing parameter or adds a new one.
            if (string.IsNullOrEmpty(netName))
            {
                ParameterEditor.RemoveParameterIfExists(pin, exParameterName);
                return;
            }
            ParameterEditor.SetParameterValue(pin, exParameterName, netName, document);
        }

    }
}
