/*
 * Engine object for an error marker: a directive that, in this class, adds only default
 * initialisation and its object id. Create constructs it and then runs Init, which applies
 * defaults in the preferences' default unit system.
 */
#region Imports

using System;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel.Algorithms;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Preferences;
using RT_Schematic;
using Rt_Schematic;
using Basic;
using rt_basic;
using RT_SchDataModel;
using SCHInterfaces;
// using Element = Melnotro.Sch.DataModel.Objects.Element; (unused; no such type)
using Object = System.Object;

#endregion

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public class SchErrorMarker : SchDirective, ISch_ErrorMarker
    {
        protected SchErrorMarker(SchDataErrorMarker dataObject) : base(dataObject)
        {
        }

        public static SchErrorMarker Create(SchDataErrorMarker dataObject)
        {
            var result = new SchErrorMarker(dataObject);
            result.Init();
            return result;
        }

        protected override void Init()
        {
            base.Init();
            // Defaults are applied after the base Init as for a new object, passing
            // CreatedByDataObject as the byDataObject flag.
            SetState_Default(SchDataPreferences.Instance.GetDefaultUnitSystem(), true, CreatedByDataObject);
        }
        
        public override TObjectId GetState_ObjectId()
        {
            return TObjectId.ID_ERRORMARKER;
        }
    }
}
