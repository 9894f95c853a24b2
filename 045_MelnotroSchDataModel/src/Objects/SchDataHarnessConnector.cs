/*
 * Models a harness connector as a rectangular entry container that owns a connector type text
 * object, a side and a primary connection position. The connector type is created in the
 * constructor, can be swapped through SetConnectorType, and is handed to object processors after
 * the base field objects. SetDefault puts the connector on the right side with medium lines and
 * harness colors from preferences.
 */
using _RT = RT_SchDataModel;
using Rt_Schem = Rt_Schematic;
using Melnotro.Sch.DataModel.Interfaces;
using Melnotro.Sch.DataModel.Preferences;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataHarnessConnector : SchDataRectangularEntryContainer, _RT.ISchDataHarnessConnector
    {
        public SchDataHarnessConnector(Rt_Schem.ISch_BasicContainer owner, Rt_Schem.TObjectId objectId)
            : base(owner, objectId)
        {
            // Each connector starts with its own connector type created with no owner container,
            // so the field is not null after construction.
            connectorType = new SchDataHarnessConnectorType(null, Rt_Schem.TObjectId.eHarnessType);
        }
        
        public _RT.ISchDataHarnessConnectorType GetConnectorType()
        {
            return connectorType;
        }

        /// <summary>
        /// Plain stored value; nothing here checks it against the connector's entries.
        /// </summary>
        public int GetPrimaryConnectionPosition()
        {
            return primaryConnectionPosition;
        }

        public Rt_Schem.TLeftRightSide GetSide()
        {
            return side;
        }

        public void SetConnectorType(_RT.ISchDataHarnessConnectorType argValue)
        {
            connectorType = argValue;
        }

        public void SetPrimaryConnectionPosition(int argValue)
        {
            primaryConnectionPosition = argValue;
        }

        public void SetSide(Rt_Schem.TLeftRightSide argValue)
        {
            side = argValue;
        }

        /// <summary>
        /// Runs the base field processing, then passes the connector type to the same processor and
        /// filter so it is visited like the other field objects.
        /// </summary>
        public override void ProcessFieldObjects(ISchDataObjectProcessor processor, ISchDataObjectFilter filter)
        {
            base.ProcessFieldObjects(processor, filter);
            processor.ProcessObject(connectorType, filter);
        }

        /// <summary>
        /// Copies only the primary connection position and the side; the connector type object is
        /// not passed to the target here.
        /// </summary>
        public override void CopyFieldsTo(_RT.ISchDataObject argDataObject)
        {
            base.CopyFieldsTo(argDataObject);
            _RT.ISchDataHarnessConnector item = argDataObject as _RT.ISchDataHarnessConnector;
            if (item == null) return;
            item.SetPrimaryConnectionPosition(primaryConnectionPosition);
            item.SetSide(side);
        }
        
        /// <summary>
        /// The base defaults run first, then side, line width and both colors are overridden.
        /// </summary>
        public override void SetDefault(Rt_Schem.TUnitSystem argUnit)
        {
            base.SetDefault(argUnit);
            side = Rt_Schem.TLeftRightSide.eRightSide; 
            SetLineWidth(Rt_Schem.TSize.eMedium);
            SetColor(SchDataColorPreferences.Instance.GetHarness());
            SetAreaColor(SchDataColorPreferences.Instance.GetHarnessArea());
        }
        
        /// <summary>
        /// The connector type text object belonging to this connector.
        /// </summary>
        private _RT.ISchDataHarnessConnectorType connectorType;
        private int primaryConnectionPosition;
        private Rt_Schem.TLeftRightSide side;
    }
}
