/*
 * Holds a component's alias, name, description, offset and part count for IComponentInfo, with
 * settable properties and matching GetState_ getters. Strings start empty and numbers start at
 * zero. Part names are built by SchDataUtils from the multi-part naming method fixed in the
 * constructor, which nothing here can change afterwards.
 */
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.ImportExport.Types
{
    public class SchDataComponentInfo : IComponentInfo
    {
        string aliasName;
        string componentName;
        string description;
        int multiPartNamingMethod;
        int offset;
        int partCount;

        public string AliasName
        {
            get { return aliasName; }
            set { aliasName = value; }
        }

        public string ComponentName
        {
            get { return componentName; }
            set { componentName = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public int Offset
        {
            get { return offset; }
            set { offset = value; }
        }

        public int PartCount
        {
            get { return partCount; }
            set { partCount = value; }
        }

        #region Constructors
        public SchDataComponentInfo(int multiPartNamingMethod)
        {
            this.multiPartNamingMethod = multiPartNamingMethod;
            aliasName = string.Empty;
            componentName = string.Empty;
            description = string.Empty;
            offset = 0;
            partCount = 0;
        }
        #endregion

        #region IComponentInfo Members

        public string GetPartName(int argPartNumber)
        {
            return SchDataUtils.BuildPartName(argPartNumber, multiPartNamingMethod);
        }

        public string GetState_AliasName()
        {
            return aliasName;
        }

        public string GetState_CompName()
        {
            return componentName;
        }

        public string GetState_Description()
        {
            return description;
        }

        public int GetState_Offset()
        {
            return offset;
        }

        public int GetState_PartCount()
        {
            return partCount;
        }

        #endregion
    }
}
