/*
 * A harness entry takes most of its state from the harness connector that owns it, found one or
 * two container levels up through the current or original container. From that owner it takes its
 * side, always the opposite of the owner's. Dimming an entry switches the owner's brace highlight
 * the other way. A harness type that matches the owner's is stored as empty. For Cylelor99Se files
 * the derived side is written into the data object before export and read back into state after
 * import.
 */
using System;
using Melnotro.Dxp.Classes;
using Melnotro.Edp.Classes;
using RT_DataModel;
using Rt_Schematic;
using RT_SchDataModel;
using Rt_Util;
using RT_Workspace;
using Melnotro.Dxp.Interfaces;
using Melnotro.Dxp.Interfaces.RT_DB;
using DXP_DependentFilter;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Utils;
using SCHInterfaces;
using ISch_Object = SCHInterfaces.ISch_Object;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public class SchHarnessEntry : SchBasicEntry, Rt_Schematic.ISch_HarnessEntry, Rt_Schematic.ISch_GraphicalObject,
        Rt_Schematic.ISch_BasicContainer, SCHInterfaces.ISchHarnessEntry, SCHInterfaces.IBasicEntry,
        SCHInterfaces.IGraphicalObject, SCHInterfaces.IBasicContainer
    {
        /// <summary>
        /// Typed view of the data object; import and export read and write the side through it.
        /// </summary>
        private SchDataHarnessEntry DataObject { get; }

        /// <summary>
        /// When null is passed, falls back to the base class's data object cast to the harness
        /// entry type. The cast gives null if that object is of another type.
        /// </summary>
        protected SchHarnessEntry(SchDataHarnessEntry dataObject) : base(dataObject) =>
            DataObject = dataObject ?? ((SchContainer) this).DataObject as SchDataHarnessEntry;

        /// <summary>
        /// Init must run after the constructor, so entries are made through Create.
        /// </summary>
        public static SchHarnessEntry Create(SchDataHarnessEntry dataObject)
        {
            SchHarnessEntry obj = new SchHarnessEntry(dataObject);
            obj.Init();
            return obj;
        }

        public ISch_HarnessConnector GetState_SchOwnerHarnessConnector() => this.GetOwnerHarnessConnector();

        public ISchHarnessConnector GetState_OwnerHarnessConnector() => this.GetOwnerHarnessConnector();

        /// <summary>
        /// A harness id string is split into a type and an instance name, and the instance name
        /// becomes the name. Any other string becomes the name unchanged and leaves the type as it
        /// was.
        /// </summary>
        public void SetState_FromHarnessDefinitionEntry(string harnessDefinitionEntry)
        {
            if (harnessDefinitionEntry.IsHarnessIdString())
            {
                string harnessType, instanceName;
                harnessDefinitionEntry.ExtractHarnessIdAndInstanceName(out harnessType, out instanceName);
                SetState_Name(instanceName);
                SetState_HarnessType(harnessType);
            }
            else
                SetState_Name(harnessDefinitionEntry);
        }

        /// <summary>
        /// Base state changes first. With an owner, dimming turns the owner's brace highlight off
        /// and undimming turns it on. Without an owner only the entry's own state changes.
        /// </summary>
        public override void SetState_Dimmed(bool value)
        {
            base.SetState_Dimmed(value);
            SchHarnessConnector ownerHarnessConnector = this.GetOwnerHarnessConnector();
            if (ownerHarnessConnector == null)
                return;
            ownerHarnessConnector.SetState_HighlightBrace(!value);
        }

        /// <summary>
        /// The owner's type is compared ignoring case. For example, "bus" on an owner of type "BUS"
        /// stores an empty type, while any other value, or any value with no owner, is stored as
        /// given.
        /// </summary>
        public override void SetState_HarnessType(string value)
        {
            SchHarnessConnector ownerHarnessConnector = this.GetOwnerHarnessConnector();
            if (ownerHarnessConnector != null && string.Equals(value, ownerHarnessConnector.GetState_HarnessType(), StringComparison.OrdinalIgnoreCase))
                base.SetState_HarnessType(string.Empty);
            else
                base.SetState_HarnessType(value);
        }

        /// <summary>
        /// With no owner the side defaults to Left. Otherwise it is the owner's side passed through
        /// GetOppositeSide.
        /// </summary>
        public override TLeftRightSide GetState_Side()
        {
            SchHarnessConnector ownerHarnessConnector = this.GetOwnerHarnessConnector();
            return ownerHarnessConnector == null ? TLeftRightSide.eLeftRightSide_Left : ownerHarnessConnector.GetState_Side().GetOppositeSide();
        }

        public override int GetState_SymbolWidth() => 200000;

        /// <summary>
        /// For a harness object, name "A" and type "T" give "A {T}". Otherwise the name alone is
        /// returned.
        /// </summary>
        public override string GetState_IdentifierString()
        {
            string identifierString = this.GetState_Name();
            if (this.GetState_IsHarnessObject())
                identifierString = identifierString + " {" + this.GetState_HarnessType() + "}";
            return identifierString;
        }

        /// <summary>
        /// Vertical only when the derived side is Top or Bottom, so an unowned entry, which reports
        /// Left, is never vertical.
        /// </summary>
        public override bool IsVertical()
        {
            TLeftRightSide side = this.GetState_Side();
            return side == TLeftRightSide.eLeftRightSide_Top || side == TLeftRightSide.eLeftRightSide_Bottom;
        }

        public override TObjectId GetState_ObjectId() => TObjectId.eHarnessEntry;

        /// <summary>
        /// Only the Cylelor99Se format keeps the side in the data object, so only that import copies
        /// it back into state.
        /// </summary>
        public override void HandleAfterImportEvent(TFileFormatVersion fileFormatVersion)
        {
            base.HandleAfterImportEvent(fileFormatVersion);
            if (fileFormatVersion != TFileFormatVersion.eFileFormatVersion_Cylelor99Se)
                return;
            this.SetState_Side(this.DataObject.GetSide());
        }

        /// <summary>
        /// Stores the side derived from the owner so Cylelor99Se files keep it.
        /// </summary>
        public override void HandleBeforeExportEvent(TFileFormatVersion fileFormatVersion)
        {
            base.HandleBeforeExportEvent(fileFormatVersion);
            if (fileFormatVersion != TFileFormatVersion.eFileFormatVersion_Cylelor99Se)
                return;
            this.DataObject.SetSide(this.GetState_Side());
        }

        /// <summary>
        /// The current Container is used if set, otherwise the original container. Either must be a
        /// SchBasicContainer or the direct cast throws. Only the container itself and its own
        /// container are checked, so a connector two or more levels up is not found.
        /// </summary>
        private SchHarnessConnector GetOwnerHarnessConnector()
        {
            SchBasicContainer container;
            if (Container != null)
                container = (SchBasicContainer) Container;
            else
                container = (SchBasicContainer) GetState_OriginalContainer();
            if (container != null)
            {
                if (container is SchHarnessConnector c) return c;
                if (container.Container != null)
                {
                    if (container.Container is SchHarnessConnector container1) return container1;
                }
            }
            return null;
        }
    }
}
