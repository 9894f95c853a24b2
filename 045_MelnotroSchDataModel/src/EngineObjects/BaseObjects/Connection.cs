/*
 * Holds the plain state of a connection point: a location, an object count, a size and a
 * manual-junction flag. Each value is read and written through paired GetState_/SetState_
 * accessors, with no validation and no side effects.
 */
using Rt_Schematic;
using System;
using RT_SchDataModel;
using Rt_Types;
using SchComponentListForAddRemove = System.Collections.Generic.List<System.ValueTuple<SCHInterfaces.ISchComponent, SCHInterfaces.DesignatorCollisionRenamePolicy>>;

namespace Melnotro.Sch.DataModel.EngineObjects.BaseObjects
{
    public class Connection : IConnection
    {
        /// <summary>
        /// Starts at 1 in the constructor, but any int can be set later, including zero or a
        /// negative value.
        /// </summary>
        private int objectsCount;
        private TSize size;
        private rt_basic.TLocation location;
        private bool isManualJunction;

        public Connection(rt_basic.TLocation location)
        {
            this.location = location;
            objectsCount = 1;
            // Size starts as the default TSize, and isManualJunction stays false through default
            // field initialization.
            size = default(TSize);
        }

        public rt_basic.TLocation GetState_Location()
        {
            return location;
        }

        public int GetState_ObjectsCount()
        {
            return objectsCount;
        }

        public bool GetState_IsManualJunction()
        {
            return isManualJunction;
        }

        public void SetState_Location(rt_basic.TLocation argValue)
        {
            location = argValue;
        }

        public void SetState_ObjectsCount(int argValue)
        {
            objectsCount = argValue;
        }

        public void SetState_IsManualJunction(bool argValue)
        {
            isManualJunction = argValue;
        }

        public TSize GetState_Size()
        {
            return size;
        }

        public void SetState_Size(TSize argValue)
        {
            size = argValue;
        }
    }
}
