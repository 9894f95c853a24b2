/*
 * Exposes a SchDataMapDefiner that pairs one interface designator with a list of implementation
 * designators, keeping all of that state in the data object. On top of the plain accessors, it
 * parses a combined "interface:item,item" string into both parts and tests whether the mapping is
 * trivial. It also builds its text and identifier as the interface designator, a dash, and the
 * list's exported string. Create constructs the object and then calls Init, which blanks the
 * interface designator for objects not built from existing data before applying the default state.
 */
using Melnotro.Sch.Base.Settings;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.Base.Utils;
using System;
using Basic;
using DXP.Workspace.Helper;
using rt_basic;
using Rt_Schematic;
using SCHInterfaces;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public class SchMapDefiner : SchBasicContainer, ISch_MapDefiner, IMapDefiner
    {
        /// <summary>
        /// Internal, so other code in the assembly can reach the map data directly.
        /// </summary>
        internal SchDataMapDefiner DataObject { get; }
        protected SchMapDefiner(SchDataMapDefiner dataObject)
            : base(dataObject)
        {
            // When null is passed, the base class's DataObject is cast instead and stays null if
            // it is not a SchDataMapDefiner.
            DataObject = dataObject ?? base.DataObject as SchDataMapDefiner;
        }

        public static SchMapDefiner Create(SchDataMapDefiner dataObject)
        {
            var mapDefiner = new SchMapDefiner(dataObject);
            mapDefiner.Init();
            return mapDefiner;
        }

        protected override void Init()
        {
            base.Init();

            // Only newly created objects start with an empty interface designator; objects built
            // from an existing data object keep theirs.
            if (!CreatedByDataObject)
            {
                DataObject.SetDesignatorInterface(string.Empty);
            }

            // for newly created objects set as a generic graphic object's default state
            SetState_Default(IoCProvider.Resolve<IGlobalSettings>().GetDefaultUnitSystem(), true, CreatedByDataObject);
        }

        public void SetState_Designator_Interface(string value)
        {
            DataObject.SetDesignatorInterface(value);
        }

        public string GetState_Designator_Interface()
        {
            return DataObject.GetDesignatorInterface();
        }

        public int GetState_Designator_ImplementationCount()
        {
            return DataObject.GetImplementationDesignatorList().GetCount();
        }

        public string GetState_Designator_Implementation(int index)
        {
            return DataObject.GetImplementationDesignatorList().GetValue(index);
        }

        public string GetState_Designators_Implementation_AsString()
        {
            return DataObject.GetImplementationDesignatorList().ExportToString();
        }

        /// <summary>
        /// True only when the list holds exactly one entry and that entry equals the interface
        /// designator, ignoring case. For example, interface "U1" with list ["u1"] is trivial,
        /// while ["U1","U2"] or an empty list is not.
        /// </summary>
        public bool GetState_IsTrivial()
        {
            return DataObject.GetImplementationDesignatorList().GetCount() == 1 &&
                   string.Equals(DataObject.GetDesignatorInterface(), DataObject.GetImplementationDesignatorList().GetValue(0), StringComparison.OrdinalIgnoreCase);
        }

        public void SetState_Designator_ImplementationClear()
        {
            DataObject.GetImplementationDesignatorList().Clear();
        }

        public void SetState_Designator_ImplementationAdd(string value)
        {
            DataObject.GetImplementationDesignatorList().Add(value);
        }

        /// <summary>
        /// Appends to the existing implementation list without clearing it first, and a null or
        /// empty input changes nothing.
        /// </summary>
        public void SetState_AllFromString(string value)
        {
            if (string.IsNullOrEmpty(value))
                return;
            var firstColon = value.IndexOf(':');
            // The text before the first colon becomes the interface designator; with no colon the
            // interface is set to empty.
            DataObject.SetDesignatorInterface(firstColon == -1 ? String.Empty : value.Substring(0, firstColon));
            // With no colon firstColon is -1, so Substring(0) keeps the whole string as the list
            // part.
            value = value.Substring(firstColon + 1);
            var splitIndex = value.IndexOf(',');

            // Each pass takes the text before the next comma as one item. A comma at the very
            // start yields no item.
            while (splitIndex > -1)
            {
                if (splitIndex > 0)
                {
                    var substr = value.Substring(0, splitIndex);
                    DataObject.GetImplementationDesignatorList().Add(substr);
                }

                // Drops the comma plus any following spaces, commas or '(' characters. Trace for
                // "U1:U1A, U1B": the list part is "U1A, U1B", "U1A" is added, and the remainder ",
                // U1B" trims to "U1B", which has no comma, so the loop ends.
                value = value.Substring(splitIndex).TrimStart(' ', ',', '(');
                splitIndex = value.IndexOf(',');
            }

            // A closing ')' is removed from the final item only.
            if (!string.IsNullOrEmpty(value) && value.EndsWith(")"))
                value = value.Remove(value.Length - 1);

            // The remainder is added even when empty. For example, "U1:A," yields the items "A"
            // and "".
            DataObject.GetImplementationDesignatorList().Add(value);
        }

        public override string GetState_Text()
        {
            return GetTextIdentifier();
        }

        public override bool Import_FromUser()
        {
            return SchDataModel.Instance.Helper.MapDefiner_Import_FromUser(this);
        }

        public override string GetState_IdentifierString()
        {
            return GetTextIdentifier();
        }

        public override TObjectId GetState_ObjectId()
        {
            return TObjectId.eMapDefiner;
        }

        public override void ExportToDebug()
        {
            OutputDebug("Designator Interface: " + DataObject.GetDesignatorInterface());
            OutputDebug("Designators Implementation: " + GetState_Designators_Implementation_AsString());
            OutputDebug(string.Empty);
        }

        /// <summary>
        /// For example, interface "U1" gives "U1-" followed by whatever ExportToString returns for
        /// the list.
        /// </summary>
        private string GetTextIdentifier()
        {
            return DataObject.GetDesignatorInterface() + "-" + GetState_Designators_Implementation_AsString();
        }
    }
}
