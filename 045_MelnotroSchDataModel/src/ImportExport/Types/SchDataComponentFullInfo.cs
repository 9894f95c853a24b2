/*
 * Extends component info with parameter text and parameter visibility text. Both start as empty
 * strings, and the IComponentFullInfo getters return the same values as the properties.
 */
using Rt_Schematic;
using Melnotro.Sch.Base.Utils;

namespace Melnotro.Sch.DataModel.ImportExport.Types
{
    public class SchDataComponentFullInfo : SchDataComponentInfo, IComponentFullInfo
    {
        string parameters;
        string parametersVisibility;

        public string Parameters
        {
            get { return parameters; }
            set { parameters = value; }
        }

        public string ParametersVisibility
        {
            get { return parametersVisibility; }
            set { parametersVisibility = value; }
        }

        public SchDataComponentFullInfo(int multiPartNamingMethod) : base(multiPartNamingMethod)
        {
            parameters = string.Empty;
            parametersVisibility = string.Empty;
        }

        #region IComponentFullInfo Members

        public string GetState_Parameters()
        {
            return parameters;
        }

        public string GetState_ParametersVisibility()
        {
            return parametersVisibility;
        }

        #endregion
    }
}
