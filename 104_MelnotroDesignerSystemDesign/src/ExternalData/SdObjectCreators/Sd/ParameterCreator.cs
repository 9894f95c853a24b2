/*
 * Copies each parameter of a system design object into a parameter container. A name in the
 * reserved set is prefixed with Source_, so SourceId is stored as Source_SourceId, while other
 * names are kept as read.
 */
using System;
using Melnotro.Designer.SystemDesign.External.Sd;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Interfaces;
using Rt_SystemDesign.Interfaces;

namespace Melnotro.Designer.SystemDesign.ExternalData.SdObjectCreators.Sd
{
    internal static class ParameterCreator
    {
        internal static void ReadParameters(ISdParametrizedObject sd_Object, IContainer<Parameter> obj, Func<int> getId, params string[] predefinedParamNames)
        {
            foreach (var sd_Param in sd_Object.Parameters())
            {
                var paramName = sd_Param.GetName();
                var paramValue = sd_Param.GetValue();

                if (paramName.InSet(predefinedParamNames))
                {
                    paramName = $"Source_{paramName}";
                }

                ParametrizedObjectHelper.AddItem(obj, paramName, paramValue, getId);
            }
        }
    }
}
