/*
 * A text object that carries a name, description, parameter type, read-only state, show-name flag
 * and two synchronize flags. UpdateOwner uses the parameter's name to decide whether its text is
 * applied to the owner it finds, such as a pin's hidden net name, selection flags or handle, or a
 * component's comment, instead of being attached as a normal child. CopyFieldsTo copies the seven
 * fields.
 */
using System;
using RT_SchDataModel;
using Rt_Schematic;
using static System.String;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataParameter : SchDataComplexText, ISchDataParameter, ISchDataComplexText, ISchDataLabel,
        ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        private bool allowDatabaseSynchronize;

        private bool allowLibrarySynchronize;

        private string description;

        private string name;

        private TParameterType paramType;

        private TParameter_ReadOnlyState readOnlyState;

        private bool showName;

        /// <summary>
        /// Defaults are set at construction rather than in SetDefault: empty name and description,
        /// both synchronize flags on, string type and automatic positioning.
        /// </summary>
        public SchDataParameter(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
            this.name = Empty;
            this.description = Empty;
            this.allowLibrarySynchronize = true;
            this.allowDatabaseSynchronize = true;
            this.paramType = TParameterType.eParameterType_String;
            this.SetAutoPosition(true);
        }

        public string GetName()
        {
            return this.name;
        }

        public void SetName(string argValue)
        {
            this.name = argValue;
        }

        public TParameter_ReadOnlyState GetReadOnlyState()
        {
            return this.readOnlyState;
        }

        public void SetReadOnlyState(TParameter_ReadOnlyState argValue)
        {
            this.readOnlyState = argValue;
        }

        public bool GetAllowDatabaseSynchronize()
        {
            return this.allowDatabaseSynchronize;
        }

        public void SetAllowDatabaseSynchronize(bool argValue)
        {
            this.allowDatabaseSynchronize = argValue;
        }

        public bool GetAllowLibrarySynchronize()
        {
            return this.allowLibrarySynchronize;
        }

        public void SetAllowLibrarySynchronize(bool argValue)
        {
            this.allowLibrarySynchronize = argValue;
        }

        public string GetDescription()
        {
            return this.description;
        }

        public void SetDescription(string argValue)
        {
            this.description = argValue;
        }

        public TParameterType GetParamType()
        {
            return this.paramType;
        }

        public void SetParamType(TParameterType argValue)
        {
            this.paramType = argValue;
        }

        public bool GetShowName()
        {
            return this.showName;
        }

        public void SetShowName(bool argValue)
        {
            this.showName = argValue;
        }

        /// <summary>
        /// Names are compared case-insensitively. Only names outside the special set reach
        /// base.UpdateOwner; a special name whose owner has the wrong type, or a selection-memory
        /// text that does not parse, ends the method without attaching the parameter.
        /// </summary>
        public override void UpdateOwner(ISchDataObjectList argList)
        {
            ISchDataObject ownerFromList = this.GetOwnerFromList(argList);
            // Nothing happens when no owner is found in the list, or when this parameter already
            // has an owner container.
            if (ownerFromList == null || this.GetOwnerContainer() != null)
            {
                return;
            }

            // Both names make the text the pin's hidden net name; the method returns even when the
            // owner is not a pin.
            if (string.Equals(this.name, "DefaultNet", StringComparison.OrdinalIgnoreCase) ||
                string.Equals(this.name, "HiddenNetName", StringComparison.OrdinalIgnoreCase))
            {
                (ownerFromList as ISchDataPin)?.SetHiddenNetName(this.GetText());
                return;
            }

            if (string.Equals(this.name, "PinSelectionMemory", StringComparison.OrdinalIgnoreCase))
            {
                // The text must parse as a byte, so "300" or "abc" fails; the parameter is then
                // neither applied to the pin nor attached through the base class.
                if (ownerFromList is ISchDataPin schDataPin && byte.TryParse(this.GetText(), out var result))
                {
                    schDataPin.SetSelectionMemoryFlags(result);
                    return;
                }
            }
            else if (string.Equals(this.name, "Comment", StringComparison.OrdinalIgnoreCase))
            {
                if (ownerFromList is ISchDataComponent schDataComponent)
                {
                    // The component takes this parameter as its comment, and its field objects are
                    // then given their owner container.
                    schDataComponent.SetComment(this);
                    schDataComponent.SetOwnerContainerForFieldObjects();
                    return;
                }
            }
            else if (string.Equals(this.name, "Description", StringComparison.OrdinalIgnoreCase))
            {
                if (ownerFromList is ISchDataRTFLink schDataRTFLink)
                {
                    schDataRTFLink.SetComment(this);
                    schDataRTFLink.SetOwnerContainerForFieldObjects();
                    return;
                }
            }
            else
            {
                // The text becomes the pin's handle, and the method returns whatever type the
                // owner has.
                if (string.Equals(this.name, "PinUniqueId", StringComparison.OrdinalIgnoreCase))
                {
                    (ownerFromList as ISchDataPin)?.SetHandle(this.GetText());
                    return;
                }

                switch (ownerFromList.GetObjectID())
                {
                    case TObjectId.eSchIdentifier_PIN:
                        // A parameter on a pin takes over the pin's owner index for saving.
                        this.SetOwnerIndexForSave(ownerFromList.GetOwnerIndexForSave());
                        break;
                    case TObjectId.eSchIdentifier_TABLE:
                    case TObjectId.eSchIdentifier_SHEET:
                        // Parameters owned by a table or a sheet are hidden.
                        this.SetIsHidden(true);
                        break;
                }

                base.UpdateOwner(argList);
            }
        }

        /// <summary>
        /// All seven fields of this class are copied after the base text fields, only when the
        /// destination is a parameter.
        /// </summary>
        public override void CopyFieldsTo(ISchDataObject argDataObject)
        {
            base.CopyFieldsTo(argDataObject);
            if (!(argDataObject is ISchDataParameter schDataParameter))
            {
                return;
            }

            schDataParameter.SetParamType(this.paramType);
            schDataParameter.SetName(this.name);
            schDataParameter.SetShowName(this.showName);
            schDataParameter.SetReadOnlyState(this.readOnlyState);
            schDataParameter.SetDescription(this.description);
            schDataParameter.SetAllowLibrarySynchronize(this.allowLibrarySynchronize);
            schDataParameter.SetAllowDatabaseSynchronize(this.allowDatabaseSynchronize);
        }

        public override bool HandleNeeded()
        {
            return true;
        }
    }
}
