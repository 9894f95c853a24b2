/*
 * Gives schematic objects an identity: text, identifier and description strings, with the
 * identifier and description defaulting to the display name of the object id. Import, text,
 * unique-id and increment hooks are mostly empty or return false here, for subclasses to override.
 */
using System;
using rt_basic;
using RT_SchDataModel;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Interfaces;
using Melnotro.Sch.DataModel.Utils;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public abstract class SchIdentifiedObject : SchContainedObject, IIdentifiedObject
    {
        public abstract string GetState_UniqueId();

        protected SchIdentifiedObject(ISchDataObject dataObject)
            : base(dataObject)
        {
        }

        public virtual string GetState_DescriptionString()
        {
            string objectIdString = GetState_ObjectIdString();
            string identifierString = GetState_IdentifierString();
            // The object-id name is prefixed only when the identifier does not already contain it,
            // ignoring case: "Port" with identifier "Port1" gives "Port1", and with "VCC" gives
            // "Port VCC".
            return !identifierString.Contains(objectIdString, StringComparison.OrdinalIgnoreCase) ? $"{objectIdString} {identifierString}" : identifierString;
        }

        public virtual string GetState_IdentifierString()
        {
            return GetState_ObjectIdString();
        }

        public string GetState_ObjectIdString()
        {
            // The display name is looked up by the numeric value of the object id.
            return RtSchematicExt.GetStateStringObjectId[(int)GetState_ObjectId()];
        }

        public virtual string GetState_Text()
        {
            return string.Empty;
        }

        public virtual string GetState_TextForFindReplace()
        {
            return GetState_Text();
        }

        public virtual bool Import_FromUser()
        {
            return false;
        }

        public virtual bool Import_FromUser_ReadOnly()
        {
            // By default the read-only import behaves like the normal import, which returns false
            // here.
            return Import_FromUser();
        }

        public virtual void PostProcess_Import_FromUser()
        {
        }

        public virtual void PreProcess_Import_FromUser()
        {
        }

        public virtual void ResetUniqueIds()
        {
        }

        public virtual void SetState_Text(string text)
        {
        }

        public virtual void SetState_TextForFindReplace(string value)
        {
            // Find-and-replace writes through SetState_Text, which does nothing in this base
            // class.
            SetState_Text(value);
        }

        public void SetState_UniqueId(string value)
        {
            // The unique id is stored as the data object's handle.
            DataObject.SetHandle(value);
        }

        public virtual void IncrementString(string incStringA, string incStringB, bool removeLeadingZero)
        {
        }
    }
}
