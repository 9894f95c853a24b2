/*
 * Defines how a parameter object is built from its type, name, text value, owning container and an
 * alignment flag.
 */
namespace Melnotro.Sch.DataModel.ImportExport
{
    public delegate RT_SchDataModel.ISchDataParameter ParameterFactory(
        Rt_Schematic.TParameterType type, 
        string name, 
        string value, 
        RT_SchDataModel.ISchDataContainer container, 
        bool alignRequired);
}
