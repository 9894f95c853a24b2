/*
 * Provides the text object that labels a harness connector's type and, when loaded without an
 * owner, attaches itself to the harness connector found in the object list.
 */
using _RT = RT_SchDataModel;
using Rt_Schem = Rt_Schematic;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataHarnessConnectorType : SchDataComplexText, _RT.ISchDataHarnessConnectorType
    {
        public SchDataHarnessConnectorType(Rt_Schem.ISch_BasicContainer owner, Rt_Schem.TObjectId objectId)
            : base(owner, objectId)
        {
        }
        
        /// <summary>
        /// Does nothing if an owner container is already set; otherwise, if the owner found in the
        /// list is a harness connector, destroys the handle of that connector's current type,
        /// installs this object in its place and reassigns the owner container of the connector's
        /// field objects.
        /// </summary>
        public override void UpdateOwner(_RT.ISchDataObjectList argList)
        {
            if (GetOwnerContainer() == null)
            {
                if (GetOwnerFromList(argList) is _RT.ISchDataHarnessConnector harness)
                {
                    harness.GetConnectorType()?.DestroyHandle();
                    harness.SetConnectorType(this);
                    harness.SetOwnerContainerForFieldObjects();
                }
            }
        }
    }
}
