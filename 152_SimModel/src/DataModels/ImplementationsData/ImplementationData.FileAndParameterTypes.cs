/*
 * Declares two enums: whether a model file holds a model or a subcircuit, and the value types a
 * subcircuit parameter can take.
 */
using Rt_Schematic;
using SimModel.DataModels.ImplementationFiles;
using SimModel.Infrastructure;
using SimModel.Models;
using SimModel.Models.Editors;

namespace SimModel.DataModels.ImplementationsData
{
    public enum ModelFileType
    {
        Model,
        Subckt
    }

    public enum SubcircuitParameterType
    {
        StringType,
        BooleanType,
        IntegerType,
        FloatType
    }
}
