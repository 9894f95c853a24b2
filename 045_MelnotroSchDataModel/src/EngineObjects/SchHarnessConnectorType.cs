/*
 * Text object that carries a harness connector's type name and its hidden flag. The connector
 * holds one, returns its text as its own, and moves it to the connector's location. It is built
 * through Create, so Init runs after construction.
 */
#region Imports

using System.Collections.Generic;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.Objects;
using Rt_Schematic;
using Basic;
using rt_basic;
using SCHInterfaces;

#endregion

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public class SchHarnessConnectorType : SchComplexText, ISch_HarnessConnectorType, SCHInterfaces.IHarnessConnectorType
    {
        private SchDataHarnessConnectorType DataObject { get; }

        protected SchHarnessConnectorType(SchDataHarnessConnectorType dataObject) : base(dataObject)
        {
            DataObject = dataObject ?? base.DataObject as SchDataHarnessConnectorType;
        }

        public static SchHarnessConnectorType Create(SchDataHarnessConnectorType dataObject)
        {
            var result = new SchHarnessConnectorType(dataObject);
            result.Init();
            return result;
        }

        public override void SetState_Default(TUnitSystem unit, bool isNewObject = true, bool byDataObject = false)
        {
            base.SetState_Default(unit, isNewObject, byDataObject);

            // Only newly made objects get the default text. When such an object sits in a harness
            // connector, that connector's field-object owners are set before the text moves to its
            // location. Objects built from data are left to their stored values here.
            if (!byDataObject)
            {
                // add default text
                SetState_Text("Harness");
                if (Container is ISchHarnessConnector harnessConnector)
                {
                    // adjust owners after deserialization
                    harnessConnector.SetOwnerContainerForFieldObjects();
                    // Move type
                    MoveToXY(harnessConnector.GetState_Location().X, harnessConnector.GetState_Location().Y);
                }
            }
        }

        protected override bool SetFromParameters(Dictionary<string, string> parameters)
        {
            // The | operator runs the IsHidden step even when the base call returns true.
            return base.SetFromParameters(parameters) |
                   parameters.Process("IsHidden", SetState_IsHidden, GetState_IsHidden);
        }

        #region ISchGraphicalObject

        public override TObjectId GetState_ObjectId()
        {
            return TObjectId.ID_HARNESSTYPE;
        }

        #endregion ISchGraphicalObject
        #region ISchHarnessConnectorType

        #endregion ISchHarnessConnectorType
    }
}
