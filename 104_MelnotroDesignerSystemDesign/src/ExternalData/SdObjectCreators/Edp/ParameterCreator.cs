/*
 * Copies each parameter of an external object into a parameter container. A name found in the
 * reserved set is prefixed with Source_: for example, a parameter named Id is stored as Source_Id.
 * Other names are kept as read.
 */
using System;
using RT_Workspace;
using Melnotro.Designer.SystemDesign.External.Edp;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Interfaces;

namespace Melnotro.Designer.SystemDesign.ExternalData.SdObjectCreators.Edp
{
    internal static class ParameterCreator
    {
        internal static void ReadParameters(IDMObject edpObject, IContainer<Parameter> obj, Func<int> getId, params string[] predefinedParamNames)
        {
            foreach (var edpParam in edpObject.Parameters())
            {
                var paramName = edpParam.DM_Name();
                var paramValue = edpParam.DM_Value();

                if (paramName.InSet(predefinedParamNames))
                {
                    paramName = $"Source_{paramName}";
                }

                ParametrizedObjectHelper.AddItem(obj, paramName, paramValue, getId);
            }
        }
    }
}
